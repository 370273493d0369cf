#region <<名字空间引用>>
/*****************************************************************************
* 命名空间: using 区
*****************************************************************************/
using System;
using System.Drawing;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Configuration;
using Nova.Net.Udp;
using Nova.Drawing;
using Nova.Windows.Forms;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.DataBase;
using Nova.LCT.GigabitSystem.MonitorClientManager;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using Nova.LCT.GigabitSystem.HWConfigAccessor;
using Nova.LCT.GigabitSystem.Common.HardwareInfo;
using Nova.LCT.Message.Client;
using Nova.LCT.GigabitSystem.HWPointDetect;
using Nova.Monitoring.Common;
using Nova.LCT.GigabitSystem.UI;
using LightspotCorrectionTool;
using Nova.LCT.GigabitSystem.Control;
using ImagequalityEngine;
#endregion

namespace Nova.GigabitController
{
    public partial class FormMain : Form, Nova.LCT.GigabitSystem.Common.ILCTFunctionForm
    {
        #region << 变量区定义 >><<Variance Define Zone>>

        #region << 语言配置文件 >>

        private Nova.LCT.GigabitSystem.Common.SaveDataToHWInfo _saveDataToHWInfo = new Nova.LCT.GigabitSystem.Common.SaveDataToHWInfo();
        /// <summary>
        /// These three fonts are the defaults for each language. The constructor replaces the
        /// Korean and Chinese ones only when it finds a matching installed family name. If none of
        /// the checked names is installed, these values stay as they are.
        /// </summary>
        private System.Drawing.Font _zhchFont = new Font("宋体", 9.0F);
        private System.Drawing.Font _kokrFont = new Font("Arial", 8.5F);
        private System.Drawing.Font _enFont = new Font("Arial", 8.5F);

        /// <summary>
        /// The constructor joins this name twice into SERVER_PATH: StartupPath, then a subfolder,
        /// then this name plus ".exe". For a startup folder "C:\App\Bin" that gives
        /// "C:\App\Bin\MarsServerProvider\MarsServerProvider.exe".
        /// </summary>
        private readonly string SERVER_NAME = "MarsServerProvider";
        private readonly string SERVER_FORM_NAME = "A7F89E4D-04F4-46a6-9754-A334B3E8FEE5";
        /// <summary>
        /// The constructor appends this file name to a subfolder of the startup folder to build
        /// PLUG_IN_PATH. The name already carries its ".exe" extension, so nothing is added to it.
        /// </summary>
        private readonly string PLUG_IN_NAME = "NovaTestTool.exe";

        private readonly string MONITORMANAGER_IN_NAME = "NovaMonitorManager";
        private readonly string MONITOR_DAEMON_NAME = "MonitorDaemon";
        private readonly string BRIGHTTOOL_IN_NAME = "BrightAdjustTool";

        private readonly string AUTOUPDATE_IN_NAME = "SyveTra.AutoUpdater";
        /// <summary>
        /// These are culture names in the language-region form. The Korean one has its own font
        /// field, _kokrFont.
        /// </summary>
        private readonly string STR_LANG_ZHCN = "zh-CN";
        private readonly string STR_LANG_KOKR = "ko-KR";
        /// <summary>
        /// Both paths are fixed at field initialization from the startup folder, before the
        /// constructor body runs. The constructor copies PRODUCT_INFOFILE into a static field of
        /// Frm_CorrectionConfig.
        /// </summary>
        private string PRODUCT_INFOFILE = System.Windows.Forms.Application.StartupPath + "\\Resource\\CopyRight.xml";
        private string ABOUT_BOX_PIC = System.Windows.Forms.Application.StartupPath + "\\Resource\\AboutImage.png";

        /// <summary>
        /// A field initializer may only read static members, so APPLICATION_LANG_PATH is static or
        /// constant. This path is therefore set before RecoverUpdateTmpFile or InitializeComponent
        /// run.
        /// </summary>
        private string LANG_CONFIG_FILE = APPLICATION_LANG_PATH + "LanguageConfig.xml";

