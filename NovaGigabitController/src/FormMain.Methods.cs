/*
 * Handles the main window's menu and toolbar commands by opening feature dialogs. Each handler
 * hands the dialog the server proxy, the language files and the software font. Most build a form
 * and show it modally. A few keep one modeless instance in a field and bring it forward on later
 * clicks. Messages come from _hsLangTable through CustomTransform.GetLanguageString, with a
 * built-in Chinese text when the key is missing. The file also switches demo mode, watches the
 * combined-display configuration files, creates or opens a module cabinet database and shows the
 * update notes.
 */
namespace Nova.GigabitController
{
    using Nova.LCT.GigabitSystem.Common;
    using Nova.LCT.GigabitSystem.DataBase;
    using Nova.LCT.GigabitSystem.MonitorClientManager;
    using Nova.LCT.GigabitSystem.UI;
    using Nova.Windows.Forms;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;

    public partial class FormMain
    {
        /// <summary>
        /// Shows the external-program list loaded from External_Program_CONFIG_FILE and writes it
        /// back to the same file only when the dialog returns OK. A failed save is traced and
        /// reported in a warning box instead of propagating.
        /// </summary>
        private void EToolStripMenuItem_externalProgram_Click(object sender, EventArgs e)
        {
            Form_ExternalContaner container = new Form_ExternalContaner();
            string languageString = "";
            if (!CustomTransform.GetLanguageString("ExternalProgramDefPageName", this._hsLangTable, out languageString))
            {
                // The fallback page name is used when the language table has no
                // ExternalProgramDefPageName entry; every localised text in this file follows the
                // same lookup-then-fallback pattern.
                languageString = "常用程序";
            }
            container.StartPosition = FormStartPosition.CenterParent;
            container.DefaultPageName = languageString;
            container.IsUsedDefaultName = true;
            container.InitializeForm(ConstValue.External_Program_CONFIG_FILE);
            container.UpdateLanguage(this._frmExternalProgramLangFile, this._protocalLangFile);
            container.UpdateFont(this._softwareFont);
            // Running a program from the list reports back through
            // form_ClickRunExternalProgramEvent, which marshals itself to the UI thread.
            container.ClickRunExternalProgramEvent += new UC_ExternalProgram.ClickRunExternalProgramHandler(this.form_ClickRunExternalProgramEvent);
            if (container.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    container.SaveAsConfigurationFile(ConstValue.External_Program_CONFIG_FILE);
                }
                catch (Exception ex)
                {
                    if (!CustomTransform.GetLanguageString("ExternalProgramSaveError", this._hsLangTable, out languageString))
                    {
                        languageString = "保存外部程序发生异常!";
                    }
                    System.Diagnostics.Trace.WriteLine("保存外部程序发生异常:" + ex.ToString());
                    CustomMessageBox.ShowCustomMessageBox(this, languageString, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                }
            }
        }

