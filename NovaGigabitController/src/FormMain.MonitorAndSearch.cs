/*
 * Handles the main window's menu and toolbar commands. It switches between the controller and
 * SmartLCT systems, opens child tool windows and external tools, and connects the monitor client.
 * It also finds peer systems over UDP, reapplies language text, keeps the window's start position
 * in an XML file and builds point-detect settings. A system switch follows one pattern: clear the
 * check marks, unregister the current proxy where needed, call ChangeSystemType, then
 * RegisterToServer, and call OnEquipmentChangeEvent(null, null) only when registration succeeds.
 * Toolbar buttons that open module windows share the _stripBtLockState flag, so only one such
 * click is handled at a time. Callbacks that can arrive on other threads are moved to the UI
 * thread with Invoke before they touch controls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.Management;
using Nova.Net.Udp;
using System.Text;
using Newtonsoft.Json;

using DistributeLoadProgram;
using ImagequalityEngine;

using Microsoft.Win32.SafeHandles;
using Nova.Windows.Forms;
using System.Xml;
using Nova.LCT.GigabitSystem;
using Nova.LCT.GigabitSystem.HWPointDetect;
using HWPointDetect = Nova.LCT.GigabitSystem.HWPointDetect;
using Nova.LCT.GigabitSystem.UI;
using Nova.LCT.GigabitSystem.MonitorClientManager;
using LightspotCorrectionTool;
using Nova.FuncCard.UI;
using Nova.Xml.Serialization;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Diagnostics;
using Nova.Resource.Language;
using Nova.Monitoring.Common;

namespace Nova.GigabitController
{
    public partial class FormMain : Form, ILCTFunctionForm
    {
        /// <summary>
        /// 关于点击事件
        /// </summary>
        private void ToolStripMenuItem_aboutFrom_Click(Object sender, EventArgs e)
        {
            // The about box is modal and is disposed when the using block ends, so each click
            // builds and fills a fresh instance.
            using (AboutBox aboutBox = new AboutBox())
            {
                string aboutBoxAbout = "";

                // GetLanguageString returns false when the key is missing from the current
                // language table, and the built-in default text is used instead.
                if (!CustomTransform.GetLanguageString("AboutBox_About", _hsLangTable, out aboutBoxAbout))
                {
                    aboutBoxAbout = "关于";
                }

                aboutBox.HsLangTable = _hsLangTable;
                aboutBox.Text = aboutBoxAbout +
                                " " +
                                _productName;
                aboutBox.ProductVersion = _productVersion;
                aboutBox.CopyRight = _productCopyRight;
                aboutBox.CompanyName = _productCompany;
                // urlAdd starts as the configured address and is reset to it if the lookup fails,
                // so a language-specific address wins only when the table has the key.
                string urlAdd = _companyURLAddress;
                if (!CustomTransform.GetLanguageString("CompanyURLAddress", _hsLangTable, out urlAdd))
                {
                    urlAdd = _companyURLAddress;
                }

                aboutBox.CompanyURLAddress = urlAdd;
                aboutBox.StartPosition = FormStartPosition.CenterParent;
                // Both image paths are built from the executable's startup folder, so the Resource
                // folder must sit next to the program.
                aboutBox.AboutPicturePath = System.Windows.Forms.Application.StartupPath + "\\Resource\\AboutImage.png";
                aboutBox.AboutMarsPicturePath = System.Windows.Forms.Application.StartupPath + "\\Resource\\AboutMars.png";
                aboutBox.UpdateFont(_enFont);
                aboutBox.ShowDialog(this);
            }
        }

        /// <summary>
        /// 请求控制系统点击事件
        /// </summary>
        private void ToolStripMenuItem_synchronized_Click(object sender, EventArgs e)
        {
            // This flag is set before any other step, even when the system is already the
            // controller and nothing else changes.
            _bManualChangeSys = true;
            // Every checkable entry in the system menu is unchecked; separators and other non-menu
            // items are skipped by the type test.
            foreach (ToolStripItem item in ToolStripMenuItem_systemSelected.DropDownItems)
            {
                if (item is ToolStripMenuItem)
                {
                    (item as ToolStripMenuItem).Checked = false;
                }
            }

            // While SmartLCT is current, _proxy is used as an LCTServerNetProxy and unregistered
            // before leaving that system.
            if (_curSystemType == SystemType.SmartLCT)
            {
                (_proxy as LCTServerNetProxy).UnRegister();
            }

            EnableButton(true);

            // The device list is emptied on every click, including when the controller is already
            // the current system.
            toolStripMenuItem_changeDevice.DropDownItems.Clear();

            // Order matters here: the type is changed, a placeholder "no device" entry is added,
            // mode and display are refreshed, and only then is registration attempted. The
            // equipment refresh runs only if registration reports a connection.
            if (_curSystemType != SystemType.Controler)
            {
                ChangeSystemType(SystemType.Controler);
                AddNoDeviceItem();
                ChangeSoftwareMode(true);
                ChangeSystemDisplay();
                bool isConnectController = RegisterToServer(SystemType.Controler);
                if (isConnectController)
                {
                    // Passing null sender and arguments reuses the equipment-change handler as a
                    // full refresh after the new registration.
                    OnEquipmentChangeEvent(null, null);
                }
            }
        }

        /// <summary>
        /// 进入网络通讯点击事件
        /// </summary>
        private void ToolStripMenuItem_netCommunication_Click(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 切换到异步系统
        /// </summary>
        private void toolStripMenuItem_testItem_Click(Object sender, EventArgs e)
        {
            // Every checkable entry in the system menu is cleared first, in the same way as the
            // controller switch.
            foreach (ToolStripItem item in ToolStripMenuItem_systemSelected.DropDownItems)
            {
                if (item is ToolStripMenuItem)
                {
                    (item as ToolStripMenuItem).Checked = false;
                }
            }

            // Nothing happens when SmartLCT is already current; otherwise the type is switched and
            // registered, and equipment is refreshed only on a successful connection.
            if (_curSystemType != SystemType.SmartLCT)
            {
                ChangeSystemType(SystemType.SmartLCT);
                bool isConnectSmartLCT = RegisterToServer(SystemType.SmartLCT);
                if (isConnectSmartLCT)
                {
                    OnEquipmentChangeEvent(null, null);
                }
            }
        }

        /// <summary>
        /// 点击“逐点检测”按钮
        /// </summary>
        private void toolStripButton_pointDetect_Click(Object sender, EventArgs e)
        {
            // Interlocked.Exchange stores 1 and returns the old value, so the body runs only if
            // the lock was 0. A second click that arrives while a module is opening is dropped.
            // Both branches at the end set the lock back to 0.
            if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
            {
                // The window is created once and reused until it is disposed. The two dictionaries
                // are assigned on the class before the instance is constructed.
                if (_frmPointDetect == null || _frmPointDetect.IsDisposed)
                {
                    FrmPointDetect.ChipInherentDict = _chipInherentPropertyDict;
                    // A missing dictionary is created inside _programConfig first, so the detect
                    // window never receives null.
                    if (_programConfig.PointDetectConfigDict == null)
                    {
                        _programConfig.PointDetectConfigDict = new SerializableDictionary<string, PointDetectConfig>();
                    }

                    FrmPointDetect.PointDetectConfigDict = _programConfig.PointDetectConfigDict;

                    _frmPointDetect = new FrmPointDetect();
                    // The handlers are attached only when a new instance is built, so a reused
                    // window never gets them twice.
                    _frmPointDetect.CompletedDetectEvent += OnClosedUIResumeMonitor;
                    _frmPointDetect.BeginDetectEvent += OnOpenUIStopMonitor;
                    _frmPointDetect.ServerProxy = _proxy;
                    _frmPointDetect.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
                }

                // Mode flags, language and font are reapplied on every click, so a reused window
                // reflects changes made after it was first created.
                _frmPointDetect.IsDemoMode = _isDemoMode;
                _frmPointDetect.IsNoHardWare = _isNoHardware;
                _frmPointDetect.UpdateLanguage(_frmPointDetectLangFile, _protocalLangFile);
                _frmPointDetect.UpdateFont(_softwareFont);
                // The return value of HideOtherModules decides below whether the window is centred
                // over the main form.
                bool isHide = HideOtherModules(CurDisplayModule.PointDetect);

                // While _isColseDisplayAdjustment is false the flag is only switched to true and the
                // lock released; the window is not centred on this path.
                if (!_isColseDisplayAdjustment)
                {
                    _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
                else
                {
                    if (isHide)
                    {
                        SetChildFrmShowCenter(this, _frmPointDetect);
                    }

                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
            }
        }

        /// <summary>
        /// 点击“功能卡管理”按钮
        /// </summary>
        private void toolStripButton_functionCard_Click(Object sender, EventArgs e)
        {
            // Function-card management needs the controller message proxy. With any other proxy an
            // alert is shown, and the method returns before the lock is taken.
            if (!(_proxy is LCTServerMessageProxy))
            {
                string noSupport = string.Empty;
                if (!CustomTransform.GetLanguageString("OnlySupportController", _hsLangTable, out noSupport))
                {
                    noSupport = "目前该功能仅支持控制系统！";
                }

                CustomMessageBox.ShowCustomMessageBox(this, noSupport, string.Empty, MessageBoxButtons.OK, MessageBoxIconType.Alert);
                return;
            }

            // This uses the same one-at-a-time lock as the other module buttons; a click that
            // finds the lock held is ignored.
            if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
            {
                if (_frmFuncCard == null || _frmFuncCard.IsDisposed)
                {
                    // The window keeps the proxy it was built with and is rebuilt only after it
                    // has been disposed.
                    _frmFuncCard = new Frm_FuncCardManagement(_proxy as LCTServerMessageProxy);
                }

                // An asynchronous test login forces the window into SmartLCT mode and passes the
                // selected device's serial number. Every other user gets the current system type.
                if (_userLoginInfo != null && _userLoginInfo.UserLoginType == UserLoginType.AsynTestUser)
                {
                    _frmFuncCard.CurSystemType = SystemType.SmartLCT;
                    _frmFuncCard.CurrentAsyncSN = this.SelectDeviceInfo.Sn;
                }
                else
                {
                    _frmFuncCard.CurSystemType = _curSystemType;
                }
                _frmFuncCard.UpdateLanguage(_frmFuncCardLangFile, _protocalLangFile);
                _frmFuncCard.UpdateFont(_softwareFont);
                _frmFuncCard.CurSenderRedundancyDic = _senderRedundancyDic;
                bool isHide = HideOtherModules(CurDisplayModule.FuncCard);

                if (!_isColseDisplayAdjustment)
                {
                    _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
                else
                {
                    if (isHide)
                    {
                        SetChildFrmShowCenter(this, _frmFuncCard);
                    }

                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
            }
        }

        /// <summary>
        /// 打开测试工具
        /// </summary>
        private void toolStripButtonTestTool_Click(object sender, EventArgs e)
        {
            // Controller and AsynSystem launch the external test tool as a separate process. Any
            // other system with a net proxy opens the in-process display test window instead. With
            // any other proxy nothing happens.
            if (_curSystemType == SystemType.Controler || _curSystemType == SystemType.AsynSystem)
            {
                // If the tool's executable is missing, a warning is shown and nothing is launched.
                if (!File.Exists(PLUG_IN_PATH))
                {
                    string strFileNotFound = string.Empty;
                    if (!CustomTransform.GetLanguageString("NotFileTestTool", _hsLangTable, out strFileNotFound))
                    {
                        strFileNotFound = "在程序路径下找不到测试工具！";
                    }

                    CustomMessageBox.ShowCustomMessageBox(this, strFileNotFound, string.Empty, MessageBoxButtons.OK, MessageBoxIconType.Warning);
                    return;
                }

                // The tool's configuration folder under the user's application-data folder is
                // created if absent before the tool starts.
                string testToolConfigFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\SyveTra 2012\\Config\\TestToolConfig";
                if (!Directory.Exists(testToolConfigFolder))
                {
                    Directory.CreateDirectory(testToolConfigFolder);
                }

                // The button stays disabled from before the delay until the process has been
                // started, so repeated clicks during that time are not acted on.
                toolStripButtonTestTool.Enabled = false;

                CustomTransform.Delay(1000, 30);
                // The language flag is passed as the command-line argument, and the process handle
                // is kept in _myStartProcessList.
                Process proTestTool = Process.Start(PLUG_IN_PATH, _testToolsLangFlag);
                _myStartProcessList.Add(proTestTool);

                toolStripButtonTestTool.Enabled = true;
            }
            else if (_proxy is LCTServerNetProxy)
            {
                // An open display test window is closed and replaced, so at most one exists at a
                // time.
                if (_displayTest != null)
                {
                    _displayTest.Close();
                    _displayTest = null;
                }

                _displayTest = new Form_PlutoDisplayTest();
                _displayTest.NetProxy = _proxy as LCTServerNetProxy;
                _displayTest.Show();
            }
        }

        /// <summary>
        /// 系统监控
        /// </summary>
        private void toolStripButton_sysMonitor_Click(object sender, EventArgs e)
        {
            // The monitor selection dialog is modal and is disposed as soon as it closes.
            using (FrmNewMonitorSelect formMonitorSelect = new FrmNewMonitorSelect(_hsLangTable))
            {
                formMonitorSelect.ShowInTaskbar = false;
                formMonitorSelect.StartPosition = FormStartPosition.CenterParent;
                formMonitorSelect.MaximizeBox = false;
                formMonitorSelect.MinimizeBox = false;
                formMonitorSelect.UpdateLanguage(_frmMainLangFile);
                formMonitorSelect.ShowDialog();
            }
        }

        /// <summary>
        /// Matches the signature of AsyscOpenMonitor so the method can call itself again on the UI
        /// thread.
        /// </summary>
        private delegate void AsyscOpenMonitorDel(bool isDisplay, string commandText);
        /// <summary>
        /// 打开系统监控
        /// </summary>
        /// <param name="commandText"></param>
        private void AsyscOpenMonitor(bool isDisplay, string commandText)
        {
            // A call from another thread blocks in Invoke until the UI thread has run this method.
            // On the UI thread the open request is queued with BeginInvoke, so it runs after the
            // current message finishes. The result comes back through MonitorClientOpenCallBack.
            if (this.InvokeRequired)
            {
                AsyscOpenMonitorDel invalidInvoke = new AsyscOpenMonitorDel(AsyscOpenMonitor);
                this.Invoke(invalidInvoke, new object[] { isDisplay, commandText });
            }
            else
            {
                try
                {
                    Action action = () =>
                    {
                        MonitorClient.Instance().OpenMonitorFunc(isDisplay, 41,
                                                                 commandText,
                                                                 MonitorClientOpenCallBack,
                                                                 REGISTER_TO_SERVER_INTERVAL);
                    };

                    // Any exception raised while queuing the action is swallowed, so a failed
                    // queue leaves no message and no callback.
                    this.BeginInvoke(action);
                }
                catch
                {

                }

            }
        }

        /// <summary>
        /// Called when the monitor open attempt finishes. It may run on any thread and re-enters
        /// itself on the UI thread.
        /// </summary>
        private void MonitorClientOpenCallBack(int code, bool result, string msg)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    MonitorClientOpenCallBack(code, result, msg);
                }));
            }
            else
            {
                // A failure message appears only when the open failed and no monitor exists. A
                // failure while a monitor is already running is silent.
                if (!result)
                {
                    if (!MonitorClient.Instance().IsExistMonitor())
                    {
                        // The incoming msg is overwritten by the localized text, or by the default
                        // text when the key is missing.
                        if (!CustomTransform.GetLanguageString("OpenMonitorFuncFailed", _hsLangTable, out msg))
                        {
                            msg = "打开监控失败,可能进程未关闭或者其他原因，请重试...";
                        }
                        CustomMessageBox.ShowCustomMessageBox(this, msg, string.Empty,
                                                              MessageBoxButtons.OK, MessageBoxIconType.Warning);
                    }
                }

                // The progress form is closed after both success and failure.
                CloseProcessForm();
            }
        }

        /// <summary>
        /// 监控主机自动重启消息功能
        /// </summary>
        private void FormMain_ReRegisterMonitorEvent(object sender, EventArgs e)
        {
            // Sends command 31 with the current system type's name as text and no callback.
            MonitorClient.Instance().SendCommand(31, _curSystemType.ToString(), null);
        }

        /// <summary>
        /// 监控显示的回调函数
        /// </summary>
        private void FormMain_GetErrorMonitorDataEvent(string data)
        {
            // Monitor data can arrive on a worker thread; Invoke runs the update synchronously on
            // the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    FormMain_GetErrorMonitorDataEvent(data);
                }));
            }
            else
            {
                try
                {
                    // Null or empty data clears the error display by passing null for all five
                    // parts.
                    if (string.IsNullOrEmpty(data))
                    {
                        _uc_MonitorInfo.UpdateCurErrInfo(null, null, null, null, null);
                    }
                    else
                    {
                        // RefreshTypeInfo and ValidInfo are serialized back to JSON and read
                        // again. This round trip turns each property's value into the named
                        // concrete type, whatever type it was read as.
                        var monitorDataInfo = (LCTMainMonitorData)JsonConvert.DeserializeObject(data, typeof(LCTMainMonitorData));

                        string monitorAllTypeData = JsonConvert.SerializeObject(monitorDataInfo.RefreshTypeInfo);
                        MonitorAllTypeInfo refreshTypeInfo = (MonitorAllTypeInfo)JsonConvert.DeserializeObject(monitorAllTypeData, typeof(MonitorAllTypeInfo));

                        monitorAllTypeData = JsonConvert.SerializeObject(monitorDataInfo.ValidInfo);
                        MonitorIsValidInfo validInfo = (MonitorIsValidInfo)JsonConvert.DeserializeObject(monitorAllTypeData, typeof(MonitorIsValidInfo));
                        _uc_MonitorInfo.UpdateCurErrInfo(monitorDataInfo.FaultMonitorInfos, 
                                                         monitorDataInfo.AlarmMonitorInfos,
                                                         refreshTypeInfo,
                                                         validInfo,
                                                         monitorDataInfo.RedundantStateInfoDic);
                    }
                }
                catch(Exception ex)
                {
                    // Parse or display errors are written to the monitor client's log and not
                    // rethrown, so a bad message leaves the previous display unchanged.
                    MonitorClient.Instance().WriteLogToFile("GetErrorMonitorData:" + ex.ToString(),true);
                } 
            }
        }

        /// <summary>
        /// 更新语言
        /// </summary>
        public bool UpdateLanguage(string langFileName,string proxyLangName)
        {
            // Applies the language file to the form's controls, reloads the string tables, then
            // refreshes labels, device menu texts and the status line. It returns true on every
            // path.
            string strResult = string.Empty;
            MultiLanguageUtils.UpdateLanguage(langFileName, this);

            // Both tables are replaced here, and every lookup later in this method reads them, so
            // these loads must come first.
            MultiLanguageUtils.ReadLanguageResource(langFileName, STR_FORMMAIN + "_String", out _hsLangTable);
            MultiLanguageUtils.ReadLanguageResource(proxyLangName, "ProtocolEnum_Interface", out _hsProtocalTable);

            Hashtable hsMonitorStatusTable;
            MultiLanguageUtils.ReadLanguageResource(_monitorStatusLangFile, "Frm_MonitorStatusDisplayInfo", out hsMonitorStatusTable);
            _uc_MonitorInfo.UpdateLanguge(hsMonitorStatusTable);

            label_AsynTypeInfo.Text = NSCardTypeToString(_hwCardType);
            label_AsynComInfo.Text = PortNameToString(_selectedPortName);
            int equipCountTmp = 0;
            // The equipment table is read under the proxy's lock. The count stays 0 when the
            // selected port has no entry.
            lock (_proxy.EquimentObject)
            {
                if (_proxy.EquipmentTable.ContainsKey(_selectedPortName))
                {
                    equipCountTmp = _proxy.EquipmentTable[_selectedPortName].EquipTypeCount;
                }
            }
            label_AsynTypeCountInfo.Text = EquipmentCountToString(equipCountTmp);

            for (int i = 0; i < toolStripMenuItem_changeDevice.DropDownItems.Count; i++)
            {
                ToolStripItem item = toolStripMenuItem_changeDevice.DropDownItems[i];

                // Each device entry carries a DeviceMenuInfo in Tag; a null tag marks the
                // placeholder "no device" entry.
                DeviceMenuInfo menuInfo = (DeviceMenuInfo)item.Tag;

                if (menuInfo == null)
                {
                    strResult = string.Empty;
                    if (!CustomTransform.GetLanguageString("NoAvailableDevice", _hsLangTable, out strResult))
                    {
                        strResult = "无可用设备";
                    }

                    item.Text = strResult;
                }
                else
                {
                    // The text is the port name, a colon, and the localized card type.
                    item.Text = menuInfo.SelectPortName + ":" + NSCardTypeToString(menuInfo.NSCardType);
                }
            }

            CustomMessageBox.LangFileName = langFileName;

            // The localized "Unknown" text replaces a counter label only while that counter is
            // zero; non-zero counts keep their text.
            if (!CustomTransform.GetLanguageString("Unknown", _hsProtocalTable, out strResult))
            {
                strResult = "未知";
            }

            if (_controlSystemCount == 0)
            {
                label_ControlSystemCount.Text = strResult;
            }

            if (_otherDeviceCount == 0)
            {
                label_OtherDeviceCount.Text = strResult;
            }

            // The status line shows either the disconnected message or the connected message
            // followed by the server version.
            if (!_isConnectServer)
            {
                if (!CustomTransform.GetLanguageString("UnconnectedToServer", _hsLangTable, out strResult))
                {
                    strResult = "未连接到底层服务，请打开服务！";
                }
            }
            else
            {
                if (!CustomTransform.GetLanguageString("ConnectedToServer", _hsLangTable, out strResult))
                {
                    strResult = "连接到底层服务,服务版本:";
                }
                strResult += _serverVersion;
            }
            ChangeProcessStatus(strResult);
            ChangeSystemDisplay();
            AddHelpDoctumentItem();

            return true;
        }

        /// <summary>
        /// 修改ToolStrip状态
        /// </summary>
        private void ChangeToolStripStatus(UserLoginType curUserType)
        {
            // The asynchronous test user gets a fixed layout in the else branch. For everyone
            // else, Administrator and Debugger count as screen-configuration users and the rest do
            // not.
            if (curUserType != UserLoginType.AsynTestUser)
            {
                bool isScreenConfig;
                if (curUserType == UserLoginType.Administrator || curUserType == UserLoginType.Debugger)
                {
                    isScreenConfig = true;
                }
                else
                {
                    isScreenConfig = false;
                }

                // Login and demo entries are offered only to users without screen-configuration
                // rights; logout is shown only to those with them.
                ToolStripMenuItem_LoginAsynDevice.Visible = !isScreenConfig;
                ToolStripMenuItem_AdvanceLogin.Visible = !isScreenConfig;
                ToolStripMenuItem_Demo.Visible = !isScreenConfig;
                ToolStripMenuItem_AdvanceLogout.Visible = isScreenConfig;

                //buttons
                toolStripButton_LED.Visible = isScreenConfig;
                toolStripButton_QuickScreenConfig.Visible = isScreenConfig;
                toolStripSeparator_QuickScreenConfig.Visible = isScreenConfig;
                toolStripButton_correction.Visible = isScreenConfig;
                toolStripSeparator_correction.Visible = isScreenConfig;

                ToolStripMenuItem_screenConfig.Visible = isScreenConfig;
                ToolStripMenuItem_MouduelId.Visible = isScreenConfig;
                ToolStripMenuItem_calibration.Visible = isScreenConfig;
                ToolStripMenuItem_ScanBoardRelay.Visible = isScreenConfig;
                ToolStripMenuItem_combineManager.Visible = isScreenConfig;
                ToolStripMenuItem_expertConfigure.Visible = isScreenConfig;
                ToolStripMenuItem_screenEffectAdjust.Visible = isScreenConfig;
                toolStripButton_ImagequalityEngine.Visible = isScreenConfig;
                toolStripSeparator_ImagequalityEngine.Visible = isScreenConfig;
                ToolStripMenuItem_DHCP.Visible = !isScreenConfig;

                // Picture pre-storage is visible to every user except the asynchronous test user.
                ToolStripMenuItem_prestorePicture.Visible = true;

                // Password change is visible only to the Administrator. The sender relay and light
                // entries also need the Administrator, and then depend on their helper checks.
                if (curUserType == UserLoginType.Administrator)//高级用户权限
                {

                    ToolStripMenuItem_UpdatePassWord.Visible = isScreenConfig;
                    SenderRelayToolStripMenuItem.Visible = isVisbleSenderRelayToolStripMenuItem();
                    LightToolStripMenuItem.Visible = isVisbleLightToolStripMenuItem();
                }
                else
                {
                    ToolStripMenuItem_UpdatePassWord.Visible = false;
                    SenderRelayToolStripMenuItem.Visible = false;
                    LightToolStripMenuItem.Visible = false;
                }

                if (curUserType == UserLoginType.Debugger) // 调试人员用户权限
                {
                    ToolStripMenuItem_debugPage.Visible = true;
                }
                else
                {
                    // The debug page is shown to the Debugger only.
                    ToolStripMenuItem_debugPage.Visible = false;
                }
            }
            else
            {
                // The asynchronous test user sees most screen tools but not calibration, password
                // change or picture pre-storage, and does see DHCP.
                ToolStripMenuItem_LoginAsynDevice.Visible = false;
                ToolStripMenuItem_AdvanceLogin.Visible = false;
                ToolStripMenuItem_Demo.Visible = false;
                ToolStripMenuItem_AdvanceLogout.Visible = true;

                //buttons
                toolStripButton_LED.Visible = true;
                toolStripButton_QuickScreenConfig.Visible = true;
                toolStripButton_ImagequalityEngine.Visible = true;
                toolStripSeparator_ImagequalityEngine.Visible = true;
                toolStripSeparator_QuickScreenConfig.Visible = true;

                toolStripButton_correction.Visible = true;
                toolStripSeparator_correction.Visible = true;

                ToolStripMenuItem_screenConfig.Visible = true;
                ToolStripMenuItem_MouduelId.Visible = true;
                ToolStripMenuItem_calibration.Visible = false;
                ToolStripMenuItem_ScanBoardRelay.Visible = true;

                ToolStripMenuItem_combineManager.Visible = true;

                ToolStripMenuItem_expertConfigure.Visible = true;
                ToolStripMenuItem_screenEffectAdjust.Visible = true;

                ToolStripMenuItem_UpdatePassWord.Visible = false;

                ToolStripMenuItem_prestorePicture.Visible = false;
                ToolStripMenuItem_DHCP.Visible = true;
            }
        }

        /// <summary>
        /// 激活窗体响应事件
        /// </summary>
        private void FormMain_Activated(object sender, EventArgs e)
        {
            // Writes debug output only; no state is changed here.
            Debug.WriteLine("FormMain_Activated:" + sender.GetType().ToString());
            if (!_isMainDeactivated)
            {
                if (_curForm != null && !_curForm.IsDisposed)
                {

                    Debug.WriteLine("LW--获得焦点");
                }
            }
        }

        /// <summary>
        /// 失去焦点响应事件
        /// </summary>
        private void FormMain_Deactivate(object sender, EventArgs e)
        {
            // Clears the deactivation flag that FormMain_Activated tests, and writes debug output.
            _isMainDeactivated = false;
            Debug.WriteLine("LW--失去焦点");
        }

        #region udp
        /// <summary>
        /// 初始化Udp
        /// </summary>
        private void InitializeUDP()
        {
            // The first IPv4-looking local address becomes _localIP. If none is found, the
            // previous value is kept.
            List<string> localList = new List<string>();
            GetAvaliableIPAddress(ref localList);
            if (localList.Count > 0)
            {
                _localIP = localList[0];
            }

            // The peer is created only when none exists, so repeated calls do not open a second
            // one. Setup errors are only written to debug output.
            if (_udpper == null)
            {
                try
                {
                    _udpper = new UdpPeer(_localIP, _port);
                    _udpper.ReceiveData += ReceiveUDP;
                    _udpper.Start();
                }
                catch
                {
                    Debug.WriteLine("初始化UDP异常！");
                }
            }
        }

        /// <summary>
        /// 释放UDP
        /// </summary>
        private void UnInitializeUDP()
        {
            // The handler is detached before disposal, and the field is cleared so InitializeUDP
            // can create a new peer later.
            if (_udpper != null)
            {
                _udpper.ReceiveData -= ReceiveUDP;
                _udpper.Dispose();
                _udpper = null;
            }
        }

        /// <summary>
        /// 接受UDP
        /// </summary>
        private void ReceiveUDP(object sender, ReceiveDataEventArgs e)
        {
            // The whole buffer is decoded as UTF-16 text. A packet whose text equals _windowsName
            // is ignored.
            if (!this.InvokeRequired)
            {
                string strWindowsName = Encoding.Unicode.GetString(e.Buffer, 0, e.Buffer.Length);
                if (_windowsName == strWindowsName)
                {
                    return;
                }
                // The first accepted packet replaces the device list's current entries. Later
                // packets only append new entries.
                if (_bFirstSys)
                {
                    toolStripMenuItem_changeDevice.DropDownItems.Clear();
                }

                ToolStripMenuItem toolMenu = new ToolStripMenuItem(e.RemoteIP.Address.ToString());
                toolStripMenuItem_changeDevice.DropDownItems.Add(toolMenu);
                toolMenu.Click += ChangeAsySysMark;
                // _asySystemIP follows the latest sender even when its entry is not selected.
                _asySystemIP = e.RemoteIP.Address.ToString();
                if (_bFirstSys)
                {

                    // Only the first sender is selected automatically, by calling the menu click
                    // handler directly.
                    ChangeAsySysMark(toolMenu, null);
                }

                _bFirstSys = false;
            }
            else
            {
                // Off the UI thread the handler re-runs itself synchronously through Invoke.
                ReceiveDataEventHandler r = new ReceiveDataEventHandler(ReceiveUDP);
                this.Invoke(r, new object[] { sender, e });
            }
        }

        /// <summary>
        /// Runs when a peer entry is clicked, or directly for the first peer. Clicking an entry
        /// that is already checked does nothing. Otherwise all entries are unchecked, the current
        /// proxy is unregistered, the clicked entry becomes the target address, and SmartLCT is
        /// registered.
        /// </summary>
        private void ChangeAsySysMark(object sender, EventArgs e)
        {
            if (sender == null)
                return;
            if (((ToolStripMenuItem)sender).Checked)
            {
            }
            else
            {
                ToolStripMenuItem menu = null;
                foreach (var item in toolStripMenuItem_changeDevice.DropDownItems)
                {
                    menu = item as ToolStripMenuItem;
                    menu.Checked = false;
                }

                // The controller uses the message proxy and other systems use the net proxy, so
                // the cast is chosen by the current type.
                if (_curSystemType == SystemType.Controler)
                {
                    (_proxy as LCTServerMessageProxy).UnRegister();
                }
                else
                {
                    (_proxy as LCTServerNetProxy).UnRegister();
                }

                ((ToolStripMenuItem)sender).Checked = true;
                // The entry's text is the peer's address, because entries are created with the
                // sender's IP as their caption.
                _asySystemIP = ((ToolStripMenuItem)sender).Text;

                ChangeSystemType(SystemType.SmartLCT);

                bool isConnectServer = RegisterToServer(SystemType.SmartLCT);
                if (isConnectServer)
                {
                    OnEquipmentChangeEvent(null, null);
                }
            }
        }

        /// <summary>
        /// 获取本机IP
        /// </summary>
        public static void GetAvaliableIPAddress(ref List<string> ipArray)
        {
            // The list is cleared first, so it comes back empty when the host lookup fails.
            ipArray.Clear();

            IPAddress[] localList;
            try
            {
                localList = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName());
            }
            catch
            {
                return;//找不到主机或DNS服务器不可用，直接返回没有。
            }
            string strTmp;
            foreach (IPAddress item in localList)
            {
                strTmp = item.ToString();
                string[] strArray = strTmp.Split(new char[] { '.' });

                if (strArray.Length == 4)
                {
                    int n;
                    if (int.TryParse(strArray[0], out n) &&
                        int.TryParse(strArray[1], out n) &&
                        int.TryParse(strArray[2], out n) &&
                        int.TryParse(strArray[3], out n))
                    {
                        ipArray.Add(strTmp);
                    }
                }
            }
        }

        #endregion UDP

        private void OpenLoadDISProgram()
        {
            // The dialog is modal; _loadProgram refers to it while it is shown, and it is disposed
            // when the using block ends.
            using (Frm_LoadProgram frmProgram = new Frm_LoadProgram())
            {
                _loadProgram = frmProgram;
                _loadProgram.UpdateLanguage(_frmLoadProgram, _protocalLangFile);
                _loadProgram.UpdateFont(_softwareFont);
                _loadProgram.LCTServerProxy = _proxy as LCTServerMessageProxy;
                _loadProgram.SenderModulationInfoDic = _senderModulationDict;
                frmProgram.StartPosition = FormStartPosition.CenterParent;
                frmProgram.ShowDialog();
            }
        }

        /// <summary>
        /// 初始化UIPointDetect
        /// </summary>
        private void InitalDetectPerformer()
        {

        }

        #region 程序启动位置

        //从配置文件中读取出窗体的起始位置
        private void MainStartPosition()
        {
            //从文件中读取程序的起始位置
            if (File.Exists(ConstValue.CONFIG_FOLDER + "SyveTraexeconfig.xml"))
            {
                // The document is filled from the saved position file, with X and Y read from
                // /AppConfig/StartPosition.
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, loading the file does not fetch external DTDs or entities.
                xmlDoc.XmlResolver = null;
                string strX = string.Empty;
                string strY = string.Empty;

                // If loading fails, the file is rewritten with defaults and centring is chosen.
                // The empty document then has no StartPosition node, so the coordinates become -1
                // and centring holds.
                try
                {
                    xmlDoc.Load(ConstValue.CONFIG_FOLDER + "SyveTraexeconfig.xml");
                }
                catch
                {
                    CreateElement();
                    StartPosition = FormStartPosition.CenterScreen;
                }
                XmlElement xe = (XmlElement)xmlDoc.SelectSingleNode("/AppConfig/StartPosition");

                if (xe == null)
                {
                    strX = "-1";
                    strY = "-1";
                }
                else
                {
                    strX = xe.GetAttribute("X");
                    strY = xe.GetAttribute("Y");
                }

                int intX = 0;
                int intY = 0;
                // A saved point is used only if it parses and lies within the working area less a
                // 10-pixel margin. For example, with a 1920×1040 area, X may be 0 to 1910 and Y 0
                // to 1030. The default -1 always fails, so the window is centred.
                if (int.TryParse(strX, out intX) && int.TryParse(strY, out intY) &&
                    intX >= 0 && intX <= (SystemInformation.WorkingArea.Width - 10) &&
                    intY >= 0 && intY <= (SystemInformation.WorkingArea.Height - 10))
                {
                    // Mono centres a CenterScreen window after Load; Manual keeps the saved point.
                    StartPosition = FormStartPosition.Manual;
                    this.Location = new Point(intX, intY); //启动位置
                }
                else
                {
                    StartPosition = FormStartPosition.CenterScreen; //窗体在屏幕处启动
                }
            }
            else
            {
                CreateElement();
                StartPosition = FormStartPosition.CenterScreen; //窗体在屏幕处启动
            }
        }

        /// <summary>
        ///创建XML
        /// </summary>
        private bool CreateElement()
        {
            // Any existing file is replaced by one holding AppConfig/StartPosition with X and Y
            // set to -1, the value MainStartPosition treats as "centre". Failures are logged and
            // reported as false.
            try
            {
                File.Delete(ConstValue.CONFIG_FOLDER + "SyveTraexeconfig.xml");

                XmlDocument xmlDoc = new XmlDocument();

                //Create AppConfig root
                XmlElement elRoot = xmlDoc.CreateElement("AppConfig");
                xmlDoc.AppendChild(elRoot);

                XmlElement elSP = xmlDoc.CreateElement("StartPosition");
                elSP.SetAttribute("X", "-1");
                elSP.SetAttribute("Y", "-1");
                elRoot.AppendChild(elSP);

                XmlWriterSettings xmlSettings = new XmlWriterSettings();
                // UTF8Encoding(false) writes the file without a byte-order mark, and the output is
                // indented.
                UTF8Encoding encoding = new UTF8Encoding(false);
                xmlSettings.Encoding = encoding;
                xmlSettings.Indent = true;

                XmlWriter xmlWriter = XmlWriter.Create(ConstValue.CONFIG_FOLDER + "SyveTraexeconfig.xml", xmlSettings);
                xmlDoc.Save(xmlWriter);
                xmlWriter.Flush();
                xmlWriter.Close();

                return true;
            }
            catch (Exception ex)
            {
                SaveExceptionLog(ex);
                return false;
            }
        }

        #endregion

        #region 校正

        /// <summary>
        /// 加载校正配置
        /// </summary>
        private void LoadPointDetectConfig()
        {
            // The field ends up null when the file is absent or reading yields nothing; otherwise
            // it holds a clone of what was read.
            TimePointDetectInfo timePointDetectInfo = null;
            if (File.Exists(FILENAME))
            {
                TimePointDetectInfo.ReadXmlFile(FILENAME, out timePointDetectInfo);
            }

            if (timePointDetectInfo != null)
            {
                _timePointDetectInfo = (TimePointDetectInfo)timePointDetectInfo.Clone();
            }
            else
            {
                _timePointDetectInfo = null;
            }
        }

        #region 检测

        /// <summary>
        /// Turns a display's layout and a detect configuration into hardware detection parameters
        /// for one chip type.
        /// </summary>
        private HWPointDetect.DetectConfigParams GetDetectConfigParams(ILEDDisplayInfo ledDisplayInfo,
                                                                       PointDetectConfig pointDetectConfig,
                                                                       ChipType chipType)
        {
            //MUTIL_LINE 自适应 与多行 同样处理
            bool isMutil = false;
            // MUTIL_LINE and ADAPTIVE both count as multi-line; every other mode does not.
            if (ledDisplayInfo.VirtualMode == VirtualModeType.MUTIL_LINE || ledDisplayInfo.VirtualMode == VirtualModeType.ADAPTIVE)
            {
                isMutil = true;
            }
            HWDetectPointType detectPointType;
            // FacePoint maps to OneTime and PointByPoints to PointByPoint; any other value falls
            // back to OneTime.
            switch (pointDetectConfig.DetectType)
            {
                case DetectPointType.FacePoint:
                    detectPointType = HWDetectPointType.OneTime;
                    break;

                case DetectPointType.PointByPoints:
                    detectPointType = HWDetectPointType.PointByPoint;
                    break;

                default:
                    detectPointType = HWDetectPointType.OneTime;
                    break;
            }

            // Each gain step is multiplied by 4 and cut to a byte. For example, step 10 gives 40,
            // while step 70 gives 280, which wraps to 24.
            byte beginGainR = (byte)(pointDetectConfig.DetectRedGainStep << 2);
            byte beginGainG = (byte)(pointDetectConfig.DetectGreenGainStep << 2);
            byte beginGainB = (byte)(pointDetectConfig.DetectBlueGainStep << 2);

            // The red gain value is passed both in the red position and as the final constructor
            // argument.
            HWPointDetect.DetectConfigParams detectConfigParams = new HWPointDetect.DetectConfigParams(chipType,
                isMutil, pointDetectConfig.DetectThreshold, detectPointType, pointDetectConfig.IsUseGain,
                beginGainR, beginGainG, beginGainB,
                beginGainR);

            return detectConfigParams;
        }

        private void OnStartDetectScanBdEvent(object sender, StartDetectScanBdEventArgs e)
        {
            // Only a failed start is handled here: error info is deleted and the next chip type is
            // read. A successful start needs no action.
            if (!e.IsSuccessful)
            {
                DeleteErrInfo();
                ReadNextReadChipType();
            }
        }

        #endregion 检测

        #endregion 校正

    }
}