        //各窗体XML内名称
        private string STR_SCREEN_CONFIG = "LEDScreenConfig";
        private string STR_QUICK_SCREEN_CONFIG = "LEDQuickScreenConfig";
        private string STR_PROHD_LOADP = "Frm_NovaProHD";
        private string STR_DISPLAY_ADJUST = "Frm_DisplayAdjustment";
        private string STR_DATABASE = "Form_ModuleCabinet";
        private string STR_PROTOCAL = "Protocal";
        private string STR_CORRECTION = "Correction";
        private string STR_SCREEN_CONTROL = "ScreenControl";
        private string STR_MONITOR = "Frm_MonitorStatusDisplay";
        private string STR_FUNC_CARD = "Frm_FuncCardManagement";
        private string STR_FORMMAIN = "FormMain";
        private string STR_HWINFO = "Frm_HWInfo";
        private string STR_COMMUNICATION = "CommunicationMessageForm";
        private string STR_EDID = "EDID";
        private string STR_SCREENMANAGER = "Frm_ConfigCombineDisplay";
        private string STR_POINTDETECT = "PointDetect";
        private string STR_STORESETTING = "FrmStoreSetting";
        private string STR_PROFESSOR = "Form_ProfessorSetting";
        private string STR_EXTERNALPROGRAM = "Form_ExternalProgram";
        private string STR_LIGHTPLANKFLASH = "Frm_LightPlankFlash";
        private string STR_VIRTUALMODE = "Frm_VirtualMode";
        private string STR_SCANBDREPLAY = "Frm_ScanBdRelay";
        private string STR_SENDER660_CFG = "Frm_Sender660Setting";
        private string STR_MULTIBATCHCONTROL = "Frm_MultiBatchControl";
        private string STR_LIGHTSPOT_CORRECTION = "LightspotCorrectionTool";
        private string STR_ADJUSTLINES = "Form_AdjustLines";
        private string STR_FRMLOADPROGRAM = "Frm_LoadProgram";
        private string STR_VIDEOCONTROL = "VideoControl";
        private string STR_SCREENEFFECT_ADJUST = "Form_ScreenEffectAdjust";
        private string STR_BITRATEDETECTION = "BitErrorRateDetection";
        private string STR_HWVERINFO = "CommonBusinessController";
        private string STR_DISTRIBUTOR = "ProgramLoaderDistributor";
        private string STR_SENDER3D = "ProgramLoaderSender3D";

        /// <summary>
        /// All the language-file path fields start as empty strings, not null. Code that reads them
        /// before they are assigned sees "" and does not meet a null reference.
        /// </summary>
        private string _ledScreenConfigLangFile = "";
        private string _quickScreenConfigLangFile = "";
        private string _proHDLangFile = "";
        private string _displayAdjustLangFile = "";
        private string _databaseLangFile = "";
        private string _protocalLangFile = "";
        private string _correctionLangFile = "";
        private string _screenCtrlLangFile = "";
        private string _frmScreenManagerLangFile = "";
        private string _frmMainLangFile = "";
        private string _monitorStatusLangFile = "";
        private string _frmFuncCardLangFile = "";
        private string _frmUserLoginLangFile = "";
        private string _frmAsyncLoginLangFile = "";
        private string _frmHWInfoLangFile = "";
        private string _frmGlobalLangFile = "";
        private string _frmCommunicationLangFile = "";
        private string _frmWriteEDIDLangFile = "";
        private string _frmPointDetectLangFile = "";
        private string _frmStroeSettingFile = "";

        private string _frmProfessorFile = "";
        private string _frmExternalProgramLangFile = "";

        private string _frmLightPlankFlashLangFile = "";
        private string _frmVirtualModeLangFile = "";
        private string _frmScanBdRelayLangFile = "";
        private string _frmSender660LangFile = "";
        private string _multiBatchControlFile = "";
        private string _frmLoadProgram = "";
        private string _testToolsLangFlag = "";

        private string _frm_AdjustLinesFile = "";
        private string _frm_LightspotCorrectionFile = "";
        private string _frm_VideoControl = "";
        private string _form_ScreenEffectAdjustLangFile = "";
        private string _hwInfoFile = "";
        private string _bitErrorRateDetectionLangFile = "";
        private string _distributorLangFile = "";
        private string _sender3DLangFile = "";

        /// <summary>
        /// This dictionary is keyed by chip type, so each ChipType can have at most one ChipInfo.
        /// Calling Add with a key that is already present throws, while the indexer overwrites the
        /// old entry.
        /// </summary>
        private Dictionary<ChipType, ChipInfo> _chipInherentPropertyDict = new Dictionary<ChipType, ChipInfo>();

        #endregion
        private int _currentIndex = 0;
        private int _currentIndexP = 0;

        private int _currentIndexP2 = 0;
        private int _currentIndexProgram = 0;

        private int _currentIndexP1 = 0;

