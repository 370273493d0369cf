/*
 * Main-window callbacks and helpers that finish per-port asynchronous reads (screen, redundancy,
 * sender-modulation, sender-card and HDMI properties), react to device-list changes, switch
 * between hardware, no-hardware and demo modes, and handle unexpected exceptions. The read
 * handlers form chains driven by shared index fields. Each completion stores its port's result in
 * a temporary dictionary, then starts the next read for the same port or the next port. After the
 * last port, the collected dictionaries are published through form properties. Handlers that may
 * run off the UI thread call themselves again through Invoke, so form and control state is changed
 * only on the UI thread. Defining TRACE and DEBUG here keeps this file's Trace and Debug calls
 * compiled in every build configuration.
 */
#define TRACE
#define DEBUG
#region using 引用其他命名空间

using System;
using System.IO;
using System.Threading;
using System.Reflection;
using System.Net.Sockets;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;

using Nova.Xml;
using Nova.Control;
using Nova.Windows.Forms;
using Nova.Message;
using Nova.Message.Common;
using Nova.Net.Udp;
using Nova.Drawing;
using Nova.Diagnostics;
using Nova.FuncCard;

using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.UI;
using Nova.LCT.GigabitSystem.HWConfigAccessor;
using Nova.LCT.GigabitSystem.MonitorClientManager;
using Nova.LCT.Message.Client;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using DistributeLoadProgram;
#endregion

namespace Nova.GigabitController
{
    /// <summary>
    /// 主窗口类定义
    /// </summary>
    public partial class FormMain : Form, ILCTFunctionForm
    {


        #region 私有方法

        /// <summary>
        /// 创建屏体配置界面
        /// </summary>
        private void CreateScreenConfigDialog(List<ILEDDisplayInfo> ledDisplayInfoList, string selectedPortName, List<SenderRedundancyInfo> senderReduList, bool isAsynchronous = false, bool isFrist = false)
        {
            // Builds the screen-config window from the main form's shared hardware, database and
            // language state. The caller's display list and selected port seed it, and
            // isAsynchronous is passed straight through.
            _ledScreenConfig = new Nova.LCT.GigabitSystem.UI.Form_LEDScreenConfig(_proxy, _senderProp, _scanBoardProp, _moduleCabinetDB, _graphicsDVIPortInfo, ledDisplayInfoList, _chipInherentPropertyDict, _hwCardType, selectedPortName, _programConfig, isAsynchronous);
            _ledScreenConfig.UpdateLanguage(_ledScreenConfigLangFile, _protocalLangFile);
            _ledScreenConfig.UpdateFont(_softwareFont);
            _ledScreenConfig.SenderReduInfoList = senderReduList;
            _ledScreenConfig.SenderModulationInfoList = _senderModulationInfoList;
            _ledScreenConfig.StartPosition = FormStartPosition.CenterParent;
            _ledScreenConfig.ShowInTaskbar = false;
            // The window reads IsDemoMode from _isNoHardware, so a missing sender card puts it in
            // its demo behaviour. ChangeSoftwareMode later keeps this flag in step.
            _ledScreenConfig.SaveDataToHW = _saveDataToHWInfo;
            _ledScreenConfig.IsDemoMode = _isNoHardware;
            //用于屏幕改变时候，通知主窗口的消息框也改变位置
            _ledScreenConfig.VisibleChanged += new EventHandler(OnReShowMessageForm);
            //数据改变时，保存标志
            _ledScreenConfig.DataBaseChangeEvent += new EventHandler(OnDataBaseChangeEvent);
            //屏信息改变事件
            _ledScreenConfig.ScreenInfoChangedEvent += new ScreenInfoChangedEventHandler(OnScreenInfoChangedEvent);
            // Each handler below is subscribed once for each window instance. A new instance needs
            // its own subscriptions, and the main form's handlers stay attached until that
            // instance is discarded.
            _ledScreenConfig.SenderModulationInfoChangedEvent += new SenderModulationInfoChangedEventHandler(OnSenderModulationInfoChangedEvent);
            _ledScreenConfig.ReduInformationChangeEvent += new EventHandler(OnReduInformationChangeEvent);
            _ledScreenConfig.BeginLoadProgramEvent += new BeginLoadProgramEventHandler(OnScreenInfoBeginLoadProgramEvent);
            _ledScreenConfig.EndLoadProgramEvent += new EndLoadProgramHandler(OnScreenInfoEndLoadProgramEvent);
            _ledScreenConfig.ReturnToQuickConfigModeEvent += new ReturnToQuickConfigModeEventHandler(OnReturnToQuickConfigScreenMode);
            // On the first creation the window is only marked invisible. Otherwise it is shown at
            // zero opacity and hidden again at once, which makes WinForms create its handle and
            // run its Load logic without a visible flash. Opacity is then restored, so a later
            // Show displays it normally.
            if (isFrist)
            {
                _ledScreenConfig.Visible = false;
            }

            else
            {
                _ledScreenConfig.Opacity = 0;
                // Overrides the CenterParent position set above, but only on this non-first path.
                _ledScreenConfig.StartPosition = FormStartPosition.CenterScreen;
                _ledScreenConfig.Show();
                _ledScreenConfig.Hide();
                _ledScreenConfig.Opacity = 1;
            }
        }

