/*
 * Runs a hardware version read-back for one communication port and shows the results as a tree of
 * versions with card locations, plus a running log of per-card read reports. A refresh click
 * checks the proxy's equipment table, subscribes to three events of the HWVersionInfoRead object,
 * clears the tree and the per-version counters, turns the one-based selector values into
 * zero-based addresses and starts the read. Version batches, per-card reports and the final
 * completion come back through those events, possibly on another thread, and are marshalled to the
 * UI thread before they touch any control. Localised label strings are used both as node text and
 * as TreeNode keys, so the language should be loaded before a read and left alone during one. A
 * non-modal processing window is shown when a read starts and closed by the completion handler,
 * and the DEBUG symbol defined here keeps the Debug.WriteLine calls in this file.
 */
#define DEBUG
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using Nova.Resource.Language;
using Nova.LCT.Message.Client;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Common.HardwareInfo;
using Nova.LCT.GigabitSystem.VersionInformation;
using Nova.Drawing;
using Nova.Windows.Forms;

namespace Nova.LCT.GigabitSystem.UI
{
    // 可用于查找更新的初始化程序页的自定义用户控件
    public partial class UC_HWVersionInfo : UserControl 
    {
        #region 定义变量

        /// <summary>
        /// 语言表
        /// </summary>
        public static Hashtable _hsLang = null;

        /// <summary>
        /// 对应当前代理链接资源文件名
        /// </summary>
        public static string ProxyLangName = String.Empty;

        /// <summary>
        /// 更新当前语言时所使用的语言文件
        /// </summary>
        private string _langFileName;

        /// <summary>
        /// 记录当前界面使用的通讯口
        /// </summary>
        private string _currentComPort;

        /// <summary>
        /// 存储类初始值
        /// </summary>
        private String _strCurrentControllerAddr = "";
        public string StrTipExistEquipment = "";
        public string StrTipNoExistEquipment = "";
        /// <summary>
        /// Remark prefix written before each item's Remark. It is part of every version node key as
        /// well as its text, so changing language between two batches of one read would split the
        /// same version into two nodes.
        /// </summary>
        private string _strRemarks = "";

        /// <summary>
        /// Action text for sender MCU reports in returnSenderMCUMessage. Like the other label
        /// fields below, it is filled by LoadCurLanguage from the table entry or from its Chinese
        /// fallback.
        /// </summary>
        private String _strReadNovaProHDEdit = "";

        private String _strReadFPGAEdit = "";

        /// <summary>
        /// Action text used by returnScanerFPGAMessage for receiver card FPGA reports.
        /// </summary>
        private String _strReadScanerFPGAEdit = "";

        /// <summary>
        /// Action text used by returnModuleMCUMessage for module board MCU reports.
        /// </summary>
        private String _strReadModuleMCUEdit = "";

        /// <summary>
        /// Action text used by returnScanerMCUMessage for receiver card MCU reports.
        /// </summary>
        private String _strReadScanerMCUEdit = "";

        /// <summary>
        /// Action text used by returnSender3DFPGAMessage.
        /// </summary>
        private String _strReadSender3DFPGAEdit = "";

        /// <summary>
        /// Action text used by returnSender3DMCUMessage.
        /// </summary>
        private String _strReadSender3DMCUEdit = "";

        /// <summary>
        /// Key and text of the sender card group node, and the prefix of every log message. Group
        /// nodes are found by this text, so if two group labels were translated to the same string
        /// their items would land in one node.
        /// </summary>
        private String _strSenderCard = "";

        /// <summary>
        /// Port label used in log messages and in the non-A10DNS_Exp location strings.
        /// </summary>
        private String _strPortNum = "";

        /// <summary>
        /// Key and text of the receiver card group node; also used in log messages and location
        /// strings.
        /// </summary>
        private String _strScanerCard = "";

        /// <summary>
        /// Prefix of sender location leaves and the first part of non-A10DNS_Exp card locations.
        /// </summary>
        private string _strSenderCardPosition = "";

        /// <summary>
        /// Result text for a successful read, copied into the per-type result fields by the message
        /// builders.
        /// </summary>
        private string _strSucceed = "";

        private string _strFailed = "";

        /// <summary>
        /// Placed directly before the count with no separator, so "Total" and a count of 3 give
        /// "Total3".
        /// </summary>
        private string _strTotal = "";

        /// <summary>
        /// Key and text of the single root node. Every Add*Info method looks the root up by this
        /// key, and the TreeNodeCollection key indexer returns null for a missing key, so this
        /// value must not change between root creation and the last batch of a read.
        /// </summary>
        private string _strHwInfo = "";

        /// <summary>
        /// Key and text of the module board MCU group, which is appended after the other groups.
        /// </summary>
        private string moduleMcu = "";

        private string ModuleInfo = "";

        /// <summary>
        /// Key of the MCU sub-group under the receiver card group.
        /// </summary>
        private string _strScanerCardMcu = "";

        /// <summary>
        /// Key of the FPGA sub-group under the receiver card group.
        /// </summary>
        private string _strScanerCardFPGA = "";

        /// <summary>
        /// Key of the FPGA sub-group under the sender card group; used only in the layout where
        /// sender FPGA versions are read.
        /// </summary>
        private string _strSenderCardFPGA = "";

        /// <summary>
        /// Key of the MCU sub-group under the sender card group in the sender FPGA layout.
        /// </summary>
        private string _strSenderCardMcu = "";

        private string bus = "";

        private string number = "";

        /// <summary>
        /// Location prefix used only for A10DNS_Exp, where locations name the receiver card alone.
        /// </summary>
        private string _position = "";

        /// <summary>
        /// Key and text of the 3D emitter group, also the unit label in non-A10DNS_Exp 3D
        /// locations.
        /// </summary>
        private string _strSender3D = "";

        /// <summary>
        /// Key of the FPGA sub-group under the 3D emitter group.
        /// </summary>
        private string _strSender3DFPGA = "";

        /// <summary>
        /// Key of the MCU sub-group under the 3D emitter group.
        /// </summary>
        private string _strSender3DMcu = "";

        /// <summary>
        /// 记录用户信息框中，提示读校验位是否正确的信息
        /// </summary>
        private string _strUserMCUResult = "";

        /// <summary>
        /// 记录用户信息框中，提示读接收卡FPGA校验位是否正确的信息
        /// </summary>
        private string _strUserScanerFPGAResult = "";

        /// <summary>
        /// 记录用户信息框中，提示读接收卡MCU校验位是否正确的信息
        /// </summary>
        private string _strUserScanerMCUResult = "";

        /// <summary>
        /// 记录用户信息框中，提示读灯板MCU校验位是否正确的信息
        /// </summary>
        private string _strUserModuleMCUResult = "";

        /// <summary>
        /// UI通用语言文件
        /// </summary>
        Hashtable _hsLangTable = null;

        /// <summary>
        /// While true, the result handlers return without touching the UI.
        /// </summary>
        private bool _bFormColse = false;

        /// <summary>
        /// 标识是否读取失败
        /// </summary>
        private bool _readFail = false;

        /// <summary>
        /// 刷新信息完成
        /// </summary>
        private bool _isFinshRefresh = true;

        /// <summary>
        /// 已回读的发卡版本信息硬件种类序列
        /// </summary>
        private Dictionary<int, VersionStatisticalInfo> _senderMCUVersionInfo = new Dictionary<int, VersionStatisticalInfo>();

        /// <summary>
        /// 已回读的FPGA版本信息硬件种类序列
        /// </summary>
        private Dictionary<int, VersionStatisticalInfo> _senderFPGAVersionInfo = new Dictionary<int, VersionStatisticalInfo>();

        /// <summary>
        /// 已回读的收卡FPGA版本信息硬件种类序列
        /// </summary>
        private Dictionary<int, VersionStatisticalInfo> _scanerFPGAVersionInfo = new Dictionary<int, VersionStatisticalInfo>();

        /// <summary>
        /// 已回读的收卡MCU版本信息硬件种类序列
        /// </summary>
        private Dictionary<int, VersionStatisticalInfo> _scanerMCUVersionInfo = new Dictionary<int, VersionStatisticalInfo>();

        /// <summary>
        /// 已回读的灯板MCU版本信息硬件种类序列
        /// </summary>
        private Dictionary<int, VersionStatisticalInfo> _moudelMcuVersionInfo = new Dictionary<int, VersionStatisticalInfo>();

        /// <summary>
        /// 记录显示界面的
        /// </summary>
        private Dictionary<string, int> _scanerCountDic = new Dictionary<string, int>();
        /// <summary>
        /// Receiver MCU item counts per version key, upper-cased. It must be cleared whenever the
        /// tree is, because a version whose node is missing is counted with Dictionary.Add, which
        /// throws on a key left over from an earlier read.
        /// </summary>
        private Dictionary<string, int> _scanerCountDicMCU = new Dictionary<string, int>();
        /// <summary>
        /// Receiver FPGA item counts per upper-cased version key; same clearing rule as the MCU
        /// counters.
        /// </summary>
        private Dictionary<string, int> _scanerCountDicFPGA = new Dictionary<string, int>();


        /// <summary>
        /// Module MCU item counts per version key; cleared with the tree before each read.
        /// </summary>
        private Dictionary<string, int> _moduleCountDicMCU = new Dictionary<string, int>();

        /// <summary>
        /// Sender MCU item counts per version key. Both AddSendMcuInfo and AddSenderMcuInfo1 use
        /// it, but only one of them runs per batch, chosen by the sender FPGA flag.
        /// </summary>
        private Dictionary<string, int> _senderCountDicMCU = new Dictionary<string, int>();
        /// <summary>
        /// Sender FPGA item counts per version key, used only in the sender FPGA layout.
        /// </summary>
        private Dictionary<string, int> _senderCountDicFPGA = new Dictionary<string, int>();

        /// <summary>
        /// 3D emitter MCU item counts per version key.
        /// </summary>
        private Dictionary<string, int> _senderCountDic3DMCU = new Dictionary<string, int>();
        /// <summary>
        /// 3D emitter FPGA item counts per version key.
        /// </summary>
        private Dictionary<string, int> _senderCountDic3DFPGA = new Dictionary<string, int>();
        /// <summary>
        /// The processing window that exists between ShowProcessForm and CloseProcessForm. It is
        /// protected so that a derived control overriding those two methods can share it.
        /// </summary>
        protected Form_ProcessingEx _processForm = null;
        private bool _isReFreshAll = true;




        #endregion

        #region 定义属性

        /// <summary>
        /// 代理类
        /// </summary>
        private ILCTServerBaseProxy _lctServerProxy = null;

        /// <summary>
        /// Must be set before a refresh. Its EquipmentTable is looked up by PortName, both to check
        /// the port configuration and to read the ModuleID that decides asynchronous mode.
        /// </summary>
        public ILCTServerBaseProxy LCTServerProxy
        {
            get { return _lctServerProxy; }
            set { _lctServerProxy = value; }
        }

