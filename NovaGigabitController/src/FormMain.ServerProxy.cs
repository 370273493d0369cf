/*
 * Part of the main window that manages the connection to the LED control service and the child
 * windows it opens. A proxy is built for the chosen system type (local, demo or networked),
 * registered with the service, and its events are wired to handlers. Those handlers refresh the
 * device list and start reading screen, sender and modulation data from the first
 * system-controller port. On failure, a re-register timer and a countdown retry the connection.
 * Helper methods switch the visible module window, rebuild the per-port dictionaries, and load or
 * save scan-board properties as XML.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Nova.Drawing;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.UI;
using Nova.LCT.Message.Client;
using Nova.Message.Common;
using Nova.Net.Udp;
using Nova.Windows.Forms;

namespace Nova.GigabitController
{
    public partial class FormMain : Form, ILCTFunctionForm
    {
        #region 事件绑定
        /// <summary>
        /// 校正事件
        /// </summary>
        void OncorrectionFrm_CorrectionSwitchChangeEvent(object sender, CorrectionSwitchChangeEventArgs e)
        {
            // Correction switch changes are copied into the current scan-board properties only
            // when they exist; with no properties loaded the event is ignored.
            if (!ReferenceEquals(_scanBoardProp, null))
            {
                _scanBoardProp.IsEnableCalibration = e.IsEnable;
                _scanBoardProp.IsChromaCorrentionLowGray = e.IsChromaCorrentionLowGray;
                _scanBoardProp.CorrectionMode = e.CorrectionMode;
            }
        }
        /// <summary>
        /// 校正窗口关闭时取消绑定校正事件
        /// </summary>
        void OnCorrectionFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Both handlers, including this one, are detached so the closed correction window no
            // longer pushes changes into _scanBoardProp.
            _correctionFrm.CorrectionSwitchChangeEvent -= OncorrectionFrm_CorrectionSwitchChangeEvent;
            _correctionFrm.FormClosing -= OnCorrectionFrm_FormClosing;
        }
        #endregion

        #region 显示模块管理
        /// <summary>
        /// Reads product branding from an XML file into window fields, then loads the window icon;
        /// any exception is written to debug output and the fields keep whatever values they had.
        /// </summary>
        private void LoadProductInfo()
        {
            try
            {
                if (File.Exists(PRODUCT_INFOFILE))
                {
                    DataSet ds = new DataSet();
                    ds.ReadXml(PRODUCT_INFOFILE);
                    _productName = (string)ds.Tables["CopyRightInfo"].Rows[0].ItemArray[0];
                    _productVersion = (string)ds.Tables["CopyRightInfo"].Rows[0].ItemArray[1];
                    string buildVer = Properties.Resources.BUILD_VERSION;
                    // The title is name and version joined by a space, e.g. "Name 1.0" for name
                    // "Name" and version "1.0".
                    _windowsName = string.Format("{0} {1}", _productName, _productVersion);

                    FormTitle = _windowsName;
                    _productCompany = (string)ds.Tables["CopyRightInfo"].Rows[0].ItemArray[2];
                    _productCopyRight = (string)ds.Tables["CopyRightInfo"].Rows[0].ItemArray[3];
                    _companyURLAddress = (string)ds.Tables["CopyRightInfo"].Rows[0].ItemArray[4];
                }

                // The icon is looked up separately from the product file, so it still loads when
                // the XML file is absent.
                var iconPath = Application.StartupPath + @"\Resource\logo.ico";
                if (File.Exists(iconPath))
                {
                    this.Icon = new Icon(iconPath);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Puts every module except the requested one out of view and reports whether closing was
        /// allowed. Screen-config windows are only hidden and kept alive; the rest are closed. The
        /// result starts true; function-card, point-detect and picture-prestore each overwrite it
        /// with their own flag, and multi-batch can only lower it to false.
        /// </summary>
        private bool HideOtherModules(CurDisplayModule curDisplayModule)
        {
            bool canClose = true;
            if (curDisplayModule != CurDisplayModule.ScreenConfig)
            {
                // Each module is touched only if it was created and not yet disposed, so modules
                // that were never opened are skipped.
                if ((!ReferenceEquals(_ledScreenConfig, null)) && (!_ledScreenConfig.IsDisposed))
                {
                    _ledScreenConfig.Visible = false;
                }
            }

            if (curDisplayModule != CurDisplayModule.QuickScreenConfig)
            {
                if ((!ReferenceEquals(_quickScreenConfig, null)) && (!_quickScreenConfig.IsDisposed))
                {
                    _quickScreenConfig.Visible = false;
                }
            }

            if (curDisplayModule != CurDisplayModule.Brightness)
            {
                if ((!ReferenceEquals(_displayAdjustment, null)) && (!_displayAdjustment.IsDisposed))
                {
                    _displayAdjustment.Close();
                }
            }

            if (curDisplayModule != CurDisplayModule.DisplayCtrl)
            {
                if ((!ReferenceEquals(_screenCtrl, null)) && (!_screenCtrl.IsDisposed))
                {
                    _screenCtrl.Close();
                }
            }

            if (curDisplayModule != CurDisplayModule.ModelId)
            {
                if ((!ReferenceEquals(_frm_DisplayModuleId, null)) && (!_frm_DisplayModuleId.IsDisposed))
                {
                    _frm_DisplayModuleId.Close();
                }
            }

            if (curDisplayModule != CurDisplayModule.FuncCard)
            {
                if ((!ReferenceEquals(_frmFuncCard, null)) && (!_frmFuncCard.IsDisposed))
                {
                    // The function-card flag is read before Close, while the point-detect and
                    // picture-prestore flags are read after their Close calls.
                    canClose = _frmFuncCard.IsAllowCloseFrm;
                    _frmFuncCard.Close();
                }
            }

            if (curDisplayModule != CurDisplayModule.GlobalSetting)
            {
                if ((!ReferenceEquals(_frmGlobalSetting, null)) && (!_frmGlobalSetting.IsDisposed))
                {
                    _frmGlobalSetting.Close();
                }
            }

            if (curDisplayModule != CurDisplayModule.Correction)
            {
                if ((!ReferenceEquals(_correctionFrm, null)) && (!_correctionFrm.IsDisposed))
                {
                    _correctionFrm.Close();
                }
            }

            // The communication message window is hidden on every call, whatever module is
            // requested.
            _commuMessageForm.Visible = false;

            if (curDisplayModule != CurDisplayModule.LibraryManager)
            {
                if ((!ReferenceEquals(_dataBaseManager, null)) && (!_dataBaseManager.IsDisposed))
                {
                    _dataBaseManager.Close();
                }
            }

            if (curDisplayModule != CurDisplayModule.CombineManager)
            {
                if ((!ReferenceEquals(_frmCombineManager, null)) && (!_frmCombineManager.IsDisposed))
                {
                    _frmCombineManager.Close();
                }
            }

            if (curDisplayModule != CurDisplayModule.PointDetect)
            {
                if ((!ReferenceEquals(_frmPointDetect, null)) && (!_frmPointDetect.IsDisposed))
                {
                    _frmPointDetect.Close();
                    canClose = _frmPointDetect.IsAllowCloseWin;
                }
            }

            if (curDisplayModule != CurDisplayModule.PicturePrestore)
            {
                if ((!ReferenceEquals(_frmStroeSetting, null)) && (!_frmStroeSetting.IsDisposed))
                {
                    _frmStroeSetting.Close();
                    canClose = _frmStroeSetting.IsAllowCloseWin;
                }
            }
            if (curDisplayModule != CurDisplayModule.ProfessorSetting)
            {
                if ((!ReferenceEquals(_frmProfessor, null)) && (!_frmProfessor.IsDisposed))
                {
                    _frmProfessor.Close();
                }
            }
            if (curDisplayModule != CurDisplayModule.MultiBatchControl)
            {
                if ((!ReferenceEquals(_multiBatchControl, null)) && (!_multiBatchControl.IsDisposed))
                {
                    _multiBatchControl.Close();
                    if (!_multiBatchControl.IsMainFormOkClose)
                    {
                        canClose = false;
                    }
                }
            }
            if (curDisplayModule != CurDisplayModule.ErrorBitTest)
            {
                if ((!ReferenceEquals(_bitErrorFrm, null)) && (!_bitErrorFrm.IsDisposed))
                {
                    _bitErrorFrm.Close();
                }
            }
            if (curDisplayModule != CurDisplayModule.Imagequality)
            {
                if ((!ReferenceEquals(Imagequality, null)) && (!Imagequality.IsDisposed))
                {
                    // When the image-quality measurement window exists but is hidden, the user
                    // must confirm leaving it; answering anything but Yes returns false at once
                    // and leaves that window open.
                    if (!Imagequality.Visible)
                    {
                        var openStr = String.Empty;
                        if (!CustomTransform.GetLanguageString("ExitimagequalityEngine", _hsLangTable, out openStr))
                        {
                            openStr = "正在退出画质引擎测量，是否继续？";
                        }
                        var dialogResult = CustomMessageBox.ShowCustomMessageBox(this, openStr,"", MessageBoxButtons.YesNo, MessageBoxIconType.Question);
                        if (dialogResult != DialogResult.Yes) return false;
                    }
                    Imagequality.Close();
                    // Clearing the reference means the next visit to this module has to create a
                    // new window.
                    Imagequality = null;
                }
            }
            return canClose;
        }

        /// <summary>
        /// Closes every window owned by the main form, whether or not it is one of the tracked
        /// modules.
        /// </summary>
        private void CloseAllModules()
        {
            foreach (Form item in this.OwnedForms)
            {
                item.Close();
            }
        }

        /// <summary>
        /// Shows a child window centred on the screen and records it as the current form; nothing
        /// happens when either window is null or disposed.
        /// </summary>
        private void SetChildFrmShowCenter(Form parent, Form child)
        {
            if ((ReferenceEquals(parent, null) || parent.IsDisposed) || (ReferenceEquals(child, null)) || child.IsDisposed)
            { }
            else
            {
                child.ShowInTaskbar = false;
                child.StartPosition = FormStartPosition.CenterScreen;

                child.Show();

                // A minimized child is restored after Show so BringToFront makes it visible.
                if (child.WindowState == FormWindowState.Minimized)
                {
                    child.WindowState = FormWindowState.Normal;
                }

                child.BringToFront();
                _curForm = child;
            }
        }
        #endregion

        #region function
        /// <summary>
        /// The monitor and function-card entries exist in both the toolbar and the menu, so both
        /// pairs are switched together.
        /// </summary>
        private void EnableButton(bool enable)
        {
            this.toolStripButton_sysMonitor.Enabled = enable;
            this.toolStripButton_functionCard.Enabled = enable;
            ToolStripMenuItem_funcCard.Enabled = enable;
            ToolStripMenuItem_monitor.Enabled = enable;
        }

        /// <summary>
        /// 重新设置异步系统没有正常显示时的默认值
        /// </summary>
        private void UpdateAsynControl(bool enable)
        {
            // UI controls may only be touched on the UI thread, so calls from other threads are
            // re-sent through Invoke.
            if (!this.InvokeRequired)
            {
                // Only the asynchronous system shows a device count, so the reset applies only in
                // that mode.
                if (_curSystemType == SystemType.Asynchronous)
                {
                    this.label_AsynTypeCountInfo.Text = "0";
                    string tipStr = "";
                    // Texts are looked up in the language table; when the key is missing the
                    // lookup returns false and the built-in Chinese text is used.
                    if (!CustomTransform.GetLanguageString("UnconnectedToServer", _hsLangTable, out tipStr))
                    {
                        tipStr = "未连接到底层服务，请打开服务！";
                    }
                    ChangeProcessStatus(tipStr);
                }
            }
            else
            {
                UpdateAsynControlDele dele = new UpdateAsynControlDele(UpdateAsynControl);
                this.Invoke(dele, new object[] { enable });
            }
        }

        /// <summary>
        /// Refreshes the connection panel for the current system type: local and demo modes show
        /// the local panel, and the asynchronous mode shows the remote panel with its connection
        /// state and address. If the type matches none of the branches, the group box and type
        /// label are set to empty text.
        /// </summary>
        private void ChangeSystemDisplay()
        {
            if (!this.InvokeRequired)
            {
                String infoStr = String.Empty;
                string systemName = String.Empty;
                string isConnectTip = string.Empty;
                String ipStr = String.Empty;

                if (_curSystemType == SystemType.Synchronous || _curSystemType == SystemType.Demo)
                {
                    if (!CustomTransform.GetLanguageString("SynSystemConnectInfo", _hsLangTable, out infoStr))
                    {
                        infoStr = "本地系统连接信息";
                    }

                    if (!CustomTransform.GetLanguageString("LocalSystem", _hsLangTable, out systemName))
                    {
                        systemName = "本地系统";
                    }

                    this.panel_Syn.Visible = true;
                    this.panel_Asyn.Visible = false;

                    string buffStr = "";
                    // The same menu item toggles demo mode, so its caption depends on whether demo
                    // is already active.
                    if (_curSystemType == SystemType.Demo)
                    {                     
                        if (!CustomTransform.GetLanguageString("ExitDemoMode", _hsLangTable, out buffStr))
                        {
                            buffStr = "退出演示模式";
                        }
                        ToolStripMenuItem_enterDemo.Text = buffStr;
                    }
                    else
                    {
                        if (!CustomTransform.GetLanguageString("EnterDemoMode", _hsLangTable, out buffStr))
                        {
                            buffStr = "进入演示模式";
                        }
                        ToolStripMenuItem_enterDemo.Text = buffStr;                  
                    }
                }
                else if (_curSystemType == SystemType.Asynchronous)
                {
                    if (!CustomTransform.GetLanguageString("AsynSystemConnectInfo", _hsLangTable, out infoStr))
                    {
                        infoStr = "异步系统连接信息";
                    }

                    if (!CustomTransform.GetLanguageString("AsynchronousSystem", _hsLangTable, out systemName))
                    {
                        systemName = "异步系统";
                    }

                    // The status reflects _isConnectServer as set by the last registration
                    // attempt, so this should run after that flag is updated.
                    if (_isConnectServer)
                    {
                        if (!CustomTransform.GetLanguageString("HasConnected", _hsLangTable, out isConnectTip))
                        {
                            isConnectTip = "已连接";
                        }
                    }
                    else
                    {
                        if (!CustomTransform.GetLanguageString("Unconnected", _hsLangTable, out isConnectTip))
                        {
                            isConnectTip = "未连接";
                        }
                    }

                    if (_asySystemIP == "")
                    {
                        if (!CustomTransform.GetLanguageString("Unknown", _hsProtocalTable, out ipStr))
                        {
                            ipStr = "未知";
                        }
                        label_remoteAddr.Text = ipStr;
                    }
                    else
                    {
                        label_remoteAddr.Text = _asySystemIP + ":" + _asySystemPort.ToString();
                    }

                    label_connectedStatus.Text = isConnectTip;

                    this.panel_Syn.Visible = false;
                    this.panel_Asyn.Visible = true;
                }

                groupBox_connectInfo.Text = infoStr;
                label_sysTpey.Text = systemName;
            }
            else
            {
                ChangeSystemDisplayDele dele = new ChangeSystemDisplayDele(ChangeSystemDisplay);
                this.Invoke(dele, new object[] { });
            }
        }

        /// <summary>
        /// Rebuilds the modulation dictionary with one port replaced or added and assigns the new
        /// dictionary through the property. The other ports keep their existing list objects, and
        /// the old dictionary instance is never modified.
        /// </summary>
        private void ResetCommSenderModulationInfoList(string commPortName, List<SenderModulationInfo> senderModulationInfoList)
        {
            Dictionary<string, List<SenderModulationInfo>> tempSenderModulationInfoDic = new Dictionary<string, List<SenderModulationInfo>>();

            foreach (string portName in _senderModulationDict.Keys)
            {
                List<SenderModulationInfo> senderModulationList = _senderModulationDict[portName];
                tempSenderModulationInfoDic.Add(portName, senderModulationList);
            }

            if (tempSenderModulationInfoDic.ContainsKey(commPortName))
            {
                tempSenderModulationInfoDic[commPortName] = senderModulationInfoList;
            }
            else
            {
                tempSenderModulationInfoDic.Add(commPortName, senderModulationInfoList);
            }

            // Assigning a new instance, rather than editing _senderModulationDict in place, means
            // anyone still holding the old dictionary sees it unchanged.
            SenderModulationInfoDic = tempSenderModulationInfoDic;
        }

        /// <summary>
        /// Same replace-or-add pattern for the per-port LED display lists: existing ports keep
        /// their list references and only the given port's list is swapped.
        /// </summary>
        private void ResetCommDisplayInfoList(string commPortName, List<ILEDDisplayInfo> ledDisplayInfoList)
        {
            Dictionary<string, List<ILEDDisplayInfo>> tempLedDisplayDic = new Dictionary<string, List<ILEDDisplayInfo>>();

            foreach (string portName in _allCommPortLedDisplayDic.Keys)
            {
                List<ILEDDisplayInfo> ledDisplayList = _allCommPortLedDisplayDic[portName];
                tempLedDisplayDic.Add(portName, ledDisplayList);
            }

            if (tempLedDisplayDic.ContainsKey(commPortName))
            {
                tempLedDisplayDic[commPortName] = ledDisplayInfoList;
            }
            else
            {
                tempLedDisplayDic.Add(commPortName, ledDisplayInfoList);
            }

            AllCommPortLedDisplayDic = tempLedDisplayDic;
        }

        /// <summary>
        /// Same replace-or-add pattern for redundancy data. Unlike the other two, the lists of
        /// every other port are rebuilt from Clone() results instead of sharing the old list
        /// objects.
        /// </summary>
        private void ResetCommReduInfo(string commPortName, List<SenderRedundancyInfo> senderReduInfoList)
        {
            Dictionary<string, List<SenderRedundancyInfo>> tempReduInfoDic = new Dictionary<string, List<SenderRedundancyInfo>>();

            foreach (string portName in _senderRedundancyDic.Keys)
            {
                List<SenderRedundancyInfo> reduInfoLists = new List<SenderRedundancyInfo>();

                for (int i = 0; i < _senderRedundancyDic[portName].Count; i++)
                {
                    SenderRedundancyInfo reduInfo = (SenderRedundancyInfo)_senderRedundancyDic[portName][i].Clone();
                    reduInfoLists.Add(reduInfo);
                }

                tempReduInfoDic.Add(portName, reduInfoLists);
            }

            if (tempReduInfoDic.ContainsKey(commPortName))
            {
                // The given port's list is stored as passed, without cloning.
                tempReduInfoDic[commPortName] = senderReduInfoList;
            }
            else
            {
                tempReduInfoDic.Add(commPortName, senderReduInfoList);
            }

            SenderReduInfoDic = tempReduInfoDic;
        }

        /// <summary>
        /// Loads scan-board properties from an XML file into the existing _scanBoardProp through
        /// CopyTo. It returns true only when the file deserializes and the copy reports success; a
        /// wrong root element, a failed copy or any exception yields false.
        /// </summary>
        private bool LoadScanProFile(string openFileName)
        {
            XmlSerializer ser = null;
            StreamReader reader = null;
            XmlReader xmlReader = null;
            String tmpStr = string.Empty;
            bool result = false;

            try
            {
                ser = new XmlSerializer(typeof(ScanBoardProperty));
                reader = new StreamReader(openFileName);
                xmlReader = XmlReader.Create(reader);

                // CanDeserialize checks that the document's root element matches ScanBoardProperty
                // before a full deserialize is attempted.
                if (!ser.CanDeserialize(xmlReader))
                {
                    result = false;
                    return result;
                }

                ScanBoardProperty tempScanBdProp = (ScanBoardProperty)ser.Deserialize(xmlReader);

                // The loaded values are copied into the current object rather than replacing it,
                // so other references to _scanBoardProp see the new settings.
                if (!tempScanBdProp.CopyTo(_scanBoardProp))
                {
                    result = false;
                    return result;
                }

                result = true;

                return result;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                result = false;
                return result;
            }
            finally
            {
                // The stream reader and the XML reader are both closed here, on success, on early
                // return and after an exception.
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }

                if(xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }

        /// <summary>
        /// Writes a copy of the given properties to an XML file, creating the folder if needed. It
        /// returns true on success and false after logging any exception.
        /// </summary>
        private bool SaveScanProFile(string fileName, ScanBoardProperty _scanBdProp)
        {
            // Serializing a fresh copy keeps the version stamp and chip fill-in below from
            // changing the caller's object.
            ScanBoardProperty scanBdProp = new ScanBoardProperty();
            _scanBdProp.CopyTo(scanBdProp);

            scanBdProp.ProgramVersion = "V2.0";
            // When no chip property is set, it is derived from the standard module's driver chip
            // type so the saved file carries it.
            if ( scanBdProp.ChipPropey == null && scanBdProp.StandardLedModuleProp != null )
            {
                scanBdProp.ChipPropey = ScanBoardProperty.GetChipPropeyByChipType( scanBdProp.StandardLedModuleProp.DriverChipType );
            }
            bool result = true;

            XmlSerializer ser = null;
            StreamWriter writer = null;
            String tmpStr = string.Empty;

            try
            {
                string path = Path.GetDirectoryName(fileName);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                ser = new XmlSerializer(typeof(ScanBoardProperty));
                writer = new StreamWriter(fileName);
                XmlWriter xmlWriter = XmlWriter.Create(writer);

                // The serializer writes straight to the stream writer, which the finally block
                // closes again and disposes.
                ser.Serialize(writer, scanBdProp);

                writer.Close();

                result = true;
                return result;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                result = false;
                return result;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                    writer.Dispose();
                }
            }
        }
        #endregion

        #region 服务初始化与退出
        /// <summary>
        /// Replaces the service proxy with a new one for the given system type, on the UI thread.
        /// Any existing proxy is torn down first so its handlers are not attached twice. The proxy
        /// is then initialized, given the handshake interval, and subscribed to the four connection
        /// events.
        /// </summary>
        private void InitalizeServerProxy(SystemType sysType)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { InitalizeServerProxy(sysType); }));
                return;
            }
            if (!ReferenceEquals(_proxy, null))
            {
                // Teardown reads _curSystemType, which still holds the old proxy's type here
                // because the new type is only stored in the branches below.
                TerminateServerProxy();
            }
            if (sysType == SystemType.Synchronous)
            {
                Proxy = new LCTServerMessageProxyAsyncDevice();
                _curSystemType = SystemType.Synchronous;
                ((LCTServerMessageProxyAsyncDevice)Proxy).OnAsyncDeviceLoginStateChange += FormMain_OnAsyncDeviceLoginStateChange;
                ((LCTServerMessageProxy)Proxy).ServerProcessChanged += FormMain_ServerProcessChanged;
            }
            else if (sysType == SystemType.Demo)
            {
                // Demo mode uses the test proxy, and no service-process or login-state events are
                // attached for it.
                Proxy = new Nova.LCT.GigabitSystem.Test.LCTServerProxyTest();
                _curSystemType = SystemType.Demo;
            }
            else if (sysType == SystemType.Asynchronous)
            {
                Proxy = new LCTServerNetProxy();
                _curSystemType = SystemType.Asynchronous;
                ((LCTServerMessageProxyAsyncDevice)Proxy).OnAsyncDeviceLoginStateChange += FormMain_OnAsyncDeviceLoginStateChange;
            }

            // Initalize runs before the handshake interval is set and the events are subscribed.
            _proxy.Initalize();
            _proxy.HandshakeServerProviderInterval = REGISTER_TO_SERVER_INTERVAL;

            _proxy.NotifyRegisterErrEvent += OnNotifyRegisterErrEvent;
            _proxy.CompleteConnectAllController += OnCompleteConnectAllController;
            _proxy.CompleteConnectEquipment += OnCompleteConnectEquipment;
            _proxy.EquipmentChangeEvent += OnEquipmentChangeEvent;
        }

        /// <summary>
        /// Detaches the handlers that InitalizeServerProxy attached, terminates the proxy and
        /// clears the field; it does nothing when there is no proxy.
        /// </summary>
        private void TerminateServerProxy()
        {
            if (ReferenceEquals(_proxy, null))
            {
                return;
            }

            // ServerProcessChanged is attached only for the synchronous proxy, so it is detached
            // only in that mode.
            if (_curSystemType == SystemType.Synchronous)
            {
                ((LCTServerMessageProxy)Proxy).ServerProcessChanged -= FormMain_ServerProcessChanged;
            }

            _proxy.NotifyRegisterErrEvent -= OnNotifyRegisterErrEvent;
            _proxy.CompleteConnectAllController -= OnCompleteConnectAllController;
            _proxy.CompleteConnectEquipment -= OnCompleteConnectEquipment;
            _proxy.EquipmentChangeEvent -= OnEquipmentChangeEvent;

            _proxy.Terminate();
            _proxy = null;
        }

        /// <summary>
        /// Registers the current proxy with the service and updates the UI to match, returning
        /// whether registration succeeded. Calls from other threads are marshalled to the UI thread
        /// and the result is passed back through Invoke.
        /// </summary>
        private bool RegisterToServer(SystemType sysType)
        {
            if (!this.InvokeRequired)
            {
                string tipStr = string.Empty;
                bool ret = false;
                if (!CustomTransform.GetLanguageString("ConnectingToServer", _hsLangTable, out tipStr))
                {
                    tipStr = "正在连接服务底层...";
                }
                ChangeProcessStatus(tipStr);

                if (sysType == SystemType.Synchronous)
                {
                    // Local and demo proxies register by form name and return the service version
                    // through the out parameter.
                    ret = ((LCTServerMessageProxy)_proxy).Register(SERVER_FORM_NAME, out _serverVersion);
                }
                else if (sysType == SystemType.Demo)
                {
                    ret = ((LCTServerMessageProxy)((Nova.LCT.GigabitSystem.Test.LCTServerProxyTest)_proxy)).Register(SERVER_FORM_NAME, out _serverVersion);
                }
                else if (sysType == SystemType.Asynchronous)
                {
                    // The asynchronous proxy registers by IP and port; its version is read from
                    // ServerVer after a successful call.
                    ret = ((LCTServerNetProxy)_proxy).Register(_asySystemIP, _asySystemPort);
                }

                // Only the debug output gets this Chinese "result" text; the status bar gets the
                // localized message set below.
                tipStr = "连接服务结果：" + ret;
                OutPutDebugInfo(tipStr);

                if (!ret)
                {
                    // On failure, controls are disabled and the re-register timer is started with
                    // REGISTER_TO_SERVER_INTERVAL as both due time and period, so it keeps
                    // retrying until a later success stops it.
                    EnabledControl(false);
                    _isConnectServer = false;

                    if (!CustomTransform.GetLanguageString("UnconnectedToServer", _hsLangTable, out tipStr))
                    {
                        tipStr = "未连接到底层服务，请打开服务！";
                    }

                    _reRegisterTimer.Change(REGISTER_TO_SERVER_INTERVAL, REGISTER_TO_SERVER_INTERVAL);

                    ChangeSoftwareMode(true);
                    // The connection flag is set before the display refresh so the panel shows the
                    // new state.
                    ChangeSystemDisplay();
                }
                else
                {
                    if (sysType == SystemType.Asynchronous)
                    {
                        _serverVersion = ((LCTServerNetProxy)_proxy).ServerVer;
                    }

                    EnabledControl(true);
                    _isConnectServer = true;

                    if (!CustomTransform.GetLanguageString("ConnectedToServer", _hsLangTable, out tipStr))
                    {
                        tipStr = "连接到底层服务,服务版本:";
                    }

                    tipStr += _serverVersion;

                    // A successful registration stops the retry timer.
                    _reRegisterTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    CustomTransform.Delay(500, 5);

                    ChangeSystemDisplay();
                }
                ChangeProcessStatus(tipStr);
                return ret;
            }
            else
            {
                RegisterToServerDele dele = new RegisterToServerDele(RegisterToServer);
                return (bool)this.Invoke(dele, new object[] { sysType });
            }
        }
        #endregion

        #region 事件响应函数
        /// <summary>
        /// Handles a registration error reported by the proxy. If the flag for a manual system
        /// switch is set, one error is absorbed and the flag is cleared. Otherwise the asynchronous
        /// display is reset, the countdown restarts from TOTAL_COUNTDOWN, and re-registration is
        /// scheduled 7000 ms later, then every REGISTER_TO_SERVER_INTERVAL.
        /// </summary>
        private void OnNotifyRegisterErrEvent(object sender, NotifyRegisterErrorEventArgs e)
        {
            if (!this.InvokeRequired)
            {
                if (_bManualChangeSys)
                {
                    _bManualChangeSys = false;
                }
                else
                {
                    UpdateAsynControl(false);

                    _currentCount = TOTAL_COUNTDOWN;
                    timer_countDown.Start();
                    _reRegisterTimer.Change(7000, REGISTER_TO_SERVER_INTERVAL);
                }
            }
            else
            {
                NotifyRegisterErrEventHandler dele = new NotifyRegisterErrEventHandler(OnNotifyRegisterErrEvent);
                this.Invoke(dele, new object[] { sender, e });
            }

        }

        /// <summary>
        /// Re-registration timer callback. Exchange sets _interlocked to 0 and returns its previous
        /// value, so only a call that finds 1 goes on. Overlapping timer ticks then skip until the
        /// flag is set back to 1 at the end.
        /// </summary>
        private void TimerRegisterToServerCallBack(object state)
        {
            if (Interlocked.Exchange(ref _interlocked, 0) == 1)
            {
                // The proxy is rebuilt before registering, then the equipment handler runs with
                // null arguments to refresh devices against the new proxy.
                InitalizeServerProxy(_curSystemType);
                bool ret = RegisterToServer(_curSystemType);
                OnEquipmentChangeEvent(null, null);
                Interlocked.Exchange(ref _interlocked, 1);
            }
        }

        /// <summary>
        /// Once the proxy has connected every controller, the device list is rebuilt from its
        /// equipment table.
        /// </summary>
        private void OnCompleteConnectAllController(object sender, EventArgs e)
        {
            ChangeDeviceList(_proxy.EquipmentTable);
        }

        /// <summary>
        /// Rebuilds the device list, then picks the software mode from the device counts read after
        /// that refresh. When devices exist and the proxy is registered, it collects every
        /// system-controller port. It then starts reading screen info, sender inherent data and
        /// modulation data, beginning with the first collected port.
        /// </summary>
        private void OnEquipmentChangeEvent(object sender, EventArgs e)
        {
            ChangeDeviceList(_proxy.EquipmentTable);

            // With no controllers and no other devices, the LED display dictionary is replaced by
            // an empty one so stale screens are not shown.
            if (_controlSystemCount == 0 && _otherDeviceCount == 0)
            {
                ChangeSoftwareMode(true);
                _tempCommPortLedDisplayDict = new Dictionary<string, List<ILEDDisplayInfo>>();
                AllCommPortLedDisplayDic = _tempCommPortLedDisplayDict;
            }
            else
            {
                ChangeSoftwareMode(false);

                if (_proxy.IsRegisted)
                {
                    // Per-read state is recreated and both read indexes start at zero before a new
                    // read begins.
                    _sysCOMReadList = new List<ReadSysCOMInfo>();
                    _sysCOMSenderDict = new Dictionary<string, SenderProperty>();
                    _sysCOMNameList = new List<string>();
                    _curReadComIndex = 0;
                    _curReadSenderIndex = 0;

                    // The equipment table is enumerated under the proxy's equipment lock so it is
                    // not changed during the loop.
                    lock (_proxy.EquimentObject)
                    {
                        foreach (var item in _proxy.EquipmentTable)
                        {
                            var key = item.Key;
                            var value = item.Value;

                            // The module ID is converted to a card type, and only ports whose card
                            // is a system controller are queued for reading.
                            var nsCardType = Nova.LCT.GigabitSystem.Common.CustomTransform.ModelIdToNSCarType((int)value.ModuleID);

                            if (CustomTransform.IsSystemController(nsCardType))
                            {
                                _sysCOMReadList.Add(new ReadSysCOMInfo(key, nsCardType));
                                _sysCOMSenderDict.Add(key, new SenderProperty());
                                _sysCOMNameList.Add(key);
                            }
                        }
                    }
                    // The port name list and the read list are filled together and have the same
                    // length, so the first entry of either names the same port.
                    if (_sysCOMReadList.Count > 0)
                    {
                        string cn = _sysCOMReadList[0].PortName;
                        NSCardType cardType = _sysCOMReadList[0].HWCardType;
                        // The temporary display and redundancy dictionaries are reset just before
                        // the first screen read so results from an earlier pass are not mixed in.
                        _tempCommPortLedDisplayDict = new Dictionary<string, List<ILEDDisplayInfo>>(); 
                        _tempRedundancyDict = new Dictionary<string, List<SenderRedundancyInfo>>();
                        ReadOneCommPortScreenInfo(cn, cardType);             
                    }

                    if (_sysCOMNameList.Count > 0)
                    {
                        ReadOneCommPortSenderInherent(_sysCOMNameList[0]);
                    }

                    if (_sysCOMNameList.Count > 0)
                    {
                        // Modulation reading also starts from the first port, using the card type
                        // recorded in the read list.
                        _tempSenderModulationDict = new Dictionary<string, List<SenderModulationInfo>>();
                        ReadOneCommPortSenderModulation(_sysCOMNameList[0], _sysCOMReadList[0].HWCardType);
                    }
                }
                ResetSendDVIEnableTimer();

                // The null-conditional makes a missing login count as not light-correction, so the
                // tool appears only for that login type.
                if (_userLoginInfo?.UserLoginType == UserLoginType.LightCorrect)
                {
                    VisbleLightTool();
                }
            }
        }

        /// <summary>
        /// A service restart is treated like a registration error, so the same countdown and
        /// re-register path runs; null event arguments are passed because that handler does not
        /// read them.
        /// </summary>
        private void FormMain_ServerProcessChanged(object sender, EventArgs e)
        {
            // 启动服务进程之后，单击"立即连接"按钮之类的操作将导致客户端重新注册一次，
            // 这样可以使FormMain窗体以较快的速度发现服务的重启（然后重新初始化）
            Trace.WriteLine("服务重启......");
            LCTServerMessageProxy proxy = (_proxy as LCTServerMessageProxy);
            OnNotifyRegisterErrEvent(sender, null);
            ResetSendDVIEnableTimer();
        }

        private void ResetSendDVIEnableTimer()
        {
        }

        private void TimerSendVirtualEnable(object state)
        {
        }

        /// <summary>
        /// Only connection completion on the selected port refreshes the device list; other ports
        /// are ignored.
        /// </summary>
        void OnCompleteConnectEquipment(object sender, ConnectEquipmentEventArgs e)
        {
            if (e.PortName == _selectedPortName)
            {
                ChangeDeviceList(_proxy.EquipmentTable);
            }
        }

        private void BeginRequestDealing(object sender, BeginPackageRequestEventArgs e)
        {
        }

        /// <summary>
        /// Forwards a completed package request to RequestComplete on the UI thread, passing its
        /// pack result, communication result, ACK code cast to AckResults, tag and the request
        /// itself; events without a request are ignored.
        /// </summary>
        private void CompleteRequestDealing(object sender, CompletePackageRequestEventArgs e)
        {
            if (!this.InvokeRequired)
            {
                if (e.Request != null)
                {
                    String tagStr = e.Request.Tag;
                    RequestComplete(e.Request.PackResult, e.Request.CommResult, (AckResults)e.Request.AckCode, tagStr, e.Request);
                }
            }
            else
            {
                CompletePackageRequestEventHandler dele = new CompletePackageRequestEventHandler(CompleteRequestDealing);
                this.Invoke(dele, new object[] { sender, e });
            }
        }
        #endregion
    }
}