        /// <summary>
        /// 读取当前通讯端口，屏体信息完成事件
        /// </summary>
        private void OnReadScreenInfoCompelete(object sender, CommonInfoCompeleteArgs args)
        {
            // When raised from a worker thread, the else branch re-runs this handler synchronously
            // on the UI thread, so the dictionaries and port index are only touched there.
            if (this.InvokeRequired == false)
            {
                // These defaults come from the shared read cursor. They are kept when the read
                // failed or the sender is not a ScreenInfoAccessor, and the redundancy read below
                // then uses them.
                string portName = _sysCOMReadList[_curReadComIndex].PortName;
                NSCardType hardType = _sysCOMReadList[_curReadComIndex].HWCardType;
                OutPutDebugInfo("读取屏体信息完成");
                // A failed read, or a payload of the wrong type, leaves any earlier entry for this
                // port in _tempCommPortLedDisplayDict untouched. The chain still goes on, so one
                // bad port does not stop the other ports from being read.
                if (args.Result != CommonInfoCompeleteResult.OK || !(args.SoftwareSpaceObj is ScreenDviInfoObj))
                {
                    string msg = string.Empty;
                    // The localized text is used only for debug output here; no message is shown
                    // to the user.
                    if (!CustomTransform.GetLanguageString("ReadScreenInfoFault", _hsLangTable, out msg))
                    {
                        msg = "读取屏体信息失败！";
                    }
                    Debug.WriteLine(msg + ":" + args.Result.ToString());
                }
                else
                {
                    _lastDeviceSN = _curDeviceSN;
                    List<ILEDDisplayInfo> tempLedList = (args.SoftwareSpaceObj as ScreenDviInfoObj).DisplayInfoList;
                    // On success the accessor's own port name and card type win over the cursor
                    // values, so the result is filed under the port that was actually read.
                    if (sender is ScreenInfoAccessor)
                    {
                        ScreenInfoAccessor srcInfoAccessor = sender as ScreenInfoAccessor;
                        portName = srcInfoAccessor.SelectedPortName;
                        hardType = srcInfoAccessor.HWCardType;
                    }
                    // Insert-or-replace keeps one display list per port name. A repeated read of a
                    // port overwrites its earlier list.
                    if (_tempCommPortLedDisplayDict.ContainsKey(portName))
                    {
                        _tempCommPortLedDisplayDict[portName] = tempLedList;
                    }
                    else
                    {
                        _tempCommPortLedDisplayDict.Add(portName, tempLedList);
                    }
                }
                // Always continues with the redundancy read for the same port, whatever the
                // outcome above. OnReadReduInfoComplete then moves the cursor on.
                ReadOneCommPortRedundancyInfo(portName, hardType);
            }
            else
            {
                ReadSoftwareInfoCompeleteDele dele = new ReadSoftwareInfoCompeleteDele(OnReadScreenInfoCompelete);
                this.Invoke(dele, new object[] { sender, args });
            }
        }