        /// <summary>
        /// While this is null, a refresh click returns without showing any message.
        /// </summary>
        private ReadVisionInfo _visionInf = null;
        /// <summary>
        ///  可用于扩展硬件连接信息表
        /// </summary>
        public ReadVisionInfo VisionInf
        {
            get { return _visionInf; }
            set { _visionInf = value; }
        }

        /// <summary>
        /// Must be assigned before the first refresh gets past its checks, because the click
        /// handler subscribes to its events and sets its fields without a null check. The
        /// subscriptions made by this control stay on this instance, so replacing it later leaves
        /// them on the old reader.
        /// </summary>
        private HWVersionInfoRead _hwVersionInfo = null;
        /// <summary>
        /// 设置或获取硬件版本信息回读对象
        /// </summary>
        public HWVersionInfoRead HWVersionInfo
        {
            get { return _hwVersionInfo; }
            set { _hwVersionInfo = value; }
        }



        /// <summary>
        /// Key into EquipmentTable and the argument passed to ReadVersionInformation. An empty name
        /// makes a refresh show the port configuration warning.
        /// </summary>
        private string _portName = "";
        /// <summary>
        /// 端口名
        /// </summary>
        public string PortName
        {
            get { return _portName; }
            set { _portName = value; }
        }

        /// <summary>
        /// Starts as true, so a refresh does nothing until the host sets this to false.
        /// </summary>
        private bool _isDemoMode = true;
        /// <summary>
        /// 是否演示模式
        /// </summary>
        public bool IsDemoMode
        {
            get { return _isDemoMode; }
            set { _isDemoMode = value; }
        }

        /// <summary>
        /// When true, a refresh shows the "service not running" warning instead of reading.
        /// </summary>
        private bool _isNoHardware = false;
        /// <summary>
        /// 当前是否已经找到硬件
        /// </summary>
        public bool IsNoHardware
        {
            get { return _isNoHardware; }
            set { _isNoHardware = value; }
        }

        /// <summary>
        /// Chooses the format of location strings and which selectors are visible. For A10DNS_Exp
        /// it also keeps the first group's children expanded after a read.
        /// </summary>
        private NSCardType _nSCardType = NSCardType.NS600E;   //裸发送卡类型
        /// <summary>
        /// 设置或获取 裸发送卡类型
        /// </summary>
        public NSCardType nSCardType
        {
            get { return _nSCardType; }
            set { _nSCardType = value; }
        }

        /// <summary>
        /// Chooses the tree layout. When true, the sender group gets MCU and FPGA sub-groups. When
        /// false, sender MCU versions hang directly under the group and SenderFPGA items are not
        /// shown.
        /// </summary>
        private bool _isReadSenderFPGAVersionInfo = false;   //获取是否从发送卡回读FPGA版本
        /// <summary>
        /// 设置或获取 是否从发送卡回读FPGA版本
        /// </summary>
        public bool IsReadSenderFPGAVersionInfo
        {
            get { return _isReadSenderFPGAVersionInfo; }
            set { _isReadSenderFPGAVersionInfo = value; }
        }

        /// <summary>
        /// Recomputed from the ModuleID on every refresh and in UpdateVerAndRemarkDisplay whenever
        /// the port is in the equipment table, so a value set through the property is overwritten
        /// in that case.
        /// </summary>
        private bool _isAsynchronous = false;
        /// <summary>
        /// 设置或获取 是否为异步通讯
        /// </summary>
        public bool IsAsynchronous
        {
            get { return _isAsynchronous; }
            set { _isAsynchronous = value; }
        }

        /// <summary>
        /// 更新信息事件
        /// </summary>
        public event UpdateUserMessageEventHandler UpdateUserMessageEvent;

        /// <summary>
        /// 刷新硬件信息完成事件
        /// </summary>
        public event UpdateUserMessageEventHandler EndRreshInfoEvent;

        /// <summary>
        /// 开始刷新硬件信息时触发事件
        /// </summary>
        public event UpdateUserMessageEventHandler BegainRreshInfoEvent;

        #endregion
        /// <summary>
        /// Becomes true after the first subscription, so each later click unsubscribes the handlers
        /// before subscribing them again. Without that pairing, each click would add another
        /// handler and every batch would be counted once per click.
        /// </summary>
        private bool _isRegisterRefreshEvent = false;
        #region UserControl接口方法

        /// <summary>
        /// Builds the controls and caches label strings without a port, proxy or font adjuster.
        /// UpdateFont attaches an adjuster on first use.
        /// </summary>
        public UC_HWVersionInfo()
        {
            InitializeComponent();
            LoadCurLanguage();   //更新指定对象语言
        }

        /// <summary>
        /// Attaches a FontAdjuster and also stores it in the static FontAdjuster field, so that
        /// field holds the adjuster of the most recently constructed control of this kind.
        /// </summary>
        public UC_HWVersionInfo(string portName, ReadVisionInfo visonInf, ILCTServerBaseProxy lctServerProxy)
        {
            InitializeComponent();
            _portName = portName;
            _visionInf = visonInf;
            _lctServerProxy = lctServerProxy;
            _fontAdjuster = new FontAdjuster();
            _fontAdjuster.Attach(this);
            FontAdjuster = _fontAdjuster;
            LoadCurLanguage();   //更新指定对象语言
        }



        #endregion

        #region 依赖属性

        //该属性为窗体时窗体调用
        public static FontAdjuster FontAdjuster = null;

        /// <summary>
        /// Per-instance adjuster. It stays null after the parameterless constructor until
        /// UpdateFont creates one.
        /// </summary>
        private FontAdjuster _fontAdjuster = null;

        #endregion

        #region UC_HWVersionInfo_Load
        private void UC_HWVersionInfo_Load(object sender, EventArgs e)
        {
        }
        #endregion

        #region UpdateFont
        /// <summary>
        /// 更新控件字体
        /// </summary>
        /// <param name="font">字体</param>
        /// <returns>成功返回真，失败返回假</returns>
        public bool UpdateFont(Font font)
        {
            // Creates and attaches an adjuster on first use, which covers instances built with the
            // parameterless constructor.
            if (_fontAdjuster == null)
            {
                _fontAdjuster = new FontAdjuster();
                _fontAdjuster.Attach(this);
            }
            _fontAdjuster.UpdateFont(font);
            // The result is true on every path, so callers cannot learn of a failure from it.
            return true;
        }
        #endregion
        #region UpdateLanguage
        /// <summary>
        /// Reads the UC_HWVersionInfo_String section into the static _hsLang, which all instances
        /// share, and points this instance's table at it. Control captions are refreshed first,
        /// then the cached message and node label strings. Nodes already in the tree keep the keys
        /// they were created with, so a language change affects only nodes added afterwards.
        /// </summary>
        public bool UpdateLanguage(string langFileName, string proxyLangFileName)
        {
            // 根据指定的资源文件名更新通讯口通用语言
            _langFileName = langFileName;
            ProxyLangName = proxyLangFileName;
            MultiLanguageUtils.ReadLanguageResource(langFileName, "UC_HWVersionInfo_String", ref _hsLang);
            _hsLangTable = _hsLang;
            UpdateUIText();    //更新界面中显示元素的语言
            LoadCurLanguage();   //更新指定对象语言
            return true;
        }

        /// <summary>
        /// 更新界面中显示元素的语言
        /// </summary>
        private void UpdateUIText()
        {
            // 更新控件语言
            string strValue = "";
            // Each caption follows the same pattern: look the key up in the current table and fall
            // back to the built-in Chinese text when the lookup reports failure.
            if (!CustomTransform.GetLanguageString("button_clear1", _hsLangTable, out strValue))
            {
                strValue = "清空";
            }
            button_Clear1.Text = strValue;

            if (!CustomTransform.GetLanguageString("button_refreshver1", _hsLangTable, out strValue))
            {
                strValue = "刷新";
            }
            button_RefreshVer1.Text = strValue;

            if (!CustomTransform.GetLanguageString("groupBox_info1", _hsLangTable, out strValue))
            {
                strValue = "信息显示";
            }
            groupBox_Info1.Text = strValue;

            if (!CustomTransform.GetLanguageString("groupBox_verinfo1", _hsLangTable, out strValue))
            {
                strValue = "硬件程序版本信息";
            }
            groupBox_Verinfo1.Text = strValue;

            if (!CustomTransform.GetLanguageString("label_port1", _hsLangTable, out strValue))
            {
                strValue = "网口";
            }
            label_Port1.Text = strValue;

            if (!CustomTransform.GetLanguageString("label_scanerbo1", _hsLangTable, out strValue))
            {
                strValue = "接收卡";
            }
            label_ScanerBo1.Text = strValue;

            if (!CustomTransform.GetLanguageString("label_sendbo1", _hsLangTable, out strValue))
            {
                strValue = "发送卡";
            }
            label_SendBo1.Text = strValue;

            if (!CustomTransform.GetLanguageString("radiobutton_refreshall1", _hsLangTable, out strValue))
            {
                strValue = "刷新所有";
            }
            radioButton_RefreshAll1.Text = strValue;

            if (!CustomTransform.GetLanguageString("radiobutton_refreshsingle1", _hsLangTable, out strValue))
            {
                strValue = "指定刷新";
            }
            radioButton_RefreshSingle1.Text = strValue;

            if (!CustomTransform.GetLanguageString("checkbox_moduleboardmcu1", _hsLangTable, out strValue))
            {
                strValue = "刷新灯板MCU";
            }
            checkBox_ModuleBoardMCU1.Text = strValue;
        }



