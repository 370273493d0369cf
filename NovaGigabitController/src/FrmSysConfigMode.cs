/*
 * Runs the display configuration dialog. The user picks a communication port, then either closes
 * the form for manual or quick setup, or loads a .scfg system configuration file, checks it
 * against that port and pushes it to the hardware. Choosing a port loads that port's display,
 * redundancy, modulation and sender data from dictionaries given through the properties. Loading a
 * file replaces the scan board, redundancy, DVI and display data with the file's contents. Sending
 * is a chain of asynchronous requests in which each completion callback starts the next step,
 * while a modal progress form stays open. Each failure step, and the final success, stores a
 * SendSysConfigRes and closes the dialog with OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;

using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.UI;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using Nova.LCT.GigabitSystem.HWConfigAccessor;
using Nova.LCT.Message.Client;
using Nova.Message.Common;
using Nova.Windows.Forms;
using Nova.Resource.Language;
using Nova.IO.Port;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.Monitoring.Common;
using Nova.LCT.GigabitSystem.MonitorClientManager;

namespace Nova.GigabitController
{
    /// <summary>
    /// 送检前显示屏配置
    /// </summary>
    public class FrmSysConfigMode : Form, ILCTFunctionForm
    {
        #region 控件声明
        /// <summary>
        /// radioButton_manualSet starts checked. While it is checked, the browse button and file
        /// box are disabled and the send button closes the form with DialogResult.No without
        /// sending anything.
        /// </summary>
        private RadioButton radioButton_manualSet;
        private RadioButton radioButton_loadCfgFile;
        private TextBox textBox_fileName;
        private Nova.Control.CrystalButton crystalButton_LoadFromFile;
        private Nova.Control.CrystalButton crystalButton_sendToHW;
        private Nova.Control.CrystalButton crystalButton_closeFrm;
        private GroupBox groupBox1;
        private GroupBox groupBox_ComSelect;
        private Label label_CurrentSerialPort;
        /// <summary>
        /// Uses the DropDownList style, so Text is always the selected item. That text is the port
        /// name used as the key into EquipmentTable and into every per-port dictionary.
        /// </summary>
        private Nova.Control.ComboBoxWithTooltip comboBox_SerilPort;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 外部属性
        ///<summary>
        ///获取和设置发送卡代理
        ///</summary>
        [Browsable(false)]
        public ILCTServerBaseProxy ServerProxy
        {
            get
            {
                return this._serverProxy;
            }
            set
            {
                // Set this before AllCommPortLedDisplayDic: that setter fills the port list only
                // when a proxy exists. The selection handler also reads EquipmentTable through it
                // directly.
                this._serverProxy = value;
            }
        }


        ///<summary>
        ///获取和设置当前发送卡下的所有显示屏信息
        ///</summary>
        [Browsable(false)]
        public List<ILEDDisplayInfo> LEDDisplayInfo
        {
            get
            {
                return this._ledDisplayInfo;
            }
            set
            {
                // Replaced on each port change by that port's list, or by a new empty list.
                // Loading a file can replace it again, because ArrayToDviScreenInfo takes the
                // field by ref.
                this._ledDisplayInfo = value;
            }
        }

        ///<summary>
        ///获取和设置发送卡冗余信息
        ///</summary>
        [Browsable(false)]
        public List<SenderRedundancyInfo> SenderReduInfoList
        {
            get
            {
                return this._senderReduInfoList;
            }
            set
            {
                // This is the list sent to the hardware. Loading a file replaces it with the
                // file's ReduInfoList, and a fully successful send stores it back into
                // SenderReduInfoDic for the selected port.
                this._senderReduInfoList = value;
            }
        }

        /// <summary>
        /// 获取和设置发送卡的调制模式信息
        /// </summary>
        [Browsable(false)]
        public List<SenderModulationInfo> SenderModulationInfoList
        {
            get
            {
                return this._senderModulationInfoList;
            }
            set
            {
                // No request in this form sends this list. It is only copied back into
                // SenderModulationInfoDic for the selected port when the whole send succeeds.
                this._senderModulationInfoList = value;
            }
        }
        ///<summary>
        ///获取和设置当前操作通信口
        ///</summary>
        [Browsable(false)]
        public string SelectedPortName
        {
            get
            {
                return this._selectedPortName;
            }
            set
            {
                // Set from the combo box on every selection change. File matching and every
                // hardware request use this value; the send button reads the combo text only for
                // its checks.
                this._selectedPortName = value;
            }
        }

        ///<summary>
        ///获取和设置扫描板属性
        ///</summary>
        [Browsable(false)]
        public ScanBoardProperty ScanBoardProp
        {
            get
            {
                return this._scanBdProperty;
            }
            set
            {
                // Replaced by the file's SacnBdProp on load. The send chain passes the field by
                // ref to ScanBoardCapabilityFactory, which can replace the instance, and later
                // serializes it to the scanner configuration file.
                this._scanBdProperty = value;
            }
        }

        ///<summary>
        ///获取和设置发送卡属性
        ///</summary>
        [Browsable(false)]
        public SenderProperty SenderProp
        {
            get
            {
                return this._sendProp;
            }
            set
            {
                // Taken from SenderPropDict when the selected port has an entry; otherwise the
                // previous port's instance stays. The selection handler also overwrites its SN
                // with the port's FirstSenderSN.
                this._sendProp = value;
            }
        }

        ///<summary>
        ///获取和设置驱动芯片属性
        ///</summary>
        [Browsable(false)]
        public Dictionary<ChipType, ChipInfo> ChipBuildInAttributeDict
        {
            get
            {
                return this._chipBuildInAttributeDict;
            }
            set
            {
                // Handed unchanged to ScannerPropertyAccessor. This form never fills it.
                this._chipBuildInAttributeDict = value;
            }
        }

        ///<summary>
        ///获取和设置图形DVI配置
        ///</summary>
        [Browsable(false)]
        public GraphicsDVIPortInfo GraphicsDVIInfo
        {
            get
            {
                return this._graphicsDVIInfo;
            }
            set
            {
                // Filled from the file's ScreenCfgInfo bytes and later passed to the screen
                // accessors. For card types where IsSaveScreenCfgToHW holds, its graphics width
                // and height are overwritten before sending.
                this._graphicsDVIInfo = value;
            }
        }

        ///<summary>
        ///获取和设置硬件卡类型
        ///</summary>
        [Browsable(false)]
        public NSCardType HWCardType
        {
            get
            {
                return this._hwCardType;
            }
            set
            {
                // Derived from the selected port's ModuleID on every selection change. COEX makes
                // a send start with the frame rate request. The card type also sets the port count
                // for the master-flag loop and the size override.
                this._hwCardType = value;
            }
        }

        ///<summary>
        ///获取和设置各通信口的发送卡属性
        ///</summary>
        public Dictionary<string, SenderProperty> SenderPropDict
        {
            get
            {
                return this._senderPropDict;
            }
            set
            {
                // The public field _senderPropDict is the same storage, so it can be changed
                // through either name.
                this._senderPropDict = value;
            }
        }

        private ILCTServerBaseProxy _serverProxy = null;
        ///<summary>
        ///当前通讯口下的所有显示屏信息
        ///</summary>
        private List<ILEDDisplayInfo> _ledDisplayInfo = null;

        ///<summary>
        ///获取和设置读取到的连接关系信息
        ///</summary>
        private List<SenderRedundancyInfo> _senderReduInfoList = new List<SenderRedundancyInfo>();

        ///<summary>
        ///获取和设置读取到的调制模式信息
        ///</summary>
        private List<SenderModulationInfo> _senderModulationInfoList = new List<SenderModulationInfo>();

        ///<summary>
        ///获取和设置当前操作通信口
        ///</summary>
        private string _selectedPortName = string.Empty;

        ///<summary>
        ///扫描板属性
        ///</summary>
        private ScanBoardProperty _scanBdProperty = null;

        ///<summary>
        ///发送卡属性
        ///</summary>
        private SenderProperty _sendProp = new SenderProperty();

        ///<summary>
        ///驱动芯片属性
        ///</summary>
        private Dictionary<ChipType, ChipInfo> _chipBuildInAttributeDict = null;

        ///<summary>
        ///图形DVI配置
        ///</summary>
        private GraphicsDVIPortInfo _graphicsDVIInfo = null;

        ///<summary>
        ///硬件卡类型
        ///</summary>
        private NSCardType _hwCardType = NSCardType.GTX_320A2_BA1;

        public Dictionary<string, SenderProperty> _senderPropDict = new Dictionary<string, SenderProperty>();
        /// <summary>
        /// 发送配置显示屏状态结果
        /// </summary>
        public enum SendSysConfigRes
        {
            /// <summary>
            /// Success is the starting value and is set again only when the last flash-save request
            /// succeeds. ReduInforError is also used for failures after the redundancy step: sync
            /// video data and all three save requests. FrameRateError covers the frame rate request
            /// and the last sync video record.
            /// </summary>
            Success,
            ScanBdInfoError,
            ScreenInfoError,
            ReduInforError,
            FrameRateError,
        }
        /// <summary>
        /// 配置显示屏到硬件结果
        /// </summary>
        private SendSysConfigRes _sendSysCfgRes = SendSysConfigRes.Success;
        /// <summary>
        /// Read after the dialog returns OK. Every end of the send chain closes with OK, so the
        /// result has to be checked here.
        /// </summary>
        public SendSysConfigRes SendSysCfgRes
        {
            get { return _sendSysCfgRes; }
            set { _sendSysCfgRes = value; }
        }
        #endregion

        #region 外部属性2

        //获取和设置显示屏信息
        [Browsable(false)]
        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic
        {
            get
            {
                return this._allCommPortLedDisplayDic;
            }
            set
            {
                this._allCommPortLedDisplayDic = value;
                // The port list is rebuilt only when a proxy is already set. Without one, the
                // dictionary is stored and the combo box keeps its items.
                if (_serverProxy != null)
                {
                    string[] commKeyArray = new string[_serverProxy.EquipmentTable.Keys.Count];
                    //清除原始信息
                    comboBox_SerilPort.Items.Clear();
                    // Copying the keys and looking up each entry both happen while holding the
                    // lock object the proxy exposes for its equipment table.
                    lock (_serverProxy.EquimentObject)
                    {
                        _serverProxy.EquipmentTable.Keys.CopyTo(commKeyArray, 0);
                        for (int i = 0; i < commKeyArray.Length; i++)
                        {
                            EquipmentInfo deviceInfo = _serverProxy.EquipmentTable[commKeyArray[i]];
                            // Only equipment whose ModuleID passes IsSystemController becomes a
                            // selectable port.
                            if (CustomTransform.IsSystemController(deviceInfo.ModuleID))
                            {
                                comboBox_SerilPort.Items.Add(commKeyArray[i]);
                            }
                        }
                    }
                    // With two or more ports, an empty entry goes first so that nothing is chosen
                    // until the user picks; a single port is selected directly. Example: ports A
                    // and B give the items "", A, B, and the handler first runs with an empty port
                    // name.
                    if (comboBox_SerilPort.Items.Count > 1)
                    {
                        comboBox_SerilPort.Items.Insert(0, "");
                    }
                    if (comboBox_SerilPort.Items.Count > 0)
                    {
                        // Clear left the index at -1, so setting it to 0 raises
                        // SelectedIndexChanged and loads the per-port data.
                        comboBox_SerilPort.SelectedIndex = 0;
                    }
                }
            }
        }
        private Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic = null;
        //获取和设置发送卡冗余信息
        [Browsable(false)]
        public Dictionary<string, List<SenderRedundancyInfo>> SenderReduInfoDic
        {
            get
            {
                return this._senderRedundancyDic;
            }
            set
            {
                this._senderRedundancyDic = value;
            }
        }
        private Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic = null;
        //获取和设置发送卡的调制模式信息
        [Browsable(false)]
        public Dictionary<string, List<SenderModulationInfo>> SenderModulationInfoDic
        {
            get
            {
                return this._senderModulationInfoDic;
            }
            set
            {
                this._senderModulationInfoDic = value;
            }
        }
        private Dictionary<string, List<SenderModulationInfo>> _senderModulationInfoDic = null;

        //全部通讯口信息是否已变更
        private bool _isAllCommInfoChanged = false;

        //当前操作通信口
        public string CurrentSelectSerialPort
        {
            get
            {
                // Empty while the blank first entry is selected.
                return this.comboBox_SerilPort.Text;
            }
        }

        //全部通讯口信息是否已变更
        public bool IsAllCommInfoChanged
        {
            get
            {
                // Becomes true once the scan board step succeeds, even if a later step fails, and
                // this form never sets it back.
                return _isAllCommInfoChanged;
            }
        }
        /// <summary>
        /// 一键配置 & 高级配置
        /// </summary>
        private ScreenConfigType _screenConfigType = ScreenConfigType.AdvancedScreenConfig;
        public ScreenConfigType ScreenConfigType
        {
            set
            {
                _screenConfigType = value;
                // The layout changes at once. The quick-mode title comes from the language table,
                // so set this after UpdateLanguage for a translated title.
                ChangeUIShow( _screenConfigType);
            }
            get { return _screenConfigType; }
        }

        #endregion

        //扫描板信息
        public ScanBoardProgramVersion ScanBoardInfo = null;

        //当前选择的文件名
        private string _selectedFileName = string.Empty;

        /// <summary>
        /// Non-null only while a file has been parsed and matched against SelectedPortName. It is
        /// cleared on a failed load and on every port change, and the file path of the send button
        /// requires it.
        /// </summary>
        private SystemParameterConfig _sysParaCfg = null;

        /// <summary>
        /// The progress dialog shown modally while the send chain runs. The callbacks update its
        /// text and close it.
        /// </summary>
        protected Form_ProcessingEx _processForm = null;

        /// <summary>
        /// Static, so one language load serves every instance. Each lookup in this form falls back
        /// to a built-in Chinese string when GetLanguageString reports no entry.
        /// </summary>
        private static Hashtable _hsLangTable = null;
        private static Hashtable _hsProtocalTable = null;
        /// <summary>
        /// Tag of the frame rate request. RequestComplete compares request tags with it to decide
        /// whether to start SendSysConfigFile.
        /// </summary>
        private static string CONNECTION_SETFRAMERATE = "SetFrameRate";
        private const string String_Cfg_FormName = "FormMain_String";
        private const string String_Cfg_FormNameProtocalEnum = "ProtocolEnum_Interface";
        /// <summary>
        /// 窗口是否已关闭
        /// </summary>
        private bool _isFormClosed = false;

        #region 构造函数

        /// <summary>
        /// 送检前显示屏配置
        /// </summary>
        public FrmSysConfigMode()
        {
            // Only builds the controls. The proxy, the per-port dictionaries and the language
            // tables must be set afterwards through the properties and UpdateLanguage.
            InitializeComponent();
        }
        #endregion

        #region 按钮触发函数
        /// <summary>
        /// 浏览按钮触发的事件(根据逻辑，这里需判断文件是否和通信口机器匹配)
        /// </summary>
        private void crystalButton_LoadFromFile_Click(object sender, EventArgs e)
        {
            // The file dialog is disposed when the block ends, after the file has been read and
            // decoded.
            using (OpenFileDialog proFiledlg = new OpenFileDialog())
            {
                string strFileType = "";
                if (!CustomTransform.GetLanguageString("SystemConfigFile", _hsLangTable, out strFileType))
                {
                    strFileType = "系统配置文件";
                }
                // Only files with the .scfg extension are offered.
                proFiledlg.Filter = strFileType + "(*.scfg)|*.scfg";
                if (proFiledlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // The path is kept even when parsing fails. _sysParaCfg is null in that case, and
                // the send button checks it.
                _selectedFileName = proFiledlg.FileName;
                textBox_fileName.Text = _selectedFileName;
                // Besides parsing, this checks the file against the equipment on SelectedPortName,
                // so the port should be chosen before browsing. Changing the port afterwards clears
                // the loaded file.
                bool blRes = DeserializeSysConfigFile(_selectedFileName, out _sysParaCfg);
                if (!blRes)
                {
                    textBox_fileName.Text = "";
                    // DeserializeSysConfigFile may already have stored a parsed object through its
                    // out argument before the port check failed, so it is cleared here.
                    _sysParaCfg = null;
                    string strMsg = "";
                    if (!CustomTransform.GetLanguageString("SystemProfilesError", _hsLangTable, out strMsg))
                    {
                        strMsg = "系统配置文件错误，请重新选择系统配置文件!";
                    }
                    Nova.Windows.Forms.CustomMessageBox.ShowCustomMessageBox(this, strMsg, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                    return;
                }
                // From here on the file's data replaces what the port selection loaded: the scan
                // board property, its driver function derived from the module's driver chip type,
                // and the redundancy list.
                _scanBdProperty = _sysParaCfg.SacnBdProp;
                _scanBdProperty.DriverFucntion = CommonCaculator.GetHWDriverFunction(_scanBdProperty.StandardLedModuleProp.DriverChipType);
                _senderReduInfoList = _sysParaCfg.ReduInfoList;

                byte[] screenCfgInfobyte = _sysParaCfg.ScreenCfgInfo;
                ushort senderCount; //返回发送卡个数
                ushort ledDisplayCount;	//返回显示屏个数
                // Decodes the file's ScreenCfgInfo bytes into _graphicsDVIInfo and
                // _ledDisplayInfo, both passed by ref. The sender and display counts come back as
                // out values.
                blRes = SoftWareSpaceAnalyser.ArrayToDviScreenInfo(screenCfgInfobyte, ref this._graphicsDVIInfo, out senderCount, ref this._ledDisplayInfo, out ledDisplayCount);
                if (!blRes)
                {
                    // Only _sysParaCfg is cleared here. _scanBdProperty and _senderReduInfoList
                    // already hold the values taken from the file.
                    textBox_fileName.Text = "";
                    _sysParaCfg = null;
                    string strMsg = "";
                    if (!CustomTransform.GetLanguageString("SystemProfilesError", _hsLangTable, out strMsg))
                    {
                        strMsg = "系统配置文件错误，请重新选择系统配置文件!";
                    }
                    Nova.Windows.Forms.CustomMessageBox.ShowCustomMessageBox(this, strMsg, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                }
            }
        }

        /// <summary>
        /// Returns whether the module supports screen configuration and tells the user when it does
        /// not. The send handler stops on false.
        /// </summary>
        private bool VerifyScreenConfig(int modelid)
        {
            if (CustomTransform.IsSupportScreenConfig(modelid))
            {
                return true;
            }
            else
            {
                string msg = string.Empty;
                if (!CustomTransform.GetLanguageString("NotSupportScreenCfg", _hsLangTable, out msg))
                {
                    msg = "当前通讯口设备不支持显示屏配置功能!";
                }
                CustomMessageBox.ShowCustomMessageBox(this, msg, "", MessageBoxButtons.OK, MessageBoxIconType.Information);
                return false;
            }
        }

        /// <summary>
        /// 配置按钮触发的事件
        /// </summary>
        private void crystalButton_sendToHW_Click(object sender, EventArgs e)
        {
            string strMsg = string.Empty;
            // An empty Text means the blank entry is selected or there is no port at all.
            // DialogResult.None keeps the modal form open.
            if (string.IsNullOrEmpty(comboBox_SerilPort.Text))
            {
                DialogResult = DialogResult.None;
                if (!CustomTransform.GetLanguageString("ShouldSelPort", _hsLangTable, out strMsg))
                {
                    strMsg = "请选择当前操作通信口！";
                }
                Nova.Windows.Forms.CustomMessageBox.ShowCustomMessageBox(this, strMsg, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
            }
            else
            {
                string selPortName = comboBox_SerilPort.Text;
                // A port missing from EquipmentTable skips the support check and goes on.
                if (_serverProxy.EquipmentTable.ContainsKey(selPortName))
                {
                    int moduleID = _serverProxy.EquipmentTable[selPortName].ModuleID;
                    if (!VerifyScreenConfig(moduleID))
                    {
                        return;
                    }
                }
                // Quick mode and the manual option both close the form with DialogResult.No. Only
                // the file path sends anything to the hardware from this form.
                if (_screenConfigType == ScreenConfigType.QuickScreenConfig)
                {
                    DialogResult = DialogResult.No;
                }
                else
                {
                    if (radioButton_manualSet.Checked)
                    {
                        DialogResult = DialogResult.No;
                    }
                    else
                    {
                        // Both the path and the parsed config must exist. A port change after
                        // loading clears both, so the file has to be loaded again for the new
                        // port.
                        if (_selectedFileName == string.Empty || _sysParaCfg == null)
                        {
                            DialogResult = DialogResult.None;
                            if (!CustomTransform.GetLanguageString("ShouldSelSysProfiles", _hsLangTable, out strMsg))
                            {
                                strMsg = "请选择系统配置文件！";
                            }
                            Nova.Windows.Forms.CustomMessageBox.ShowCustomMessageBox(this, strMsg, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                        }
                        else
                        {
                            // COEX cards first get the file's CaptureScreenFrame as frame rate,
                            // and RequestComplete starts SendSysConfigFile only if that request
                            // succeeds. Other cards go straight to the scan board step.
                            if (_hwCardType == NSCardType.COEX)
                            {
                                SendSetVirtualFrameRateRequest(_sysParaCfg.CaptureScreenFrame);
                            }
                            else
                            {
                                SendSysConfigFile();
                            }
                            if (!CustomTransform.GetLanguageString("BusyConfigScren", _hsLangTable, out strMsg))
                            {
                                strMsg = "正在配置显示屏，请稍后...";
                            }
                            // (1/3) marks the scan board step; the later callbacks change it to
                            // (2/3) and (3/3). ShowProcessForm opens the progress dialog modally,
                            // so this handler returns only after a callback closes it, and the
                            // callbacks run inside that modal loop.
                            strMsg += "(1/3)";
                            //界面显示信息
                            ShowProcessForm(strMsg, false);
                        }
                    }
                }
            }
        }
        #endregion //按钮触发函数

        #region 送检前实际配置线程
        /// <summary>
        /// 发送帧率
        /// </summary>
        private void SendSetVirtualFrameRateRequest(int iFrameRate)
        {
            // Addressed to sender 0, with CONNECTION_SETFRAMERATE as tag and
            // WriteFrameRateCompleted as callback; the callback routes the reply by tag.
            PackageRequestWriteData packReq = TGProtocolParser.SetVirtualFrameRate(_selectedPortName, (byte)0,
                CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT, CONNECTION_SETFRAMERATE, false, iFrameRate, null, WriteFrameRateCompleted);
            _serverProxy.SendRequestWriteData(packReq);
        }

        private bool IsLoadFileMacthed()
        {
            // senderIndex ends as the largest Master or Slave index in the file's redundancy list.
            // The else branch runs whenever either index reaches the current value and then takes
            // the larger of the two, so the value can only stay or rise.
            byte senderIndex = 0;
            int equipTypeCount = 0;
            for (int i = 0; i < _sysParaCfg.ReduInfoList.Count; i++)
            {
                if ((senderIndex > _sysParaCfg.ReduInfoList[i].MasterSenderIndex) && (senderIndex > _sysParaCfg.ReduInfoList[i].SlaveSenderIndex))
                {
                }
                else
                {
                    if (_sysParaCfg.ReduInfoList[i].MasterSenderIndex > _sysParaCfg.ReduInfoList[i].SlaveSenderIndex)
                    {
                        senderIndex = _sysParaCfg.ReduInfoList[i].MasterSenderIndex;
                    }
                    else
                    {
                        senderIndex = _sysParaCfg.ReduInfoList[i].SlaveSenderIndex;
                    }
                }
            }
            // Uses SelectedPortName, so the file is matched against the port that was selected
            // when it was loaded.
            if (!_serverProxy.EquipmentTable.ContainsKey(SelectedPortName))
            {
                return false;
            }
            // The port's device must report at least highest index + 1 entries. Example: indices
            // up to 2 need EquipTypeCount >= 3, and an empty list leaves senderIndex at 0 and
            // needs at least 1.
            equipTypeCount = _serverProxy.EquipmentTable[SelectedPortName].EquipTypeCount;

            if (equipTypeCount < (senderIndex + 1))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 反序列化系统配置文件
        /// </summary>
        private bool DeserializeSysConfigFile(string fileName, out SystemParameterConfig sysParaCfg)
        {
            XmlSerializer serializer = null;
            StreamReader strReader = null;
            XmlReader xmlReader = null;
            sysParaCfg = null;
            string strMsg = string.Empty;
            try
            {
                serializer = new XmlSerializer(typeof(SystemParameterConfig));
                strReader = new StreamReader(fileName);
                xmlReader = XmlReader.Create(strReader); //防止存在编码问题?
                // CanDeserialize checks that the root element fits SystemParameterConfig before
                // Deserialize reads from the same reader.
                if (!serializer.CanDeserialize(xmlReader))
                {
                    return false;
                }
                sysParaCfg = (SystemParameterConfig)serializer.Deserialize(xmlReader);
                if (sysParaCfg == null)
                {
                    return false;
                }
                // The caller passes its _sysParaCfg field as the out argument, so the assignment
                // above is already visible to IsLoadFileMacthed, which reads the field.
                if (!IsLoadFileMacthed())
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any file, XML or lookup exception goes to the debug output and is reported as a
                // file that does not fit.
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                return false;
            }
            finally
            {
                // Both readers are closed whether parsing succeeded or not.
                if (strReader != null)
                {
                    strReader.Close();
                    strReader.Dispose();
                }
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }

        /// <summary>
        /// 配置系统配置文件到硬件
        /// </summary>
        private void SendSysConfigFile()
        {
            //获取扫描板信息
            IScanBoardCapability iScanBBdCapability = ScanBoardCapabilityFactory.GetScanBoardCapability(ref this._scanBdProperty, this._sendProp);
            ScannerPropertyAccessor scanBdAccessor = null;
            // The accessor gets the minimum OE from the capability object and reports through
            // WriteScanBdCofigCompleted once the scan board parameters are written.
            scanBdAccessor = new ScannerPropertyAccessor(this._serverProxy, this._scanBdProperty, this._selectedPortName,
                iScanBBdCapability.MinimumOE, this._chipBuildInAttributeDict, false, null, WriteScanBdCofigCompleted);
            scanBdAccessor.IsSendGammaEx = true;    //gamma下发,帧率和gamma共用，所以在软件上不设置

            List<ScanBoardPosition> scanBdPosList = new List<ScanBoardPosition>();
            ScanBoardPosition scanBoardPos = new ScanBoardPosition();
            // The list holds one position whose sender, port and scan board indices are each at
            // their type's maximum (255, 255, 65535).
            scanBoardPos.SenderIndex = 255;
            scanBoardPos.PortIndex = 255;
            scanBoardPos.ScanBdIndex = 65535;
            scanBdPosList.Add(scanBoardPos);

            // For these card types the graphics size from the file is overwritten with 3840 x
            // 1920. The scan board accessor does not receive _graphicsDVIInfo, so the change takes
            // effect in the later screen step.
            if (CustomTransform.IsSaveScreenCfgToHW(this._hwCardType))
            {
                _graphicsDVIInfo.GraphicsWidth = (ushort)3840;
                _graphicsDVIInfo.GraphicsHeight = (ushort)1920;
            }
            scanBdAccessor.SendParametersToAllScanBd(false, scanBdPosList, true);
        }

        /// <summary>
        /// 扫描板信息配置完成,进行显示屏信息配置
        /// </summary>
        private void WriteScanBdCofigCompleted(WriteConfigRes res)
        {
            string strMsg = "";
            // On success it sets every logical port to master, saves the scan board settings to a
            // local file, waits, starts the screen info step and moves the progress text to (2/3).
            if (res == WriteConfigRes.Success)
            {
                //系统卡端口数
                int packageCount = (byte)CustomTransform.GetPortNumber(_hwCardType);
                //配置前将发送卡的所有逻辑端口置为主，防止设置扫描板时，将逻辑端口设置成了从端口，在写屏信息时找不到屏体
                for (int i = 0; i < packageCount; i++)
                {
                    // Each flag is its own request without a callback, and SendMasterPortFlag
                    // waits briefly after each one, so the loop holds the calling thread for the
                    // whole port count.
                    SendMasterPortFlag(i);
                }
                // The result of SaveScanBdConfig is not checked, so a failed write does not stop
                // the chain.
                SaveScanBdConfig(ConstValue.SCANNER_PAGE_CONFIG_FILE);
                CustomTransform.Delay(2000, 30);

                // WriteScreenConfigCompleted has two overloads. Which one the accessor binds
                // depends on the callback type its constructor takes.
                ScreenCofigAccessor screenCfgAccessor = new ScreenCofigAccessor(this._serverProxy, this._sendProp, this._graphicsDVIInfo, _selectedPortName, WriteScreenConfigCompleted);
                screenCfgAccessor.SendScreenInfoToHW(this._ledDisplayInfo, this._senderReduInfoList);
                // Set before the screen step reports, so it stays true even if a later step fails.
                _isAllCommInfoChanged = true;
                if (!CustomTransform.GetLanguageString("BusyConfigScren", _hsLangTable, out strMsg))
                {
                    strMsg = "正在配置显示屏，请稍后...";
                }
                strMsg += "(2/3)";
                this.ResetProcessFormText(strMsg);
            }
            else
            {
                // The progress form is closed before the dialog, and SendSysCfgRes then reports
                // ScanBdInfoError.
                _sendSysCfgRes = SendSysConfigRes.ScanBdInfoError;
                this.CloseProcessForm();
                this.CloseDialog(DialogResult.OK);
            }
        }
        /// <summary>
        /// 发送卡端口置为主
        /// </summary>
        /// <param name="portIndex">　端口索引　</param>
        private void SendMasterPortFlag(int portIndex)
        {
            // The request goes to sender address 255 with no completion callback, so the chain
            // never sees whether these requests succeed.
            PackageRequestWriteData packReq = TGProtocolParser.SetMasterOrSlave(_selectedPortName, (byte)255,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "WriteMasterFlagComplete", false, portIndex, true, null, null);
            _serverProxy.SendRequestWriteData(packReq);
            CustomTransform.Delay(10, 1);  //延时,使一个发送包可以全部发送完
        }
        /// <summary>
        /// 重新设置通信口的显示屏信息列表
        /// </summary>
        private Dictionary<string, List<ILEDDisplayInfo>> ResetCommDisplayInfoList(string commPortName, List<ILEDDisplayInfo> ledDisplayInfoList)
        {
            // Builds a new dictionary holding the same list references as
            // _allCommPortLedDisplayDic, which must be non-null, then puts the given list under
            // commPortName. Lists are not cloned. Example: {A: l1, B: l2} with port B and list l3
            // gives {A: l1, B: l3}, and port C would add a third key.
            Dictionary<string, List<ILEDDisplayInfo>> commLedDisplayInfoDic = new Dictionary<string, List<ILEDDisplayInfo>>();
            foreach (String commKey in _allCommPortLedDisplayDic.Keys)
            {
                List<ILEDDisplayInfo> ledInfo = _allCommPortLedDisplayDic[commKey];
                commLedDisplayInfoDic.Add(commKey, ledInfo);
            }
            if (commLedDisplayInfoDic.ContainsKey(commPortName))
            {
                commLedDisplayInfoDic[commPortName] = ledDisplayInfoList;
            }
            else
            {
                commLedDisplayInfoDic.Add(commPortName, ledDisplayInfoList);
            }
            return commLedDisplayInfoDic;
        }

        private void WriteFrameRateCompleted(object sender, CompletePackageRequestEventArgs e)
        {
            // Reused for the frame rate request and for each sync video record. Off the UI thread
            // it calls itself again through Invoke, which blocks the calling thread until the UI
            // thread has run it.
            if (!this.InvokeRequired)
            {
                // A null request is dropped without closing anything.
                if (e.Request != null)
                {
                    string tag = e.Request.Tag;
                    RequestComplete(e.Request.PackResult, e.Request.CommResult, (AckResults)e.Request.AckCode, tag, e.Request);
                }

            }
            else
            {
                CompletePackageRequestEventHandler d = new CompletePackageRequestEventHandler(WriteFrameRateCompleted);
                this.Invoke(d, new object[] { sender, e });
            }
        }
        /// <summary>
        /// 包请求处理完成
        /// </summary>
        private void RequestComplete(PackageResults packageRes, CommResults comRes, AckResults ackType, string strTag, PackageBase pack)
        {
            // A failure in any one of the three results counts as failure. Only the frame rate tag
            // and the last sync video tag are acted on; replies tagged just SendVideoSyncData are
            // ignored in both branches.
            if ((packageRes != PackageResults.Success) || (comRes != CommResults.Success) || (ackType != AckResults.AckResults_OK))
            {
                //请求操作失败
                if (strTag == CONNECTION_SETFRAMERATE ||
                    strTag == "SendVideoSyncData_Complete")
                {
                    _sendSysCfgRes = SendSysConfigRes.FrameRateError;
                    this.CloseProcessForm();
                    this.CloseDialog(DialogResult.OK);
                }
            }
            else
            {
                //请求操作成功
                if (strTag == CONNECTION_SETFRAMERATE) //帧率设置完成后发送配置信息
                {
                    // A successful frame rate request leads into the scan board step.
                    SendSysConfigFile();
                }
                else if (strTag == "SendVideoSyncData_Complete") //同步视频数据发送完成
                {
                    // Only the last sync video record's success moves on to the flash-save
                    // requests.
                    WriteVideoSyncDataCompleted(WriteConfigRes.Success);
                }
            }
        }

        /// <summary>
        /// 发送显示屏配置信息到硬件完成
        /// </summary>
        private void WriteScreenConfigCompleted(object sender, CommonInfoCompeleteArgs args)
        {
            string strMsg = "";
            // On success it waits for the sender, sends the redundancy info with
            // WriteReduConfigCompleted as the next step, and sets the progress text to (3/3).
            if (args.Result == CommonInfoCompeleteResult.Success)
            {
                //发送显示屏信息到硬件后,必须增加延时来保证发送卡将显示屏信息全部处理完,这样后续的操作才不会有问题
                CustomTransform.Delay(2000, 30);
                //发送显示屏连接关系
                ReduCofigAccessor reduCofigAccessor = new ReduCofigAccessor(this._serverProxy, this._selectedPortName);
                reduCofigAccessor.SendReduInfo(this._senderReduInfoList, WriteReduConfigCompleted);

                if (!CustomTransform.GetLanguageString("BusyConfigScren", _hsLangTable, out strMsg))
                {
                    strMsg = "正在配置显示屏，请稍后...";
                }
                strMsg += "(3/3)";
                this.ResetProcessFormText(strMsg);
            }
            else
            {
                _sendSysCfgRes = SendSysConfigRes.ScreenInfoError;
                this.CloseProcessForm();
                this.CloseDialog(DialogResult.OK);
            }
        }
        /// <summary>
        /// 视频总宽度 
        /// </summary>
        private void SetScreenALLWidth(List<ILEDDisplayInfo> ledDisplayList)
        {
            //每张卡下最大的宽(接驳屏除外)
            List<ScreenMaxInfo> senderMaxWidthList = new List<ScreenMaxInfo>();
            // For each sender, finds the largest right edge (X + width) and bottom edge (Y +
            // height) among the screens that sender drives, then sends one
            // SetSenderVideoEnclosingMode per sender. Displays that are not StandardLEDDisplayInfo
            // count from X = Y = 0. Example: on sender 0, a 1920-wide screen at X 0 and a
            // 1280-wide screen at X 1920 give ScreenX 3200.
            foreach (ILEDDisplayInfo item in ledDisplayList)
            {
                //实际坐标 加 大小 = 范围
                UInt16 x = 0;
                UInt16 y = 0;
                if (item is StandardLEDDisplayInfo)
                {
                    StandardLEDDisplayInfo temp = item as StandardLEDDisplayInfo;
                    x = temp.X;
                    y = temp.Y;
                }
                Size screenSize = item.GetScreenSize();
                //获取每个显示屏区域里最左上角的扫描板位置
                List<ScreenSenderAddrInfo> scanBdPosList = new List<ScreenSenderAddrInfo>();
                // A display counts toward every sender index in its address list. Displays with a
                // null or empty list are skipped.
                item.GetScreenSenderAddrInfo(out scanBdPosList);
                if (scanBdPosList != null && scanBdPosList.Count > 0)
                {
                    //按发送卡索引分组
                    var sendIndexGroup = scanBdPosList.GroupBy(a => a.SenderIndex);
                    foreach (var senGroup in sendIndexGroup)
                    {
                        Byte senderindex = senGroup.Key;
                        // An existing entry only grows: each edge is replaced when a screen
                        // reaches further.
                        ScreenMaxInfo senderMax = senderMaxWidthList.Find(c => c.Senderindex == senderindex);
                        if (senderMax == null)
                        {
                            senderMax = new ScreenMaxInfo
                            {
                                ScreenX = (UInt16)(screenSize.Width + x),
                                ScreenY = (UInt16)(screenSize.Height + y),
                                Senderindex = senderindex
                            };
                            senderMaxWidthList.Add(senderMax);
                        }
                        else
                        {
                            if (senderMax.ScreenX < (UInt16)(screenSize.Width + x))
                            {
                                senderMax.ScreenX = (UInt16)(screenSize.Width + x);
                            }
                            if (senderMax.ScreenY < (UInt16)(screenSize.Height + y))
                            {
                                senderMax.ScreenY = (UInt16)(screenSize.Height + y);
                            }
                        }
                    }
                }
            }
            foreach (ScreenMaxInfo item in senderMaxWidthList)
            {
               // These requests have no callback, so their results are not checked.
               PackageRequestWriteData packReq = TGProtocolParser.SetSenderVideoEnclosingMode(_selectedPortName, item.Senderindex,
                   "SetSenderVideoEnclosingMode", item.ScreenX, item.ScreenY, null, null);
               _serverProxy.SendRequestWriteData(packReq);
            }
        }
        /// <summary>
        /// 发送显示屏配置信息到硬件完成
        /// </summary>
        private void WriteScreenConfigCompleted(WriteConfigRes res)
        {
            // On success it sends the per-sender video size, waits, saves non-empty redundancy
            // info, waits again and writes the DVI screen info. It passes a method group named
            // WriteScreenConfigCompleted as that request's callback.
            string strMsg = "";
            if (res == WriteConfigRes.Success)
            {
                SetScreenALLWidth(_ledDisplayInfo);
                //发送显示屏信息到硬件后,必须增加延时来保证发送卡将显示屏信息全部处理完,这样后续的操作才不会有问题
                CustomTransform.Delay(2000, 30);
                //发送显示屏连接关系
                if ((_senderReduInfoList != null) && (_senderReduInfoList.Count > 0))
                {
                    // Redundancy is saved only when the list has entries, and without a callback.
                    RedundancyInfoAccessor reduInfoAccessor = new RedundancyInfoAccessor(_serverProxy, _hwCardType, _selectedPortName);
                    reduInfoAccessor.SaveReduInfoToHW(this._senderReduInfoList, null);
                }

                //发送ID信息
                CustomTransform.Delay(2000, 30);
                ScreenInfoAccessor screenInfo = new ScreenInfoAccessor(_serverProxy, _hwCardType, _selectedPortName);
                screenInfo.SaveDviScreenInfoToHW(this._graphicsDVIInfo, this._ledDisplayInfo, WriteScreenConfigCompleted);

                if (!CustomTransform.GetLanguageString("BusyConfigScren", _hsLangTable, out strMsg))
                {
                    strMsg = "正在配置显示屏，请稍后...";
                }
                strMsg += "(3/3)";
                this.ResetProcessFormText(strMsg);
            }
            else
            {
                _sendSysCfgRes = SendSysConfigRes.ScreenInfoError;
                this.CloseProcessForm();
                this.CloseDialog(DialogResult.OK);
            }
        }

        /// <summary>
        /// SyncVideoData is sent only when it is non-empty and made of whole 6-byte records.
        /// Otherwise the sync step is skipped and the flash save starts directly; a redundancy
        /// failure closes with ReduInforError.
        /// </summary>
        private void WriteReduConfigCompleted(WriteConfigRes res)
        {
            if (res == WriteConfigRes.Success)
            {
                if (_sysParaCfg.SyncVideoData != null && _sysParaCfg.SyncVideoData.Length != 0 &&
                    _sysParaCfg.SyncVideoData.Length % 6 == 0)
                {
                    //发送同步视频数据
                    string requestTag = "SendVideoSyncData";
                    // Each 6-byte record becomes one request: byte 0 is the second argument and
                    // bytes 1 to 5 form the body. Only the last record's tag gets _Complete. For
                    // 12 bytes, i = 0 gives 6 >= 12 false and i = 6 gives 12 >= 12 true.
                    for (int i = 0; i < _sysParaCfg.SyncVideoData.Length; i += 6)
                    {
                        if (i + 6 >= _sysParaCfg.SyncVideoData.Length)
                        {
                            requestTag += "_Complete";
                        }
                        byte[] bodyBytes = new byte[5];
                        bodyBytes[0] = _sysParaCfg.SyncVideoData[i + 1];
                        bodyBytes[1] = _sysParaCfg.SyncVideoData[i + 2];
                        bodyBytes[2] = _sysParaCfg.SyncVideoData[i + 3];
                        bodyBytes[3] = _sysParaCfg.SyncVideoData[i + 4];
                        bodyBytes[4] = _sysParaCfg.SyncVideoData[i + 5];
                        PackageRequestWriteData packReq = TGProtocolParser.SetSender_EnableSyncAndTotalData(_selectedPortName, _sysParaCfg.SyncVideoData[i], CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                             requestTag, false, bodyBytes, null, WriteFrameRateCompleted);
                        // All records are queued back to back, and the chain goes on only from the
                        // callback of the record tagged _Complete.
                        _serverProxy.SendRequestWriteData(packReq);
                    }
                }
                else
                {
                    //直接存储到Flash
                    WriteVideoSyncDataCompleted(WriteConfigRes.Success);
                }
            }
            else
            {
                _sendSysCfgRes = SendSysConfigRes.ReduInforError;
                this.CloseProcessForm();
                this.CloseDialog(DialogResult.OK);
            }
        }

        /// <summary>
        /// 发送同步视频数据回调函数
        /// </summary>
        private void WriteVideoSyncDataCompleted(WriteConfigRes res)
        {
            // A failure here is also reported as ReduInforError.
            if (res == WriteConfigRes.Success)
            {
                SaveConfigToFlash();
            }
            else
            {
                _sendSysCfgRes = SendSysConfigRes.ReduInforError;
                this.CloseProcessForm();
                this.CloseDialog(DialogResult.OK);
            }
        }
        /// <summary>
        /// 将配置保存到EEPROM
        /// </summary>
        private void SaveConfigToFlash()
        {
            // Sends the special save package, waits, then sends SetSaveSendCardsParameters. Its
            // callback sends SetSaveDistributeParameters, whose callback sends
            // SetParameterStore2SpiFlash, whose callback ends the chain.
            SpecialPackageRequest packReq = null;
            int commandTimeout = CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT;
            // An LCTServerMessageProxy uses the default timeouts. Any other proxy gets 10 * 1000
            // added, both to the special package timeout (as UInt16) and to commandTimeout.
            if (_serverProxy is LCTServerMessageProxy)
            {
                packReq = new SpecialPackageRequest(SpecialPackID.SAVE_PARAMS_ID, SpecialPackTimeOut.SAVE_PARAMS_TIMEOUT);
                commandTimeout = CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT;
            }
            else
            {
                packReq = new SpecialPackageRequest(SpecialPackID.SAVE_PARAMS_ID, (UInt16)(SpecialPackTimeOut.SAVE_PARAMS_TIMEOUT + 10 * 1000));
                commandTimeout = CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT + 10 * 1000;
            }
            CustomTransform.Delay(2000, 30);    //2s，用于保证发送卡的业务全部处理完毕

            int serialNumber;
            // The chain goes on to the next request without checking the result or serial number
            // of the special package.
            bool res = _serverProxy.SendStartRequestSpecialPacke(packReq, out serialNumber);

            if (_serverProxy != null)
            {
                //下发全局参数到FLASH　（增加同异步标志位）
                PackageRequestWriteData packReq1 = TGProtocolParser.SetSaveSendCardsParameters(_selectedPortName, (byte)SystemAddress.SENDER_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT, "SetSaveSendCardsParameters", false, 0, null, SetSaveSendCardsParametersCallBack);
                // Reserved2 carries the save package id, and each of the three save requests sets
                // it.
                packReq1.Reserved2 = SpecialPackID.SAVE_PARAMS_ID;
                _serverProxy.SendRequestWriteData(packReq1);
            }
        }
        /// <summary>
        /// 下发分控参数到EEPROM回调函数
        /// </summary>
        private void SetSaveDistributeParametersCallBack(object sender, CompletePackageRequestEventArgs e)
        {
            if (!this.InvokeRequired)
            {
                // Works like SetSaveSendCardsParametersCallBack: it waits on the UI thread, then
                // on success sends SetParameterStore2SpiFlash to the sender, port and scan board
                // broadcast addresses, with CompleteRequestDealing as callback.
                PackageRequestWrite request = (PackageRequestWrite)e.Request;
                if (request != null)
                {

                    //增加延迟(等硬件卡写FLASH的标志可以改为立即返回)
                    CustomTransform.Delay(SpecialPackTimeOut.SAVE_PARAMS_TIMEOUT * 1000, 60);
                    string strTag = request.Tag;
                    if ((request.PackResult == PackageResults.Success) && (request.CommResult == CommResults.Success) && (request.AckCode == 0))
                    {
                        PackageRequestWriteData packReq1 = TGProtocolParser.SetParameterStore2SpiFlash(_selectedPortName, (byte)SystemAddress.SENDER_BROADCAST_ADDRESS,
                            (byte)SystemAddress.PORT_BROADCAST_ADDRESS, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT,
                            "SetParameterStore2SpiFlash", false, 0, null, CompleteRequestDealing);
                        packReq1.Reserved2 = SpecialPackID.SAVE_PARAMS_ID;
                        _serverProxy.SendRequestWriteData(packReq1);
                    }
                    else
                    {
                        // A failed distribute save is reported as ReduInforError as well.
                        _sendSysCfgRes = SendSysConfigRes.ReduInforError;
                        this.CloseProcessForm();
                        this.CloseDialog(DialogResult.OK);
                    }
                }
            }
            else
            {
                CompletePackageRequestEventHandler d = new CompletePackageRequestEventHandler(SetSaveDistributeParametersCallBack);
                this.Invoke(d, new object[] { sender, e });
            }

        }
        /// <summary>
        /// 保存发送卡全局参数到EEPROM回调函数
        /// </summary>
        private void SetSaveSendCardsParametersCallBack(object sender, CompletePackageRequestEventArgs e)
        {
            if (!this.InvokeRequired)
            {
                // Waits SAVE_PARAMS_TIMEOUT * 1000 on the UI thread before checking the reply. The
                // chain goes on only when the package, communication and ack results all show
                // success (AckCode 0); a failed step closes the progress form and the dialog.
                PackageRequestWrite request = (PackageRequestWrite)e.Request;
                if (request != null)
                {

                    //增加延迟(等硬件卡写FLASH的标志可以改为立即返回)
                    CustomTransform.Delay(SpecialPackTimeOut.SAVE_PARAMS_TIMEOUT * 1000, 60);
                    string strTag = request.Tag;
                    if ((request.PackResult == PackageResults.Success) && (request.CommResult == CommResults.Success) && (request.AckCode == 0))
                    {
                        // The next request, SetSaveDistributeParameters, goes to the broadcast
                        // sender, port and scan board addresses and is answered by
                        // SetSaveDistributeParametersCallBack.
                        PackageRequestWriteData packReq2 = TGProtocolParser.SetSaveDistributeParameters(_selectedPortName, (byte)SystemAddress.SENDER_BROADCAST_ADDRESS,
                            (byte)SystemAddress.PORT_BROADCAST_ADDRESS, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT,
                            "SetSaveDistributeParameters", false, 0, null, SetSaveDistributeParametersCallBack);
                        packReq2.Reserved2 = SpecialPackID.SAVE_PARAMS_ID;
                        _serverProxy.SendRequestWriteData(packReq2);
                    }
                    else
                    {
                        _sendSysCfgRes = SendSysConfigRes.ReduInforError;
                        this.CloseProcessForm();
                        this.CloseDialog(DialogResult.OK);
                    }
                }
            }
            else
            {
                CompletePackageRequestEventHandler d = new CompletePackageRequestEventHandler(SetSaveSendCardsParametersCallBack);
                this.Invoke(d, new object[] { sender, e });
            }
        }
        /// <summary>
        /// 完成请求处理
        /// </summary>
        private void CompleteRequestDealing(object sender, CompletePackageRequestEventArgs e)
        {
            if (!this.InvokeRequired)
            {
                PackageRequestWrite request = (PackageRequestWrite)e.Request;
                if (request != null)
                {
                    string strTag = request.Tag;
                    if ((request.PackResult == PackageResults.Success) && (request.CommResult == CommResults.Success) && (request.AckCode == 0))
                    {
                        //发送成功后在客户端保存冗余和调制模式信息，搜索通信口时重新赋值发送卡连接关系和调制模式信息
                        _senderRedundancyDic = ResetCommRedundancyInfoList(_selectedPortName, _senderReduInfoList);
                        // The redundancy, display and modulation dictionaries are replaced by
                        // shallow copies holding this port's lists, so the property getters now
                        // return the data just written.
                        _allCommPortLedDisplayDic = ResetCommDisplayInfoList(_selectedPortName, _ledDisplayInfo);

                        _senderModulationInfoDic = ResetCommSenderModulationInfoList(_selectedPortName, _senderModulationInfoList);
                        string strMsg = "";
                        if (!CustomTransform.GetLanguageString("FinishConfiguring", _hsLangTable, out strMsg))
                        {
                            strMsg = "完成显示屏配置！";
                        }
                        //刷新在线监控
                        MonitorClient.Instance().SendCommand(2, "Update", null);
                        // Sends an Update command through MonitorClient.Instance() before this
                        // point. Success is stored only here.
                        _sendSysCfgRes = SendSysConfigRes.Success;
                        this.CloseProcessForm();
                        this.CloseDialog(DialogResult.OK);
                    }
                    else
                    {
                        _sendSysCfgRes = SendSysConfigRes.ReduInforError;
                        this.CloseProcessForm();
                        this.CloseDialog(DialogResult.OK);
                    }
                }
            }
            else
            {
                CompletePackageRequestEventHandler d = new CompletePackageRequestEventHandler(CompleteRequestDealing);
                this.Invoke(d, new object[] { sender, e });
            }
        }
        /// <summary>
        /// 重新设置通信口发送卡的连接关系信息列表
        /// </summary>
        private Dictionary<string, List<SenderRedundancyInfo>> ResetCommRedundancyInfoList(string commPortName, List<SenderRedundancyInfo> redundancyInfoList)
        {
            // Same shallow copy-and-replace as ResetCommDisplayInfoList, applied to
            // _senderRedundancyDic, which must be non-null.
            Dictionary<string, List<SenderRedundancyInfo>> commReduInfoDic = new Dictionary<string, List<SenderRedundancyInfo>>();
            foreach (String commKey in _senderRedundancyDic.Keys)
            {
                List<SenderRedundancyInfo> reduInfo = _senderRedundancyDic[commKey];
                commReduInfoDic.Add(commKey, reduInfo);
            }
            if (commReduInfoDic.ContainsKey(commPortName))
            {
                commReduInfoDic[commPortName] = redundancyInfoList;
            }
            else
            {
                commReduInfoDic.Add(commPortName, redundancyInfoList);
            }
            return commReduInfoDic;
        }

        /// <summary>
        /// 重新设置通信口发送卡的调制模式信息列表
        /// </summary>
        private Dictionary<string, List<SenderModulationInfo>> ResetCommSenderModulationInfoList(string commPortName, List<SenderModulationInfo> senderModulationInfoList)
        {
            // Same shallow copy-and-replace, applied to _senderModulationInfoDic, which must be
            // non-null.
            Dictionary<string, List<SenderModulationInfo>> commModulationInfoDic = new Dictionary<string, List<SenderModulationInfo>>();
            foreach (String commKey in _senderModulationInfoDic.Keys)
            {
                List<SenderModulationInfo> sendmodulationInfo = _senderModulationInfoDic[commKey];
                commModulationInfoDic.Add(commKey, sendmodulationInfo);
            }
            if (commModulationInfoDic.ContainsKey(commPortName))
            {
                commModulationInfoDic[commPortName] = senderModulationInfoList;
            }
            else
            {
                commModulationInfoDic.Add(commPortName, senderModulationInfoList);
            }

            return commModulationInfoDic;
        }
        #endregion 送检前实际配置线程

        #region 对话框相关函数

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private delegate void CloseDialogDele(DialogResult res);
        /// <summary>
        /// Marks the form closed first so that later ResetProcessFormText calls do nothing, then
        /// sets DialogResult and closes. From another thread it runs itself again through Invoke.
        /// </summary>
        private void CloseDialog(DialogResult res)
        {
            if (!this.InvokeRequired)
            {
                //记录状态
                _isFormClosed = true;
                DialogResult = res;
                this.Close();
            }
            else
            {
                CloseDialogDele closeDele = new CloseDialogDele(CloseDialog);
                this.Invoke(closeDele, new object[] { res });
            }
        }
        /// <summary>
        /// 显示处理过程窗口(线程安全)
        /// </summary>
        private delegate void ShowProcessFormDele(string msg, bool isShowCancelButton);
        protected virtual void ShowProcessForm(string msg, bool isShowCancelButton)
        {
            // A progress form that is still open is disposed, and a fresh one is always created.
            // ShowDialog blocks until CloseProcessForm closes it, while its modal loop keeps
            // handling the callbacks' Invoke calls.
            if (!this.InvokeRequired)
            {
                // 加入一层检测，防止多次显示进度条(比如先发生一个错误A显示了一个错误框，这时进度条被关闭，然后错误A表明"送TB失败"，在没有将变量置空进度条会再次显示)	2011-03-02
                if (_processForm == null || _processForm.IsDisposed)
                {
                    _processForm = new Form_ProcessingEx();
                }
                else
                {
                    _processForm.Dispose();
                }
                _processForm = new Form_ProcessingEx();	 //正在配置　请稍候...
                _processForm.IsShowCancelButton = isShowCancelButton;
                _processForm.ProcessText = msg;
                _processForm.ShowDialog();
            }
            else
            {
                ShowProcessFormDele showPreDele = new ShowProcessFormDele(this.ShowProcessForm);
                this.Invoke(showPreDele, new object[] { msg, isShowCancelButton });
            }
        }
        /// <summary>
        /// 关闭处理过程窗口(线程安全)
        /// </summary>
        private delegate void CloseProcessFormDele();
        protected virtual void CloseProcessForm()
        {
            if (!this.InvokeRequired)
            {
                // After disposal, the IsDisposed checks in the other helpers skip this form.
                if (_processForm != null && !_processForm.IsDisposed)
                {
                    _processForm.Close();
                    _processForm.Dispose();
                }
            }
            else
            {
                CloseProcessFormDele closeDele = new CloseProcessFormDele(this.CloseProcessForm);
                this.Invoke(closeDele);
            }
        }
        /// <summary>
        /// 重置处理过程窗口文本(线程安全)
        /// </summary>
        private delegate void ResetProcessFormTextDele(string msg);
        protected virtual void ResetProcessFormText(string msg)
        {
            // After CloseDialog has run, text updates are dropped, so a late callback does not
            // touch the closed form.
            if (_isFormClosed)
            {
                //已经关闭啦
            }
            else if (!this.InvokeRequired)
            {
                if (_processForm != null && !_processForm.IsDisposed)
                {
                    _processForm.ProcessText = msg;
                }
            }
            else
            {
                ResetProcessFormTextDele resetDele = new ResetProcessFormTextDele(this.ResetProcessFormText);
                this.Invoke(resetDele, new object[] { msg });
            }
        }
        /// <summary>
        /// 显示消息窗口
        /// </summary>
        protected delegate DialogResult ShowCustomMessageBoxDele(Form parent, string msg, string title, MessageBoxButtons buttons, MessageBoxIconType icon);
        protected virtual DialogResult ShowCustomMessageBox(Form parent, string msg, string title, MessageBoxButtons buttons, MessageBoxIconType icon)
        {
            // Off the UI thread the message box is shown through Invoke, and the button the user
            // chose is returned to the calling thread.
            if (!this.InvokeRequired)
            {
                return Nova.Windows.Forms.CustomMessageBox.ShowCustomMessageBox(parent, msg, title, buttons, icon);
            }
            else
            {
                ShowCustomMessageBoxDele showDele = new ShowCustomMessageBoxDele(this.ShowCustomMessageBox);
                return (DialogResult)(this.Invoke(showDele, new object[] { parent, msg, title, buttons, icon }));
            }
        }
        #endregion //对话框相关函数

        #region 其它函数
        /// <summary>
        /// 保存扫描板配置到XML文件
        /// </summary>
        /// <param name="saveFileName">保存的文件名</param>
        /// <returns>是否保存成功</returns>
        protected bool SaveScanBdConfig(string saveFileName)
        {
            // Serializes _scanBdProperty as XML into saveFileName, overwriting the file.
            // Exceptions go to the debug output and give false.
            XmlSerializer serializer = null;
            StreamWriter strReader = null;
            string strMsg = string.Empty;
            try
            {
                serializer = new XmlSerializer(typeof(ScanBoardProperty));
                strReader = new StreamWriter(saveFileName);
                XmlWriter xmlWriter = XmlWriter.Create(strReader);	//防止出现编码问题
                serializer.Serialize(strReader, this._scanBdProperty);
                // The writer is closed here and again in finally; closing a StreamWriter a second
                // time has no further effect.
                strReader.Close();
                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                return false;
            }
            finally
            {
                if (strReader != null)
                {
                    strReader.Close();
                    strReader.Dispose();
                }
            }
        }
        #endregion //其它函数

        #region ILCTFunctionForm 成员
        /// <summary>
        /// 更新语言信息
        /// </summary>
        /// <param name="langFileName">语言文件名</param>
        /// <returns>是否更新成功</returns>
        public bool UpdateLanguage(string langFileName,string proxyLangName)
        {            
            // Translates the form's controls, then loads this form's string table and the protocol
            // enum table into the static tables. It always reports true.
            MultiLanguageUtils.UpdateLanguage(langFileName, this);
            MultiLanguageUtils.ReadLanguageResource(langFileName, String_Cfg_FormName, out _hsLangTable);
            MultiLanguageUtils.ReadLanguageResource(proxyLangName, String_Cfg_FormNameProtocalEnum, out _hsProtocalTable);

            return true;
        }

        /// <summary>
        /// 更新字体
        /// </summary>
        /// <param name="font">字体对象</param>
        /// <returns>是否更新成功</returns>
        public bool UpdateFont(Font font)
        {            
           return true;
        }

		#endregion

        private void radioButton_configType_Clicked(object sender, EventArgs e)
        {
            // The browse button and file box are enabled only for the load-file option. The box
            // stays read-only and only shows the chosen path.
            if (this.radioButton_manualSet.Checked)
            {
                this.crystalButton_LoadFromFile.Enabled = false;
                this.textBox_fileName.Enabled = false;
            }
            else
            {
                this.crystalButton_LoadFromFile.Enabled = true;
                this.textBox_fileName.Enabled = true;
            }
        }

        /// <summary>
        /// 点击退出按钮
        /// </summary>
        private void crystalButton_closeFrm_Click(object sender, EventArgs e)
        {
            // Cancel tells a plain close apart from the No of the manual and quick paths and the
            // OK that ends a send.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }


        private void comboBox_SerilPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A port change resets all per-port state. A loaded file is dropped because it was
            // matched against the old port, and the display, redundancy and modulation lists fall
            // back to new empty lists when the port has no entry.
            SelectedPortName = comboBox_SerilPort.Text;
            if (_sysParaCfg != null)
            {
                _sysParaCfg = null;
                _selectedFileName = string.Empty;
                textBox_fileName.Text = "";
            }
            if (_allCommPortLedDisplayDic != null && _allCommPortLedDisplayDic.ContainsKey(_selectedPortName))
            {
                LEDDisplayInfo = _allCommPortLedDisplayDic[_selectedPortName];
            }
            else
            {
                LEDDisplayInfo = new List<ILEDDisplayInfo>();
            }
            if (_senderRedundancyDic != null && _senderRedundancyDic.ContainsKey(_selectedPortName))
            {
                SenderReduInfoList = _senderRedundancyDic[_selectedPortName];
            }
            else
            {
                SenderReduInfoList = new List<SenderRedundancyInfo>();
            }
            if (_senderModulationInfoDic != null && _senderModulationInfoDic.ContainsKey(_selectedPortName))
            {
                SenderModulationInfoList = _senderModulationInfoDic[_selectedPortName];
            }
            else
            {
                SenderModulationInfoList = new List<SenderModulationInfo>();
            }
            // Without an entry the previous port's sender property stays, and only its SN is
            // updated below.
            if (_senderPropDict != null && _senderPropDict.ContainsKey(_selectedPortName))
            {
                _sendProp = _senderPropDict[_selectedPortName];
            }
            // Card type and sender SN come from the live equipment table. An empty or unknown port
            // leaves both as they were.
            if (_serverProxy.EquipmentTable.ContainsKey(_selectedPortName))
            {
                int moduleID = _serverProxy.EquipmentTable[_selectedPortName].ModuleID;
                HWCardType = CustomTransform.ModelIdToNSCarType(moduleID);
                _sendProp.SN = _serverProxy.EquipmentTable[_selectedPortName].FirstSenderSN;
            }

            string iPortName = (string)comboBox_SerilPort.Text;
            ScanBoardProgramVersionReader infoReader = new ScanBoardProgramVersionReader(_serverProxy);
            // The scan board version is read asynchronously. ScanBoardInfo is set whenever the
            // read completes, and nothing here waits for it.
            infoReader.GetScanBoardProgramVersionInfo(iPortName)
                .Then(scanInfo =>
                {
                    ScanBoardInfo = scanInfo;
                });
        }

        /// <summary>
        /// 改变窗口显示
        /// </summary>
        /// <param name="type">配置类型</param>
        private void ChangeUIShow(ScreenConfigType type)
        {
            // Quick mode hides the file/manual choice group, and the send button then takes the
            // quick path whatever the radio state. The title changes only for quick mode and is
            // left as it is for advanced mode.
            if (type == ScreenConfigType.QuickScreenConfig)
            {
                this.groupBox1.Visible = false;
            }
            else
            {
                this.groupBox1.Visible = true;
            }
            if (_screenConfigType == ScreenConfigType.QuickScreenConfig)
            {
                string strText = "";
                if (!CustomTransform.GetLanguageString("SmartScreenConfig", _hsLangTable, out strText))
                {
                    strText = "一键配置";
                }
                this.Text = strText;
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">是否释放托管资源</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码
        /// <summary>
        /// Builds the port selection group on top and, below it, the manual/file choice with the
        /// read-only path box. The browse button starts disabled because the manual option starts
        /// checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioButton_manualSet = new System.Windows.Forms.RadioButton();
            this.radioButton_loadCfgFile = new System.Windows.Forms.RadioButton();
            this.textBox_fileName = new System.Windows.Forms.TextBox();
            this.crystalButton_LoadFromFile = new Nova.Control.CrystalButton();
            this.crystalButton_sendToHW = new Nova.Control.CrystalButton();
            this.crystalButton_closeFrm = new Nova.Control.CrystalButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox_ComSelect = new System.Windows.Forms.GroupBox();
            this.label_CurrentSerialPort = new System.Windows.Forms.Label();
            this.comboBox_SerilPort = new Nova.Control.ComboBoxWithTooltip();
            this.groupBox1.SuspendLayout();
            this.groupBox_ComSelect.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButton_manualSet
            // 
            this.radioButton_manualSet.AutoEllipsis = true;
            this.radioButton_manualSet.Checked = true;
            this.radioButton_manualSet.Location = new System.Drawing.Point(14, 20);
            this.radioButton_manualSet.Name = "radioButton_manualSet";
            this.radioButton_manualSet.Size = new System.Drawing.Size(368, 22);
            this.radioButton_manualSet.TabIndex = 0;
            this.radioButton_manualSet.TabStop = true;
            this.radioButton_manualSet.Text = "配置显示屏";
            this.radioButton_manualSet.UseVisualStyleBackColor = true;
            this.radioButton_manualSet.Click += new System.EventHandler(this.radioButton_configType_Clicked);
            // 
            // radioButton_loadCfgFile
            // 
            this.radioButton_loadCfgFile.AutoEllipsis = true;
            this.radioButton_loadCfgFile.Location = new System.Drawing.Point(14, 49);
            this.radioButton_loadCfgFile.Name = "radioButton_loadCfgFile";
            this.radioButton_loadCfgFile.Size = new System.Drawing.Size(121, 27);
            this.radioButton_loadCfgFile.TabIndex = 1;
            this.radioButton_loadCfgFile.Text = "载入配置文件";
            this.radioButton_loadCfgFile.UseVisualStyleBackColor = true;
            this.radioButton_loadCfgFile.Click += new System.EventHandler(this.radioButton_configType_Clicked);
            // 
            // textBox_fileName
            // 
            this.textBox_fileName.Location = new System.Drawing.Point(141, 49);
            this.textBox_fileName.Name = "textBox_fileName";
            this.textBox_fileName.ReadOnly = true;
            this.textBox_fileName.Size = new System.Drawing.Size(241, 21);
            this.textBox_fileName.TabIndex = 2;
            // 
            // crystalButton_LoadFromFile
            // 
            this.crystalButton_LoadFromFile.AutoEllipsis = true;
            this.crystalButton_LoadFromFile.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_LoadFromFile.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_LoadFromFile.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_LoadFromFile.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_LoadFromFile.ButtonCornorRadius = 5;
            this.crystalButton_LoadFromFile.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_LoadFromFile.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_LoadFromFile.Enabled = false;
            this.crystalButton_LoadFromFile.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_LoadFromFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_LoadFromFile.IsButtonFoucs = false;
            this.crystalButton_LoadFromFile.Location = new System.Drawing.Point(388, 44);
            this.crystalButton_LoadFromFile.Name = "crystalButton_LoadFromFile";
            this.crystalButton_LoadFromFile.Size = new System.Drawing.Size(85, 32);
            this.crystalButton_LoadFromFile.TabIndex = 3;
            this.crystalButton_LoadFromFile.Text = "浏览";
            this.crystalButton_LoadFromFile.Transparency = 50;
            this.crystalButton_LoadFromFile.UseVisualStyleBackColor = false;
            this.crystalButton_LoadFromFile.Click += new System.EventHandler(this.crystalButton_LoadFromFile_Click);
            // 
            // crystalButton_sendToHW
            // 
            this.crystalButton_sendToHW.AutoEllipsis = true;
            this.crystalButton_sendToHW.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_sendToHW.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_sendToHW.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_sendToHW.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_sendToHW.ButtonCornorRadius = 5;
            this.crystalButton_sendToHW.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_sendToHW.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_sendToHW.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_sendToHW.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_sendToHW.IsButtonFoucs = false;
            this.crystalButton_sendToHW.Location = new System.Drawing.Point(288, 168);
            this.crystalButton_sendToHW.Name = "crystalButton_sendToHW";
            this.crystalButton_sendToHW.Size = new System.Drawing.Size(85, 32);
            this.crystalButton_sendToHW.TabIndex = 2;
            this.crystalButton_sendToHW.Text = "下一步";
            this.crystalButton_sendToHW.Transparency = 50;
            this.crystalButton_sendToHW.UseVisualStyleBackColor = false;
            this.crystalButton_sendToHW.Click += new System.EventHandler(this.crystalButton_sendToHW_Click);
            // 
            // crystalButton_closeFrm
            // 
            this.crystalButton_closeFrm.AutoEllipsis = true;
            this.crystalButton_closeFrm.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_closeFrm.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_closeFrm.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_closeFrm.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_closeFrm.ButtonCornorRadius = 5;
            this.crystalButton_closeFrm.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_closeFrm.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_closeFrm.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_closeFrm.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_closeFrm.IsButtonFoucs = false;
            this.crystalButton_closeFrm.Location = new System.Drawing.Point(390, 168);
            this.crystalButton_closeFrm.Name = "crystalButton_closeFrm";
            this.crystalButton_closeFrm.Size = new System.Drawing.Size(85, 32);
            this.crystalButton_closeFrm.TabIndex = 3;
            this.crystalButton_closeFrm.Text = "关闭";
            this.crystalButton_closeFrm.Transparency = 50;
            this.crystalButton_closeFrm.UseVisualStyleBackColor = false;
            this.crystalButton_closeFrm.Click += new System.EventHandler(this.crystalButton_closeFrm_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButton_manualSet);
            this.groupBox1.Controls.Add(this.radioButton_loadCfgFile);
            this.groupBox1.Controls.Add(this.textBox_fileName);
            this.groupBox1.Controls.Add(this.crystalButton_LoadFromFile);
            this.groupBox1.Location = new System.Drawing.Point(2, 71);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(483, 91);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // groupBox_ComSelect
            // 
            this.groupBox_ComSelect.Controls.Add(this.label_CurrentSerialPort);
            this.groupBox_ComSelect.Controls.Add(this.comboBox_SerilPort);
            this.groupBox_ComSelect.Location = new System.Drawing.Point(2, 1);
            this.groupBox_ComSelect.Name = "groupBox_ComSelect";
            this.groupBox_ComSelect.Size = new System.Drawing.Size(483, 68);
            this.groupBox_ComSelect.TabIndex = 0;
            this.groupBox_ComSelect.TabStop = false;
            this.groupBox_ComSelect.Text = "通信口选择";
            // 
            // label_CurrentSerialPort
            // 
            this.label_CurrentSerialPort.AutoEllipsis = true;
            this.label_CurrentSerialPort.Location = new System.Drawing.Point(12, 34);
            this.label_CurrentSerialPort.Name = "label_CurrentSerialPort";
            this.label_CurrentSerialPort.Size = new System.Drawing.Size(112, 20);
            this.label_CurrentSerialPort.TabIndex = 2;
            this.label_CurrentSerialPort.Text = "当前操作通信口:";
            // 
            // comboBox_SerilPort
            // 
            this.comboBox_SerilPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SerilPort.FormattingEnabled = true;
            this.comboBox_SerilPort.Location = new System.Drawing.Point(141, 31);
            this.comboBox_SerilPort.Name = "comboBox_SerilPort";
            this.comboBox_SerilPort.Size = new System.Drawing.Size(241, 20);
            this.comboBox_SerilPort.TabIndex = 0;
            this.comboBox_SerilPort.SelectedIndexChanged += new System.EventHandler(this.comboBox_SerilPort_SelectedIndexChanged);
            // 
            // FrmSysConfigMode
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(487, 211);
            this.Controls.Add(this.groupBox_ComSelect);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.crystalButton_closeFrm);
            this.Controls.Add(this.crystalButton_sendToHW);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSysConfigMode";
            this.ShowIcon = false;
            this.Text = "显示屏配置";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox_ComSelect.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