        /// <summary>
        /// 读取当前通讯端口，冗余信息完成事件
        /// </summary>
        private void OnReadReduInfoComplete(object sender, CommonInfoCompeleteArgs args)
        {
            if (this.InvokeRequired == false)
            {
                // On failure nothing is stored for this port. Later lookups in _tempRedundancyDict
                // then fall back to an empty redundancy list.
                if (args.Result != CommonInfoCompeleteResult.OK || !(args.SoftwareSpaceObj is RedundancyInfoObject))
                {
                }
                else
                {
                    string portName = _sysCOMReadList[_curReadComIndex].PortName;
                    NSCardType hardType = _sysCOMReadList[_curReadComIndex].HWCardType;
                    if (sender is RedundancyInfoAccessor)
                    {
                        RedundancyInfoAccessor srcInfoAccessor = sender as RedundancyInfoAccessor;
                        portName = srcInfoAccessor.SelectedPortName;
                        hardType = srcInfoAccessor.HWCardType;
                    }
                    // SenderReduInfoList is set to each successfully read port's list as the chain
                    // runs. The final choice for the selected port is made after the last port.
                    SenderReduInfoList = (args.SoftwareSpaceObj as RedundancyInfoObject).SenderReduInfoList;
                    if (_tempRedundancyDict.ContainsKey(portName))
                    {
                        _tempRedundancyDict[portName] = (args.SoftwareSpaceObj as RedundancyInfoObject).SenderReduInfoList;
                    }
                    else
                    {
                        _tempRedundancyDict.Add(portName, (args.SoftwareSpaceObj as RedundancyInfoObject).SenderReduInfoList);
                    }
                }

                //检查当前通讯端口的查询序号
                if (_sysCOMReadList.Count - 1 > _curReadComIndex)
                {
                    _curReadComIndex++;
                    string portName = _sysCOMReadList[_curReadComIndex].PortName;
                    NSCardType hardType = _sysCOMReadList[_curReadComIndex].HWCardType;
                    // Restarts the screen-then-redundancy cycle for the next port. The return
                    // skips the assembly code, which must run only once, after the last port.
                    ReadOneCommPortScreenInfo(portName, hardType);
                    return;
                }
                List<SupperDisplayInfo> supperDisplayInfoList;
                // Super-display definitions are loaded from the config file on every completed
                // chain, so edits to that file are picked up on the next full read.
                SupperDisplayConfigFile.LoadAllSupperDisplayInfo(ConfigFile.SUPPERDISPLAY_CONFIGSNFILE, out supperDisplayInfoList);

                // Combines the per-port screen lists, the super-display definitions and the
                // port-to-first-sender-SN map into physical displays.
                List<PhysicalDisplayInfo> physcDispInfoList = ConstructPhysicalDisplaynInfo.ConstructPhysicalDisplay(_tempCommPortLedDisplayDict, supperDisplayInfoList, _commPortSNDic);
                PhyDisplayInfoList = physcDispInfoList;
                // The screen-config window is created (hidden) if need be; all ports' screens are
                // published first, so its report, which sets the "no screen" panel, sees them all.
                LoadDefineScreenConfigDialog();
                AllCommPortLedDisplayDic = _tempCommPortLedDisplayDict;

                // Chooses which port's screen and redundancy data become the current lists. If the
                // open config window's selected port is among the read ports, that port is used.
                // Otherwise the first key enumerated is used, and only if the proxy still lists
                // that port.
                if (_tempCommPortLedDisplayDict.Count > 0)
                {
                    bool isFindCommPort = false;
                    string oneCommPort = string.Empty;
                    foreach (string commPort in _tempCommPortLedDisplayDict.Keys)
                    {
                        // Remembers the first key enumerated as the fallback port. The loop keeps
                        // going because the window's port may appear later.
                        if (string.IsNullOrEmpty(oneCommPort))
                        {
                            oneCommPort = commPort;
                        }
                        //多个发送端口
                        if (_ledScreenConfig != null && !_ledScreenConfig.IsDisposed)
                        {
                            if (commPort == _ledScreenConfig.SelectedPortName)
                            {
                                isFindCommPort = true;

                                // A port whose redundancy read failed or returned nothing gets an
                                // empty list here, not the previous port's list.
                                if (_tempRedundancyDict != null && _tempRedundancyDict.ContainsKey(commPort))
                                {
                                    SenderReduInfoList = _tempRedundancyDict[commPort];
                                }
                                else
                                {
                                    SenderReduInfoList = new List<SenderRedundancyInfo>();
                                }
                                LEDDisplayInfoList = _tempCommPortLedDisplayDict[commPort];
                            }
                        }
                    }
                    if (isFindCommPort == false)
                    {
                        //单个发送端口
                        if (_proxy.EquipmentTable.ContainsKey(oneCommPort))
                        {
                            // Setting SelectedPortName here happens only in the fallback case.
                            // When the config window's own port matched, the selection is left
                            // unchanged.
                            SelectedPortName = oneCommPort;
                            if (_tempRedundancyDict != null && _tempRedundancyDict.ContainsKey(oneCommPort))
                            {
                                SenderReduInfoList = _tempRedundancyDict[oneCommPort];
                            }
                            else
                            {
                                SenderReduInfoList = new List<SenderRedundancyInfo>();
                            }
                            LEDDisplayInfoList = _tempCommPortLedDisplayDict[oneCommPort];
                        }
                    }
                }
                // Both dictionaries are published even when no port returned screen data. In that
                // case LEDDisplayInfoList is not reassigned here.
                AllCommPortLedDisplayDic = _tempCommPortLedDisplayDict;
                SenderReduInfoDic = _tempRedundancyDict;
            }
            else
            {
                ReadSoftwareInfoCompeleteDele dele = new ReadSoftwareInfoCompeleteDele(OnReadReduInfoComplete);
                this.Invoke(dele, new object[] { sender, args });
            }
        }