        private bool _isCurShowSelfTest = false;                         // 是否显示自检测试
        //当前edid面板中点击的查询密码app选项索引
        private int _curEdidPWIndex = 0;
        /// <summary>
        /// 记录串口号与发送卡SN标识的匹配关系
        /// </summary>
        private Dictionary<String, String> _commPortSNDic = new Dictionary<String, String>();
        /// <summary>
        /// The timer stays null until code creates one. Any code that calls Change or Dispose on it
        /// has to test for null first.
        /// </summary>
        private System.Threading.Timer _reRegisterTimer = null;

        /// <summary>
        /// 与控制系统代理进行交互的处理器对象
        /// </summary>
        private ILCTServerBaseProxy _proxy = null;
        /// <summary>
        /// 扫描板接口属性
        /// </summary>
        private ScanBoardProperty _scanBoardProp = new ScanBoardProperty();

        /// <summary>
        /// 发送卡接口属性
        /// </summary>
        private SenderProperty _senderProp = new SenderProperty();

        /// <summary>
        /// 发送卡对象列表
        /// </summary>
        private List<ILEDDisplayInfo> _ledDisplayInfoList = new List<ILEDDisplayInfo>();
        private Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic = new Dictionary<string, List<ILEDDisplayInfo>>();
        /// <summary>
        /// Unlike _allCommPortLedDisplayDic, this temporary dictionary starts as null. The same
        /// holds for _tempRedundancyDict and _tempSenderModulationDict below, so readers must check
        /// them for null before use.
        /// </summary>
        private Dictionary<string, List<ILEDDisplayInfo>> _tempCommPortLedDisplayDict = null;

        /// <summary>
        /// 显示屏对象列表
        /// </summary>
        private List<PhysicalDisplayInfo> _phyDisplayInfoList = new List<PhysicalDisplayInfo>();

        /// <summary>
        /// 备份卡对象列表
        /// </summary>
        private Dictionary<string, List<SenderRedundancyInfo>> _oldSenderRedundancyDic = new Dictionary<string, List<SenderRedundancyInfo>>();       //基于参数备份使用逻辑修改,此备份机制仅存未切换前的备份信息
        private Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic = new Dictionary<string, List<SenderRedundancyInfo>>();
        private Dictionary<string, List<SenderRedundancyInfo>> _tempRedundancyDict = null;
        private Dictionary<string, List<SenderModulationInfo>> _senderModulationDict = new Dictionary<string, List<SenderModulationInfo>>();
        private Dictionary<string, List<SenderModulationInfo>> _tempSenderModulationDict = null;

        /// <summary>
        /// 发送卡调节信息字典
        /// </summary>
        private List<SenderModulationInfo> _senderModulationInfoList = new List<SenderModulationInfo>();
        /// <summary>
        /// These three system-config collections start null rather than empty. They differ in this
        /// from the sender and modulation lists above, which are created with the form.
        /// </summary>
        private List<ReadSysCOMInfo> _sysCOMReadList = null;//for sysconfig
        private Dictionary<string, SenderProperty> _sysCOMSenderDict = null;//for sysconfig
        private List<string> _sysCOMNameList = null;
        /// <summary>
        /// These three read cursors start at zero, which is the first sender, port and modulation
        /// entry.
        /// </summary>
        private int _curReadSenderIndex = 0;
        private int _curReadComIndex = 0;
        private int _curReadModulationIndex = 0;
        /// <summary>
        /// 同步设备的信息对象，存储当前选中的信息
        /// </summary>
        public AsyncDeviceInfo SelectDeviceInfo = null;

        /// <summary>
        /// 备份卡对象列表
        /// </summary>
        private List<SenderRedundancyInfo> _senderReduInfoList = new List<SenderRedundancyInfo>();

        /// <summary>
        /// The module cabinet database object is not created with the form. It stays null until
        /// assigned.
        /// </summary>
        private Nova.LCT.GigabitSystem.DataBase.ModuleCabinetDataBase _moduleCabinetDB = null;

        private GraphicsDVIPortInfo _graphicsDVIPortInfo = new GraphicsDVIPortInfo();
        /// <summary>
        /// 服务器版本号
        /// </summary>
        private string _serverVersion = "";
        /// <summary>
        /// 是否已连接服务器
        /// </summary>
        private bool _isConnectServer = false;


        /// <summary>
        /// This list is created empty with the form. It only holds Process objects that are added
        /// to it.
        /// </summary>
        private List<Process> _myStartProcessList = new List<Process>();

