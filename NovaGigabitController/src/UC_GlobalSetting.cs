/*
 * Reads, changes and saves two hardware settings for one screen: the correction switch and the
 * virtual mode. Each time the control becomes visible it sends two read requests through the
 * server proxy, and RequestComplete routes each reply by its Tag string to a UI update that is
 * marshalled onto the UI thread. The checkbox and the set button send write requests to every port
 * entry of the screen. The save button starts a special pack, sends two save requests and shows a
 * modal progress form that the flash-store reply closes. The list, proxy, port name and screen
 * index must be set before the control is shown, because the visibility handler uses them at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Threading;

using Nova.Message.Common;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.UI;
using Nova.Windows.Forms;
using Nova.LCT.Message.Client;

namespace Nova.GigabitController
{
    public partial class UC_GlobalSetting : UserControl
    {
        /// <summary>
        /// These delegates let each UI method call itself again through Control.Invoke when
        /// InvokeRequired is true, which is how request callbacks reach the controls.
        /// </summary>
        private delegate void SetUICorrectionSwitchDele(bool bOpen, object Tag);
        private delegate void SetUIVirtualModeDele(VirtualModeType virtualMode);
        private delegate void ShowCustomMessageBoxDele(Form parent, string sMsg, string sTitle, MessageBoxButtons Button, MessageBoxIconType messageType);
        private delegate void ShowProcessFormDele(string msg, bool isShowCancelButton);
        private delegate void CloseProcessFormDele();

        #region 成员变量
        //LED显示屏对象列表
        private List<ILEDDisplayInfo> _ledDisplayInfoList = null;
        private ILCTServerBaseProxy _serverProxy = null;
        private string _selectedPortName = "";

        private int _screenIndex = 0;

        /// <summary>
        /// Entries 0 to 3 are the texts for the four real modes and entry 4 is the fallback. The
        /// same array drives both VirtualModeToString and StringToVirtualMode, so the entries must
        /// stay distinct for the round trip to work.
        /// </summary>
        private string[] _strVirtualMode = new string[] { "不虚拟", "3灯虚拟", "4灯虚拟模式一", "4灯虚拟模式二", "未知" };

        // 语言哈希表
        private Hashtable _hsTable = null;
        private Hashtable _hsProxyTable = null;

        //表示是否保存参数成功
        bool _isSaveParamsSuccessful = true;

        /// <summary>
        /// 处理窗口进度条
        /// </summary>
        Form_ProcessingEx _processForm = null;
        #endregion //成员变量

        #region 属性
        /// <summary>
        /// 设置LED显示屏对象列表
        /// </summary>
        [Browsable(false)]
        public List<ILEDDisplayInfo> LEDDisplayInfoList
        {
            // The properties are set-only. Their values are read later, by the visibility handler
            // and the click handlers, not when they are assigned.
            set
            {
                _ledDisplayInfoList = value;
            }
        }

        [Browsable(false)]
        public ILCTServerBaseProxy ServerProxy
        {
            set
            {
                _serverProxy = value;
            }
        }

        [Browsable(false)]
        public string SelectedPortName
        {
            set
            {
                _selectedPortName = value;
            }
        }

        /// <summary>
        /// Used as an index into _ledDisplayInfoList. The click handlers check it against Count,
        /// but GetFirstModulesAddr does not.
        /// </summary>
        [Browsable(false)]
        public int ScreenIndex
        {
            set
            {
                _screenIndex = value;
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public UC_GlobalSetting()
        {
            // With this constructor the list and proxy stay null until the properties are set, so
            // they must be assigned before the control becomes visible.
            InitializeComponent();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ledDisplayInfoList">LED显示屏对象列表</param>
        /// <param name="serverProxy">Server代理</param>
        /// <param name="selectedPortName">串口名</param>
        public UC_GlobalSetting(List<ILEDDisplayInfo> ledDisplayInfoList,ILCTServerBaseProxy serverProxy,string selectedPortName,int screenIndex)
        {
            InitializeComponent();
            _ledDisplayInfoList = ledDisplayInfoList;
            _serverProxy = serverProxy;
            _selectedPortName = selectedPortName;
            _screenIndex = screenIndex;
        }
        #endregion 构造函数

        #region 函数
        /// <summary>
        /// 控件语言改变
        /// </summary>
        /// <param name="hsTable"></param>
        /// <param name="hsProxyTable"></param>
        public void UpdateLaguage(Hashtable hsTable, Hashtable hsProxyTable)
        {
            _hsTable = hsTable;
            _hsProxyTable = hsProxyTable;

            String str = String.Empty;

            // Each entry is replaced only when its key is found in the table; otherwise the
            // Chinese default stays.
            if(CustomTransform.GetLanguageString("NoVirtual",hsTable, out str))
            {
                _strVirtualMode[0] = str;
            }
            if (CustomTransform.GetLanguageString("ThreeLight", hsTable, out str))
            {
                _strVirtualMode[1] = str;
            }
            if (CustomTransform.GetLanguageString("FourLightFirst", hsTable, out str))
            {
                _strVirtualMode[2] = str;
            }
            if (CustomTransform.GetLanguageString("FourLightSecond", hsTable, out str))
            {
                _strVirtualMode[3] = str;
            }
            if (CustomTransform.GetLanguageString("Unknown", hsTable, out str))
            {
                _strVirtualMode[4] = str;
            }

            // The list is rebuilt so that the items show the new texts. The same enum filter gives
            // the same count, so the old index is normally restored; for example, index 2 stays on
            // the first four-light mode, now in the new language. An index of -1 also passes the
            // check and leaves nothing selected.
            int selectedIndex = comboBox_virtualMode.SelectedIndex;
            comboBox_virtualMode.Items.Clear();
            // Items follow the declaration order of VirtualModeType, skipping VIRTUAL_UNKNOWN.
            // SelectedIndex is therefore a list position, not an enum value, and the mode is
            // recovered from the text instead.
            foreach (VirtualModeType adjustMethod in Enum.GetValues(typeof(VirtualModeType)))
            {
                if (adjustMethod != VirtualModeType.VIRTUAL_UNKNOWN)
                {
                    comboBox_virtualMode.Items.Add(VirtualModeToString(adjustMethod));
                }
            }

            if (selectedIndex < comboBox_virtualMode.Items.Count)
            {
                comboBox_virtualMode.SelectedIndex = selectedIndex;
            }
        }
        #endregion //函数

        #region 方法
        private void UC_GlobalSetting_Load(object sender, EventArgs e)
        {
            // The list is filled here without a selection; the shown mode comes from the hardware
            // read, which sets the combo's Text.
            comboBox_virtualMode.Items.Clear();
            foreach (VirtualModeType adjustMethod in Enum.GetValues(typeof(VirtualModeType)))
            {
                if (adjustMethod != VirtualModeType.VIRTUAL_UNKNOWN)
                {
                    comboBox_virtualMode.Items.Add(VirtualModeToString(adjustMethod));
                }
            }
        }

        /// <summary>
        /// 虚拟方式转化为字符串
        /// </summary>
        /// <param name="virtualMode">虚拟方式</param>
        /// <returns>返回虚拟方式对应的字符串</returns>
        private string VirtualModeToString(VirtualModeType virtualMode)
        {
            // Any value not matched by the four cases, VIRTUAL_UNKNOWN included, maps to the
            // fallback text at index 4.
            string sMode = "";
            switch (virtualMode)
            {
                case VirtualModeType.VIRTUAL_NORMAL:
                    sMode = _strVirtualMode[0];
                    break;
                case VirtualModeType.VIRTUAL_3COMPONENTS:
                    sMode = _strVirtualMode[1];
                    break;
                case VirtualModeType.VIRTUAL_4COMPONENTS_1:
                    sMode = _strVirtualMode[2];
                    break;
                case VirtualModeType.VIRTUAL_4COMPONENTS_2:
                    sMode = _strVirtualMode[3];
                    break;
                default:
                    sMode = _strVirtualMode[4];
                    break;
            }
            return sMode;
        }
        /// <summary>
        /// 虚拟方式字符串转化为虚拟方式值
        /// </summary>
        /// <param name="strMode">虚拟方式字符串</param>
        /// <returns>虚拟方式值</returns>
        private VirtualModeType StringToVirtualMode(string strMode)
        {
            // Text that matches none of the four mode strings, including the fallback text or
            // empty text, returns VIRTUAL_UNKNOWN. The set button sends that value as it is.
            VirtualModeType virtualMode = VirtualModeType.VIRTUAL_UNKNOWN;
            if (strMode == _strVirtualMode[0])
            {
                virtualMode = VirtualModeType.VIRTUAL_NORMAL;
            }
            else if (strMode == _strVirtualMode[1])
            {
                virtualMode = VirtualModeType.VIRTUAL_3COMPONENTS;
            }
            else if (strMode == _strVirtualMode[2])
            {
                virtualMode = VirtualModeType.VIRTUAL_4COMPONENTS_1;
            }
            else if (strMode == _strVirtualMode[3])
            {
                virtualMode = VirtualModeType.VIRTUAL_4COMPONENTS_2;
            }
            return virtualMode;
        }

        private void UC_GlobalSetting_VisibleChanged(object sender, EventArgs e)
        {
            // Both settings are re-read every time the control is shown; hiding it sends nothing.
            if (Visible)
            {
                ReadCoefficientVirtualStatus();
            }
        }

        /// <summary>
        /// 读取系数补偿和虚拟偏移信息
        /// </summary>
        private void ReadCoefficientVirtualStatus()
        {
            byte senderIndex;
            byte portIndex;
            ushort connectedIndex;
            // The return value is not checked. When the screen has no scan board, all three
            // indexes stay 0 and the read is addressed to 0/0/0.
            bool bRet = GetFirstModulesAddr(_screenIndex, out senderIndex, out portIndex, out connectedIndex);
            //读取系数补偿开启状态
            PackageRequestReadData request = TGProtocolParser.ReadCorrectionOn(_selectedPortName, senderIndex, portIndex, connectedIndex, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadCorrectionOn", null, CompleteRequestDealing);
            // Both reads share CompleteRequestDealing as their callback. The tag string passed
            // here, "ReadCorrectionOn" and then "ReadVirtualEnable", is what RequestComplete uses
            // to decide how to parse each reply.
            _serverProxy.SendRequestReadData(request);

            //读取虚拟方式
            request = TGProtocolParser.ReadVirtualEnable(_selectedPortName, senderIndex, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadVirtualEnable", null, CompleteRequestDealing);
            // The virtual mode is read per sender only, with no port or scan-board address.
            _serverProxy.SendRequestReadData(request);
        }

        private void SetHWCorrectionSwitchState(byte senderIndex, byte portIndex, bool bSetOn, CompletePackageRequestEventHandler completeCallBack)
        {
            // The switch is sent to the scan-board broadcast address on the given sender and port,
            // so every scan board on that port receives the same state.
            PackageRequestWriteData request = TGProtocolParser.SetCorrectionOn(_selectedPortName, senderIndex, portIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "SetCorrectionOn", false, bSetOn, null, completeCallBack);
            _serverProxy.SendRequestWriteData(request);
        }

        //设置虚拟方式
        private void SetHWVirtualState(byte senderIndex, VirtualModeType virtualMode, CompletePackageRequestEventHandler completeCallBack)
        {
            // The virtual mode is written per sender index, with no port or scan-board address.
            PackageRequestWriteData request = TGProtocolParser.SetVirtualEnable(_selectedPortName, senderIndex, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "SetVirtualEnable", false, virtualMode, null, completeCallBack);
            _serverProxy.SendRequestWriteData(request);
        }

        /// <summary>
        /// Returns false, with all outputs left at 0, when the screen reports no scan board (index
        /// -1). An out-of-range screenIndex throws from the List indexer instead.
        /// </summary>
        private bool GetFirstModulesAddr(int screenIndex, out byte senderIndex, out byte portIndex, out ushort connectedIndex)
        {
            senderIndex = 0;
            portIndex = 0;
            connectedIndex = 0;

            ScanBoardRegionInfo scanBoard;
            int index = _ledDisplayInfoList[screenIndex].GetFirstScanBoardInList(out scanBoard);

            if (index != -1)
            {
                senderIndex = scanBoard.SenderIndex;
                portIndex = scanBoard.PortIndex;
                connectedIndex = scanBoard.ConnectIndex;
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion //方法

        #region 接口实现
        /// <summary>
        /// A non-null Tag marks the change as set by code, so that CheckedChanged sends nothing.
        /// The early return comes before the Tag is set: with no change, CheckedChanged would not
        /// fire to clear the Tag, and the leftover Tag would swallow the user's next click.
        /// </summary>
        private void SetUICorrectionSwitch(bool bOpen, Object Tag)
        {
            if (this.InvokeRequired)
            {
                SetUICorrectionSwitchDele func = new SetUICorrectionSwitchDele(SetUICorrectionSwitch);
                // Invoke blocks the callback thread until the UI thread has applied the state.
                this.Invoke(func, new object[] { bOpen, Tag });
            }
            else
            {
                if(checkBox_switch.Checked == bOpen)
                {
                    return;
                }
                checkBox_switch.Tag = Tag;        //标记是否是软件本身赋值，如果是，则在CheckedChange里不用重新发开关命令
                checkBox_switch.Checked = bOpen;
            }
        }

        private void SetUIVirtualMode(VirtualModeType virtualMode)
        {
            if (this.InvokeRequired)
            {
                SetUIVirtualModeDele func = new SetUIVirtualModeDele(SetUIVirtualMode);
                this.Invoke(func, new object[] { virtualMode });
            }
            else
            {
                // The mode is shown by setting Text, which is matched against items built from the
                // same _strVirtualMode table.
                comboBox_virtualMode.Text = VirtualModeToString(virtualMode);
            }
        }

        /// <summary>
        /// Save sequence: ask the server to start the SAVE_PARAMS special pack, and stop with a
        /// message if it refuses. Otherwise send the save to the sender cards, then the SPI-flash
        /// store, both marked with SAVE_PARAMS_ID. The special pack is ended from RequestComplete
        /// when the flash-store reply arrives.
        /// </summary>
        private void SaveHWParameters()
        {
            if (_serverProxy != null)
            {
                string strMsg = string.Empty;
                //发送保存参数的特殊操作请求
                SpecialPackageRequest specialRequest = new SpecialPackageRequest(SpecialPackID.SAVE_PARAMS_ID, SpecialPackTimeOut.SAVE_PARAMS_TIMEOUT);
                int iID = 0;
                bool IsSendStartRequestSpecialPackSuccessful = _serverProxy.SendStartRequestSpecialPacke(specialRequest, out iID);
                if (!IsSendStartRequestSpecialPackSuccessful)
                {
                    if (!CustomTransform.GetLanguageString("ServerSpecialPack", _hsTable, out strMsg))
                    {
                        strMsg = "服务正在处理其他请求，请稍后再试...";
                    }
                    ShowCustomMessageBox(this.ParentForm, strMsg, "", MessageBoxButtons.OK, MessageBoxIconType.Information);
                }
                else
                {
                    // The flag is reset before each save so that an earlier failure is not
                    // reported again; only the sender-card reply can clear it.
                    _isSaveParamsSuccessful = true;

                    if (!CustomTransform.GetLanguageString("SavingParams", _hsTable, out strMsg))
                    {
                        strMsg = "正在保存参数，请稍后...";
                    }
                    //保存参数到发送卡
                    PackageRequestWriteData request = TGProtocolParser.SetSaveSendCardsParameters(_selectedPortName, SystemAddress.SENDER_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT, "SetSaveSendCardsParameters", false, 0, null, CompleteRequestDealing);
                    request.Reserved2 = SpecialPackID.SAVE_PARAMS_ID;
                    _serverProxy.SendRequestWriteData(request);

                    //保存参数到硬件Flash
                    request = TGProtocolParser.SetParameterStore2SpiFlash(_selectedPortName, SystemAddress.SENDER_BROADCAST_ADDRESS, SystemAddress.PORT_BROADCAST_ADDRESS, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "SetParameterStore2SpiFlash", false, 0, null, CompleteRequestDealing);
                    request.Reserved2 = SpecialPackID.SAVE_PARAMS_ID;
                    _serverProxy.SendRequestWriteData(request);

                    // The dialog is shown last because ShowDialog blocks this call until
                    // CloseProcessForm closes it from the flash-store completion.
                    ShowProcessForm(strMsg,false);
                }
            }
        }

        #region 请求返回处理
        /// <summary>
        /// 发送完成事件处理函数（系数 虚拟 保存参数）
        /// </summary>
        /// <param name="sender">请求对象</param>
        /// <param name="e">发送完成事件参数</param>
        private void CompleteRequestDealing(object sender, CompletePackageRequestEventArgs e)
        {
            // A completion with no request is ignored; otherwise the request's results and tag are
            // passed on.
            PackageBase request = e.Request;
            if (request != null)
            {
                string strTag = request.Tag;
                RequestComplete(request.PackResult, request.CommResult, (AckResults)request.AckCode, strTag, request);
            }
        }
        /// <summary>
        /// 发送完成事件处理函数
        /// </summary>
        /// <param name="packageRes">打包结果</param>
        /// <param name="comRes">通信结果</param>
        /// <param name="ackType">应答方式</param>
        /// <param name="strTag">请求的特殊标志</param>
        /// <param name="request">请求包对象</param>
        private void RequestComplete(PackageResults packageRes, Nova.IO.Port.CommResults comRes, AckResults ackType, string strTag, PackageBase request)
        {
            // A failure in any one of the three results (ack, communication, packaging) sends the
            // reply to the failure branch; the tag then picks what to do.
            if ((ackType != AckResults.OK || comRes != Nova.IO.Port.CommResults.SUCCESS || packageRes != PackageResults.PACKAGE_SUCCESSFUL))
            {
                if (strTag == "ReadCorrectionOn")
                {

                }
                else if(strTag == "SetCorrectionOn")
                {
                    
                }
                else if (strTag == "SetSaveSendCardsParameters")
                {
                    // A sender-card save failure only records the flag. The dialog stays open, and
                    // the flash-store reply reports the outcome, which assumes that reply arrives
                    // after this one.
                    _isSaveParamsSuccessful = false;
                }
                else if(strTag == "SetParameterStore2SpiFlash")
                {
                    // The flash store failed: wait 3000 ms on the callback thread, end the special
                    // pack (its result is not checked), close the dialog and show a warning.
                    Thread.Sleep(3000);
                    SpecialPackageRequest specialRequest = new SpecialPackageRequest(SpecialPackID.SAVE_PARAMS_ID, SpecialPackTimeOut.SAVE_PARAMS_TIMEOUT);
                    int iID = 0;
                    bool IsSendEndRequestSpecialPackSuccessful = _serverProxy.SendEndRequestSpecialPacke(specialRequest, out iID);

                    CloseProcessForm();

                    string strMsg = string.Empty;
                    if (!CustomTransform.GetLanguageString("SavedParamsError", _hsTable, out strMsg))
                    {
                        strMsg = "保存参数失败！";
                    }
                    ShowCustomMessageBox(this.ParentForm, strMsg, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                }
            }
            else
            {
                if (strTag == "ReadCorrectionOn")
                {
                    bool bOpen = false;
                    bool rslt = TGProtocolParser.ParseCorrectionOn((PackageRequestReadData)request, out bOpen);
                    // The "Code" tag marks the change as coming from the hardware, so
                    // CheckedChanged does not send the state back as a SetCorrectionOn.
                    SetUICorrectionSwitch(bOpen, "Code");
                }
                else if (strTag == "ReadVirtualEnable")
                {
                    VirtualModeType virtualMode;
                    bool rslt = TGProtocolParser.ParseVirtualEnable((PackageRequestReadData)request, out virtualMode);
                    // The parse result is not checked; whatever mode the parser returns is shown.
                    SetUIVirtualMode(virtualMode);
                }
                else if(strTag == "SetCorrectionOn")
                {

                }
                else if (strTag == "SetParameterStore2SpiFlash")
                {
                    // On success the special pack is also ended after a 3000 ms wait. The message
                    // then depends on the flag set by the sender-card reply: if that save failed,
                    // the failure text is shown, but still with the Information icon.
                    Thread.Sleep(3000);
                    SpecialPackageRequest specialRequest = new SpecialPackageRequest(SpecialPackID.SAVE_PARAMS_ID, SpecialPackTimeOut.SAVE_PARAMS_TIMEOUT);
                    int iID = 0;
                    bool IsSendEndRequestSpecialPackSuccessful = _serverProxy.SendEndRequestSpecialPacke(specialRequest, out iID);
                    
                    string strMsg = string.Empty;
                    if (!_isSaveParamsSuccessful)
                    {
                        if (!CustomTransform.GetLanguageString("SavedParamsError", _hsTable, out strMsg))
                        {
                            strMsg = "保存参数失败！";
                        }
                    }
                    else
                    {
                        if (!CustomTransform.GetLanguageString("SavedParamsSuccessful", _hsTable, out strMsg))
                        {
                            strMsg = "保存参数成功！";
                        }
                    }
                    CloseProcessForm();

                    ShowCustomMessageBox(this.ParentForm, strMsg, "", MessageBoxButtons.OK, MessageBoxIconType.Information);
                }
            }
        }
        #endregion

        /// <summary>
        /// ParentForm is null when the control is not placed on a form; it is passed on as it is.
        /// </summary>
        private void ShowCustomMessageBox(Form parent, string sMsg, string sTitle, MessageBoxButtons Button, MessageBoxIconType messageType)
        {
            if (this.InvokeRequired)
            {
                ShowCustomMessageBoxDele func = new ShowCustomMessageBoxDele(ShowCustomMessageBox);
                this.Invoke(func, new object[] { parent, sMsg, sTitle, Button, messageType });
            }
            else
            {
                CustomMessageBox.ShowCustomMessageBox(parent, sMsg, sTitle, Button, messageType);
            }
        }
        #endregion

        #region 事件处理
        private void checkBox_switch_CheckedChanged(object sender, EventArgs e)
        {
            // A null Tag means the user made the change, so the new state is written to every port
            // entry of the screen. The Tag is cleared afterwards either way, so only one code-made
            // change is suppressed.
            if (checkBox_switch.Tag == null)
            {
                int screenIndex = _screenIndex;
                if (screenIndex < _ledDisplayInfoList.Count)
                {
                    List<ScreenPortAddrInfo> portAddrInfoList;
                    _ledDisplayInfoList[screenIndex].GetScreenPortAddrInfo(out portAddrInfoList);
                    if (portAddrInfoList != null)
                    {
                        CompletePackageRequestEventHandler callback = null;
                        for (int count = 0; count < portAddrInfoList.Count; count++)
                        {
                            // Only the last request in the loop gets the callback; earlier ones
                            // pass null, which gives at most one completion per batch.
                            if (count == portAddrInfoList.Count - 1)
                            {
                                callback = new CompletePackageRequestEventHandler(CompleteRequestDealing);
                            }
                            SetHWCorrectionSwitchState(portAddrInfoList[count].SenderIndex, portAddrInfoList[count].PortIndex, checkBox_switch.Checked, callback);
                        }
                    }
                }
            }

            checkBox_switch.Tag = null;
        }

        private void crystalButton_setVirtual_Click(object sender, EventArgs e)
        {
            VirtualModeType virtualMode = VirtualModeType.VIRTUAL_UNKNOWN;
            // This replaces the VIRTUAL_UNKNOWN initial value with the mode looked up from the
            // combo's text.
            virtualMode = StringToVirtualMode(comboBox_virtualMode.Text);

            int screenIndex = _screenIndex;
            // An index at or past the list's Count sends nothing.
            if (screenIndex < _ledDisplayInfoList.Count)
            {
                List<ScreenPortAddrInfo> portAddrInfoList;
                _ledDisplayInfoList[screenIndex].GetScreenPortAddrInfo(out portAddrInfoList);
                if (portAddrInfoList != null)
                {
                    CompletePackageRequestEventHandler callback = null;
                    for (int count = 0; count < portAddrInfoList.Count; count++)
                    {
                        if (count == portAddrInfoList.Count - 1)
                        {
                            callback = new CompletePackageRequestEventHandler(CompleteRequestDealing);
                        }
                        // One SetVirtualEnable goes out per port entry, so a sender that appears
                        // with several ports receives the same command several times.
                        SetHWVirtualState(portAddrInfoList[count].SenderIndex, virtualMode, callback);
                    }
                }
            }
        }

        private void crystalButton_saveToHW_Click(object sender, EventArgs e)
        {
            SaveHWParameters();
        }
        #endregion

        #region 显示处理窗口
        /// <summary>
        /// 显示带进度条的对话框的进度条
        /// </summary>
        /// <param name="msg"></param>
        private void ShowProcessForm(String msg, bool isShowCancelButton)
        {
            // Any earlier form that is not yet disposed is disposed, and a new one is always
            // created and shown modally.
            if (this.InvokeRequired)
            {
                ShowProcessFormDele func = new ShowProcessFormDele(ShowProcessForm);
                this.Invoke(func, new object[] { msg, isShowCancelButton });
            }
            else
            {
                //打开并显示进度条
                if (_processForm == null || _processForm.IsDisposed)
                {
                    _processForm = new Form_ProcessingEx();
                }
                else
                {
                    _processForm.Dispose();
                }

                _processForm = new Form_ProcessingEx();
                _processForm.IsShowCancelButton = isShowCancelButton;
                _processForm.ProcessText = msg;
                // ShowDialog blocks until CloseProcessForm closes the form.
                _processForm.ShowDialog();
            }
        }
        /// <summary>
        /// 关闭打开的对话框窗口
        /// </summary>
        private void CloseProcessForm()
        {
            // Only a live form is closed and disposed. A second call does nothing, because
            // IsDisposed is then true.
            if (this.InvokeRequired)
            {
                CloseProcessFormDele func = new CloseProcessFormDele(CloseProcessForm);
                this.Invoke(func);
            }
            else
            {
                //关闭进度条
                if (_processForm != null && !_processForm.IsDisposed)
                {
                    _processForm.Close();
                    _processForm.Dispose();
                }
            }
        }
        #endregion //显示处理窗口
    }
}