        //更新当前语言
        private void LoadCurLanguage()
        {
            //CurrentControllerAddr
            if (!CustomTransform.GetLanguageString("CurrentControllerAddr", _hsLangTable, out _strCurrentControllerAddr))
            {
                // Every cached string in this method follows one pattern: use the table entry when
                // it is found, otherwise a fixed default. The constructors call this before any
                // table is loaded, so at that point the values depend on what the lookup does with
                // a null table.
                _strCurrentControllerAddr = "当前控制器地址:";
            }
            //ReadNovaProHDEdit
            if (!CustomTransform.GetLanguageString("ReadSenderEdit", _hsLangTable, out _strReadNovaProHDEdit))
            {
                _strReadNovaProHDEdit = "读发送卡程序版本";
            }
            //ReadFPGAEdit
            if (!CustomTransform.GetLanguageString("ReadSenderFPGAEdit", _hsLangTable, out _strReadFPGAEdit))
            {
                _strReadFPGAEdit = "读发送卡FPGA程序版本";
            }
            //.ReadScanerFPGAEdit
            if (!CustomTransform.GetLanguageString("ReadScanerFPGAEdit", _hsLangTable, out _strReadScanerFPGAEdit))
            {
                _strReadScanerFPGAEdit = "读接收卡FPGA程序版本";
            }
            //.ReadModuleMCUEdit
            if (!CustomTransform.GetLanguageString("ReadModuleMCUEdit", _hsLangTable, out _strReadModuleMCUEdit))
            {
                _strReadModuleMCUEdit = "读灯板MCU程序版本";
            }
            //.ReadScanerMCUEdit
            if (!CustomTransform.GetLanguageString("ReadScanerMCUEdit", _hsLangTable, out _strReadScanerMCUEdit))
            {
                _strReadScanerMCUEdit = "读接收卡MCU程序版本";
            }

            //ReadSender3DMCUEdit
            if (!CustomTransform.GetLanguageString("ReadSender3DMCUEdit", _hsLangTable, out _strReadSender3DMCUEdit))
            {
                _strReadSender3DMCUEdit = "读3D发射器MCU程序版本";
            }
            //.ReadSender3DFPGAEdit
            if (!CustomTransform.GetLanguageString("ReadSender3DFPGAEdit", _hsLangTable, out _strReadSender3DFPGAEdit))
            {
                _strReadSender3DFPGAEdit = "读3D发射器FPGA程序版本";
            }

            //Succeed
            if (!CustomTransform.GetLanguageString("Succeed", _hsLangTable, out _strSucceed))
            {
                _strSucceed = "成功";
            }
            //Failed
            if (!CustomTransform.GetLanguageString("Failed", _hsLangTable, out _strFailed))
            {
                _strFailed = "失败";
            }
            //Remarks
            if (!CustomTransform.GetLanguageString("Remarks", _hsLangTable, out _strRemarks))
            {
                _strRemarks = "备注： ";
            }

            //.SenderCardPosition
            if (!CustomTransform.GetLanguageString("SenderCardPosition", _hsLangTable, out _strSenderCardPosition))
            {
                _strSenderCardPosition = "位置：发送卡";
            }
            //SenderCard
            if (!CustomTransform.GetLanguageString("SendBo", _hsLangTable, out _strSenderCard))
            {
                _strSenderCard = "发送卡";
            }
            //Port
            if (!CustomTransform.GetLanguageString("Port", _hsLangTable, out _strPortNum))
            {
                _strPortNum = "输出口";
            }
            //ScanerCard
            if (!CustomTransform.GetLanguageString("ScanerBo", _hsLangTable, out _strScanerCard))
            {
                _strScanerCard = "接收卡";
            }
            //Total
            if (!CustomTransform.GetLanguageString("Total", _hsLangTable, out _strTotal))
            {
                // Unlike the other fallbacks, this default is the English word, which ends up in
                // every node's count text.
                _strTotal = "Total";
            }
            //HWInfo
            if (!CustomTransform.GetLanguageString("HWInfo", _hsLangTable, out _strHwInfo))
            {
                _strHwInfo = "硬件版本信息";
            }
            if (!CustomTransform.GetLanguageString("ScanerCardFPGA", _hsLangTable, out _strScanerCardFPGA))
            {
                _strScanerCardFPGA = "接收卡FPGA";
            }
            if (!CustomTransform.GetLanguageString("ScanerCardMCU", _hsLangTable, out _strScanerCardMcu))
            {
                _strScanerCardMcu = "接收卡MCU";
            }
            if (!CustomTransform.GetLanguageString("ModuleMCU", _hsLangTable, out moduleMcu))
            {
                moduleMcu = "灯板MCU";
            }
            if (!CustomTransform.GetLanguageString("Number", _hsLangTable, out bus))
            {
                bus = "bus";
            }
            if (!CustomTransform.GetLanguageString("ModuelCount", _hsLangTable, out number))
            {
                number = "number";
            }
            if (!CustomTransform.GetLanguageString("ScannerBoardPosition", _hsLangTable, out _position))
            {
                _position = "位置:";
            }

            if (!CustomTransform.GetLanguageString("SenderCardFPGA", _hsLangTable, out _strSenderCardFPGA))
            {
                _strSenderCardFPGA = "发送卡FPGA";
            }
            if (!CustomTransform.GetLanguageString("SenderCardMCU", _hsLangTable, out _strSenderCardMcu))
            {
                _strSenderCardMcu = "发送卡MCU";
            }
            if (!CustomTransform.GetLanguageString("Sender3DCard", _hsLangTable, out _strSender3D))
            {
                _strSender3D = "3D发射器";
            }
            if (!CustomTransform.GetLanguageString("Sender3DFPGA", _hsLangTable, out _strSender3DFPGA))
            {
                _strSender3DFPGA = "3D发射器FPGA";
            }
            if (!CustomTransform.GetLanguageString("Sender3DMCU", _hsLangTable, out _strSender3DMcu))
            {
                _strSender3DMcu = "3D发射器MCU";
            }
        }