        /// <summary>
        /// When called off the UI thread, the handler re-enters itself through a synchronous
        /// Invoke. On the UI thread it shows a warning only for a failed run (IsResult false),
        /// appending the exception message to the localised prefix. A null argument shows nothing.
        /// </summary>
        private void form_ClickRunExternalProgramEvent(object sender, UC_ExternalProgram.RunExternalEventArgs e)
        {
            if (base.InvokeRequired)
            {
                base.Invoke(new MethodInvoker(delegate {
                    this.form_ClickRunExternalProgramEvent(sender, e);
                }));
            }
            else if ((e != null) && !e.IsResult)
            {
                string languageString = "";
                if (!CustomTransform.GetLanguageString("ExternalProgramOpenError", this._hsLangTable, out languageString))
                {
                    languageString = "打开程序发生了异常,可能原因:";
                }
                CustomMessageBox.ShowCustomMessageBox(this, languageString + e.RunException.Message, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
            }
        }

        private void toolStripMenuItem_help_Click(object sender, EventArgs e)
        {
        }

        private void ToolStripMenuItem_ScanBoardRelay_Click(object sender, EventArgs e)
        {
            // The using statement stores the new form in _frmScanBdRelay and disposes it when the
            // modal dialog closes, so afterwards the field still refers to the disposed form.
            using (this._frmScanBdRelay = new Frm_ScanBdRelay())
            {
                this._frmScanBdRelay.StartPosition = FormStartPosition.CenterParent;
                this._frmScanBdRelay.UpdateLanguage(this._frmScanBdRelayLangFile, this._protocalLangFile);
                this._frmScanBdRelay.UpdateFont(this._softwareFont);
                this._frmScanBdRelay.ShowInTaskbar = false;
                this._frmScanBdRelay.AllCommPortLedDisplayDic = this._allCommPortLedDisplayDic;
                // The dialog shares the main form's port-to-display dictionary and server proxy
                // rather than receiving its own data.
                this._frmScanBdRelay.ServerProxy = this._proxy;
                this._frmScanBdRelay.ShowDialog();
            }
        }

        private void ToolStripMenuItem_settingSender660_Click(object sender, EventArgs e)
        {
            // Same modal pattern as the scan-board relay dialog; IsDemoMode is taken from
            // _isNoHardware.
            using (this._frmSender660Setting = new Frm_Sender660Setting())
            {
                this._frmSender660Setting.ServerProxy = this._proxy;
                this._frmSender660Setting.UpdateLanguage(this._frmSender660LangFile, this._protocalLangFile);
                this._frmSender660Setting.UpdateFont(this._softwareFont);
                this._frmSender660Setting.StartPosition = FormStartPosition.CenterParent;
                this._frmSender660Setting.ShowInTaskbar = false;
                this._frmSender660Setting.IsDemoMode = this._isNoHardware;
                this._frmSender660Setting.ShowDialog();
            }
        }

        private void toolStripMenuItem_LoadProgram_Click(object sender, EventArgs e)
        {
        }

        private void MultiBatch_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Interlocked.Exchange sets _stripBtLockState to 1 and returns the previous value, so
            // only a caller that saw 0 enters; a click arriving while the block runs is ignored.
            // The state goes back to 0 at the end of the block.
            if (Interlocked.Exchange(ref this._stripBtLockState, 1) == 0)
            {
                // The batch-control form is created once and reused until disposed. Proxy, port
                // name and display dictionary are set only at creation, while language and font
                // are refreshed on every click.
                if ((this._multiBatchControl == null) || this._multiBatchControl.IsDisposed)
                {
                    this._multiBatchControl = new Frm_MultiBatchControl();
                    this._multiBatchControl.StartPosition = FormStartPosition.CenterScreen;
                    this._multiBatchControl.ShowInTaskbar = false;
                    this._multiBatchControl.ServerProxy = this._proxy;
                    this._multiBatchControl.SelectedPortName = this._selectedPortName;
                    this._multiBatchControl.AllCommPortLedDisplayDic = this._allCommPortLedDisplayDic;
                }
                this._multiBatchControl.UpdateLanguage(this._multiBatchControlFile, this._protocalLangFile);
                this._multiBatchControl.UpdateFont(this._softwareFont);
                // The form is centred over the main window only when HideOtherModules returns
                // true.
                bool isShow = this.HideOtherModules(CurDisplayModule.MultiBatchControl);
                if (isShow)
                {
                    this.SetChildFrmShowCenter(this, this._multiBatchControl);
                }
                Interlocked.Exchange(ref this._stripBtLockState, 0);
            }
        }

        private void ToolStripMenuItem_SetStart_Click(object sender, EventArgs e)
        {
            // The position dialog is prefilled with the window's current location, and the window
            // moves only when the dialog returns OK.
            Frm_SetMainPosition position = new Frm_SetMainPosition();
            position.UpdateLanguage(this._frmMainLangFile, this._protocalLangFile);
            position.Font = this.Font;
            position.StartPosition = FormStartPosition.CenterParent;
            position.ShowInTaskbar = false;
            position.StartX = base.Location.X;
            position.StartY = base.Location.Y;
            if (position.ShowDialog() == DialogResult.OK)
            {
                base.Location = new System.Drawing.Point(position.StartX, position.StartY);
            }
        }

        private void ToolStripMenuItem_LightPlankIDSetting_Click(object sender, EventArgs e)
        {
            // Nothing is shown when no physical displays are known, since the module ID dialog
            // works on _phyDisplayInfoList.
            if (this._phyDisplayInfoList.Count > 0)
            {
                using (Nova.LCT.GigabitSystem.Control.Frm_DisplayModuleID moduleID = new Nova.LCT.GigabitSystem.Control.Frm_DisplayModuleID())
                {
                    moduleID.ServerProxy = this._proxy;
                    moduleID.UpdateLanguage(this._frmMainLangFile, this._protocalLangFile);
                    moduleID.PhyDisplayInfoList = this._phyDisplayInfoList;
                    moduleID.StartPosition = FormStartPosition.CenterParent;
                    moduleID.UpdateFont(this._softwareFont);
                    moduleID.ShowDialog();
                }
            }
        }

