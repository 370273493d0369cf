/*
 * Handles replies from hardware requests, starts per-port reads of screen, redundancy, sender and
 * modulation data, runs the shutdown sequence, and opens the toolbar modules of the main window.
 * Request replies arrive in RequestComplete, which picks its reaction by a string tag and by
 * whether the pack, transport and acknowledgement all succeeded. The toolbar handlers share
 * _stripBtLockState through Interlocked.Exchange, so a click is ignored while another module is
 * being opened. Each handler builds or reuses its form, calls HideOtherModules, and centres the
 * form only when that call returns true. Closing is serialised by _closeFormLockState and runs
 * through hardware saving, monitor notification, FinallyClearResource and CloseSubApplication
 * before Environment.Exit ends the process.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Nova.Windows.Forms;
using Nova.Message.Common;
using Nova.IO.Port;
using TGProtocol = Nova.Equipment.Protocol.TGProtocol;
using Nova.Equipment.Protocol;
using Nova.Net.Udp;
using Nova.LCT.Message.Client;

using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Common.HardwareInfo;
using Nova.LCT.GigabitSystem.Log;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using Nova.LCT.GigabitSystem.HWConfigAccessor;

using Nova.LCT.GigabitSystem.UI;

using Nova.Monitoring.Common;


using MonitorClientManager = Nova.LCT.GigabitSystem.MonitorClientManager;

namespace Nova.GigabitController
{
    /// <summary>
    /// 应用程序主窗体
    /// </summary>
    public partial class FormMain : Form, ILCTFunctionForm
    {
        #region 请求策略器相关
        /// <summary>
        /// 请求结果
        /// </summary>
        /// <param name="packageRes">请求结果</param>
        /// <param name="comRes">通讯结果</param>
        /// <param name="ackType">响应结果</param>
        /// <param name="strTag">标签</param>
        /// <param name="pack">请求</param>
        private void RequestComplete(PackageResults packageRes, CommResults comRes, AckResults ackType, string strTag, PackageBase pack)
        {
            // Any one of the three results not being its success value counts as a failed request.
            // For example, Ack with a Finish transport but a non-Success package result still goes
            // into this branch.
            if (!(AckResults.Ack == ackType && CommResults.Finish == comRes && PackageResults.Success == packageRes))
            {
                // Only two tags get a failure reaction here; a failed request with any other tag
                // is dropped without a message.
                if (strTag == "SetSender_SoftwareSpace")//如果是设置发送卡软件空间，则对前一条消息的请求进行判断，并提示结果
                {
                    string screen = string.Empty;
                    // GetLanguageString returns false when the key is missing from the language
                    // table, and the built-in text is used instead. Every message in this file
                    // follows the same pattern.
                    if (!CustomTransform.GetLanguageString("SaveScreenInfoFault", _hsLangTable, out screen))
                    {
                        screen = "屏体信息存储到硬件失败！";
                    }
                    CustomMessageBox.ShowCustomMessageBox(this, screen, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                }
                else if (strTag == "ReadControllerModelId")
                {
                    string deviceType = string.Empty;
                    if (!CustomTransform.GetLanguageString("UnknownDeviceType", _hsLangTable, out deviceType))
                    {
                        deviceType = "读取硬件类型失败，无法判断硬件种类！";
                    }
                    CustomMessageBox.ShowCustomMessageBox(this, deviceType, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                    // Without a known controller model the rest of the UI cannot work, so the
                    // controls are disabled.
                    EnabledControl(false);
                }
           }
            else
            {
                // This success message is shown only for the tag of the final step of sending
                // screen data. Successful replies with other tags, apart from
                // ReadControllerModelId, produce no message.
                if (strTag == "SetEthernetPortScannerXY_Complete")//如果是发送接收卡软件空间，则对前一条消息的请求进行判断，并提示结果
                {
                    string str = string.Empty;
                    if (!CustomTransform.GetLanguageString("SendScreenInfoSuccessful", _hsLangTable, out str))
                    {
                        str = "发送屏体信息到硬件成功！";
                    }
                    CustomMessageBox.ShowCustomMessageBox(this, str, "", MessageBoxButtons.OK);
                }
                else if (strTag == "ReadControllerModelId")
                {
                    int controllerModelId;
                    // The cast assumes a ReadControllerModelId reply is always a
                    // PackageRequestReadData.
                    TGProtocol.TGProtocolParser.ParseControllerModelId((PackageRequestReadData)pack, out controllerModelId);

                    // Assigned through the HWCardType property, while the next lines read the
                    // _hwCardType field, so they see the value only if the property setter writes
                    // that field.
                    HWCardType = CustomTransform.ModelIdToNSCarType(controllerModelId);
                    OutPutDebugInfo("读取到设备类型:" + _hwCardType.ToString());
                    // A model id that ModelIdToNSCarType cannot map gives the unknown type. The
                    // controls are then disabled, as they are when the read fails.
                    if (_hwCardType == NSCardType.eNSCardTypeUnknown)
                    {
                        string msg = string.Empty;
                        if (!CustomTransform.GetLanguageString("NoModuleID", _hsLangTable, out msg))
                        {
                            msg = "设备类型未知，无法继续操作！";
                        }
                        CustomMessageBox.ShowCustomMessageBox(this, msg, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                        EnabledControl(false);
                    }
                }
            }
        }
        /// <summary>
        /// 开始读取设备类型
        /// </summary>
        private void ReadDeviceType()
        {
        }
        /// <summary>
        /// 获得系统重启前系统填写和读取到对应的UDP串口ID
        /// </summary>
        private void GetReadScreenInfoCommPortList()
        {
        }
        /// <summary>
        /// 按通信口执行读取功能
        /// </summary>
        private void ReadOneCommPortScreenInfo(string commPort, NSCardType cardType)
        {
            // The field is replaced on every call, so after reading several ports only the
            // accessor of the last port stays referenced. The load runs in the background and
            // reports through OnReadScreenInfoCompelete.
            _screenInfoAccessor = new ScreenInfoAccessor(_proxy, cardType, commPort);
            HWSoftwareSpaceRes res = _screenInfoAccessor.LoadDviScreenInfoFromHW(OnReadScreenInfoCompelete);
        }
        /// <summary>
        /// ReadOneCommPortRedundancyInfo
        /// </summary>
        /// <param name="commPort"></param>
        /// <param name="cardType"></param>
        private void ReadOneCommPortRedundancyInfo(string commPort, NSCardType cardType)
        {
            // A local accessor is enough here because the result comes back through
            // OnReadReduInfoComplete.
            RedundancyInfoAccessor accessor = new RedundancyInfoAccessor(_proxy, cardType, commPort);
            accessor.LoadReduInfoFromHW(OnReadReduInfoComplete);
        }
        /// <summary>
        /// 按通信口执行读取发送卡固有功能
        /// </summary>
        private void ReadOneCommPortSenderInherent(string commPort)
        {
            // Stores the accessor in _senderPropAccessor, which ReadOneCommPortHDMIInfo then
            // reuses. The port name is passed as user state so the callback can tell which port
            // answered.
            _senderPropAccessor = new SenderPropertyAccessor(_proxy, commPort);
            _senderPropAccessor.GetInherentSetting(0, OnCompleteReadSenderInherent, commPort);
        }
        /// <summary>
        /// 按通信口执行读取发送卡HDMI源信息
        /// </summary>
        private void ReadOneCommPortHDMIInfo(string commPort)
        {
            // Depends on _senderPropAccessor created by ReadOneCommPortSenderInherent, so that
            // method must have run first. The accessor is bound to the port given then, while the
            // port passed here is handed on only as callback state.
            _senderPropAccessor.GetHDMISetting(0, OnCompleteReadHDMISetting, commPort);
        }
        private void ReadOneCommPortSenderModulation(string commPort, NSCardType cardType)
        {
            // Like the screen-info reader, the field keeps only the accessor of the most recent
            // port. Results arrive in OnReadSenderModulationInfoComplete.
            _senderModulationInfoAccessor = new SenderModulationInfoAccessor(_proxy, cardType, commPort);
            _senderModulationInfoAccessor.LoadSenderModulationInfoFromHW(OnReadSenderModulationInfoComplete);
        }
        #endregion



        /// <summary>
        /// 窗体关闭
        /// </summary>
        void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            //这里是为了出现打开多个监视器窗口时的空引用异常
            if (Interlocked.Exchange(ref _closeFormLockState, 1) != 0)
            {
                // A close request arriving while another close is still in progress is cancelled.
                // The flag is reset to 0 so the next close request can run the full sequence.
                e.Cancel = true;
                Interlocked.Exchange(ref _closeFormLockState, 0);
                return;
            }

            #region 是否继续关闭窗体

            SystemLogCtrl.Error("FormMain_FormClosing  Start:" + GetStackTraceModelName());

            // Any open module can veto the close. The lock is released so the user can try again
            // later.
            if (!CloseAllModule())
            {
                e.Cancel = true;
                //这里是为了出现打开多个监视器窗口时的空引用异常
                Interlocked.Exchange(ref _closeFormLockState, 0);
                return;
            }

            // The save prompt is skipped during a Windows shutdown, and also when neither screen
            // information nor brightness settings are pending. No continues the close without
            // saving, and Cancel aborts it and releases the lock.
            if (e.CloseReason != CloseReason.WindowsShutDown
                && (_saveDataToHWInfo.IsSaveScreenInfo || _saveDataToHWInfo.IsSaveBrightAdjustInfo))
            {
                string strContent = string.Empty;
                if (!CustomTransform.GetLanguageString("SaveForever", _hsLangTable, out strContent))
                {
                    strContent = "正在退出程序：是否将参数固化到硬件？";
                }
                DialogResult result = CustomMessageBox.ShowCustomMessageBox(this, strContent, "", MessageBoxButtons.YesNoCancel, MessageBoxIconType.Question);
                if (result == DialogResult.Yes)
                {
                    // In no-hardware mode there is nothing to write to, so Yes behaves like No.
                    if (!_isNoHardware)
                    {
                        SystemLogCtrl.Error("FormMain_FormClosing  SaveHWParameters Start:");

                        SaveHWParameters();

                        SystemLogCtrl.Error("FormMain_FormClosing  SaveHWParameters Over:");
                    }
                }
                else if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    Interlocked.Exchange(ref _closeFormLockState, 0);
                    return;
                }
            }

            // Set before the monitor-service commands, so code that reads _bManualChangeSys can
            // treat the following state changes as caused by the user.
            _bManualChangeSys = true;
            SystemLogCtrl.Error("FormMain_FormClosing  SendCommand 31 Start:");

            //发命令通知监视服务退出
            MonitorClientManager.MonitorClient.Instance().SendCommand((byte)(MonitorCommand.OtherCommand.AppExit), SystemType.LCT.ToString());

            SystemLogCtrl.Error("FormMain_FormClosing  SendCommand 31 Over:");

            SystemLogCtrl.Error("FormMain_FormClosing  SaveScanProFile Start:");
            // Writes the scanner-board properties to the scanner page configuration file on every
            // exit, whatever the answer to the save prompt was.
            SaveScanProFile(ConstValue.SCANNER_PAGE_CONFIG_FILE, _scanBoardProp);
            SystemLogCtrl.Error("FormMain_FormClosing  SaveScanProFile Over:");

            // Only this command is wrapped. A failure is written to debug output and the close
            // goes on.
            try
            {
                SystemLogCtrl.Error("FormMain_FormClosing  SendCommand LCTExit Start:");

                MonitorClientManager.MonitorClient.Instance().SendCommand((byte)(MonitorCommand.OtherCommand.LCTExit));

                SystemLogCtrl.Error("FormMain_FormClosing  SendCommand LCTExit Over:");
            }
            catch (Exception ex)
            {
                Debug.WriteLine("FormMain_FormClosing    " + ex.Message);
            }
            SystemLogCtrl.Error("FormMain_FormClosing  FinallyClearResource Start:");

            // Unregisters from the server and terminates the proxy. Later steps must not rely on
            // _proxy still being connected.
            FinallyClearResource();

            SystemLogCtrl.Error("FormMain_FormClosing  FinallyClearResource Over:");


            SystemLogCtrl.Error("FormMain_FormClosing  StopCustomPowerControl Start:");

            StopCustomPowerControl();

            SystemLogCtrl.Error("FormMain_FormClosing  StopCustomPowerControl Over:");

            SystemLogCtrl.Error("FormMain_FormClosing  UnInitializeUDP Start:");

            UnInitializeUDP();

            SystemLogCtrl.Error("FormMain_FormClosing  UnInitializeUDP Over:");

            //取消事件绑定
            MonitorClientManager.MonitorClient.Instance().GetErrorMonitorDataEvent -= FormMain_GetErrorMonitorDataEvent;
            // The error-monitor handler is detached before the client is disposed, so no
            // monitoring event reaches the form during teardown.
            MonitorClientManager.MonitorClient.Instance().Dispose();

            // Although the close is allowed here, the process is ended by Environment.Exit below
            // rather than by the normal form close.
            e.Cancel = false;

            SystemLogCtrl.Error("FormMain_FormClosing  StopCombineDisplayFileMonitor StopSerilaPortMatch  Start:");

            StopCombineDisplayFileMonitor();
            StopSerilaPortMatch();
            StopNewAdjustLine();
            SystemLogCtrl.Error("FormMain_FormClosing  StopCombineDisplayFileMonitor StopSerilaPortMatch Over:");
            SystemLogCtrl.Error("FormMain_FormClosing  Over  Exit:" + GetStackTraceModelName());

            // Shows a second Yes/No prompt about closing the monitor and server processes. This
            // runs after resources are cleared, so the prompt is shown with the server connection
            // already gone.
            CloseSubApplication();

            Interlocked.Exchange(ref _closeFormLockState, 0);
            // Ends the process with exit code 0, so nothing after this handler runs and FormClosed
            // is not raised.
            Environment.Exit(0);
            #endregion
        }

        /// <summary>
        /// 关闭监控守护
        /// </summary>
        private void CloseMonitorDaemon()
        {
            #region 当退出监控、LCT（退出程序）时，如果监控正处于开启状态，应退出应用程序关闭监控

            try
            {
                // Every process with the daemon name is killed, not only the first one.
                Process[] myProcess = Process.GetProcessesByName(MONITOR_DAEMON_NAME);
                if (myProcess != null && myProcess.Length > 0)
                {
                    // The whole loop is inside a single try, so a failed Kill stops the loop and
                    // the rest of the matching processes stay alive; the exception is only logged.
                    for (int i = 0; i < myProcess.Length; ++i)
                    {
                        myProcess[i].Kill();
                        SystemLogCtrl.Debug("CloseMonitorDaemon:关闭守护进程成功");
                    }
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("CloseMonitorDaemon:关闭守护进程异常:" + ex.Message);
            }

            #endregion
        }

        /// <summary>
        /// 发送异步命令（关闭异步设备“对线”功能）
        /// </summary>
        private void SendAsyncMessage()
        {
            // Applies only when the proxy is the asynchronous-device proxy. With any other proxy
            // type the method does nothing.
            if (_proxy != null && _proxy is LCTServerMessageProxyAsyncDevice)
            {
                Dictionary<string, LoginedAsyncDeviceInfo> loginedDevices = ((LCTServerMessageProxyAsyncDevice)_proxy).LoginedDevices;
                if ((loginedDevices == null) || (!(loginedDevices.Count > 0)))
                {
                    return;
                }

                foreach (var onedevice in loginedDevices)
                {
                    // Only devices whose model id HardwareInfoList marks as asynchronous take
                    // part; synchronous devices are skipped.
                    if (!HardwareInfoList.IsAsynchronous(onedevice.Value.ModelID))
                    {
                        continue;
                    }
                    // Correction mode is exited by device serial number, and null is passed as the
                    // callback.
                    AsyncCorrectionHelper.ExitCorrection(onedevice.Value.SN, null);
                }
            }
        }

        /// <summary>
        /// 关闭其他应用程序
        /// </summary>
        private void CloseSubApplication()
        {
            string str = string.Empty;
            if (!CustomTransform.GetLanguageString("ExitApplication", _hsLangTable, out str))
            {
                str = "是否同时关闭监控和服务?";
            }
            // The answer is read here, but the auto-updater is killed whatever the user chooses.
            DialogResult result = CustomMessageBox.ShowCustomMessageBox(this, str, "", MessageBoxButtons.YesNo, MessageBoxIconType.Question);

            //结束自动更新进程
            CloseAutoUpdater();

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                CloseMonitorDaemon();

                // The form is disabled for the rest of the shutdown, which includes the fixed wait
                // below.
                this.Enabled = false;

                // Only the first process found with each name is killed, while CloseMonitorDaemon
                // kills all matching daemons.
                Process[] monitorManager = Process.GetProcessesByName("NovaMonitorManager");
                if (monitorManager == null || monitorManager.Count() > 0)
                {
                    monitorManager[0].Kill();
                }
                // Waits between stopping the monitor manager and stopping the server process, so
                // the two are not killed at the same moment.
                Nova.LCT.GigabitSystem.Common.CustomTransform.Delay(3000, 60);

                Process[] server = Process.GetProcessesByName("MarsServerProvider");
                if (server == null || server.Count() > 0)
                {
                    server[0].Kill();
                }
            }

            // Runs on both answers; these helpers refresh the notification area icons after
            // processes have been killed.
            KillProcessHelper.RefreshTrayIcon();
            KillProcessHelper.RefreshNotifyIcon();
        }
        /// <summary>
        /// 关闭自动更新进程(有可能在更新时候关闭程序，导致问题，所以遍历进程终止自动更新进程)
        /// </summary>
        private void CloseAutoUpdater()
        {
            // Each Kill has its own try, so one failure does not stop the other updater processes
            // from being killed. Errors are ignored silently.
            Process[] AutoUpdaterProcess = Process.GetProcessesByName(AUTOUPDATE_IN_NAME);
            if (AutoUpdaterProcess != null && AutoUpdaterProcess.Length > 0)
            {
                foreach (Process pro in AutoUpdaterProcess)
                {
                    try
                    {
                        pro.Kill();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// 停止实时的对线功能
        /// </summary>
        private void StopNewAdjustLine()
        {
            // The line-adjust feature may never have been started, so null just means there is
            // nothing to stop.
            if (_newAdjustLines != null)
            {
                _newAdjustLines.StopNewAdjust();
            }
        }

        /// <summary>
        /// Builds a readable call chain of the methods that led to the caller, used in the closing
        /// log lines. Names are prepended one by one, so the outermost caller comes first. For the
        /// stack GetStackTraceModelName, FormMain_FormClosing, OnFormClosing the result is
        /// "OnFormClosing()-&gt;FormMain_FormClosing()".
        /// </summary>
        private static string GetStackTraceModelName()
        {
            StackTrace st = new StackTrace();
            StackFrame[] sf = st.GetFrames();
            string noLogger = "ResponseWrite,ResponseWriteError,";
            string strRes = string.Empty;
            string strName = string.Empty;
            // Starts at 1 to leave out this method's own frame.
            for (int i = 1; i < sf.Length; ++i)
            {
                // GetILOffset returns -1 when the IL offset of a frame cannot be determined, and
                // the walk stops at the first such frame, so frames beyond it are not listed.
                if (-1 == sf[i].GetILOffset())
                {
                    break;
                }
                strName = sf[i].GetMethod().Name;
                // A substring test on a comma-joined list, so any method name that appears inside
                // that text is left out, not only the two full names.
                if (noLogger.Contains(strName))
                {
                    continue;
                }
                strRes = strName + "()->" + strRes;
            }
            st = null;
            sf = null;
            strName = null;
            noLogger = null;
            // TrimEnd with the characters '-' and '>' removes the trailing "->". An empty chain
            // gives an empty string.
            return strRes.TrimEnd("->".ToCharArray());
        }

        //--------------这里的方法清理应该和初始化对应起来-----------------//
        /// <summary>
        /// 清除资源
        /// </summary>
        private void FinallyClearResource()
        {
            // All cleanup shares one try, so an exception in one step skips every later step and
            // is only logged through SaveExceptionLog.
            try
            {
                //取消事件绑定
                if (_uc_MonitorInfo != null)
                {
                    _uc_MonitorInfo.OneErrInfoFrm.ClickFaultOrAlarmInfoEvent -= OnOneErrInfoFrm_ClickErrInfoEvent;
                }

                //去掉与server端的连接
                if (_proxy != null)
                {
                    // The proxy is unregistered through the concrete type that matches the current
                    // system type. Other system types skip unregistering, but the proxy is still
                    // terminated.
                    if (_curSystemType == SystemType.LCT)
                    {
                        ((LCTServerMessageProxy)_proxy).UnRegister();
                    }
                    else if (_curSystemType == SystemType.LCT_Net)
                    {
                        ((LCTServerNetProxy)_proxy).UnRegister();
                    }
                    _proxy.Terminate();
                }
                if (_moduleCabinetDB != null)//关闭插件库
                {
                    _moduleCabinetDB.Close();
                }

                if (_reRegisterTimer != null)
                {
                    _reRegisterTimer.Dispose();
                }

                // The program configuration is saved on every cleanup, after the server connection
                // has been released.
                bool res = ProgramConfig.SaveConfigFile(ConstValue.APPLICATION_CONFIG_FILE, _programConfig);

                if (_myStartProcessList != null)
                {
                    for (int i = 0; i < _myStartProcessList.Count; i++)
                    {
                        // Only processes still running are asked to close their main window.
                        // HasExited is checked first because CloseMainWindow fails on an exited
                        // process.
                        if (!(_myStartProcessList[i].HasExited)) //注：如果窗口关闭将会出现此异常   CloseMainWindow      Error:     在窗口关闭后，不能处理该操作。
                            _myStartProcessList[i].CloseMainWindow();
                    }
                }

                if (_frmPointDetect != null && !_frmPointDetect.IsDisposed)
                {
                    // Sets a flag on the point-detect form instead of closing it, so the form
                    // decides itself how to shut down.
                    _frmPointDetect.IsCloseWindow = true;
                }
            }
            catch (Exception ex)
            {
                SaveExceptionLog(ex);
            }
        }

        #region 设备重连

        /// <summary>
        /// 点击重连按钮
        /// </summary>
        private void toolStripMenuItem_Reconnect_Click(object sender, EventArgs e)
        {
            // Reconnecting does not apply to the GigabitSetter system type.
            if (_curSystemType == SystemType.GigabitSetter) return;
            string str = "未知";
            // The out argument overwrites the initial value, so on a failed lookup the default
            // text has to be assigned again.
            if (!CustomTransform.GetLanguageString("Unknown", _hsLangTable, out str))
            {
                str = "未知";
            }
            // All device counters and async info labels show "unknown" until the reconnection
            // reports fresh data.
            label_ControlSystemCount.Text = str;
            label_AsynComInfo.Text = str;
            label_OtherDeviceCount.Text = str;
            label_AsynTypeInfo.Text = str;
            label_AsynTypeCountInfo.Text = str;

            //重新连接服务端
            if (_curSystemType == SystemType.LCT)
            {
                // The controller connection is restarted through the proxy before the monitor
                // service is notified.
                _proxy.ConnectController();
                try
                {
                    //让主窗口优先显示
                    CustomTransform.Delay(1000, 20);
                    //通知监控服务更新设备连接状态
                    Action a = () => { MonitorClientManager.MonitorClient.Instance().SendCommand((byte)(MonitorCommand.OtherCommand.SetSoftWareRunSign), MonitorCommand.RefreshCommand.Update.ToString()); };
                    //起线程执行，后台执行
                    a.BeginInvoke(null, null);
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.ToString());
                }
            }
            else if (_curSystemType == SystemType.LCT_Net)
            {
                // The network system type only reconnects and does not notify the monitor service.
                _proxy.ConnectController();
            }
        }

        /// <summary>
        /// 点击通讯消息按钮
        /// </summary>
        private void toolStripMenuItem_CommuMessageList_Click(object sender, EventArgs e)
        {
            // Keeps the message form out of the taskbar so it behaves as a child window of the
            // main form.
            _commuMessageForm.ShowInTaskbar = false;
            _commuMessageForm.Show();
        }

        /// <summary>
        /// 显示主窗体
        /// </summary>
        void OnReShowMessageForm(object sender, EventArgs e)
        {
            // The message form is shown only for the first request after _bShowMessageForm is set.
            // The flag is then cleared, and later calls bring the main window to the front.
            if (_bShowMessageForm)
            {
                _commuMessageForm.Show();
                _bShowMessageForm = false;
            }
            else
            {
                this.BringToFront();
            }
        }
        #endregion

        /// <summary>
        /// 点击数据库库管理按钮或菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton_dataBaseManager_Click(object sender, EventArgs e)
        {
            // A database must be open before the library manager opens; if the user cancels the
            // selection, nothing else happens.
            if (_moduleCabinetDB == null || _moduleCabinetDB.IsOpenDataBase == false)
            {
                bool dataBaseSelectResult = SelectDataBase(Frm_SelectDataBase.CreateType.HwLib);
                if (dataBaseSelectResult == false)
                {
                    return;
                }
            }

            // _stripBtLockState lets only one toolbar module open at a time. When
            // _isColseDisplayAdjustment is false the flag is only toggled and the lock released.
            if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
            {
                // The manager form is built once and reused until it is disposed. Language and
                // font are set only when it is created.
                if (_dataBaseManager == null || _dataBaseManager.IsDisposed)
                {
                    _dataBaseManager = new Form_ModuleCabinet();
                    _dataBaseManager.ModuleCabinetDataBse = _moduleCabinetDB;
                    _dataBaseManager.UpdateLanguage(_databaseLangFile, _protocalLangFile);
                    _dataBaseManager.UpdateFont(_softwareFont);
                }
                // HideOtherModules reports whether the other modules could be hidden, and the
                // manager is centred only on true. The lock is released on every path.
                bool exitRes = HideOtherModules(CurDisplayModule.LibraryManager);
                if (!_isColseDisplayAdjustment)
                {
                    _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
                else
                {
                    if (exitRes)
                    {
                        SetChildFrmShowCenter(this, _dataBaseManager);
                    }
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
            }
        }

        /// <summary>
        /// 点击亮度调整按钮
        /// </summary>
        private void toolStripButton_Brightness_Click(object sender, EventArgs e)
        {
            // System controllers get a cached, non-modal adjustment form under the shared toolbar
            // lock. A sender card gets a new modal dialog each time, without the lock. Any other
            // card type does nothing.
            if (CustomTransform.IsSystemController(_hwCardType))
            {
                if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
                {
                    Debug.WriteLine("ABCDE---Click");
                    if (_displayAdjustment == null || _displayAdjustment.IsDisposed)
                    {
                        _displayAdjustment = new FrmMain_DisplayAdjustment(_proxy, _scanBoardProp, _senderProp, _hwCardType, _phyDisplayInfoList, _chipInherentPropertyDict, _senderRedundancyDic, _sysCOMSenderDict);
                        _displayAdjustment.ColseDisplayAdjustFormEvent -= _displayAdjustment_ColseDisplayAdjustFormEvent;
                        _displayAdjustment.ColseDisplayAdjustFormEvent += _displayAdjustment_ColseDisplayAdjustFormEvent;
                    }
                    if (_userLoginInfo != null)
                    {
                        // An operator login makes the form act as the network system type. IsLogin
                        // is false only for an administrator login and true for every other login
                        // type.
                        _displayAdjustment.CurSystemType = _userLoginInfo.UserLoginType == UserLoginType.Operator ? SystemType.LCT_Net : _curSystemType;
                        _displayAdjustment.IsLogin = _userLoginInfo.UserLoginType == UserLoginType.Administrator ? false : true;
                    }
                    _displayAdjustment.Font = this.Font;
                    // These settings are copied on every click, so a cached form always uses the
                    // current save-to-hardware flags, demo mode and auto-adjust option.
                    _displayAdjustment.SaveDataToHW = _saveDataToHWInfo;
                    _displayAdjustment.IsDemoMode = _isDemoMode;
                    _displayAdjustment.UpdateLanguage(_displayAdjustLangFile, _protocalLangFile);
                    _displayAdjustment.IsEnableAutoAdjust = _isEnableAutoAdjust;

                    Debug.WriteLine("ABCDE---Hide All Modules");
                    bool isSuccess = HideOtherModules(CurDisplayModule.Brightness);

                    if (isSuccess)
                    {
                        SetChildFrmShowCenter(this, _displayAdjustment);
                        _displayAdjustment.UpdateFont(_softwareFont);
                    }
                    // The lock is released even when HideOtherModules fails and the form is not
                    // shown.
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
            }
            else if (_hwCardType == NSCardType.eNSCard_SenderCard)
            {
                FrmMain_DisplayAdjustment displayAdjustment = new FrmMain_DisplayAdjustment(_proxy, _scanBoardProp, _senderProp, _hwCardType, _phyDisplayInfoList, _chipInherentPropertyDict, _senderRedundancyDic, _sysCOMSenderDict);
                displayAdjustment.IsDemoMode = _isDemoMode;
                displayAdjustment.ShowDialog();
            }
        }

        void _displayAdjustment_ColseDisplayAdjustFormEvent(object sender, EventArgs e)
        {
            if (_displayAdjustment != null && !_displayAdjustment.IsDisposed)
            {
                // The close event passes a bool as its sender, and that value becomes
                // _isColseDisplayAdjustment. Any other sender counts as false, which makes the
                // next toolbar click only reset the flag.
                if (sender is bool)
                {
                    _isColseDisplayAdjustment = bool.Parse(sender.ToString());
                }
                else
                {
                    _isColseDisplayAdjustment = false;
                }
                // Releases the toolbar lock, so a module can open again even if its own click
                // handler did not finish.
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }

        //关闭系统之前的弹框
        private void timer_countDown_Tick(object sender, EventArgs e)
        {
            // The countdown box is created lazily and recreated if it was disposed.
            if (_countdownForm == null || _countdownForm.IsDisposed)
            {
                _countdownForm = new CustomMessageBox();
            }
            string text = string.Empty;
            string closeMessage = string.Empty;
            if (!CustomTransform.GetLanguageString("CloseAllWindows", _hsLangTable, out text))
            {
                text = "底层服务已经退出，需要关闭所有操作窗口！";
            }
            closeMessage = text + " \r\n\r\n";
            if (!CustomTransform.GetLanguageString("CountDown", _hsLangTable, out text))
            {
                text = "            倒计时：";
            }
            closeMessage += text + _currentCount.ToString() + " s";
            _countdownForm.Message = closeMessage;
            // The box is shown only on the first tick. It stays transparent while it is moved over
            // the main window. For example, a main form at Left 100 and width 1000 with a 400-wide
            // box puts the box at 100 + (1000 - 400) / 2 = 400.
            if (_currentCount == TOTAL_COUNTDOWN)
            {
                _countdownForm.Opacity = 0;
                _countdownForm.StartPosition = FormStartPosition.CenterScreen;
                _countdownForm.Left = this.Left + (this.Width - _countdownForm.Width) / 2;
                _countdownForm.Top = this.Top + (this.Height - _countdownForm.Height) / 2;
                if (!_countdownForm.Visible)
                {
                    _countdownForm.Show(this);
                }
                _countdownForm.Opacity = 1;
            }
            // At zero the timer stops and all modules are closed. The decrement still runs
            // afterwards, so _currentCount ends at -1 and must be reset before the timer is
            // started again.
            if (_currentCount == 0)
            {
                timer_countDown.Enabled = false;

                CloseAllModule();
                _countdownForm.Opacity = 0;
                _countdownForm.Hide();
            }
            _currentCount--;
        }

        /// <summary>
        /// 点击校正按钮
        /// </summary>
        private void toolStripButton_ColorTemper_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 点击亮度校正按钮
        /// </summary>
        private void toolStripButton_correction_Click(object sender, EventArgs e)
        {
            // The correction form is opened under the same toolbar lock as the other modules.
            if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
            {
                if (_scanBoardProp != null && _scanBoardProp.ChipPropey != null)
                {
                    // Sets the shared correction coefficient bit length by chip type: 16 for
                    // ICN2137, 8 for MBI5124 and 6 for any other chip. Without scanner chip
                    // properties, the previous value is kept.
                    if (_scanBoardProp.ChipPropey.ChipType == ChipType.ICN2137)
                        ConstValue.CorrectionCoefsBitLength = 16;
                    else if (_scanBoardProp.ChipPropey.ChipType == ChipType.MBI5124)
                        ConstValue.CorrectionCoefsBitLength = 8;
                    else
                        ConstValue.CorrectionCoefsBitLength = 6;
                }

                if (_correctionFrm == null || _correctionFrm.IsDisposed)
                {
                    // These static properties are assigned before the form is constructed, so the
                    // new form already sees the current chip attributes and sender properties.
                    Frm_CorrectionConfig.ChipBuildInAttributeDict = _chipInherentPropertyDict;
                    Frm_CorrectionConfig.SenderProp = _senderProp;

                    _correctionFrm = new Frm_CorrectionConfig(_proxy, new List<ILEDDisplayInfo>(), _hwCardType, _selectedPortName);
                    _correctionFrm.FormClosing += OnCorrectionFrm_FormClosing;
                    _correctionFrm.CorrectionSwitchChangeEvent += OncorrectionFrm_CorrectionSwitchChangeEvent;
                    // IsInitialize is false while InitialForm runs and true afterwards, so code in
                    // the form can tell setup from user changes.
                    _correctionFrm.IsInitialize = false;
                    _correctionFrm.UpdateLanguage(_correctionLangFile, _protocalLangFile);
                    _correctionFrm.UpdateFont(_softwareFont);
                    _correctionFrm.InitialForm();
                    _correctionFrm.IsInitialize = true;
                    _correctionFrm.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
                }

                // The display list, demo flag, language and font are refreshed on every click. The
                // demo flag here comes from _isNoHardware, not from _isDemoMode.
                _correctionFrm.PhyDisplayInfoList = _phyDisplayInfoList;
                _correctionFrm.IsDemoMode = _isNoHardware;
                _correctionFrm.UpdateLanguage(_correctionLangFile, _protocalLangFile);
                _correctionFrm.UpdateFont(_softwareFont);
                bool exitRes = HideOtherModules(CurDisplayModule.Correction);
                if (!_isColseDisplayAdjustment)
                {
                    _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
                else
                {
                    if (exitRes)
                    {
                        SetChildFrmShowCenter(this, _correctionFrm);
                    }
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
            }
        }

        /// <summary>
        /// 点击全屏显示按钮
        /// </summary>
        private void toolStripButton_screenCotrol_Click(object sender, EventArgs e)
        {
            // Only system controllers get the full-screen control module; other card types ignore
            // the click.
            if (CustomTransform.IsSystemController(_hwCardType))
            {
                ///接收卡的全屏显示界面-勿改
                if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
                {
                    if (_screenCtrl == null || _screenCtrl.IsDisposed)
                    {
                        _screenCtrl = new Frm_ScreenCtrl(_proxy, _hwCardType, _phyDisplayInfoList, _senderRedundancyDic);
                        _screenCtrl.UpdateLanguage(_screenCtrlLangFile, _protocalLangFile);
                        _screenCtrl.UpdateFont(_softwareFont);
                    }
                    bool exitRes = HideOtherModules(CurDisplayModule.DisplayCtrl);
                    if (!_isColseDisplayAdjustment)
                    {
                        _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                        Interlocked.Exchange(ref _stripBtLockState, 0);
                    }
                    else
                    {
                        if (exitRes)
                        {
                            SetChildFrmShowCenter(this, _screenCtrl);
                            // The UI is reloaded after the form is centred, so a reused form shows
                            // current data. This happens only when HideOtherModules succeeded.
                            _screenCtrl.ReLoadUI();
                        }
                        Interlocked.Exchange(ref _stripBtLockState, 0);
                    }
                }
            }
        }

        /// <summary>
        /// 打开插件
        /// </summary>
        private void toolStripMenuItem_plugIn_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 创建数据库
        /// </summary>
        private void ToolStripMenuItem_CreateDB_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 选择数据库
        /// </summary>
        private void ToolStripMenuItem_selectDB_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 库管理
        /// </summary>
        private void ToolStripMenuItem_managerLib_Click(object sender, EventArgs e)
        {
            // Passing null for sender and arguments is fine because the toolbar handler reads
            // neither.
            toolStripButton_dataBaseManager_Click(null, null);
        }

        /// <summary>
        /// 管理库
        /// </summary>
        private void ToolStripMenuItem_libManage_Click(object sender, EventArgs e)
        {
            // A second menu entry for the same library manager, forwarded the same way.
            toolStripButton_dataBaseManager_Click(null, null);
        }
    }
}