        /// <summary>
        /// 读取当前通讯端口，分线器信息完成事件
        /// </summary>
        private void OnReadSenderModulationInfoComplete(object sender, CommonInfoCompeleteArgs args)
        {
            if (this.InvokeRequired == false)
            {
                // A failed or wrong-typed result stores nothing for this port, but the chain still
                // moves on to the next port.
                if (args.Result != CommonInfoCompeleteResult.OK || !(args.SoftwareSpaceObj is SenderModulationInfoObject))
                {
                }
                else
                {
                    SenderModulationInfoList = (args.SoftwareSpaceObj as SenderModulationInfoObject).SenderModulationInfoList;
                    // Results are keyed by the port at _curReadModulationIndex, not by the sender
                    // object, so this chain depends on its own cursor matching the port being
                    // read.
                    if (_tempSenderModulationDict.ContainsKey(_sysCOMReadList[_curReadModulationIndex].PortName))
                    {
                        _tempSenderModulationDict[_sysCOMReadList[_curReadModulationIndex].PortName] = (args.SoftwareSpaceObj as SenderModulationInfoObject).SenderModulationInfoList;
                    }
                    else
                    {
                        _tempSenderModulationDict.Add(_sysCOMReadList[_curReadModulationIndex].PortName, (args.SoftwareSpaceObj as SenderModulationInfoObject).SenderModulationInfoList);
                    }
                }
                // Same last-index test as the redundancy chain, using the modulation cursor.
                if (_sysCOMReadList.Count - 1 > _curReadModulationIndex)
                {
                    _curReadModulationIndex++;
                    string comName = _sysCOMReadList[_curReadModulationIndex].PortName;
                    NSCardType hardType = _sysCOMReadList[_curReadModulationIndex].HWCardType;
                    ReadOneCommPortSenderModulation(comName, hardType);
                }
                else
                {
                    // After the last port the cursor is reset to 0, so a later modulation pass
                    // starts from the first port again.
                    SenderModulationInfoDic = _tempSenderModulationDict;
                    _curReadModulationIndex = 0;
                    NotifySenderModulationInfo();
                }
            }
            else
            {
                ReadSoftwareInfoCompeleteDele dele = new ReadSoftwareInfoCompeleteDele(OnReadSenderModulationInfoComplete);
                this.Invoke(dele, new object[] { sender, args });
            }
        }