        #endregion
        // 刷新硬件程序版本信息页面显示
        /// <summary>
        /// 刷新按钮 点击
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void button_RefreshVer_Click(object sender, EventArgs e)
        {
            // Calls itself again on the UI thread and returns, so everything below runs on the
            // thread that owns the controls.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.button_RefreshVer_Click(sender, e);
                }));


                return;
            }
            // Serialises refresh requests made on this control, so the checks, the reset of the
            // tree and the start of the read happen as one step.
            lock (this)  //避免用多线程操作此对话框
            {
                // In demo mode, or without a read-back descriptor, the click is ignored with no
                // message.
                if (_isDemoMode || _visionInf == null)
                {
                    return;
                }
                // With no proxy, or with the no-hardware flag set, a localised warning is shown
                // and nothing is read.
                if (_lctServerProxy == null || _isNoHardware == true)
                {
                    string strMsg = "";   //服务未开启时候
                    if (!CustomTransform.GetLanguageString("ServerEixt", _hsLangTable, out strMsg))
                    {
                        strMsg = "LCT服务未正确启动或已经退出，无法执行此操作";
                    }
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, strMsg, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);

                    return;
                }
                // The port is rejected with a warning when its name is empty, when it is missing
                // from the equipment table, or when its entry reports no equipment types.
                if (string.IsNullOrEmpty(_portName) || !_lctServerProxy.EquipmentTable.ContainsKey(_portName)
                                                   || _lctServerProxy.EquipmentTable[_portName].EquipTypeCount <= 0)
                {
                    string strMsg = "";   //配置出错时
                    if (!CustomTransform.GetLanguageString("PortConfilError", _hsLangTable, out strMsg))
                    {
                        strMsg = "串口配置出错！";
                    }
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, strMsg, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                    return;
                }
                // Hardware judged asynchronous from its ModuleID can only be read as a whole. The
                // specific-card option is disabled, Refresh all is checked and the three selectors
                // are reset to 1, so the addresses sent below are all 0.
                if (_lctServerProxy != null && _lctServerProxy.EquipmentTable.ContainsKey(_portName))
                {
                    int id = _lctServerProxy.EquipmentTable[_portName].ModuleID;
                    if (HardwareInfoList.IsAsynchronous(id) == true)
                    {
                        int portNumber = CustomTransform.GetPortNumber(id);
                        _isAsynchronous = true;
                        radioButton_RefreshSingle1.Enabled = false;
                        radioButton_RefreshAll1.Checked = true;
                        numericUpDown_SenderBo.Value = 1;
                        numericUpDown_Port.Value = 1;
                        numericUpDown_ScanerBo.Value = 1;
                    }
                    else
                    {
                        _isAsynchronous = false;
                    }

                }

                string str = "";   //开始刷新硬版本件信息提示
                if (!CustomTransform.GetLanguageString("FreshHWInfo", _hsLangTable, out str))
                {
                    str = "正在刷新硬件程序版本信息...";
                }


                _isReFreshAll = radioButton_RefreshAll1.Checked;   //是否刷新所有板卡

                // Removes the handlers added by the previous click before adding them again. This
                // keeps exactly one subscription of each handler on the reader.
                if (_isRegisterRefreshEvent)  //对象初始化时为假
                {
                    _hwVersionInfo.OnCompletedReadAllResultEvent -= new CompletedMcuResultEventHandler(CompletedReadAllResultEvent);  //反注册
                    _hwVersionInfo.ReadVersionResEvent -= new HWVersionInfoRead.ReadInfoEventHandler(CompeltedReadVersion);   //反注册
                    _hwVersionInfo.ReadPositionInfoEvent -= new ReadHWProstionInfoEventHander(CompletedReadPositionInfo); //反注册                    
                }

                _hwVersionInfo.OnCompletedReadAllResultEvent += new CompletedMcuResultEventHandler(CompletedReadAllResultEvent);  //注册
                _hwVersionInfo.ReadVersionResEvent += new HWVersionInfoRead.ReadInfoEventHandler(CompeltedReadVersion);   //注册
                _hwVersionInfo.ReadPositionInfoEvent += new ReadHWProstionInfoEventHander(CompletedReadPositionInfo); //注册

                _isRegisterRefreshEvent = true;
                // Listeners are told before the controls are disabled and the progress window
                // appears; the listener runs asynchronously and may still be running when the read
                // starts.
                OnBegainRreshInfoEvent(this, new UpdateUserMessageEventArgs());
                // Disables the refresh button and the module MCU check box. Update_UI_Status(true)
                // in the completion path enables them again.
                Update_UI_Status(false); //读取时不允许修改

                ShowProcessForm(str, false); //显示进度条


                // The tree and all counters are cleared together. The Add*Info methods add a
                // counter with Dictionary.Add when no node exists for a version, so a counter left
                // from the previous read would make that Add throw.
                _senderMCUVersionInfo.Clear();
                _senderCountDicFPGA.Clear();
                _senderFPGAVersionInfo.Clear();
                _scanerFPGAVersionInfo.Clear();
                TreeView_HWVersionInfo.Nodes.Clear();
                _scanerCountDic.Clear();
                _scanerCountDicMCU.Clear();
                _senderCountDicFPGA.Clear();
                _scanerCountDicFPGA.Clear();
                _moduleCountDicMCU.Clear();


                _senderCountDicMCU.Clear();
                _senderCountDic3DFPGA.Clear();
                _senderCountDic3DMCU.Clear();

                //硬件全部信息获取
                _hwVersionInfo.IsAsynchronous = _isAsynchronous;                   //是否为异步通讯
                // Selectors are one-based in the UI and zero-based for the reader: sender 3
                // becomes 2 and port 1 becomes 0. The casts keep the byte range for sender (1..255
                // gives 0..254) and port (1..64 gives 0..63), and the ushort range for receiver
                // (1..65535 gives 0..65534).
                _hwVersionInfo.SenderAddr = (byte)((byte)numericUpDown_SenderBo.Value - 1); //发送卡地址
                _hwVersionInfo.PortAddr = (byte)((byte)numericUpDown_Port.Value - 1);   //端口地址
                _hwVersionInfo.ScanderAddr = (ushort)((ushort)numericUpDown_ScanerBo.Value - 1); //接收卡地址
                //硬件全部信息获取                
                _hwVersionInfo.IsRefreshAll = radioButton_RefreshAll1.Checked;     //获取是否刷新全部
                _hwVersionInfo.IsReadModuleMCUFile = checkBox_ModuleBoardMCU1.Checked;  //获取是否回读灯板MCU文件
                _hwVersionInfo.IsReadSenderFPGAVersionInfo = _isReadSenderFPGAVersionInfo;   //获取是否从发送卡回读FPGA版本

                _hwVersionInfo.nSCardType = _nSCardType;   //裸发送卡类型
                // Starts the read. Results come back through the three handlers subscribed above,
                // possibly on another thread, which is why each handler marshals to the UI thread
                // before it touches a control.
                _hwVersionInfo.ReadVersionInformation(_portName);   //启动读信息
            }
        }


        /// <summary>
        /// Runs once the whole read has finished. It notifies listeners, applies the default
        /// expansion to the finished tree, closes the progress window and re-enables the controls.
        /// The tree is laid out before the progress window closes.
        /// </summary>
        private void CompletedReadAllResultEvent(object sender, CompletedMcuResultEventArgs e)     //ReadVersionInformationCompletedEvent不使用
        {
            if (_bFormColse == true)
            {
                return;   //
            }
            OnEndRreshInfoEvent(this, new UpdateUserMessageEventArgs());
            SetHWVersionInfo();  //加载默认TreeView  

            CloseProcessForm();
            Update_UI_Status(true);  //启动读下一个信息
        }

        #region Update_UI_Status跨线程更新控件
        /// <summary>
        /// 更新是否可操作界面控件
        /// </summary>
        /// <param name="isComplete">指示块读出成功或失败</param>
        public void Update_UI_Status(bool isComplete)
        {
            // Marshals to the UI thread. A true argument enables the refresh button and the module
            // MCU check box, false disables them; the radio buttons and selectors are not touched
            // here.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.Update_UI_Status(isComplete);
                }));

                return;
            }

        
            button_RefreshVer1.Enabled = isComplete;   //刷新硬件程序版本信息按规则显示
            checkBox_ModuleBoardMCU1.Enabled = isComplete;

        }
        #endregion
       

        /// <summary> 
        /// 更新显示信息
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void OnUpdateUserMessageEvent(object sender, UpdateUserMessageEventArgs e)
        {
            if (_bFormColse == true)
            {
                return;
            }
            // 检查更新面板用户信息更新事件是否注册
            if (UpdateUserMessageEvent != null)
            {
                 UpdateUserMessageEvent(sender, e);
                Update_UI_Status(true);  //启动读下一个信息


                // 事件注销清空
                UpdateUserMessageEvent = null;
            }
        }

        /// <summary>
        /// Only when there is a subscriber does this re-enable the controls, fire the event and
        /// mark the refresh finished. The event is started with delegate BeginInvoke, so its
        /// handler runs on a thread-pool thread and must marshal itself if it touches controls.
        /// </summary>
        private void OnEndRreshInfoEvent(object sender, UpdateUserMessageEventArgs e)
        {
            if (EndRreshInfoEvent != null)
            {
                Update_UI_Status(true);


                EndRreshInfoEvent.BeginInvoke(sender, e, null, null);
                _isFinshRefresh = true;

            }
        }

        /// <summary>
        /// _isFinshRefresh is cleared only when something listens to the begin event, so IsExit
        /// reports a refresh in progress only for controls that have such a listener.
        /// </summary>
        private void OnBegainRreshInfoEvent(object sender, UpdateUserMessageEventArgs e)
        {           
            if (BegainRreshInfoEvent != null)
            {
                _isFinshRefresh = false;
                BegainRreshInfoEvent.BeginInvoke(sender, e, null, null);
            }
        }

        /// <summary>
        /// 更新进度条数据
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void CompeltedLoadProgramProgressEvent(object sender, CompletedLoadProgramProgressEventArgs e)
        {
            if (_bFormColse == true)
            {
                return;
            }
            _programProgressBarValue = (int)(e.LoadProgramProgress * 100);
        }

        int _programProgressBarValue = 0;      //进度条值
        int _portCount;   //发送口数量

        /// <summary>
        /// 回读到一组版本信息时加入TreeView
        /// </summary>
        /// <param name="sender">发送卡信息</param>
        /// <param name="info">版本信息</param>
        private void CompeltedReadVersion(SenderInfo sender, VersionCont info)
        {
            // The reader calls this for each batch of version items. Off the UI thread it uses the
            // blocking Invoke, so the reader waits until the batch is in the tree. The sender
            // argument is passed along but plays no part in building nodes.
            if (!this.InvokeRequired)
            {
                AddTreeNodes1(info);
            }
            else
            {
                UpdateVersionInf updateVersionInf = new UpdateVersionInf(CompeltedReadVersion);
                this.Invoke(updateVersionInf, new object[] { sender, info });
            }
        }

        /// <summary>
        /// 加载默认TreeView  
        /// </summary>
        private void SetHWVersionInfo()
        {
            if (this.InvokeRequired)
            {
                SetTreeViewDefault treeViewDefault = new SetTreeViewDefault(SetHWVersionInfo);
                this.Invoke(treeViewDefault, new object[] { });

                return;
            }

            if (TreeView_HWVersionInfo != null)
            {
                // An empty read leaves no root node, so there is nothing to expand or select.
                if (TreeView_HWVersionInfo.Nodes.Count == 0)
                {
                   return;
                }
                //将节点全展开
                TreeView_HWVersionInfo.ExpandAll();

                // Tree levels are root, group (sender, receiver, 3D, module MCU), then either
                // sub-group or version, then version or location. Collapsing the fourth level
                // folds each version that sits under a sub-group, hiding its location list.
                // Location leaves have no children, and module MCU versions sit on the third
                // level, so those stay open.
                for (int index = 0; index < TreeView_HWVersionInfo.Nodes[0].Nodes.Count; index++)
                {

                    for (int row = 0; row < TreeView_HWVersionInfo.Nodes[0].Nodes[index].Nodes.Count; row++)
                    {

                        for (int col = 0; col < TreeView_HWVersionInfo.Nodes[0].Nodes[index].Nodes[row].Nodes.Count; col++)
                        {
                            TreeView_HWVersionInfo.Nodes[0].Nodes[index].Nodes[row].Nodes[col].Collapse();

                        }
                    }
                }
                // In the plain sender layout (no sender FPGA read, not A10DNS_Exp, not
                // asynchronous), versions sit directly under the root's first child, which is
                // treated as the sender group, so they are folded here as well.
                if (_isReadSenderFPGAVersionInfo == false && _nSCardType != NSCardType.A10DNS_Exp && _isAsynchronous==false)
                {
                    for (int i = 0; i < TreeView_HWVersionInfo.Nodes[0].Nodes[0].Nodes.Count; i++)
                    {
                        TreeView_HWVersionInfo.Nodes[0].Nodes[0].Nodes[i].Collapse();
                    }
                }
                // Selecting the root scrolls the tree back to its top after the expand and
                // collapse passes.
                TreeView_HWVersionInfo.SelectedNode = TreeView_HWVersionInfo.Nodes[0];
            }
        }

        /// <summary>
        /// TreeView加载硬件程序版本信息新方式（ADD  ComputeTreeView  compute）
        /// </summary>
        /// <param name="info">对象</param>
        private void AddTreeNodes1(VersionCont info)
        {
            // Re-invokes itself through a blocking Invoke when called off the UI thread, like the
            // other entry points that touch the tree.
            if (this.InvokeRequired)
            {
                Action<VersionCont> act = AddTreeNodes1;
                this.Invoke(act, new object[] { info });

                return;
            }

            if (TreeView_HWVersionInfo == null)
            {
                return;
            }

            // The root is created only for a non-empty batch. Each builder below reaches the root
            // only when its own list is non-empty, so an empty batch touches nothing.
            if (!this.TreeView_HWVersionInfo.Nodes.ContainsKey(_strHwInfo) && info.VersionList.Count > 0)
            {
                this.TreeView_HWVersionInfo.Nodes.Add(_strHwInfo, this._strHwInfo);
            }

            // The sender MCU builders differ in layout: with the FPGA flag, MCU and FPGA
            // sub-groups are used; without it, versions hang directly under the sender group.
            if (_isReadSenderFPGAVersionInfo == true)  //可以回读发送卡上的FPGA版本
            {
                List<VersionItem> listSenderMcu = info.VersionList.FindAll(x => x.VersionType == EVersionType.SenderMCU);
                AddSenderMcuInfo1(listSenderMcu);  //更新解析固件的发送版本信息到ADD区域   

                List<VersionItem> listSenderFPGA = info.VersionList.FindAll(x => x.VersionType == EVersionType.SenderFPGA);
                AddSenderFPGAInfo(listSenderFPGA);  //更新解析固件的发送版本信息到ADD区域  
            }
            else
            {
                List<VersionItem> listSenderMcu1 = info.VersionList.FindAll(x => x.VersionType == EVersionType.SenderMCU);
                AddSendMcuInfo(listSenderMcu1);  //更新解析固件的发送版本信息到ADD区域   
            }




            // Each hardware type is filtered from the same batch and handed to its own builder. A
            // builder given an empty list returns at once, so types absent from the batch create
            // no nodes.
            List<VersionItem> listScanerMcu = info.VersionList.FindAll(x => x.VersionType == EVersionType.ScanerMCU);
            AddScanderMcuInfo(listScanerMcu);  //更新解析固件的收卡MCU信息到ADD区域 num1

            List<VersionItem> listScanerFPGA = info.VersionList.FindAll(x => x.VersionType == EVersionType.ScanerFPGA);
            AddScanderFPGAInfo(listScanerFPGA);  //更新解析固件的收卡FPGA信息到ADD区域 num2

            // The 3D FPGA builder runs before the 3D MCU builder, so in one batch with both, the
            // FPGA sub-group at position 0 already exists when the MCU sub-group asks for position
            // 1.
            List<VersionItem> listScaner3DFPGA = info.VersionList.FindAll(x => x.VersionType == EVersionType.Sender3DFPGA);
            AddSender3DFPGAInfo(listScaner3DFPGA);  //更新解析固件的3D发射器FPGA信息到ADD区域

            List<VersionItem> listScaner3DMcu = info.VersionList.FindAll(x => x.VersionType == EVersionType.Sender3DMCU);
            AddSender3DMcuInfo(listScaner3DMcu);  //更新解析固件的3D发射器MCU信息到ADD区域

            List<VersionItem> listModuleMcu = info.VersionList.FindAll(x => x.VersionType == EVersionType.ModuleMCU);
            AddModuleMcuInfo(listModuleMcu);  //更新解析固件的灯板MCU信息到ADD区域 num3
        }
        /// <summary>
        /// Plain sender layout: each version node sits directly under the sender group and holds
        /// one leaf per sender location. This builder appends the sender group, while the other
        /// builders insert their groups at fixed positions.
        /// </summary>
        private void AddSendMcuInfo(List<VersionItem> senderList)
        {
            if (senderList.Count > 0)
            {
                if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes.ContainsKey(_strSenderCard))//发送卡1
                {
                    this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes.Add(this._strSenderCard, this._strSenderCard);//发送卡1
                }

                foreach (var item in senderList)//遍历所有端口（index就是端口号0123）
                {
                    string str1 = "V" + string.Format("{0} {1}", item.VersionName, this._strRemarks + item.Remark);
                    str1 = str1.Split(new char[] { '\0' })[0];

                    if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[this._strSenderCard].Nodes.ContainsKey(str1))//str1：V1.0.0  发送卡region/MCU
                    {
                        this._senderCountDicMCU.Add(str1, 1);

                        string str = "V" + item.VersionName + " " + this._strTotal + _senderCountDicMCU[str1].ToString() + "," + this._strRemarks + item.Remark;
                        str = str.Split(new char[] { '\0' })[0];

                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[this._strSenderCard].Nodes.Add(str1, str);
                        System.Diagnostics.Debug.WriteLine(str);
                    }
                    else
                    {
                        _senderCountDicMCU[str1] += 1;

                        string str = "V" + item.VersionName + " " + this._strTotal + this._senderCountDicMCU[str1].ToString() + "," + this._strRemarks + item.Remark;
                        str = str.Split(new char[] { '\0' })[0];

                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[this._strSenderCard].Nodes[str1].Text = str;
                    }

                    VersionItem versionItem = item;
                    // Location leaf text is the sender position prefix plus SendName, e.g.
                    // "位置：发送卡1".
                    string strLocation = _strSenderCardPosition + versionItem.SendName;

                    string str2 = "V" + string.Format("{0} {1}", item.VersionName, this._strRemarks + item.Remark);
                    str2 = str2.Split(new char[] { '\0' })[0];


                    // Location leaves are de-duplicated by their text while the total counts every
                    // item, so one card reported twice raises the total without adding a second
                    // leaf.
                    if (this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[this._strSenderCard].Nodes.ContainsKey(str2))//接收卡2
                    {
                        if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[this._strSenderCard].Nodes[str1].Nodes.ContainsKey(strLocation))//V1.0.0
                        {
                            this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[this._strSenderCard].Nodes[str1].Nodes.Add(strLocation, strLocation);
                        }


                    }
                }
            }
        }

        /// <summary>
        /// Sender FPGA layout: the sender group is inserted at position 0 and the FPGA sub-group
        /// asks for position 1, after the MCU sub-group that AddSenderMcuInfo1 inserts at 0 earlier
        /// in the same batch.
        /// </summary>
        private void AddSenderFPGAInfo(List<VersionItem> senderFPGAList)//发送卡卡FPGA
        {
            if (senderFPGAList.Count > 0)
            {
                if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes.ContainsKey(_strSenderCard))//发送卡1
                {
                    this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes.Insert(0, this._strSenderCard, this._strSenderCard);//发送卡1
                }

                if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSenderCard].Nodes.ContainsKey(_strSenderCardFPGA))//发送卡FPGA
                {
                    this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSenderCard].Nodes.Insert(1, this._strSenderCardFPGA, this._strSenderCardFPGA);//发送卡FPGA
                }

                foreach (var item in senderFPGAList)//遍历所有端口（index就是端口号0123）
                {
                    string str1 = "V" + string.Format("{0} {1}", item.VersionName, this._strRemarks + item.Remark);
                    str1 = str1.Split(new char[] { '\0' })[0];

                    if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[this._strSenderCard].Nodes[_strSenderCardFPGA].Nodes.ContainsKey(str1))//V1.0.0 发送卡FPGA
                    {
                        this._senderCountDicFPGA.Add(str1, 1);

                        // A new version shows a literal count of 1, which matches the counter just
                        // added.
                        string str = "V" + item.VersionName + " " + this._strTotal + 1.ToString() + "," + this._strRemarks + item.Remark;
                        str = str.Split(new char[] { '\0' })[0];

                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSenderCard].Nodes[_strSenderCardFPGA].Nodes.Add(str1, str);
                        System.Diagnostics.Debug.WriteLine(str);
                    }
                    else
                    {
                        _senderCountDicFPGA[str1] += 1;

                        string str = "V" + item.VersionName + " " + this._strTotal + this._senderCountDicFPGA[str1].ToString() + "," + this._strRemarks + item.Remark;
                        str = str.Split(new char[] { '\0' })[0];

                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSenderCard].Nodes[_strSenderCardFPGA].Nodes[str1].Text = str;
                    }


                    VersionItem versionItem = item;
                    string strLocation = _strSenderCardPosition + versionItem.SendName;

                    // One leaf per distinct sender location under the version; repeats only raise
                    // the count.
                    if (!TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSenderCard].Nodes[_strSenderCardFPGA].Nodes[str1].Nodes.ContainsKey(strLocation))//发送卡
                    {
                        TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSenderCard].Nodes[_strSenderCardFPGA].Nodes[str1].Nodes.Add(strLocation, strLocation);
                    }


                }
            }
        }

        /// <summary>
        /// Sender FPGA layout, MCU half: the MCU sub-group is inserted at position 0 of the sender
        /// group. The counters are shared with AddSendMcuInfo, which does not run when this one
        /// does.
        /// </summary>
        private void AddSenderMcuInfo1(List<VersionItem> senderMcuList)//发送卡MCU
        {
            if (senderMcuList.Count > 0)
            {
                if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes.ContainsKey(_strSenderCard))//发送卡1
                {
                    this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes.Insert(0, this._strSenderCard, this._strSenderCard);//发送卡1
                }

                if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSenderCard].Nodes.ContainsKey(_strSenderCardMcu))//发送卡MCU
                {
                    this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSenderCard].Nodes.Insert(0, this._strSenderCardMcu, this._strSenderCardMcu);//发送卡MCU
                }

                foreach (var item in senderMcuList)//遍历所有端口（index就是端口号0123）
                {
                    string str1 = "V" + string.Format("{0} {1}", item.VersionName, this._strRemarks + item.Remark);
                    str1 = str1.Split(new char[] { '\0' })[0];

                    if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSenderCard].Nodes[_strSenderCardMcu].Nodes.ContainsKey(str1))//V1.0.0 发送卡MCU
                    {
                        this._senderCountDicMCU.Add(str1, 1);

                        string str = "V" + item.VersionName + " " + this._strTotal + 1.ToString() + "," + this._strRemarks + item.Remark;
                        str = str.Split(new char[] { '\0' })[0];

                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSenderCard].Nodes[_strSenderCardMcu].Nodes.Add(str1, str);
                        System.Diagnostics.Debug.WriteLine(str);
                    }
                    else
                    {
                        _senderCountDicMCU[str1] += 1;

                        string str = "V" + item.VersionName + " " + this._strTotal + this._senderCountDicMCU[str1].ToString() + "," + this._strRemarks + item.Remark;
                        str = str.Split(new char[] { '\0' })[0];

                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSenderCard].Nodes[_strSenderCardMcu].Nodes[str1].Text = str;
                    }


                    VersionItem versionItem = item;
                    string strLocation = _strSenderCardPosition + versionItem.SendName;

                    if (!TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSenderCard].Nodes[_strSenderCardMcu].Nodes[str1].Nodes.ContainsKey(strLocation))//发送卡
                    {
                        TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSenderCard].Nodes[_strSenderCardMcu].Nodes[str1].Nodes.Add(strLocation, strLocation);
                    }


                }
            }
        }

        /// <summary>
        /// Receiver MCU items: the receiver group asks for position 1, after the sender group, and
        /// its MCU sub-group is inserted at 0, ahead of the FPGA sub-group.
        /// </summary>
        private void AddScanderMcuInfo(List<VersionItem> scanderMcuList)//接收卡MCU
        {
            if (scanderMcuList.Count > 0)
            {
                if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes.ContainsKey(_strScanerCard))//接收卡2
                {
                    this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes.Insert(1, this._strScanerCard, this._strScanerCard);//接收卡2
                }

                if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strScanerCard].Nodes.ContainsKey(_strScanerCardMcu))//接收卡MCU
                {
                    this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strScanerCard].Nodes.Insert(0, this._strScanerCardMcu, this._strScanerCardMcu);//接收卡MCU
                }

                foreach (var item in scanderMcuList)//遍历所有端口（index就是端口号0123）
                {

                    string str1 = "V" + string.Format("{0} {1}", item.VersionName, this._strRemarks + item.Remark);
                    str1 = str1.Split(new char[] { '\0' })[0];

                    // A version is treated as new when either its node or its upper-cased counter
                    // is missing. Because the counter key is upper-cased, versions that differ
                    // only in letter case share one count.
                    if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strScanerCard].Nodes[_strScanerCardMcu].Nodes.ContainsKey(str1) || !_scanerCountDicMCU.ContainsKey(str1.ToUpper()))//V1.0.0 接收卡MCU
                    {
                        _scanerCountDicMCU.Add(str1.ToUpper(), 1);

                        string str = "V" + item.VersionName + " " + this._strTotal + 1.ToString() + "," + this._strRemarks + item.Remark;
                        str = str.Split(new char[] { '\0' })[0];

                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strScanerCard].Nodes[_strScanerCardMcu].Nodes.Add(str1, str);
                        System.Diagnostics.Debug.WriteLine(str);
                    }
                    else
                    {
                        _scanerCountDicMCU[str1.ToUpper()] += 1;

                        string str = "V" + item.VersionName + " " + this._strTotal + this._scanerCountDicMCU[str1.ToUpper()].ToString() + "," + this._strRemarks + item.Remark;
                        str = str.Split(new char[] { '\0' })[0];

                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strScanerCard].Nodes[_strScanerCardMcu].Nodes[str1].Text = str;
                    }


                    VersionItem versionItem = item;
                    // The leaf names sender, port and receiver, or only the receiver for
                    // A10DNS_Exp.
                    string strLocation = GetCardLocationString(versionItem.SendName, versionItem.NetName, versionItem.ScannerName);

                    if (!TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strScanerCard].Nodes[_strScanerCardMcu].Nodes[str1].Nodes.ContainsKey(strLocation))//接收卡2
                    {
                        TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strScanerCard].Nodes[_strScanerCardMcu].Nodes[str1].Nodes.Add(strLocation, strLocation);
                    }


                }
            }
        }
        /// <summary>
        /// Receiver FPGA items: the FPGA sub-group asks for position 1 of the receiver group, after
        /// the MCU sub-group.
        /// </summary>
        private void AddScanderFPGAInfo(List<VersionItem> scanderFPGAList)//接收卡FPGA
        {
            if (scanderFPGAList.Count > 0)
            {
                if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes.ContainsKey(_strScanerCard))//接收卡2
                {
                    this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes.Insert(1, this._strScanerCard, this._strScanerCard);//接收卡1
                }
                if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strScanerCard].Nodes.ContainsKey(_strScanerCardFPGA))//接收卡FPGA
                {
                    this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strScanerCard].Nodes.Insert(1, this._strScanerCardFPGA, this._strScanerCardFPGA);//接收卡
                }

                foreach (var item in scanderFPGAList)//遍历所有端口（index就是端口号0123）
                {

                    string str1 = "V" + string.Format("{0} {1}", item.VersionName, this._strRemarks + item.Remark);
                    str1 = str1.Split(new char[] { '\0' })[0];

                    // Same rule as for receiver MCU: a missing node or a missing upper-cased
                    // counter starts the count at 1.
                    if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strScanerCard].Nodes[_strScanerCardFPGA].Nodes.ContainsKey(str1) || !_scanerCountDicFPGA.ContainsKey(str1.ToUpper()))//V1.0.0 接收卡FPGA
                    {
                        _scanerCountDicFPGA.Add(str1.ToUpper(), 1);

                        string str = "V" + item.VersionName + " " + this._strTotal + 1.ToString() + "," + this._strRemarks + item.Remark;
                        str = str.Split(new char[] { '\0' })[0];

                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strScanerCard].Nodes[_strScanerCardFPGA].Nodes.Add(str1, str);
                        System.Diagnostics.Debug.WriteLine(str);
                    }
                    else
                    {
                        _scanerCountDicFPGA[str1.ToUpper()] += 1;

                        string str = "V" + item.VersionName + " " + this._strTotal + _scanerCountDicFPGA[str1.ToUpper()].ToString() + "," + this._strRemarks + item.Remark;
                        str = str.Split(new char[] { '\0' })[0];

                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strScanerCard].Nodes[_strScanerCardFPGA].Nodes[str1].Text = str;
                    }

                    VersionItem versionItem = item;
                    string strLocation = GetCardLocationString(versionItem.SendName, versionItem.NetName, versionItem.ScannerName);

                    if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strScanerCard].Nodes[_strScanerCardFPGA].Nodes[str1].Nodes.ContainsKey(strLocation))//接收卡2
                    {
                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strScanerCard].Nodes[_strScanerCardFPGA].Nodes[str1].Nodes.Add(strLocation, strLocation);
                    }

                }
            }
        }

        /// <summary>
        /// 3D emitter MCU items: the 3D group asks for position 2, after the sender and receiver
        /// groups, and the MCU sub-group asks for position 1, after the FPGA sub-group.
        /// </summary>
        private void AddSender3DMcuInfo(List<VersionItem> scanderMcuList)//3D发射卡MCU
        {
            if (scanderMcuList.Count > 0)
            {
                if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes.ContainsKey(_strSender3D))//3D发射器
                {
                    this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes.Insert(2, this._strSender3D, this._strSender3D);//3D发射器
                }

                if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSender3D].Nodes.ContainsKey(_strSender3DMcu))//3D发射器MCU
                {
                    this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSender3D].Nodes.Insert(1, this._strSender3DMcu, this._strSender3DMcu);//3D发射器MCU
                }

                foreach (var item in scanderMcuList)//遍历所有端口（index就是端口号0123）
                {

                    string str1 = "V" + string.Format("{0} {1}", item.VersionName, this._strRemarks + item.Remark);
                    str1 = str1.Split(new char[] { '\0' })[0];

                    if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSender3D].Nodes[_strSender3DMcu].Nodes.ContainsKey(str1))//V1.0.0 3D发射器MCU
                    {
                        _senderCountDic3DMCU.Add(str1, 1);

                        string str = "V" + item.VersionName + " " + this._strTotal + 1.ToString() + "," + this._strRemarks + item.Remark;
                        str = str.Split(new char[] { '\0' })[0];

                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSender3D].Nodes[_strSender3DMcu].Nodes.Add(str1, str);
                        System.Diagnostics.Debug.WriteLine(str);
                    }
                    else
                    {
                        _senderCountDic3DMCU[str1] += 1;

                        string str = "V" + item.VersionName + " " + this._strTotal + this._senderCountDic3DMCU[str1].ToString() + "," + this._strRemarks + item.Remark;
                        str = str.Split(new char[] { '\0' })[0];

                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSender3D].Nodes[_strSender3DMcu].Nodes[str1].Text = str;
                    }


                    VersionItem versionItem = item;
                    // 3D locations use the 3D emitter label for the last part instead of the
                    // receiver card label.
                    string strLocation = GetSender3DLocationString(versionItem.SendName, versionItem.NetName, versionItem.ScannerName);

                    if (!TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSender3D].Nodes[_strSender3DMcu].Nodes[str1].Nodes.ContainsKey(strLocation))
                    {
                        TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSender3D].Nodes[_strSender3DMcu].Nodes[str1].Nodes.Add(strLocation, strLocation);
                    }


                }
            }
        }

        /// <summary>
        /// 3D emitter FPGA items: the FPGA sub-group is inserted at position 0 of the 3D group, and
        /// the counters are case-sensitive, unlike the receiver ones.
        /// </summary>
        private void AddSender3DFPGAInfo(List<VersionItem> scanderMcuList)
        {
            if (scanderMcuList.Count > 0)
            {
                if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes.ContainsKey(_strSender3D))//3D发射器
                {
                    this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes.Insert(2, this._strSender3D, this._strSender3D);//3D发射器
                }

                if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSender3D].Nodes.ContainsKey(_strSender3DFPGA))//3D发射器FPGA
                {
                    this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSender3D].Nodes.Insert(0, this._strSender3DFPGA, this._strSender3DFPGA);//3D发射器FPGA
                }

                foreach (var item in scanderMcuList)//遍历所有端口（index就是端口号0123）
                {

                    string str1 = "V" + string.Format("{0} {1}", item.VersionName, this._strRemarks + item.Remark);
                    str1 = str1.Split(new char[] { '\0' })[0];

                    if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSender3D].Nodes[_strSender3DFPGA].Nodes.ContainsKey(str1))//V1.0.0 3D发射器FPGA
                    {
                        _senderCountDic3DFPGA.Add(str1, 1);

                        string str = "V" + item.VersionName + " " + this._strTotal + 1.ToString() + "," + this._strRemarks + item.Remark;
                        str = str.Split(new char[] { '\0' })[0];

                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSender3D].Nodes[_strSender3DFPGA].Nodes.Add(str1, str);
                        System.Diagnostics.Debug.WriteLine(str);
                    }
                    else
                    {
                        _senderCountDic3DFPGA[str1] += 1;

                        string str = "V" + item.VersionName + " " + this._strTotal + this._senderCountDic3DFPGA[str1].ToString() + "," + this._strRemarks + item.Remark;
                        str = str.Split(new char[] { '\0' })[0];

                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSender3D].Nodes[_strSender3DFPGA].Nodes[str1].Text = str;
                    }

                    VersionItem versionItem = item;
                    string strLocation = GetSender3DLocationString(versionItem.SendName, versionItem.NetName, versionItem.ScannerName);

                    if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSender3D].Nodes[_strSender3DFPGA].Nodes[str1].Nodes.ContainsKey(strLocation))
                    {
                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[_strSender3D].Nodes[_strSender3DFPGA].Nodes[str1].Nodes.Add(strLocation, strLocation);
                    }

                }
            }
        }

        /// <summary>
        /// Module board MCU items: the group is appended last and has no sub-groups, so versions
        /// sit on the third level and stay expanded after a read.
        /// </summary>
        private void AddModuleMcuInfo(List<VersionItem> moduleMcuList)//灯板MCU
        {
            if (moduleMcuList.Count > 0)
            {
                if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes.ContainsKey(moduleMcu))//灯板MCU
                {
                    this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes.Add(this.moduleMcu, this.moduleMcu);//灯板MCU
                }

                foreach (var item in moduleMcuList)//遍历所有端口（index就是端口号0123）
                {
                    string str1 = "V" + string.Format("{0} {1}", item.VersionName, this._strRemarks + item.Remark);
                    str1 = str1.Split(new char[] { '\0' })[0];

                    if (!this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[moduleMcu].Nodes.ContainsKey(str1))//str1：V1.0.0//灯板MCU
                    {
                        _moduleCountDicMCU.Add(str1, 1);

                        string str = "V" + item.VersionName + " " + this._strTotal + 1.ToString() + "," + this._strRemarks + item.Remark;
                        str = str.Split(new char[] { '\0' })[0];

                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[moduleMcu].Nodes.Add(str1, str);
                        System.Diagnostics.Debug.WriteLine(str);
                    }
                    else
                    {
                        _moduleCountDicMCU[str1] += 1;

                        string str = "V" + item.VersionName + " " + this._strTotal + this._moduleCountDicMCU[str1].ToString() + "," + this._strRemarks + item.Remark;
                        str = str.Split(new char[] { '\0' })[0];

                        this.TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[moduleMcu].Nodes[str1].Text = str;
                    }

                    VersionItem versionItem = item;
                    // The location adds the bus and the item number, both shown one-based. Outside
                    // A10DNS_Exp, SendName "1", NetName "2", ScannerName "16", BusIndex 0 and
                    // PerNumberIndex 3 give "位置：发送卡1-输出口2-接收卡16 - BUS 1 - 4".
                    string strLocation = GetCardLocationString(versionItem.SendName, versionItem.NetName, versionItem.ScannerName)
                                         + " - BUS " + (versionItem.BusIndex + 1) + " - " + (versionItem.PerNumberIndex + 1);   //ADD BUS发送卡/输出口/接收卡

                    if (!TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[moduleMcu].Nodes[str1].Nodes.ContainsKey(strLocation))//发送卡
                    {
                        TreeView_HWVersionInfo.Nodes[_strHwInfo].Nodes[moduleMcu].Nodes[str1].Nodes.Add(strLocation, strLocation);
                    }

                }
            }
        }

        /// <summary>
        /// For A10DNS_Exp only the third name is shown, with the receiver card label (e.g.
        /// "位置:接收卡16"). Otherwise sender, port and 3D unit are joined with '-', e.g.
        /// "位置：发送卡1-输出口1-3D发射器1". The names are used as given, with no index arithmetic.
        /// </summary>
        string GetSender3DLocationString(string sendName, string PortName, string ScanerName)
        {
            string str = "";
            if (_nSCardType == NSCardType.A10DNS_Exp)
            {
                //位置:接收卡16
                str = _position + _strScanerCard + ScanerName; //位置:接收卡16

            }
            else
            {
                //位置：发送卡1-输出口1-3D发射器1
                str = _strSenderCardPosition + sendName + "-" + _strPortNum + PortName + "-" + _strSender3D + ScanerName;  //位置：发送卡1-输出口1-3D发射器1

            }
            return str;
        }

        /// <summary>
        /// Same shape as the 3D version but ends with the receiver card label:
        /// "位置：发送卡1-输出口1-接收卡16", or "位置:接收卡16" for A10DNS_Exp. This text is also the leaf key, so
        /// equal locations collapse into one leaf.
        /// </summary>
        string GetCardLocationString(string sendName, string PortName, string ScanerName)
        {
            string str = "";
            if (_nSCardType == NSCardType.A10DNS_Exp)
            {
                //位置:接收卡16
                str = _position + _strScanerCard + ScanerName; //位置:接收卡16

            }
            else
            {
                //位置：发送卡1-输出口1-接收卡16
                str = _strSenderCardPosition + sendName + "-" + _strPortNum + PortName + "-" + _strScanerCard + ScanerName;  //位置：发送卡1-输出口1-接收卡16

            }
            return str;
        }

        /// <summary>
        /// 显示回读位置信息报告
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="info">参数</param>
        private void CompletedReadPositionInfo(object sender, CardPositionInfo info)
        {

            // Each per-card report is turned into one log line by the builder that matches its
            // ReadType. A ReadType matching none of the branches leaves msg empty, and that empty
            // line is still appended.
            if (!this.InvokeRequired)
            {
                string msg = "";
                if (info.ReadType == CardPositionInfo.ReadProgramType.ReadScanderFPGA)
                {
                    msg = returnScanerFPGAMessage(info.SenderCardIndex, info.PortIndex, info.ConnectIndex, info.IsReadSuccess);
                }
                else if (info.ReadType == CardPositionInfo.ReadProgramType.ReadSendMCU)
                {
                    msg = returnSenderMCUMessage(info.SenderCardIndex, info.IsReadSuccess);

                }
                else if (info.ReadType == CardPositionInfo.ReadProgramType.ReadScanderMCU)
                {
                    msg = returnScanerMCUMessage(info.SenderCardIndex, info.PortIndex, info.ConnectIndex, info.IsReadSuccess);

                }
                else if (info.ReadType == CardPositionInfo.ReadProgramType.ReadSender3DFPGA)
                {
                    msg = returnSender3DFPGAMessage(info.SenderCardIndex, info.PortIndex, info.ConnectIndex, info.IsReadSuccess);

                }
                else if (info.ReadType == CardPositionInfo.ReadProgramType.ReadSender3DMCU)
                {
                    msg = returnSender3DMCUMessage(info.SenderCardIndex, info.PortIndex, info.ConnectIndex, info.IsReadSuccess);

                }
                else if (info.ReadType == CardPositionInfo.ReadProgramType.ReadModuleMCU)
                {

                    msg = returnModuleMCUMessage(info.SenderCardIndex, info.PortIndex, info.ConnectIndex, info.IsReadSuccess);
                }
                _readFail = info.IsReadSuccess;
                // Appends the line in arrival order; the success flag is passed along with it.
                AddMessageToListBox(msg, info.IsReadSuccess);

            }
            else
            {
                // Off the UI thread the report is re-delivered through a blocking Invoke, so the
                // reader waits until the line is in the log.
                ReadHWProstionInfoEventHander hWProstionInfoEventHander = new ReadHWProstionInfoEventHander(CompletedReadPositionInfo);
                this.Invoke(hWProstionInfoEventHander, new object[] { sender, info });
            }
        }
        private void AddMessageToListBox(string info, bool isSuccess)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this. AddMessageToListBox(info, isSuccess);
                }));
                return;
            }
            // When the list already holds 500 entries it is emptied before the new one is added.
            // It therefore never holds more than 500, and the 501st report starts a fresh list
            // with one entry.
            if (listBoxUserMessage.Items.Count >= 500)
            {
                listBoxUserMessage.Items.Clear();
            }
            listBoxUserMessage.Items.Add(info);
            // Visible rows are Height / ItemHeight in integer division: the designer's 76 / 12
            // gives 6. Once there are more entries than rows, the last entry is selected, which
            // scrolls it into view.
            if (listBoxUserMessage.Items.Count > listBoxUserMessage.Height / listBoxUserMessage.ItemHeight)
            {
                listBoxUserMessage.SelectedIndex = listBoxUserMessage.Items.Count - 1;
            }

        }


        /// <summary>
        /// 输出发送卡MCU的校验值是否读出成功
        /// </summary>
        /// <param name="senderIndex">发送卡索引（0开始）</param>
        /// <param name="isSuccess">返回真读成功，假失败</param>
        private string returnSenderMCUMessage(int senderIndex, bool isSuccess)
        {
            // Builds "<time>--<sender label><n> <action> <result>". For sender index 0 with
            // success this gives "…--发送卡1 读发送卡程序版本 成功". DateTime.Now is formatted by the current
            // culture and indexes are shown one-based.
            string str = "";
            if (isSuccess == true)
            {
                _strUserMCUResult = _strSucceed;
            }
            else
            {
                _strUserMCUResult = _strFailed;
            }
            str = DateTime.Now.ToString() + "--" + _strSenderCard + (senderIndex + 1).ToString() + " " + _strReadNovaProHDEdit + " " + _strUserMCUResult;
            return str;
        }
        /// <summary>
        /// 输出接收卡MCU的校验值是否读出成功
        /// </summary>
        /// <param name="senderIndex">发送卡索引（0开始）</param>
        /// <param name="portIndex">发送卡端口索引（0开始）</param>
        /// <param name="connectIndex">接收卡索引（0开始）</param>
        /// <param name="isSuccess">返回真读成功，假失败</param>
        private string returnScanerMCUMessage(int senderIndex, int portIndex, int connectIndex, bool isSuccess)
        {
            // All three indexes are shown one-based: sender 0, port 1 and receiver 4 give "…--发送卡1
            // 输出口2 接收卡5 读接收卡MCU程序版本 成功".
            string str = "";
            if (isSuccess == true)
            {
                _strUserScanerMCUResult = _strSucceed;
            }
            else
            {
                _strUserScanerMCUResult = _strFailed;
            }
            str = DateTime.Now.ToString() + "--" + _strSenderCard + (senderIndex + 1).ToString() + " " + _strPortNum + (portIndex + 1).ToString() + " " + _strScanerCard + (connectIndex + 1).ToString() + " " +
             _strReadScanerMCUEdit + " " + _strUserScanerMCUResult;

            return str;
        }

        /// <summary>
        /// 输出接收卡FPGA的校验值是否读出成功
        /// </summary>
        /// <param name="senderIndex">发送卡索引（0开始）</param>
        /// <param name="portIndex">发送卡端口索引（0开始）</param>
        /// <param name="connectIndex">接收卡索引（0开始）</param>
        /// <param name="isSuccess">返回真读成功，假失败</param>
        private string returnScanerFPGAMessage(int senderIndex, int portIndex, int connectIndex, bool isSuccess)
        {
            // Same format as the receiver MCU report, with the receiver FPGA action text and
            // result field.
            string str = "";
            if (isSuccess == true)
            {
                _strUserScanerFPGAResult = _strSucceed;
            }
            else
            {
                _strUserScanerFPGAResult = _strFailed;
            }
            str = DateTime.Now.ToString() + "--" + _strSenderCard + (senderIndex + 1).ToString() + " " + _strPortNum + (portIndex + 1).ToString() + " " + _strScanerCard + (connectIndex + 1).ToString() + " " +
             _strReadScanerFPGAEdit + " " + _strUserScanerFPGAResult;
            return str;
        }


        /// <summary>
        /// 输出3D发射器MCU的校验值是否读出成功
        /// </summary>
        /// <param name="senderIndex">发送卡索引（0开始）</param>
        /// <param name="portIndex">发送卡端口索引（0开始）</param>
        /// <param name="connectIndex">接收卡索引（0开始）</param>
        /// <param name="isSuccess">返回真读成功，假失败</param>
        private string returnSender3DMCUMessage(int senderIndex, int portIndex, int connectIndex, bool isSuccess)
        {
            // Shares _strUserScanerMCUResult with the receiver MCU report and labels the third
            // index with the receiver card text, so only the action text tells the two apart.
            string str = "";
            if (isSuccess == true)
            {
                _strUserScanerMCUResult = _strSucceed;
            }
            else
            {
                _strUserScanerMCUResult = _strFailed;
            }
            str = DateTime.Now.ToString() + "--" + _strSenderCard + (senderIndex + 1).ToString() + " " + _strPortNum + (portIndex + 1).ToString() + " " + _strScanerCard + (connectIndex + 1).ToString() + " " +
             _strReadSender3DMCUEdit + " " + _strUserScanerMCUResult;

            return str;
        }

        /// <summary>
        /// 输出3D发射器FPGA的校验值是否读出成功
        /// </summary>
        /// <param name="senderIndex">发送卡索引（0开始）</param>
        /// <param name="portIndex">发送卡端口索引（0开始）</param>
        /// <param name="connectIndex">接收卡索引（0开始）</param>
        /// <param name="isSuccess">返回真读成功，假失败</param>
        private string returnSender3DFPGAMessage(int senderIndex, int portIndex, int connectIndex, bool isSuccess)
        {
            // Shares _strUserScanerFPGAResult with the receiver FPGA report; only the action text
            // differs.
            string str = "";
            if (isSuccess == true)
            {
                _strUserScanerFPGAResult = _strSucceed;
            }
            else
            {
                _strUserScanerFPGAResult = _strFailed;
            }
            str = DateTime.Now.ToString() + "--" + _strSenderCard + (senderIndex + 1).ToString() + " " + _strPortNum + (portIndex + 1).ToString() + " " + _strScanerCard + (connectIndex + 1).ToString() + " " +
             _strReadSender3DFPGAEdit + " " + _strUserScanerFPGAResult;
            return str;
        }

        /// <summary>
        /// 返回灯板MCU程序校验值报告
        /// </summary>
        /// <param name="senderIndex">发送卡索引（0开始）</param>
        /// <param name="portIndex">发送卡端口索引（0开始）</param>
        /// <param name="connectIndex">接收卡索引（0开始）</param>
        /// <param name="isSuccess">返回真读成功，假失败</param>
        private string returnModuleMCUMessage(int senderIndex, int portIndex, int connectIndex, bool isSuccess)
        {
            // Same three-index format, with the module MCU action text and its own result field.
            string str = "";
            if (isSuccess == true)
            {
                _strUserModuleMCUResult = _strSucceed;
            }
            else
            {
                _strUserModuleMCUResult = _strFailed;
            }
            str = DateTime.Now.ToString() + "--" + _strSenderCard + (senderIndex + 1).ToString() + " " + _strPortNum + (portIndex + 1).ToString() + " " + _strScanerCard + (connectIndex + 1).ToString() + " " +
             _strReadModuleMCUEdit + " " + _strUserModuleMCUResult;
            return str;
        }


        /// <summary>
        /// 跨线程更新Treeview版本信息节点
        /// </summary>
        private delegate void SetTreeViewDefault();
        /// <summary>
        /// Signature CompeltedReadVersion uses to re-invoke itself on the UI thread with the same
        /// arguments.
        /// </summary>
        private delegate void UpdateVersionInf(SenderInfo sender, VersionCont info);
        private delegate void ReadEditMessageErrorDele(object sender, EventArgs e);

        #region 跨线程更新进度条数据 (已作废不使用)
        /// <summary>
        /// 更新进度条显示
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void Frm_ProProgramLoader_UpdateVersionMessageEvent1(object sender, UpdateUserMessageEventArgs e)
        {
            if (_bFormColse == true)
            {
                return;
            }
            if (_visionInf.IsInvoke == false)//新Treeview显示方式
            {
                Update_MCUTreeView_status TreeView_NewEdition = new Update_MCUTreeView_status(Update_userMessageList);
                this.Invoke(TreeView_NewEdition, new object[] { });

                _visionInf.IsInvoke = true;
            }
        }

        /// <summary>
        /// 跨线程更新当前MCU程序版本Treeview节点(ADD新Treeview方式( 1 / compute)  GigabitProLoadeForm)
        /// </summary>
        private delegate void Update_MCUTreeView_status();
        private void Update_userMessageList()
        {
        }

        #endregion

        #region 指定刷新按钮
        /// <summary>
        /// 刷新所有 点击
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void radioButton_RefreshAll_CheckedChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.radioButton_RefreshAll_CheckedChanged(sender, e);
                }));
            }
            // Checking Refresh all disables the selectors and resets them to 1, so a later refresh
            // sends zero addresses whatever was chosen before.
            if (radioButton_RefreshAll1.Checked)
            {
                numericUpDown_SenderBo.Enabled = false;
                numericUpDown_Port.Enabled = false;
                numericUpDown_ScanerBo.Enabled = false;
                numericUpDown_SenderBo.Value = 1;
                numericUpDown_Port.Value = 1;
                numericUpDown_ScanerBo.Value = 1;
            }
        }

        /// <summary>
        /// 指定刷新点击
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void radioButton_RefreshSingle_CheckedChanged(object sender, EventArgs e)
        {
            // Marshals to the UI thread and returns, like the other handlers.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.radioButton_RefreshSingle_CheckedChanged(sender, e);
                }));

                return;
            }
            // Only the checked state is acted on. Radio buttons in the same group box toggle each
            // other, so unchecking this one comes with checking Refresh all, whose handler
            // disables the selectors.
            if (radioButton_RefreshSingle1.Checked)
            {
                numericUpDown_SenderBo.Enabled = true;
                numericUpDown_Port.Enabled = true;
                numericUpDown_ScanerBo.Enabled = true;
            }
        }
        #endregion


        #region 清空按钮
        /// <summary>
        /// 清空 点击
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void Button_Clear_Click(object sender, EventArgs e)
        {

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.Button_Clear_Click(sender, e);
                }));

                return;
            }

            // Empties only the message log; the version tree and its counters stay as they are.
            this.listBoxUserMessage.Items.Clear();
        }

        #endregion

        public bool IsExit()
        {
            // Returns false only while a refresh with a begin-event listener is running; see
            // OnBegainRreshInfoEvent for when the flag changes.
            if (this._isFinshRefresh == false)   //刷新未完成
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private void UC_HWVersionInfo_Paint(object sender, PaintEventArgs e)
        {
            // Layout is recomputed on every paint, so the two group boxes follow any change of the
            // control's height.
            Set_UC_HWVersionInfo_Location();   //添加尺寸自调整算法
        }

        /// <summary>
        ///设置界面元素的位置（ADD）
        /// </summary>
        public void Set_UC_HWVersionInfo_Location()
        {
            // The upper box gets 7/10 of the height after integer division and the lower box the
            // rest minus a 10-pixel gap. At the designer height of 362: 362 / 10 = 36, times 7 is
            // 252; the tree gets 252 - 70 = 182; the lower box gets 362 - 252 - 10 = 100 and is
            // placed at y 262.
            const int edge = 10;  //下框的距离边界的长度
            int groupBoxInfo1Height1 = this.Height / 10 * 7;   //上框高度变化
            groupBox_Verinfo1.Height = groupBoxInfo1Height1;   //上框高度变化
            TreeView_HWVersionInfo.Height = groupBox_Verinfo1.Height - 70; //上框对应框大小变化
            int groupBoxInfo1Height2 = this.Height - groupBox_Verinfo1.Height - edge;//下框高度变化
            groupBox_Info1.Height = groupBoxInfo1Height2;//下框高度变化        
            groupBox_Info1.Location = new Point(groupBox_Info1.Location.X, groupBoxInfo1Height1 + edge);//下框y坐标也随之变化
            // The log is pinned 20 pixels below the top of its box and fills the rest: 100 - 20 =
            // 80 at the designer size.
            listBoxUserMessage.Location = new Point(listBoxUserMessage.Location.X, 20); //下框位置              
            listBoxUserMessage.Height = groupBox_Info1.Height - 20; //下框大小变化  
        }

        /// <summary>
        /// 更新版本界面内容
        /// </summary>   
        public void UpdateVerAndRemarkDisplay()
        {
            if (_bFormColse == true)
            {
                return;
            }

            // Re-reads the asynchronous flag from the equipment table and sets the selectors to
            // match, the same test the refresh click applies.
            if (_lctServerProxy != null && _portName != null)
            {
                // 当前是否配置连接设备表           
                if (_lctServerProxy.EquipmentTable.ContainsKey(_portName))
                {
                    int id = _lctServerProxy.EquipmentTable[_portName].ModuleID;
                    // Asynchronous hardware can only be read as a whole, so every selector is
                    // disabled and the method returns early, skipping the card-type visibility
                    // settings below.
                    if (HardwareInfoList.IsAsynchronous(id) == true)
                    {
                        _isAsynchronous = true;
                        radioButton_RefreshSingle1.Enabled = false;
                        numericUpDown_Port.Enabled = false;
                        numericUpDown_ScanerBo.Enabled = false;
                        numericUpDown_SenderBo.Enabled = false;
                        return;
                    }
                    else
                    {
                        // For synchronous hardware the specific-card option and all three
                        // selectors are enabled.
                        _isAsynchronous = false;
                        radioButton_RefreshSingle1.Enabled = true;
                        numericUpDown_Port.Enabled = true;
                        numericUpDown_ScanerBo.Enabled = true;
                        numericUpDown_SenderBo.Enabled = true;
                    }
                }
            }

            // NS300E and A10DNS_Exp hide the sender and port selectors. Their values stay as last
            // set (1 by default), so reads on these types send sender and port address 0.
            if (_nSCardType == NSCardType.NS300E)
            {
                label_SendBo1.Visible = false;
                numericUpDown_SenderBo.Visible = false;
                label_Port1.Visible = false;
                numericUpDown_Port.Visible = false;
                _portCount = 4;
            }
            else if (_nSCardType == NSCardType.A10DNS_Exp)
            {
                label_SendBo1.Visible = false;
                numericUpDown_SenderBo.Visible = false;
                label_Port1.Visible = false;
                numericUpDown_Port.Visible = false;
                _portCount = 1;
            }
            else
            {
                label_SendBo1.Visible = true;
                numericUpDown_SenderBo.Visible = true;
                label_Port1.Visible = true;
                numericUpDown_Port.Visible = true;
                _portCount = 6;
            }
        }



        /// <summary>
        /// 显示一个处理进度的窗体
        /// </summary>
        /// <param name="msg">要显示的消息</param>
        /// <param name="isShowCancelButton">是否显示取消按钮</param>
        protected  virtual  void ShowProcessForm(string msg, bool isShowCancelButton)
        {

            //Invoke  跨线程
            if (!this.InvokeRequired)
            {
                // Any earlier window that still exists is disposed, and a new one is shown
                // non-modally with the parent form as owner.
                if (this._processForm == null || this._processForm.IsDisposed)
                {
                    this._processForm = new Form_ProcessingEx();
                }
                else
                {
                    this._processForm.Dispose();
                }
                _processForm = new Form_ProcessingEx();
                _processForm.IsShowCancelButton = isShowCancelButton;
                _processForm.ProcessText = msg;
                _processForm.Show(this.ParentForm);


                // Centres the window on the parent form. A parent at (100, 50) sized 800 x 600 and
                // a window of 300 x 100 give x = 100 + 400 - 150 = 350 and y = 50 + 300 - 50 =
                // 300.
                int u = this.ParentForm.Location.X;//获取主窗口当前X坐标值
                int v = this.ParentForm.Location.Y;//获取主窗口当前Y坐标值
                int w = this.ParentForm.Size.Width;//获取主窗口的当前宽度值
                int h = this.ParentForm.Size.Height;//获取主窗口的当前高度值

                int wd = _processForm.Size.Width;//获取进度窗口的当前宽度值
                int hg = _processForm.Size.Height;//获取进度窗口的当前高度值

                int x = u + (w / 2) - (wd / 2);//计算出进度窗口X坐标值
                int y = v + (h / 2) - (hg / 2);//计算出进度窗口Y坐标值



                _processForm.Location = new System.Drawing.Point(x, y);      //进度窗口在主窗口中央            
            }
            else
            {
                // Off the UI thread the call is posted with BeginInvoke and returns at once; the
                // window appears later on the UI thread.
                ShowProcessFormDele showProcess = new ShowProcessFormDele(ShowProcessForm);
                this.BeginInvoke(showProcess, new object[] { msg, isShowCancelButton });
            }
        }

        private delegate void ShowProcessFormDele(string msg, bool isShowCancelButton);

        /// <summary>
        /// 关闭处理进度窗体
        /// </summary>
        protected virtual void CloseProcessForm()
        {
            if (!this.InvokeRequired)
            {
                // Close then Dispose. The IsDisposed check makes a second call, or a call with no
                // window shown, do nothing.
                if (this._processForm != null && !this._processForm.IsDisposed)
                {
                    this._processForm.Close();
                    this._processForm.Dispose();
                }

            }
            else
            {
                CloseProcessFormDele showProcess = new CloseProcessFormDele(CloseProcessForm);
                // Posted without waiting, so the caller may continue before the window has closed.
                this.BeginInvoke(showProcess);
            }
        }
        private delegate void CloseProcessFormDele();
    }
}