        private void ToolStripMenuItem_ConfigImpExp_Click(object sender, EventArgs e)
        {
            using (Frm_ImportExportAllConfig config = new Frm_ImportExportAllConfig())
            {
                config.UpdateLanguage(this._frmMainLangFile, this._protocalLangFile);
                // This dialog takes the form's own Font rather than _softwareFont, unlike most
                // dialogs here.
                config.Font = this.Font;
                config.StartPosition = FormStartPosition.CenterParent;
                config.ShowInTaskbar = false;
                config.ShowDialog();
            }
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[3];
            buffer[5] = 9;
        }

        /// <summary>
        /// Saves the window location as X and Y attributes of /AppConfig/StartPosition in
        /// SyveTraexeconfig.xml under CONFIG_FOLDER, adding a StartPosition element when none
        /// exists. Any exception, including one from loading a missing file, goes to
        /// SaveExceptionLog instead of propagating.
        /// </summary>
        private void FormMain_LocationUpdateChanged(object sender, EventArgs e)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(ConstValue.CONFIG_FOLDER + @"SyveTraexeconfig.xml");
                XmlElement documentElement = (XmlElement) document.SelectSingleNode("/AppConfig");
                if (documentElement == null)
                {
                    document.CreateElement("AppConfig");
                    document.AppendChild(documentElement);
                }
                XmlElement newChild = (XmlElement) document.SelectSingleNode("/AppConfig/StartPosition");
                if (newChild == null)
                {
                    newChild = document.CreateElement("StartPosition");
                    documentElement.AppendChild(newChild);
                }
                newChild.SetAttribute("X", base.Location.X.ToString());
                newChild.SetAttribute("Y", base.Location.Y.ToString());
                document.Save(ConstValue.CONFIG_FOLDER + @"SyveTraexeconfig.xml");
            }
            catch (Exception exception)
            {
                SaveExceptionLog(exception);
            }
        }

        /// <summary>
        /// Toggles demo mode, and only after CloseAllModule returns true. Entering demo mode first
        /// requires the demo password through Frm_UserLogin; cancelling that login leaves
        /// everything unchanged. Leaving demo mode asks for no password.
        /// </summary>
        private void ToolStripMenuItem_Demo_Click(object sender, EventArgs e)
        {
            if (this.CloseAllModule())
            {
                bool flag;
                string languageString;
                if (this._curSystemType != SystemType.Demo)
                {
                    using (Frm_UserLogin login = new Frm_UserLogin(DEMOUGER_USER_PW))
                    {
                        login.UpdateLanguage(this._frmUserLoginLangFile, this._protocalLangFile);
                        if (login.ShowDialog(this) != DialogResult.OK)
                        {
                            return;
                        }
                        // The login type becomes none, the toolbar is updated for it, and an open
                        // screen-config form and the custom gamma view are given the new state.
                        this._userLoginInfo.UserLoginType = UserLoginType.none;
                        this.ChangeToolStripStatus(this._userLoginInfo.UserLoginType);
                        if ((this._ledScreenConfig != null) && !this._ledScreenConfig.IsDisposed)
                        {
                            this._ledScreenConfig.CurUserLoginType = this._userLoginInfo.UserLoginType;
                        }
                        if (this._displayAdjustment != null)
                        {
                            this._displayAdjustment.HideCustomGamma(true);
                        }
                    }
                }
                // The server proxy is torn down and rebuilt for the target system type. Entering
                // demo mode records the current type in _lastSystemType so that leaving can
                // restore it.
                this.TerminateServerProxy();
                flag = false;
                languageString = "";
                if (this._curSystemType != SystemType.Demo)
                {
                    this._lastSystemType = this._curSystemType;
                    this.InitalizeServerProxy(SystemType.Demo);
                    flag = this.RegisterToServer(SystemType.Demo);
                    // The monitor client is sent command 0x1f with a mode name; leaving demo sends
                    // Classic whatever _lastSystemType holds.
                    MonitorClient.Instance().SendCommand(0x1f, SystemType.Demo.ToString(), null);
                    // The menu text is set to the opposite action, so after entering demo mode it
                    // offers to exit, and after leaving it offers to enter.
                    if (!CustomTransform.GetLanguageString("ExitDemoMode", this._hsLangTable, out languageString))
                    {
                        languageString = "退出演示模式";
                    }
                }
                else
                {
                    this.InitalizeServerProxy(this._lastSystemType);
                    flag = this.RegisterToServer(this._lastSystemType);
                    MonitorClient.Instance().SendCommand(0x1f, SystemType.Classic.ToString(), null);
                    if (!CustomTransform.GetLanguageString("EnterDemoMode", this._hsLangTable, out languageString))
                    {
                        languageString = "进入演示模式";
                    }
                    // Leaving demo mode restores the window title from _windowsName.
                    base.Text = this._windowsName;
                }
                // Once the new proxy is registered, the reconnect and equipment-change handlers
                // are called directly with null arguments.
                this.toolStripMenuItem_Reconnect_Click(null, null);
                this.ToolStripMenuItem_Demo.Text = languageString;
                this.OnEquipmentChangeEvent(null, null);
            }
        }

        private void ToolStripMenuItem_language_Click(object sender, EventArgs e)
        {
        }

        private void ToolStripMenuItem_AdjustLines_Click(object sender, EventArgs e)
        {
            // Single modeless instance: it is created and configured when absent or disposed.
            // Otherwise its font and language are refreshed, it is restored if minimized, and it
            // is activated.
            if ((this._frm_AdjustLines == null) || this._frm_AdjustLines.IsDisposed)
            {
                this._frm_AdjustLines = new Form_AdjustLines(this._proxy, this._allCommPortLedDisplayDic, this._sysCOMSenderDict);
                // Timing values are copied only when _scanBoardProp is set; _senderProp is read in
                // the same block, so it must not be null whenever _scanBoardProp is set.
                if (this._scanBoardProp != null)
                {
                    this._frm_AdjustLines.DriverChipType = this._scanBoardProp.StandardLedModuleProp.DriverChipType;
                    this._frm_AdjustLines.ScanType = this._scanBoardProp.StandardLedModuleProp.ScanType;
                    this._frm_AdjustLines.gclkUnitCycle = this._scanBoardProp.GCLKRate;
                    this._frm_AdjustLines.partNumPerRef = this._scanBoardProp.SubFields;
                    this._frm_AdjustLines.refNumPerVs = this._scanBoardProp.RefNumPerVs;
                    this._frm_AdjustLines.FieldRate = (int) this._senderProp.FieldRate;
                }
                this._frm_AdjustLines.UpdateFont(this._softwareFont);
                this._frm_AdjustLines.UpdateLanguage(this._frm_AdjustLinesFile, this._protocalLangFile);
                this._frm_AdjustLines.Show();
            }
            else
            {
                this._frm_AdjustLines.UpdateFont(this._softwareFont);
                this._frm_AdjustLines.UpdateLanguage(this._frm_AdjustLinesFile, this._protocalLangFile);
                if (this._frm_AdjustLines.WindowState == FormWindowState.Minimized)
                {
                    this._frm_AdjustLines.WindowState = FormWindowState.Normal;
                }
                this._frm_AdjustLines.Activate();
            }
        }

        private void ToolStripMenuItem_RestoreAdjustLine_Click(object sender, EventArgs e)
        {
            // Same single-instance pattern as the adjust-lines form, and it uses the same language
            // file, _frm_AdjustLinesFile.
            if ((this._form_Recovery == null) || this._form_Recovery.IsDisposed)
            {
                this._form_Recovery = new Form_Recovery(this._proxy, this._allCommPortLedDisplayDic);
                this._form_Recovery.UpdateFont(this._softwareFont);
                this._form_Recovery.UpdateLanguage(this._frm_AdjustLinesFile, this._protocalLangFile);
                this._form_Recovery.Show();
            }
            else
            {
                this._form_Recovery.UpdateFont(this._softwareFont);
                this._form_Recovery.UpdateLanguage(this._frm_AdjustLinesFile, this._protocalLangFile);
                if (this._form_Recovery.WindowState == FormWindowState.Minimized)
                {
                    this._form_Recovery.WindowState = FormWindowState.Normal;
                }
                this._form_Recovery.Activate();
            }
        }

        private void ToolStripMenuItem_NovaiCare_Click(object sender, EventArgs e)
        {
            this.toolStripButton_CareRegistration_Click(null, null);
        }

        /// <summary>
        /// BeginInvoke queues the monitor-client call on the UI thread instead of running it now,
        /// so ShowProcessForm below is reached first. The queued delegate calls
        /// CustomTransform.Delay, then asks MonitorClient to open function 0x29 under "OpenRegist".
        /// It passes MonitorClientOpenRegisterCallBack and REGISTER_TO_SERVER_INTERVAL.
        /// </summary>
        private void toolStripButton_CareRegistration_Click(object sender, EventArgs e)
        {
            Action method = delegate {
                CustomTransform.Delay(100, 20);
                MonitorClient.Instance().OpenMonitorFunc(false, 0x29, "OpenRegist", new MonitorClient.OpenMonitorHandler(this.MonitorClientOpenRegisterCallBack), REGISTER_TO_SERVER_INTERVAL);
            };
            string languageString = string.Empty;
            base.BeginInvoke(method);
            if (!CustomTransform.GetLanguageString("OpenRegisterFunc", this._hsLangTable, out languageString))
            {
                languageString = "正在进入注册功能，请稍候...";
            }
            this.ShowProcessForm(languageString, false);
        }

        private void ToolStripMenuItem_VideoControl_Click(object sender, EventArgs e)
        {
            using (VideoControl control = new VideoControl(this._proxy, this._allCommPortLedDisplayDic))
            {
                control.UpdateLanguage(this._frm_VideoControl, this._protocalLangFile);
                control.UpdateFont(this._softwareFont);
                control.StartPosition = FormStartPosition.CenterParent;
                control.ShowInTaskbar = false;
                control.ShowDialog();
            }
        }

        /// <summary>
        /// The change handler is attached before StartWatcher, so a change reported right at start
        /// is not missed. StopCombineDisplayFileMonitor undoes this by stopping the watcher,
        /// detaching the handler and clearing the field.
        /// </summary>
        private void StartCombineDisplayFileMonitor()
        {
            this._combineFileMonitorWatcher = new CombineDisplayFileWatcher(this._proxy, ConfigFile.SUPPERDISPLAY_CONFIGSNFILE, ConfigFile.SENDERSNMATCH_CONFIGFILE);
            this._combineFileMonitorWatcher.CombineDisplayFileIsChangedEvent += new EventHandler(this.CombineFileMonitorWatcher_FileIsChangedEvent);
            this._combineFileMonitorWatcher.StartWatcher();
        }

        private void StopCombineDisplayFileMonitor()
        {
            if (this._combineFileMonitorWatcher != null)
            {
                this._combineFileMonitorWatcher.StopWatcher();
                this._combineFileMonitorWatcher.CombineDisplayFileIsChangedEvent -= new EventHandler(this.CombineFileMonitorWatcher_FileIsChangedEvent);
                this._combineFileMonitorWatcher = null;
            }
        }

        /// <summary>
        /// On a change, all super-display entries are reloaded from the file. The physical display
        /// list is rebuilt from the port-to-display dictionary, those entries and the port SN map,
        /// and it is stored through the PhyDisplayInfoList setter.
        /// </summary>
        private void CombineFileMonitorWatcher_FileIsChangedEvent(object sender, EventArgs e)
        {
            List<SupperDisplayInfo> supperDisplayList;
            SupperDisplayConfigFile.LoadAllSupperDisplayInfo(ConfigFile.SUPPERDISPLAY_CONFIGSNFILE, out supperDisplayList);
            List<PhysicalDisplayInfo> physicalDisplayList = ConstructPhysicalDisplaynInfo.ConstructPhysicalDisplay(this._allCommPortLedDisplayDic, supperDisplayList, this._commPortSNDic);
            this.PhyDisplayInfoList = physicalDisplayList;
        }

        /// <summary>
        /// Shows the database chooser, then either creates a new module cabinet database or opens
        /// an existing one and stores it in _moduleCabinetDB. Cancelling returns false. A failed
        /// create or open shows a warning and returns false, with _moduleCabinetDB left holding the
        /// unopened instance. Success shows the localised message followed by the file path and
        /// returns true.
        /// </summary>
        private bool SelectDataBase(Frm_SelectDataBase.CreateType createType)
        {
            using (Frm_SelectDataBase selectDataBase = new Frm_SelectDataBase(createType))
            {
                selectDataBase.StartPosition = FormStartPosition.CenterParent;
                if (selectDataBase.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }
                if (selectDataBase.IsCreateDataBase)
                {
                    this._moduleCabinetDB = new ModuleCabinetDataBase(selectDataBase.FileName, System.IO.FileMode.Create);
                    string createMessage = string.Empty;
                    if (!this._moduleCabinetDB.IsOpenDataBase)
                    {
                        if (!CustomTransform.GetLanguageString("CreateLibraryFault", this._hsLangTable, out createMessage))
                        {
                            createMessage = "创建灯箱库失败！";
                        }
                        CustomMessageBox.ShowCustomMessageBox(base.ParentForm, createMessage, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                        return false;
                    }
                    if (!CustomTransform.GetLanguageString("CreateLibrarySuccessful", this._hsLangTable, out createMessage))
                    {
                        createMessage = "创建灯箱库成功！路径：";
                    }
                    createMessage += selectDataBase.FileName;
                    CustomMessageBox.ShowCustomMessageBox(base.ParentForm, createMessage, "", MessageBoxButtons.OK, MessageBoxIconType.Alert);
                    return true;
                }
                // Reached only when the user chose an existing database instead of creating one.
                this._moduleCabinetDB = new ModuleCabinetDataBase(selectDataBase.FileName, System.IO.FileMode.Open);
                string openMessage = string.Empty;
                if (!this._moduleCabinetDB.IsOpenDataBase)
                {
                    if (!CustomTransform.GetLanguageString("OpenLibraryFault", this._hsLangTable, out openMessage))
                    {
                        openMessage = "打开灯箱库失败！";
                    }
                    CustomMessageBox.ShowCustomMessageBox(base.ParentForm, openMessage, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                    return false;
                }
                if (!CustomTransform.GetLanguageString("OpenLibrarySuccessful", this._hsLangTable, out openMessage))
                {
                    openMessage = "打开灯箱库成功！路径：";
                }
                openMessage += selectDataBase.FileName;
                CustomMessageBox.ShowCustomMessageBox(base.ParentForm, openMessage, "", MessageBoxButtons.OK, MessageBoxIconType.Alert);
                return true;
            }
        }

        private void ToolStripMenuItem_graphicControl_Click(object sender, EventArgs e)
        {
            this.toolStripButton_screenCotrol_Click(null, null);
        }

        /// <summary>
        /// Shows the update notes in a dialog whose title and button text come from the language
        /// table.
        /// </summary>
        private void ToolStripMenuItem_UpdateInfo_Click(object sender, EventArgs e)
        {
            using (Frm_UpdateInfo info = new Frm_UpdateInfo())
            {
                string languageString = "";
                if (!CustomTransform.GetLanguageString("Frm_UpdateInfo_Text", this._hsLangTable, out languageString))
                {
                    languageString = "升级说明";
                }
                info.Text = languageString;
                // Readme choice: readme-zh.txt for zh-CN, otherwise readme-{flag}.txt when it
                // exists, otherwise readme-en.txt. For example, flag "fr-FR" with no
                // readme-fr-FR.txt shows readme-en.txt.
                string readmePath = Application.StartupPath + "\\Resource\\Readme\\readme-zh.txt";
                if (this._testToolsLangFlag != "zh-CN")
                {
                    string langReadmePath = Application.StartupPath + "\\Resource\\Readme\\" + string.Format("readme-{0}.txt", this._testToolsLangFlag);
                    if (System.IO.File.Exists(langReadmePath))
                    {
                        readmePath = langReadmePath;
                    }
                    else
                    {
                        readmePath = Application.StartupPath + "\\Resource\\Readme\\readme-en.txt";
                    }
                }
                try
                {
                    if (System.IO.File.Exists(readmePath))
                    {
                        System.IO.File.Open(readmePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                        // The text is read with Encoding.Default, the platform's default encoding.
                        // A missing file leaves Description unset, and read errors are written out
                        // through WriteText.
                        string description = System.IO.File.ReadAllText(readmePath, System.Text.Encoding.Default);
                        info.Description = description;
                    }
                }
                catch (Exception exception)
                {
                    this.WriteText("升级说明异常:" + exception.Message);
                }
                if (!CustomTransform.GetLanguageString("Frm_UpdateInfo_OK", this._hsLangTable, out languageString))
                {
                    languageString = "确定";
                }
                info.ButtonOKText = languageString;
                info.UpdateFont(this.Font);
                info.ShowDialog(this);
            }
        }
    }
}