        /// <summary>
        /// 通知分线器信息
        /// </summary>
        private void NotifySenderModulationInfo()
        {
            bool isSendMsg = false;
            // Only the first port with a non-empty modulation list is checked, because of the
            // break below. With {A: empty, B: [x], C: [y]}, A is skipped, B is checked and C is
            // not.
            if (SenderModulationInfoDic != null && SenderModulationInfoDic.Count > 0)
            {
                foreach (var item in SenderModulationInfoDic)
                {
                    if (item.Value.Count > 0)
                    {
                        // _notifyList records ports already reported, so the warning appears at
                        // most once per port while that list keeps its entries.
                        if (!_notifyList.Contains(item.Key))
                        {
                            isSendMsg = true;
                            _notifyList.Add(item.Key);
                        }
                        break;
                    }
                }
            }
            if (isSendMsg)
            {
                string msg = string.Empty;
                // The Chinese fallback text is used when the language table has no entry for this
                // key.
                if (!CustomTransform.GetLanguageString("CanHasSenderModulatio", _hsLangTable, out msg))
                {
                    msg = "本版本软件不支持分线器功能，如果要使用该功能，请使用以前版本!";
                }
                // The message box needs the form as owner on the UI thread. Invoke blocks the
                // calling thread until the user closes the box.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        CustomMessageBox.ShowCustomMessageBox(this, msg, "");
                    }));
                }

                else
                {
                    CustomMessageBox.ShowCustomMessageBox(this, msg, "");
                }
            }
        }

        /// <summary>
        /// 读取当前通讯端口,发送卡固有属性完成时间
        /// </summary>
        private void OnCompleteReadSenderInherent(SenderInherentCallBackInfo info, object userToken)
        {
            // userToken carries the port name. A non-string token would make this cast throw.
            string selectedPortName = (string)userToken;
            if (info.ReadRes == ReadConfigRes.OK)
            {
                // Looks up the port with the indexer, so a port missing from _sysCOMSenderDict
                // throws instead of being skipped.
                SenderProperty senderProp = _sysCOMSenderDict[selectedPortName];
                senderProp.CompanyID = info.CompanyID;
                senderProp.ModalID = info.ModelID;
            }
            // The HDMI read for the same port starts whatever the outcome, so a failed
            // inherent-property read does not stop the chain.
            ReadOneCommPortHDMIInfo(selectedPortName);

        }

        /// <summary>
        /// 读取当前通讯端口,HDMI属性完成时间
        /// </summary>
        private void OnCompleteReadHDMISetting(HDMIConfigCallBackInfo info, object userToken)
        {
            // On failure the sender's audio, DVI and HD settings keep their earlier values.
            if (info.ReadRes == ReadConfigRes.OK)
            {
                string selectedPortName = (string)userToken;

                SenderProperty senderProp = _sysCOMSenderDict[selectedPortName];
                senderProp.AudioControl = info.AudioControl;
                senderProp.DviSelect = info.DviSelected;
                senderProp.HDEnable = info.HDEnableType;
            }
            // The index advances even on failure. The chain stops once it passes the end of
            // _sysCOMNameList, and the index is not reset here. This chain walks _sysCOMNameList,
            // while the screen and modulation chains walk _sysCOMReadList.
            _curReadSenderIndex++;
            if (_curReadSenderIndex < _sysCOMNameList.Count)
            {
                ReadOneCommPortSenderInherent(_sysCOMNameList[_curReadSenderIndex]);
            }
        }

        /// <summary>
        /// 主程序异常时的处理过程
        /// </summary>
        private void OnExceptionProcess(object sender, Exception ex, string exText)
        {
            // Monitoring is resumed first, and the log is written before any dialog opens. The
            // record then exists even if the user ends the process from the dialog.
            OnClosedUIResumeMonitor(string.Empty, null);
            //先保存日志到文件
            SaveExceptionLog(ex);

            Form_ErrorNotice errorNotifyWnd;
            InitErrorWindow(exText, true, out errorNotifyWnd);
            // Sets _stripBtLockState to 0 atomically before the modal dialog blocks this thread.
            Interlocked.Exchange(ref _stripBtLockState, 0);
            // Only an Abort answer sends command 31 to the monitor client, clears resources and
            // kills the process. Kill ends the process at once, so no later form-closing handlers
            // run. Any other answer leaves the application running.
            if (errorNotifyWnd.ShowDialog(this) == DialogResult.Abort)
            {
                MonitorClient.Instance().SendCommand(31, SystemType.GigabitSystem.ToString(), null);//发送日志信息
                FinallyClearResource();

                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// 主程序异常时的处理过程
        /// </summary>
        private void OnExceptionProcessNonUI(object sender, Exception ex, string exText)
        {
            // Unlike the UI-thread handler, this one sends command 31 before logging and without
            // asking the user. Its dialog has no owner window, and closing it never ends the
            // process.
            OnClosedUIResumeMonitor(string.Empty, null);
            MonitorClient.Instance().SendCommand(31, SystemType.GigabitSystem.ToString(), null);//发送日志信息
            //先保存日志到文件
            SaveExceptionLog(ex);

            Form_ErrorNotice errorNotifyWnd;
            InitErrorWindow(exText, false, out errorNotifyWnd);
            errorNotifyWnd.ShowDialog();
        }

        /// <summary>
        /// Fills a new error window with the message, alert flag, window title, localized strings
        /// and the version of the executing assembly. Callers decide how to show it.
        /// </summary>
        private void InitErrorWindow(String ExceptionMsg, Boolean isAlert, out Form_ErrorNotice errorNotifyWnd)
        {
            errorNotifyWnd = new Form_ErrorNotice();

            errorNotifyWnd.bAlert = isAlert;
            errorNotifyWnd.ExceptionMsg = ExceptionMsg;
            errorNotifyWnd.SoftwareName = this.Text;
            errorNotifyWnd.RecipientEmailList.Add("errorreport@vendor.example");
            errorNotifyWnd.LoadLanguageResource(_errorFrmHashTable);
            errorNotifyWnd.SoftVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }


        private void SaveExceptionLog(Exception ex)
        {
            // Logs go into an ErrorLog folder under the LCT folder of the configured documents
            // path. The folder is created on first use.
            string filePath = ConstValue.MYDOCUMENT_PATH + "\\LCT\\ErrorLog\\";
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            // One file per day, named by the two-digit year, month and day, so all exceptions from
            // the same day go into one file.
            string fileName = filePath + DateTime.Now.ToString("yy-MM-dd") + ".log";

            FileStream fileStream = null;

            // OpenOrCreate followed by a seek to the end appends to the day's file. FileShare.None
            // makes a second writer opening the file at the same time get an IOException.
            using (fileStream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
            {
                fileStream.Seek(0, SeekOrigin.End);
                System.IO.TextWriter txtWriter = new StreamWriter(fileStream);
                string pad = @"--------------------------------------------------";
                // Each record starts with a 50-dash pad on both sides of a timestamp. Its hh gives
                // a 12-hour clock hour with no AM/PM marker.
                string exInfo = pad + DateTime.Now.ToString("yyyy-MM-dd(hh:mm:ss)") + pad;
                txtWriter.WriteLine(exInfo);
                txtWriter.WriteLine("Source:" + ex.Source);
                txtWriter.WriteLine(ex.ToString());
                txtWriter.WriteLine(pad + pad);
                // The 100-dash trailer and three blank lines separate records in the appended
                // file.
                for (int i = 0; i < 3; i++)
                {
                    txtWriter.WriteLine("");
                }
                txtWriter.Flush();
                txtWriter.Close();
            }
        }

        /// <summary>
        /// 改变连接过程的状态
        /// </summary>
        private void ChangeProcessStatus(string strMsg)
        {
            // Can be called from connection worker threads. Off the UI thread it re-runs itself
            // through Invoke before touching the status label.
            if (this.InvokeRequired == false)
            {
                toolStripStatusLabel_ServerStatus.Text = strMsg;
            }
            else
            {
                ChangeProcessStatusDele dele = new ChangeProcessStatusDele(ChangeProcessStatus);
                this.Invoke(dele, new object[] { strMsg });
            }
        }

        /// <summary>
        /// 设置工具栏控件的可用状态
        /// </summary>
        private void EnabledControl(bool enable)
        {
            // Turns these eight toolbar and menu items on or off together.
            toolStripButton_Brightness.Enabled = enable;
            toolStripButton_LED.Enabled = enable;
            toolStripButton_QuickScreenConfig.Enabled = enable;
            toolStripButton_dataBaseManager.Enabled = enable;
            toolStripButton_correction.Enabled = enable;
            toolStripButton_screenCotrol.Enabled = enable;
            toolStripMenuItem_control.Enabled = enable;
            toolStripButton_globalControl.Enabled = enable;
        }

        /// <summary>
        /// 修改环境模式（空闲还是工作状态）
        /// </summary>
        private void ChangeSoftwareMode(Boolean isNoHardware)
        {
            if (this.InvokeRequired == false)
            {
                // _isDemoMode is cleared on every call and set again only for VirtualSystem. The
                // title suffix logic below therefore depends only on the current arguments and
                // system type.
                _isDemoMode = false;
                _isNoHardware = isNoHardware;
                if (isNoHardware)
                {
                    string defTxt = "";
                    if (!CustomTransform.GetLanguageString("NoHardware", _hsLangTable, out defTxt))
                    {
                        defTxt = "未检测到发送卡";
                    }
                    this.Text = _windowsName + "(" + defTxt + ")";
                }

                else
                {
                    this.Text = _windowsName;
                }

                // The virtual-system check comes after the hardware check, so in a virtual system
                // the demo title replaces the no-hardware title.
                if (_curSystemType == SystemType.VirtualSystem)
                {
                    string defaultDemoTxt = "";
                    if (!CustomTransform.GetLanguageString("DisplayDemoMode", _hsLangTable, out defaultDemoTxt))
                    {
                        defaultDemoTxt = "演示模式";
                    }
                    this.Text = _windowsName + "--" + defaultDemoTxt;
                    _isDemoMode = true;
                }

                if (_ledScreenConfig != null)
                {
                    // If devices exist but no port is selected, the first key enumerated from the
                    // proxy's equipment table becomes the selected port.
                    if (_proxy.EquipmentTable.Count > 0 && SelectedPortName == "")
                    {
                        string selectEquipmentKey = "";
                        foreach (string eqKey in _proxy.EquipmentTable.Keys)
                        {
                            selectEquipmentKey = eqKey;
                            break;
                        }
                        SelectedPortName = selectEquipmentKey;
                    }
                    // The screen-config window gets both flags: IsDemoMode from the no-hardware
                    // state and IsTestMode from the virtual-system demo state.
                    _ledScreenConfig.IsDemoMode = _isNoHardware;
                    _ledScreenConfig.IsTestMode = _isDemoMode;

                }

                // Child windows take different flags. Some take the no-hardware state, and some
                // take the virtual-system demo state. The hardware-info and point-detect windows
                // take both. Windows not yet created are skipped.
                if (_frmGlobalSetting != null) _frmGlobalSetting.IsDemoMode = isNoHardware;

                if (_correctionFrm != null) _correctionFrm.IsDemoMode = isNoHardware;
                if (_frmHwInfo != null)
                {
                    _frmHwInfo.IsDemoMode = _isDemoMode;
                    _frmHwInfo.IsNoHardware = isNoHardware;
                }
                if (_frmPointDetect != null)
                {
                    _frmPointDetect.IsDemoMode = _isDemoMode;
                    _frmPointDetect.IsNoHardWare = isNoHardware;
                }

                if (_frmStroeSetting != null) _frmStroeSetting.IsDemoMode = isNoHardware;

                if (_frmProfessor != null) _frmProfessor.IsDemoMode = isNoHardware;
                if (_frmSender660Setting != null) _frmSender660Setting.IsDemoMode = isNoHardware;
                if (_displayAdjustment != null) _displayAdjustment.IsDemoMode = _isDemoMode;
            }
            else
            {
                ChangeSoftwareModeDele dele = new ChangeSoftwareModeDele(ChangeSoftwareMode);
                this.Invoke(dele, new object[] { isNoHardware });
            }
        }

        /// <summary>
        /// 关闭所有模块
        /// </summary>
        private Boolean CloseAllModule()
        {
            // The two screen-config windows are told they are being closed on purpose before Close
            // and are then dropped. The next use creates new instances.
            if (_ledScreenConfig != null)
            {
                _ledScreenConfig.SetCloseWindow(true);
                _ledScreenConfig.Close();
                _ledScreenConfig = null;
            }

            if (_quickScreenConfig != null)
            {
                _quickScreenConfig.SetCloseWindow(true);
                _quickScreenConfig.Close();
                _quickScreenConfig = null;
            }

            if (_displayAdjustment != null)
            {
                _displayAdjustment.Close();
                _displayAdjustment = null;
            }

            if (_dataBaseManager != null)
            {
                _dataBaseManager.Close();
                _dataBaseManager = null;
            }

            if (_correctionFrm != null)
            {
                _correctionFrm.Close();
                _correctionFrm = null;
            }

            if (_screenCtrl != null)
            {
                _screenCtrl.Close();
                _screenCtrl = null;
            }

            // The communication message form is only hidden, not closed.
            if (_commuMessageForm != null)
            {
                _commuMessageForm.Hide();
            }

            // Several windows below are closed but their fields keep the references.
            if (_frmFuncCard != null)
            {
                _frmFuncCard.IsCloseFrm = true;
                _frmFuncCard.Close();
            }

            if (_displayTest != null)
            {
                _displayTest.Close();
                _displayTest = null;
            }



            if (_frmPointDetect != null)
            {
                _frmPointDetect.Close();
            }

            if (_frmStroeSetting != null)
            {
                _frmStroeSetting.Close();
            }

            if (_frm_AdjustLines != null)
            {
                _frm_AdjustLines.Close();
            }

            if (_lightspotCorrectionFrm != null)
            {
                _lightspotCorrectionFrm.Close();
            }

            if (_form_Recovery != null)
            {
                _form_Recovery.Close();
            }

            if (_frmProfessor != null)
            {
                _frmProfessor.Close();
            }
            if (_frm_DisplayModuleId != null)
                _frm_DisplayModuleId.Close();

            // Whether the window is visible decides whether confirmation is needed. A visible
            // image-quality window is closed without asking. A hidden one asks first, and a No
            // answer returns false before it is closed. By then the other modules above are
            // already closed.
            if (Imagequality != null)
            {
                if (!Imagequality.Visible)
                {
                    string strConfirmCloseImagequality = string.Empty;

                    if (!CustomTransform.GetLanguageString("ExitimagequalityEngine", _hsLangTable, out strConfirmCloseImagequality))
                    {
                        strConfirmCloseImagequality = "是否退出画质引擎？";
                    }
                    DialogResult messageIconType = Nova.Windows.Forms.CustomMessageBox.ShowCustomMessageBox(this,
                                               strConfirmCloseImagequality, "", MessageBoxButtons.YesNo, MessageBoxIconType.Information);
                    if (messageIconType != DialogResult.Yes)
                    {
                        return false;
                    }
                }
                Imagequality.Close();
                Imagequality = null;
            }

            // Runs only when every module was closed, bringing the main window forward again.
            BringToFront();
            return true;
        }

        #region 输出调试信息
        /// <summary>
        /// 输出调试信息
        /// </summary>
        /// <param name="info">信息文本</param>
        private void OutPutDebugInfo(string info)
        {
            // Writes through Trace, which the TRACE define at the top keeps active in this file.
            Trace.WriteLine(info);
        }
        #endregion
        #endregion

        /// <summary>
        /// 改变当前设备列表
        /// </summary>
        private void ChangeDeviceList(Dictionary<string, EquipmentInfo> equipmentTable)
        {
            if (this.InvokeRequired == false)
            {
                // The counters are reset on every call. For system types other than GigabitSystem
                // and VirtualSystem nothing else runs, and the counters stay 0.
                _controlSystemCount = 0;
                _otherDeviceCount = 0;
                if (_curSystemType == SystemType.GigabitSystem || _curSystemType == SystemType.VirtualSystem)
                {
                    // _commPortSNDic is rebuilt from the new table on each call, so ports that
                    // have disappeared lose their first-sender-SN entries. It feeds the
                    // physical-display construction after the read chain.
                    _commPortSNDic.Clear();
                    if (equipmentTable == null)
                    {
                        // A null table is only reported to debug output. The counters stay 0, so
                        // the labels show 0 and the title gets the no-hardware suffix.
                        Debug.WriteLine("ChangeDeviceList:equipmentTable为空，这样会导致异常");
                    }
                    else
                    {
                        MonitorClient.Instance().SaveFileLog(string.Format("FromMain===_commPortSNDic===开始"));
                        foreach (string comName in equipmentTable.Keys)
                        {
                            EquipmentInfo info = equipmentTable[comName];
                            if (_commPortSNDic.ContainsKey(comName))
                            {
                                _commPortSNDic[comName] = info.FirstSenderSN;
                            }
                            else
                            {
                                _commPortSNDic.Add(comName, info.FirstSenderSN);
                            }
                            MonitorClient.Instance().SaveFileLog(string.Format("FromMain===_commPortSNDic===key:{0}===value:{1}", comName, info.FirstSenderSN));
                            // Any device whose module ID equals 25091 disables and hides the
                            // video-control menu item. Nothing in this method shows it again.
                            if (equipmentTable[comName].ModuleID == 25091)
                            {
                                ToolStripMenuItem_VideoControl.Enabled = false;
                                ToolStripMenuItem_VideoControl.Visible = false;
                            }
                            // Devices are counted as controllers or as other devices based on
                            // their module ID. A controller count of 0 is what marks the
                            // no-hardware state.
                            if (CustomTransform.IsSystemController((Int32)info.ModuleID))
                            {
                                _controlSystemCount++;
                            }
                            else
                            {
                                _otherDeviceCount++;
                            }
                        }
                        MonitorClient.Instance().SaveFileLog(string.Format("FromMain===_commPortSNDic===结束"));
                    }


                    label_ControlSystemCount.Text = _controlSystemCount.ToString();
                    label_OtherDeviceCount.Text = _otherDeviceCount.ToString();

                    Hide1600ProConfigFunction();

                    if (_controlSystemCount > 0)
                    {
                        ChangeSoftwareMode(false);
                        // Locks the proxy's equipment object while reading the proxy's own table,
                        // not the equipmentTable argument. HWCardType is assigned only when the
                        // selected port's card type has changed.
                        lock (_proxy.EquimentObject)
                        {
                            if (_proxy.EquipmentTable.ContainsKey(_selectedPortName))
                            {
                                EquipmentInfo info = _proxy.EquipmentTable[_selectedPortName];
                                NSCardType hardType = CustomTransform.ModelIdToNSCarType((Int32)info.ModuleID);
                                if (hardType != HWCardType)
                                {
                                    HWCardType = hardType;
                                }
                            }
                        }
                    }

                    // Runs after ChangeSoftwareMode, so the title set here is the one that
                    // remains.
                    if (_controlSystemCount <= 0)
                    {
                        string defTxt = "";
                        if (!CustomTransform.GetLanguageString("NoHardware", _hsLangTable, out defTxt))
                        {
                            defTxt = "未检测到发送卡";
                        }
                        this.Text = _windowsName + "(" + defTxt + ")";
                    }

                    else
                    {
                        this.Text = _windowsName;
                    }

                    // Passes the controller-count label text, with the literal prefix shown, to
                    // WriteText.
                    WriteText("  5555  " + label_ControlSystemCount.Text);
                }
            }
            else
            {
                ChangeDeviceListDele dele = new ChangeDeviceListDele(ChangeDeviceList);
                this.Invoke(dele, new object[] { equipmentTable });
            }
        }

        /// <summary>
        /// 添加无设备项
        /// </summary>
        private void AddNoDeviceItem()
        {
            string strDevice = string.Empty;
            // Adds a single placeholder item to the device menu. Existing drop-down items are not
            // removed here.
            if (!CustomTransform.GetLanguageString("NoAvailableDevice", _hsLangTable, out strDevice))
            {
                strDevice = "无可用设备";
            }
            ToolStripMenuItem MSNoDevice = new ToolStripMenuItem(strDevice);
            toolStripMenuItem_changeDevice.DropDownItems.Add(MSNoDevice);
            // The asynchronous port label shows the placeholder only when a port name is still
            // selected.
            if (_selectedPortName != "")
            {
                label_AsynComInfo.Text = strDevice;
            }

            // strDevice is reused for the "unknown" text, which comes from the protocol language
            // table, not the main one. All six status labels below show it.
            if (!CustomTransform.GetLanguageString("Unknown", _hsProtocalTable, out strDevice))
            {
                strDevice = "未知";
            }
            label_ControlSystemCount.Text = strDevice;
            label_OtherDeviceCount.Text = strDevice;
            label_AsynTypeCountInfo.Text = strDevice;
            label_remoteAddr.Text = strDevice;
            label_connectedStatus.Text = strDevice;

            label_AsynTypeInfo.Text = strDevice;
        }

    }
}