        private ScreenInfoAccessor _screenInfoAccessor = null;
        private SenderPropertyAccessor _senderPropAccessor = null;
        private SenderModulationInfoAccessor _senderModulationInfoAccessor = null;

        /// <summary>
        /// 保存数据文件当前的设备SN 
        /// </summary>
        private string _lastDeviceSN = "SS";

        /// <summary>
        /// 当前的设备SN 
        /// </summary>
        private string _curDeviceSN = string.Empty;
        private bool _isDemoMode = false;

        //独立设置同步系统设备地址信息
        private FrmConnectInfo _frmConnectInfo = new FrmConnectInfo();

        private CombineDisplayFileWatcher _combineFileMonitorWatcher = null;
        private SerialPortMatch _serialPortMatch = null;

        /// <summary>
        /// The adjuster is created with the form. The constructor attaches it to this form right
        /// after InitializeComponent.
        /// </summary>
        private FontAdjuster _fontAdjust = new FontAdjuster();

        #region << 数据库窗体定义 >>
        private Form_ModuleCabinet _dataBaseManager = null;
        #endregion

        #region << 点屏经销商配置屏幕定义 >>
        /// <summary>
        /// The screen config dialog starts null. LoadDefineScreenConfigDialog calls
        /// CreateScreenConfigDialog only while this field is null, so a call made after it has been
        /// set creates nothing.
        /// </summary>
        private Form_LEDScreenConfig _ledScreenConfig = null;
        #endregion

        #region << LED经销商配置屏幕定义 >>
        private Form_CommunicationMessage _commuMessageForm = null;
        #endregion

        #region << 点屏经销商调整线窗体定义 >>
        private Form_AdjustLines _frm_AdjustLines = null;
        #endregion

        #region << 点屏恢复功能窗体定义 >>
        private Form_Recovery _form_Recovery = null;
        #endregion

        #region  << 自动校正相关的窗体>>
        private FrmMain_DisplayAdjustment _displayAdjustment = null;
        #endregion

        #region << 校正模组自定义配置相关的窗体>>
        private Frm_CorrectionConfig _correctionFrm = null;

        #endregion

        #region << 屏幕控制配置相关的窗体>>
        private Frm_ScreenCtrl _screenCtrl = null;

        #endregion

        #region  << 功能卡管理配置相关的窗体 >>
        private Nova.FuncCard.UI.Frm_FuncCardManagement _frmFuncCard = null;
        #endregion

        #region  << 快捷配屏相关窗体 >>
        private Frm_SmartConfigScreen _quickScreenConfig = null;
        #endregion

        #region << 模组监控窗体 >>
        //控制卡监控页面
        private UC_ErrInfo _uc_MonitorInfo = null;

        private Frm_GlobalSetting _frmGlobalSetting = null;
        #endregion
        #region << 点校正窗体>>
        private FrmPointDetect _frmPointDetect = null;
        #endregion
        #region << 调试模式窗体 >>
        private FrmStoreSetting _frmStroeSetting = null;
        private FrmDebuger _frmDebuger = null;
        #endregion
        #region << edid配置窗体 >>
        private Form_WriteEDID _frmWriteEDID = null;
        #endregion
        #region << 点屏表征接收卡硬件信息窗体 >>
        private Frm_HWInfo _frmHwInfo = null;
        #endregion
        #region << 防串管理 >>
        private Frm_ConfigCombineDisplay _frmCombineManager = null;
        #endregion
        #region 专业功能
        private Form_ProfessorSetting _frmProfessor = null;
        #endregion
        #region 扫描板开关
        private Frm_ScanBdRelay _frmScanBdRelay = null;
        #endregion
        #region sender660配置
        private Frm_Sender660Setting _frmSender660Setting = null;
        #endregion
        #region 多功能批控面板
        private Frm_MultiBatchControl _multiBatchControl = null;

        //设备加载程序模块
        private DistributeLoadProgram.Frm_LoadProgram _loadProgram = null;

        #endregion
        #region HWInfo模块
        private Nova.LCT.GigabitSystem.UI.UC_HWVersionInfo uC_HWInfo = null;
        #endregion 

        private ImagequalityEngine.ImagequalityEdit Imagequality = null;

        private System.Collections.Hashtable _hsLangTable = null;
        private System.Collections.Hashtable _hsProtocalTable = null;

        private Nova.LCT.GigabitSystem.Common.UserLoginInfo _userLoginInfo = new UserLoginInfo();

        /// <summary>
        /// ConfigurationUserLevel.None opens the configuration file of the running executable, not
        /// a per-user file. It is opened once, while the field is initialized, before the
        /// constructor body runs.
        /// </summary>
        private System.Configuration.Configuration _appConfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

        // 软件相关信息
        private string _productName = "SyveTra-Mars";
        private string _productVersion = "V4.4.0";
        private string _productCompany = "Xi'an TalreRex Tech Co.,Ltd";
        private string _productCopyRight = "CopyRight (C) 2015 TalreRex.All rights reserved.";
        private string ADVANCED_USER_PW = "666";
        private readonly string DEBUGER_USER_PW = "555";
        private readonly string DEMOUGER_USER_PW = "888";
        private string _companyURLAddress = "www.company.example";
        private string _windowsName = String.Empty;


        private bool _bShowMessageForm = false;

        private SelfTest _selfTestFrm = null;
        private SoftSpaceTest _softSpaceTestFrm = null;

        /// <summary>
        /// 扫描频率
        /// </summary>
        private int _lastRefreshRate = 60;
        /// <summary>
        /// The starting display size is width 1024 and height 768.
        /// </summary>
        private Size _lastDPI = new Size(1024, 768);

        //Controlsystem caculate time out
        private int TOTAL_COUNTDOWN = 5;
        private int _currentCount = 0;
        /// <summary>
        /// The countdown message box is built with the form, not on demand. It already exists as an
        /// object before the countdown logic first runs.
        /// </summary>
        private CustomMessageBox _countdownForm = new CustomMessageBox();
        /// <summary>
        /// This value is taken from DateTime.Now during field initialization. It holds the moment
        /// the form object was constructed until code overwrites it.
        /// </summary>
        private System.DateTime _curCtrlTime = DateTime.Now;

        // 调整窗口
        private bool _isColseDisplayAdjustment = true;

        //老化统计
        private ProgramConfig _programConfig = null;
        /// <summary>
        /// 当前正在使用的系统类型
        /// </summary>
        private SystemType _curSystemType =SystemType.Single;
        /// <summary>
        /// 上一次使用的系统类型
        /// </summary>
        private SystemType _lastSystemType = SystemType.Single;
        /// <summary>
        /// The IP comes from the AppSettings key "AsySystemIP" and is null if the key is missing.
        /// The port on the next line is a fixed value and is not read from the configuration.
        /// </summary>
        private string _asySystemIP = ConfigurationManager.AppSettings["AsySystemIP"];
        private int _asySystemPort = 9966;
        private int _stripBtLockState = 0;
        private int _closeFormLockState = 0;
        private int _interlocked = 1;
        private Form _curForm = null;

        public string FormTitle = string.Empty;


        private bool _isMainDeactivated = false;
        private int _controlSystemCount = 0;
        private int _otherDeviceCount = 0;
        private System.Drawing.Font _softwareFont = null;

        private Form_ProcessingEx _processForm = null;
        private Hashtable _errorFrmHashTable = null;

        private bool _isNoHardware = false;
        /// <summary>
        /// This object is created with the form so the constructor can subscribe to its resume and
        /// stop monitor-data events before anything else uses it.
        /// </summary>
        private NewAdjustLines _newAdjustLines = new NewAdjustLines();
        #region 检测时间校正相关
        /// <summary>
        /// The performer is built during field initialization with the chip RAM table file name.
        /// The constructor then hooks its start, one-board-done and all-done events, which drive a
        /// timed point check from one board to the next.
        /// </summary>
        DetectPointPerformer _detectPerformer = new DetectPointPerformer(Nova.LCT.GigabitSystem.Common.ConstValue.CHIP_RAMTABLE_FILENAME);
        /// <summary>
        /// The file name is the shared config folder plus "TimePointDetectInfo.xml", fixed when the
        /// field is initialized.
        /// </summary>
        private readonly string FILENAME = ConstValue.CONFIG_FOLDER + "TimePointDetectInfo.xml";
        private TimePointDetectInfo _timePointDetectInfo = null;
        #endregion

        private ILEDDisplayInfo _oneLedDisplayInfo = null;
        private string _portName = string.Empty;
        private Dictionary<string, List<ILEDDisplayInfo>> _allLedDisplayDic = new Dictionary<string, List<ILEDDisplayInfo>>();
        #region 自动校正限制
        private ChipType _curScreenChipType = (ChipType)255;
        private int _screenIndex = 0;
        #endregion
        #region 邮件通知
        private PointDetectConfig _pointDetectConfig = null;
        private List<EmailPointDetectInfo> _emailPointDetectInfoList = new List<EmailPointDetectInfo>();
        private object _sendObj = new object();
        private EMailSendError _emailSender = null;
        private string _saveFileName = Nova.LCT.GigabitSystem.Common.ConstValue.EMAIL_NOTIFY_CONFIG_FILE;
        private int _pointDetectMinute = -1;
        #endregion

        /// <summary>
        /// 用于lock异步方法调用。
        /// </summary>
        private object _obj = new object();
        #region 误码率检测
        public List<String> _notifyList = new List<string>();
        private Nova.LCT.GigabitSystem.UI.BitErrorRateDetection.Form_BitErrorRateMain _bitErrorFrm = null;
 	#endregion 
		#region << 44灯数码管  >>
        private Nova.LCT.GigabitSystem.Control.Frm_DisplayModuleID _frm_DisplayModuleId = null;
        #endregion 

        #region << 亮谱校正  >>
        private LightspotCorrectionTool.Form_LightspotCorrection _lightspotCorrectionFrm = null;
        #endregion
        #endregion
        #region << DHCP服务器配置 >>
        private Form_DHCPServer DHCPServer = null;
        #endregion << DHCP服务器配置 >>
        #region << 6.0/7.0超亮色域自动计算工具与产线工具通信变量 >>
        
        protected Dictionary<int, int> lastscreenLum = new Dictionary<int, int>();
        private Nova.Net.Udp.UdpPeer _udpper = null;
        /// <summary>
        /// Both addresses are read from AppSettings when the form is constructed, and each is null
        /// if its key is missing. The port below uses the same fixed number as _asySystemPort.
        /// </summary>
        private string _localIP = ConfigurationManager.AppSettings["LocalIP"];
        private string _broadcastIP = ConfigurationManager.AppSettings["BroadcastIP"];
        private int _port =9966;

        private bool _bFirstSys = false;
        private bool _bManualChangeSys = false;
        #endregion<< 6.0/7.0超亮色域自动计算工具与产线工具通信变量 >>

        #region << 软屏型号始终为6 or 7 >>

        private Form_PlutoDisplayTest _displayTest = null;
        private HardwareInfo _hardwareInfo = null;
        #endregion
        private bool _isEnableAutoAdjust = true;//是否出现无法识别的模组，当出现时，不允许进行自动校正操作
        private bool _isSenderEnable = true;//是否出现无法识别的发送卡，当出现时，不允许进行自动校正操作
        private NSCardType _hwCardType = NSCardType.NovaCardTypeSenderCard600; // 判断当前软件是发送卡还是接收卡
        #region <<     >>

        private System.ComponentModel.IContainer components = null;
        private string _selectedPortName =string.Empty;
        #endregion << 变量区定义 >>



        #region << 构造/析构函数 >>

        /// <summary>
        /// 构造函数
        /// </summary>
        public FormMain()
        {
            //处理升级中断导致的临时文件残留
            RecoverUpdateTmpFile();
            // This runs after RecoverUpdateTmpFile, so leftover update files are dealt with before
            // any control or designer resource of the form is created.
            InitializeComponent();

            //
            // 获取当前系统支持的字体
            //
            System.Drawing.Text.InstalledFontCollection _fontCollection = new System.Drawing.Text.InstalledFontCollection();
            // The loop compares each installed family name exactly, so case matters. Both Chinese
            // checks write to _zhchFont, so if both names are installed, the one enumerated later
            // wins. If only the Korean-font name is found, only _kokrFont changes.
            foreach (FontFamily tempFontFamily in _fontCollection.Families)
            {
                if (tempFontFamily.Name == "Batang")
                {
                    _kokrFont = new System.Drawing.Font("Batang", 8.5F);
                }
                else if (tempFontFamily.Name == "Miscosoft YaHei")
                {
                    _zhchFont = new System.Drawing.Font("Miscosoft YaHei", 9F);
                }
                else if (tempFontFamily.Name == "宋体")
                {
                    _zhchFont = new System.Drawing.Font("宋体", 9F);
                }
            }

            // The Version constructor needs a string in major.minor[.build[.revision]] form and
            // throws if ProductVersion cannot be parsed that way. Only Major and Minor are used
            // after this.
            Version myAssembly = new Version(Application.ProductVersion);
            _windowsName = this.Text + " Ver" + myAssembly.Major.ToString() + "." + myAssembly.Minor.ToString();
            // These three paths are set here instead of in field initializers. Each is built from
            // StartupPath, or the Windows system folder for the calculator, at construction time.
            this.SERVER_PATH = System.Windows.Forms.Application.StartupPath + "\\MarsServerProvider\\" + SERVER_NAME + ".exe";
            this.PLUG_IN_PATH = System.Windows.Forms.Application.StartupPath + "\\NovaTestTool\\" + PLUG_IN_NAME;
            this.CACULATOR_PATH = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\calc.exe";
            // This is a static field, so every Frm_CorrectionConfig instance reads the same path.
            // It is set here, in the constructor, so it is in place before that form is first
            // opened from this one.
            Frm_CorrectionConfig.PRODUCT_INFOFILE = PRODUCT_INFOFILE;

            // The help folder sits beside the startup folder, not inside it. For example,
            // "C:\App\Bin" gives "C:\App\help\".
            int i = Application.StartupPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            // LastIndexOf returns -1 when there is no separator, and Substring(0, -1) would throw.
            // A rooted startup path always holds at least one separator, so i is at least 2 for a
            // drive path.
            HELP_FILE_PATH = Application.StartupPath.Substring(0, i) + "\\help\\";
            // All four document paths are built under HELP_FILE_PATH. Nothing here checks that the
            // files exist.
            MANUAL_FILE_NAME_EN = HELP_FILE_PATH + "Nova M3 LED Display Control System User Manual.pdf";
            MANUAL_FILE_NAME_ZHCN = HELP_FILE_PATH + "Nova M3系列控制系统使用手册.pdf";
            NOTE_FILE_NAME_EN = HELP_FILE_PATH + "SyveTra-Mars Points Of Attention.pdf";
            NOTE_FILE_NAME_ZHCH = HELP_FILE_PATH + "SyveTra-Mars注意事项.pdf";
            // The title is captured right after InitializeComponent, so it holds the designer-set
            // text before any later code changes this.Text.
            FormTitle = this.Text;
            // The adjuster is attached only after InitializeComponent, so the form's controls
            // already exist when it is attached.
            _fontAdjust.Attach(this);
            // The monitor client is reached through a singleton accessor. While these handlers
            // stay subscribed, that instance keeps a reference to this form. Both handlers forward
            // the configuration only when the proxy is the async-device proxy.
            MonitorClient.Instance().OnSendAcquisitionConfig += FormMain_OnSendAcquisitionConfig;
            MonitorClient.Instance().OnSendHWConfig += FormMain_OnSendHWConfig;
            #region 新增设备状态查询:设置异步方法校验设备号
            // This assigns a static delegate, so it replaces any delegate set earlier and applies
            // to every DeviceStateQuerier user. Each model ID check is passed on to
            // HardwareInfoList.IsAsynchronous.
            DeviceStateQuerier.VerifyModelIDIsAsync = modelid => HardwareInfoList.IsAsynchronous(modelid);
            #endregion
            #region 快捷校正线设置
            // Both handlers are wired before the form is shown, so the quick adjust-lines logic
            // can pause and resume monitor data sending from its first use.
            _newAdjustLines.OnResumeMonitorDataSend += new ResumeMonitorDataSendHandle(_newAdjustLines_OnResumeMonitorDataSend);
            _newAdjustLines.OnStopMonitorDataSend += new StopMonitorDataSendHandle(_newAdjustLines_OnStopMonitorDataSend);

            #endregion 
            // The timed point check goes on from screen to screen through these events.
            _detectPerformer.StartDetectScanBdEvent += OnStartDetectScanBdEvent;
            // The three handlers are bound once here, in the constructor. The performer's own
            // events, not a loop in this form, move the check from one scan board to the next.
            _detectPerformer.CompletedDetectOneScanBdEvent += OnCompletedDetectOneScanBdEvent;
            _detectPerformer.CompletedDetectAllScanBdEvent += OnCompletedDetectAllScanBdEvent;
        }
        /// <summary>
        /// 向异步设备发送硬件监控配置信息
        /// </summary>
        private void FormMain_OnSendHWConfig(object sender, SendHWConfigEventArgs e)
        {
            // The event is acted on only when the current proxy is the async-device proxy. With
            // any other proxy, or none, the hardware config event is dropped without a reply.
            if (_proxy != null && _proxy is LCTServerMessageProxyAsyncDevice)
            {
                // A new HWConfig is built for every event, so values from an earlier config never
                // carry over into this one.
                HWConfig config = new HWConfig();
                config.SN = e.ConfigInfo.SN;
                // Monitoring takes precedence. If both flags are true, MonitoringType is 1. If
                // only SmartModuleEnable is true, it is 2. If neither is true, the field keeps
                // whatever value HWConfig sets by default.
                if (e.ConfigInfo.MonitoringCardConfig.MonitoringEnable)
                {
                    config.MonitoringType =(byte ) 1;
                }
                else if (e.ConfigInfo.MonitoringCardConfig.SmartModuleEnable)
                {
                    config.MonitoringType = (byte)2;
                }
                List<ParameterMonitoringConfig> curConfigList = e.ConfigInfo.MonitoringCardConfig.ParameterConfigTable;
                // A null or empty parameter list leaves ConfigTable unset, so the config is sent
                // with only the SN and the monitoring type.
                if (curConfigList != null && curConfigList.Count > 0)
                {
                    // The array has one slot for each parameter entry, and each slot i is filled
                    // from the entry at the same index.
                    config.ConfigTable = new HWConfig.ParameterMonitoringConfig[curConfigList.Count];
                    for (int i = 0; i < config.ConfigTable.Length; i++)
                    {
                        ParameterMonitoringConfig curParamter = e.ConfigInfo.MonitoringCardConfig.ParameterConfigTable[i];
                        HWConfig.ParameterMonitoringConfig paraMonitor = new HWConfig.ParameterMonitoringConfig();
                        // Casting to byte keeps only the low 8 bits in the default unchecked
                        // context, so a source value of 258 would arrive as 2. The same applies to
                        // ParamType.
                        paraMonitor.ConfigType = (byte)curParamter.Type;
                        paraMonitor.GeneralParam = curParamter.GeneralExtendedConfig;
                        paraMonitor.MonitoringEnable = curParamter.MonitoringEnable;
                        paraMonitor.ParamType = (byte)curParamter.ConfigMode;
                        paraMonitor.ExtendParam = curParamter.ReservedConfig;
                        // An extended-config list that is null or empty leaves AdvParam unset for
                        // this parameter only. The other parameters are still filled in.
                        if (curParamter.ExtendedConfig != null && curParamter.ExtendedConfig.Count > 0)
                        {
                            paraMonitor.AdvParam = new HWConfig.ParameterExtendedConfig[curParamter.ExtendedConfig.Count];
                            for (int j = 0; j < paraMonitor.AdvParam.Length; j++)
                            {
                                // Each extended entry maps one-to-one by index j: the receive card
                                // ID is copied as is, and ParameterCount goes into ParamContent.
                                paraMonitor.AdvParam[j] = new HWConfig.ParameterExtendedConfig()
                                {
                                    ReceiveCardId = curParamter.ExtendedConfig[j].ReceiveCardId,
                                    ParamContent = curParamter.ExtendedConfig[j].ParameterCount
                                };
                            }
                        }
                        config.ConfigTable[i] = paraMonitor;
                    }
                }
                ((LCTServerMessageProxyAsyncDevice)_proxy).SendAsynsHWConfig(e.ConfigInfo.SN, config, null);
            }
        }

        /// <summary>
        /// 向异步设备发送采集配置信息
        /// </summary>
        private void FormMain_OnSendAcquisitionConfig(object sender, SendAcquisitionConfigEventArgs e)
        {
            // This uses the same proxy-type check as the hardware handler. Without the
            // async-device proxy, the acquisition settings are not sent anywhere.
            if (_proxy != null && _proxy is LCTServerMessageProxyAsyncDevice)
            {
                // Only the data period, the auto-refresh flag and the retry count are copied from
                // the event into the outgoing AcquisitionConfig.
                AcquisitionConfig config = new AcquisitionConfig()
                {
                    DataPeriod = e.ConfigInfo.DataPeriod,
                    IsAutoRefresh = e.ConfigInfo.IsAutoRefresh,
                    RetryCount = e.ConfigInfo.RetryCount
                };
                ((LCTServerMessageProxyAsyncDevice)_proxy).SendAsyncAcquisitionConfig("", config, null);
            }
        }

        

        #endregion

        #region << 内部方法区 >>

        /// <summary>
        /// 创建屏幕配置框
        /// </summary>
        private void LoadDefineScreenConfigDialog()
        {
            // The null test keeps this method from building a second dialog. When the field is
            // null, the dialog is created from empty display and redundancy lists and an empty
            // string.
            if (_ledScreenConfig == null)
                CreateScreenConfigDialog(new List<ILEDDisplayInfo>(), "", new List<SenderRedundancyInfo>(), false, true);
        }

        #endregion 

    }
}
