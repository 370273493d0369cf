/*
 * Manages the main window's tool menu. It enables or hides menu entries according to a
 * per-hardware function table and opens the tool windows: adjust-line selection, lightspot
 * correction, options, DHCP, relay and image quality. It also starts the external auto-updater on
 * a background task and runs the quick screen configuration flow. The tool windows share the
 * form's proxy, display dictionaries, language files and font. Some windows are cached in fields
 * and reused, while others are built anew on each click. The quick configuration flow is guarded
 * by an Interlocked flag so that a second click during a run is dropped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Nova.Drawing;
using Nova.LCT.GigabitSystem;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Common.HardwareInfo;
using Nova.LCT.GigabitSystem.DataBase;
using Nova.LCT.GigabitSystem.HWPointDetect;
using HWConfigAccessor = Nova.LCT.GigabitSystem.HWConfigAccessor;
using Nova.LCT.GigabitSystem.MonitorClientManager;
using Nova.LCT.GigabitSystem.UI;
using Nova.Message;
using Nova.Monitoring;
using Nova.Windows.Forms;
using System.Collections.Concurrent;
using KT8RelaySwitch;

namespace Nova.GigabitController
{
    /// <summary>
    /// 主界面类.
    /// </summary>
    public partial class FormMain : Form, ILCTFunctionForm
    {
        #region 禁用界面功能按钮
        /// <summary>
        /// 根据功能配置文件禁用界面的某些功能入口
        /// </summary>
        private void DisableFunctionsFormHardwareInfo(HardwareInfo hardwareInfo)
        {
            // Each block changes its controls only when the function table contains that key, so a
            // missing entry leaves the controls as they were rather than disabling them. Checking
            // ContainsKey first keeps the indexer from throwing KeyNotFoundException.
            if (hardwareInfo.HardwareDetailInfo.FunctionEnable.ContainsKey(FunctionName.FunctionCard))
            {
                //功能调试
                ToolStripMenuItem_funcCard.Enabled = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.FunctionCard];
                toolStripButton_functionCard.Enabled = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.FunctionCard];
            }

            if (hardwareInfo.HardwareDetailInfo.FunctionEnable.ContainsKey(FunctionName.CombineManager))
            {
                //拼接管理
                ToolStripMenuItem_combineManager.Visible = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.CombineManager];
                ToolStripMenuItem_combineManager.Enabled = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.CombineManager];
            }

            if (hardwareInfo.HardwareDetailInfo.FunctionEnable.ContainsKey(FunctionName.HardwareInfo))
            {
                //硬件信息
                ToolStripMenuItem_hwInfo.Enabled = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.HardwareInfo];
            }

            if (hardwareInfo.HardwareDetailInfo.FunctionEnable.ContainsKey(FunctionName.NovaICare))
            {
                //NovaICare
                ToolStripMenuItem_NovaiCare.Enabled = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.NovaICare];
                toolStripButton_CareRegistration.Enabled = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.NovaICare];
                toolStripButton_CareRegistration.Visible = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.NovaICare];
                toolStripSeparator_CareRegistration.Visible = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.NovaICare];
            }

            if (hardwareInfo.HardwareDetailInfo.FunctionEnable.ContainsKey(FunctionName.LightPlankFlash))
            {
            }

            if (hardwareInfo.HardwareDetailInfo.FunctionEnable.ContainsKey(FunctionName.Calibration))
            {
                //校正
                ToolStripMenuItem_calibration.Visible = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.Calibration];
                ToolStripMenuItem_calibration.Enabled = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.Calibration];
                toolStripButton_correction.Enabled = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.Calibration];
            }
            // The multi-batch entry has no key of its own and takes the same Calibration flag as
            // the calibration entries above.
            if (hardwareInfo.HardwareDetailInfo.FunctionEnable.ContainsKey(FunctionName.Calibration))
            {
                //亮灭分区
                MultiBatch_ToolStripMenuItem.Visible = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.Calibration];
                MultiBatch_ToolStripMenuItem.Enabled = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.Calibration];
            }
            if (hardwareInfo.HardwareDetailInfo.FunctionEnable.ContainsKey(FunctionName.ImportConfig))
            {
                //发送卡配置
                ToolStripMenuItem_settingSender660.Visible = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.ImportConfig];
                ToolStripMenuItem_settingSender660.Enabled
                    = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.ImportConfig];
            }
            if (hardwareInfo.HardwareDetailInfo.FunctionEnable.ContainsKey(FunctionName.QuicklyAdjustLines))
            {
                //快速画线
                ToolStripMenuItem_QuicklyAdjustLines.Visible = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.QuicklyAdjustLines];
                ToolStripMenuItem_QuicklyAdjustLines.Enabled = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.QuicklyAdjustLines];
            }

            if (hardwareInfo.HardwareDetailInfo.FunctionEnable.ContainsKey(FunctionName.VideoControl))
            {
                //视频控制
                ToolStripMenuItem_VideoControl.Visible = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.VideoControl];
                ToolStripMenuItem_VideoControl.Enabled = hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.VideoControl];
            }

            // These two flags are plain fields, not controls, and are read elsewhere in the form
            // to decide whether auto brightness adjustment and sender messages are allowed.
            if (_hardwareInfo.HardwareDetailInfo.FunctionEnable.ContainsKey(FunctionName.AutoAdjustBrightness))
            {
                _isEnableAutoAdjust = _hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.AutoAdjustBrightness];
            }

            if (_hardwareInfo.HardwareDetailInfo.FunctionEnable.ContainsKey(FunctionName.SenderMessage))
            {
                _isSenderEnable = _hardwareInfo.HardwareDetailInfo.FunctionEnable[FunctionName.SenderMessage];
            }
        }

        /// <summary>
        /// 显示界面功能按钮
        /// </summary>
        private void EnableFunction()
        {
            // Turns on every entry the function table can switch off, regardless of any table. The
            // system monitor button is also enabled here, although the function-table method never
            // touches it.
            ToolStripMenuItem_funcCard.Enabled = true;
            toolStripButton_functionCard.Enabled = true;

            ToolStripMenuItem_combineManager.Enabled = true;

            ToolStripMenuItem_hwInfo.Enabled = true;

            ToolStripMenuItem_NovaiCare.Enabled = true;
            toolStripButton_CareRegistration.Enabled = true;

            ToolStripMenuItem_calibration.Enabled = true;
            toolStripButton_correction.Enabled = true;

            MultiBatch_ToolStripMenuItem.Enabled = true;

            ToolStripMenuItem_settingSender660.Enabled = true;

            ToolStripMenuItem_QuicklyAdjustLines.Enabled = true;

            ToolStripMenuItem_VideoControl.Enabled = true;

            toolStripButton_CareRegistration.Visible = true;
            ToolStripMenuItem_combineManager.Visible = true;
            ToolStripMenuItem_calibration.Visible = true;
            MultiBatch_ToolStripMenuItem.Visible = true;
            ToolStripMenuItem_settingSender660.Visible = true;
            ToolStripMenuItem_QuicklyAdjustLines.Visible = true;
            ToolStripMenuItem_VideoControl.Visible = true;

            _isEnableAutoAdjust = true;

            _isSenderEnable = true;

            toolStripButton_sysMonitor.Enabled = true;
        }
        #endregion

        #region 亮度校正之二之一 添加代码

        /// <summary>
        /// 打开亮度校正窗体
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="EventArgs"/></param>
        private void ToolStripMenuItem_NewAdjustLine_Click(object sender, EventArgs e)
        {
            // A new selection dialog is created on each click. Its OnStartNew callback starts the
            // new adjustment through _newAdjustLines while the dialog is still modal.
            Frm_AdjustLineSelect frmSelect = new Frm_AdjustLineSelect();
            frmSelect.StartPosition = FormStartPosition.CenterParent;
            frmSelect.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
            frmSelect.OnStartNew += () =>
            {
                _newAdjustLines.RunNewAdjust();
            };
            frmSelect.ShowDialog();
            // Waits through CustomTransform.Delay after the dialog closes, then checks
            // IsSelectOld. If the user picked the old tool, the existing adjust-lines click
            // handler is called directly with null sender and args.
            Nova.LCT.GigabitSystem.Common.CustomTransform.Delay(100, 20);
            if (frmSelect.IsSelectOld)
                this.ToolStripMenuItem_AdjustLines_Click(null, null);
        }

        private void _newAdjustLines_OnStopMonitorDataSend(string tag)
        {
            // Passes the tag straight to the MonitorClient singleton so that monitoring data
            // sending is paused for that tag. The matching resume handler below uses the same tag
            // to undo it.
            MonitorClient.Instance().StopMonitorDataSend(tag);
        }

        private void _newAdjustLines_OnResumeMonitorDataSend(string tag)
        {
            MonitorClient.Instance().ResumeMonitorDataSend(tag);
        }
        #endregion

        #region 光斑校正 添加代码

        /// <summary>
        /// 打开光斑校正窗体
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="EventArgs"/></param>
        private void ToolStripMenuItem_LightspotCorrection_Click(object sender, EventArgs e)
        {
            // The lightspot correction window is cached and rebuilt only when it is null or
            // disposed. The setScreenLum delegate is therefore attached only when the window is
            // built.
            if (_lightspotCorrectionFrm == null || _lightspotCorrectionFrm.IsDisposed)
            {
                _lightspotCorrectionFrm = new LightspotCorrectionTool.Form_LightspotCorrection(_proxy, _allCommPortLedDisplayDic, _phyDisplayInfoList);
                _lightspotCorrectionFrm.setScreenLum = new LightspotCorrectionTool.Form_LightspotCorrection.SetScreenLum(SetScreenLum);
            }
            // Font and language are reapplied on every click, so a reused window picks up any
            // change made since it was last shown.
            _lightspotCorrectionFrm.UpdateFont(_softwareFont);
            _lightspotCorrectionFrm.UpdateLanguage(_frm_LightspotCorrectionFile, _protocalLangFile);
            // Removing the handlers before adding them keeps exactly one subscription per event on
            // the reused window. Without the removal, each click would add another copy and a
            // single start or close would run the handler several times.
            _lightspotCorrectionFrm.StartCorrectionhandle -= this.StartLightspotCorrection;
            _lightspotCorrectionFrm.CloseCorrectionhandle -= this.CloseLightspotCorrection;
            _lightspotCorrectionFrm.StartCorrectionhandle +=  this .StartLightspotCorrection;
            _lightspotCorrectionFrm.CloseCorrectionhandle += this.CloseLightspotCorrection;  
            _lightspotCorrectionFrm.Show();
        }
        #endregion

        #region 参数设置 添加代码

        /// <summary>
        /// 参数设置
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="EventArgs"/></param>
        private void ToolStripMenuItem_option_Click(object sender, EventArgs e)
        {
            // A fresh options dialog is built on each click and shown modally with this form as
            // owner, so its data always reflects the current proxy, port and dictionaries.
            Form_option optionFrm = new Form_option(_proxy, _selectedPortName,_allCommPortLedDisplayDic, _senderRedundancyDic, 
                _frmMainLangFile, _protocalLangFile, _softwareFont);
            optionFrm.ShowInTaskbar = false;
            optionFrm.StartPosition = FormStartPosition.CenterScreen;

            if (optionFrm.WindowState == FormWindowState.Minimized)
            {
                optionFrm.WindowState = FormWindowState.Normal;
            }
            optionFrm.BringToFront();
            optionFrm.ShowDialog(this);
        }
        #endregion
        #region DHCP开关
        private void ToolStripMenuItem_DHCP_Click(object sender, EventArgs e)
        {
            // The DHCP window is created once and then reused. WinForms does not dispose a form
            // shown with ShowDialog when it closes, so the same instance can be shown again on
            // later clicks.
            if (DHCPServer == null)
                DHCPServer = new Form_DHCPServer();
            DHCPServer.UpdateLanguage(this._frmMainLangFile, _protocalLangFile);
            DHCPServer.UpdateFont(_softwareFont);
            DHCPServer.ShowInTaskbar = false;
            DHCPServer.StartPosition = FormStartPosition.CenterScreen;
            if (DHCPServer.WindowState == FormWindowState.Minimized)
            {
                DHCPServer.WindowState = FormWindowState.Normal;
            }
            DHCPServer.BringToFront();
            DHCPServer.ShowDialog(this);
        }

        #endregion

        #region 调试工具升级

        /// <summary>
        /// 打开继电器设置窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SenderRelayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The relay dialog is rebuilt for each click and shown modally, so it keeps no state
            // between uses.
            RelayForm relayForm = new RelayForm(_proxy);
            relayForm.UpdateFont(_softwareFont);
            relayForm.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
            relayForm.ShowInTaskbar = false;
            relayForm.StartPosition = FormStartPosition.CenterScreen;
            relayForm.ShowDialog(this);
        }
        /// <summary>
        /// Returns true when at least one device in the proxy's equipment table has the
        /// NovaStar_CVT module ID. It returns false when the proxy is null or the table is empty.
        /// </summary>
        private bool isVisbleSenderRelayToolStripMenuItem()
        {
            if (_proxy != null)
            {
                int count = 0;
                // The keys are copied into an array first, and the loop then looks each entry up
                // by key. For example, with three devices of which one is a CVT, count ends at 1
                // and the method returns true.
                string[] key = new string[_proxy.EquipmentTable.Keys.Count];
                _proxy.EquipmentTable.Keys.CopyTo(key, 0);
                for (int i = 0; i < key.Length; i++)
                {
                    if (_proxy.EquipmentTable[key[i]].ModuleID == Convert.ToUInt16(NSCardType.NovaStar_CVT))
                    {
                        count++;
                    }
                }

                if (count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Uses the same scan as the relay check above, but matches the NS_H_CORRECT module ID. It
        /// returns false on a null proxy or when nothing matches.
        /// </summary>
        private bool isVisbleLightToolStripMenuItem()
        {
            if (_proxy != null)
            {
                int count = 0;
                string[] key = new string[_proxy.EquipmentTable.Keys.Count];
                _proxy.EquipmentTable.Keys.CopyTo(key, 0);
                for (int i = 0; i < key.Length; i++)
                {
                    if (_proxy.EquipmentTable[key[i]].ModuleID == Convert.ToUInt16(NSCardType.NS_H_CORRECT))
                    {
                        count++;
                    }
                }

                if (count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
                return false;
        }
        #endregion 调试工具升级

        #region 软件自动升级
        private void ToolStripMenuItem_AutoUpdate_Click(object sender, EventArgs e)
        {
            // The backup recovery runs synchronously on the UI thread and finishes before the
            // updater is started on the background task.
            RecoverUpdateTmpFile(); // 升级前恢复备份文件
            Task.Factory.StartNew(() =>
           {
               // Everything below runs on a thread-pool task, so file reads and the process launch
               // do not block the UI. Nothing here touches controls.
               string rootPath = Application.StartupPath;
               string copyRightConfigPath = rootPath + @"\Resource\CopyRight.xml";

               // 输出软件名称和版本
               string exePath = Path.Combine(rootPath, "AutoUpdater/SyveTra.AutoUpdater.exe");
               if (File.Exists(copyRightConfigPath) && File.Exists(exePath))
               {
                   DataSet copyRightInfoDataSet = new DataSet();
                   copyRightInfoDataSet.ReadXml(copyRightConfigPath);
                   string title = (string)copyRightInfoDataSet.Tables["CopyRightInfo"].Rows[0].ItemArray[1];
                   // Spaces in the path and title become '?', so each value reaches the updater as
                   // a single space-separated argument. For example, a root of "C:\Program
                   // Files\App" with title "My App" gives "C:\Program?Files\App My?App False".
                   string arg = string.Format("{0} {1} {2}", rootPath.Replace(" ", "?"), title.Replace(" ", "?"), "False");
                   Process process = new Process();
                   process.StartInfo.FileName = exePath;
                   process.StartInfo.Arguments = arg;
                   try
                   {
                       // Any failure to start the updater is swallowed, so the click gives no
                       // feedback when the launch fails.
                       process.Start();
                   }
                   catch (Exception)
                   { }
               }
           });   
        }
        #endregion

        #region 图像调整引擎
        /// <summary>
        /// 打开图像引擎窗口
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="EventArgs"/></param>
        private void toolStripButton_ImagequalityEngine_Click(object sender, EventArgs e)
        {
            // Only one image quality window is allowed at a time. A click while one is open and
            // not disposed does nothing.
            if (Imagequality != null && !Imagequality.IsDisposed)
            {
                return;
            }
            Imagequality = new ImagequalityEngine.ImagequalityEdit(_proxy, _testToolsLangFlag,_senderProp);
            Imagequality.ShowInTaskbar = false;
            Imagequality.ServerProxy = _proxy;
            Imagequality.SelectedPortName = _selectedPortName;
            Imagequality.StartPosition = FormStartPosition.CenterScreen;
            Imagequality.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
            Imagequality.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
            Imagequality.BringToFront();
            // Other module windows are hidden before this one is shown. The window is shown
            // modeless and owned by this form.
            HideOtherModules(CurDisplayModule.Imagequality);
            // The close callback clears the field, which lets the next click pass the check above
            // and build a new window.
            Imagequality.HClosedEvent += new ImagequalityEngine.ImagequalityEdit.HClosed(CloseImagequality);
            Imagequality.Show(this);
        }

        /// <summary>
        /// 关闭图像引擎的回调函数
        /// </summary>
        public void CloseImagequality()
        {
            // Called by the image quality window when it closes. Setting the field to null is what
            // allows a new instance to be opened.
            Imagequality = null;
        }
        #endregion

        #region 快速智能配置屏幕
        /// <summary>
        /// 智能配置屏幕按钮
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="EventArgs"/></param>
        private void toolStripButton_QuickScreenConfig_Click(object sender, EventArgs e)
        {
            // The quick configuration flow runs only for system-controller card types; for other
            // card types the click does nothing.
            if (CustomTransform.IsSystemController(_hwCardType))
            {
                // Exchange returns the previous value, so only the click that finds the flag at 0
                // proceeds, and clicks during a run are ignored. Every exit path below must set
                // the flag back to 0, or the button stops responding for good.
                if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
                {
                    bool hideOtherFrmSucc = HideOtherModules(CurDisplayModule.QuickScreenConfig);
                    // When _isColseDisplayAdjustment is false, this click only sets it to true and
                    // returns; the next click proceeds. This return first resets _stripBtLockState
                    // to 0, so later clicks are not ignored.
                    if (_isColseDisplayAdjustment == false)
                    {
                        _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                        Interlocked.Exchange(ref _stripBtLockState, 0);
                        return;
                    }
                    // When the other module windows could not be hidden, the flow stops here
                    // before any dialog opens.
                    if (!hideOtherFrmSucc)
                    {
                        Interlocked.Exchange(ref _stripBtLockState, 0);
                        return;
                    }

                    // The using block disposes the mode dialog at its end, so every property read
                    // from it below happens inside the block.
                    using (FrmSysConfigMode frmSysConfig = new FrmSysConfigMode())
                    {
                        frmSysConfig.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
                        _fontAdjust.Attach(frmSysConfig);

                        frmSysConfig.ServerProxy = _proxy;
                        frmSysConfig.SenderProp = _senderProp;
                        frmSysConfig.SenderPropDict = _sysCOMSenderDict;
                        frmSysConfig.ScanBoardProp = _scanBoardProp;
                        frmSysConfig.LEDDisplayInfo = _ledDisplayInfoList;
                        frmSysConfig.SenderReduInfoList = _senderReduInfoList;
                        frmSysConfig.SenderModulationInfoList = _senderModulationInfoList;
                        frmSysConfig.ChipBuildInAttributeDict = _chipInherentPropertyDict;
                        frmSysConfig.SenderReduInfoDic = _senderRedundancyDic;
                        frmSysConfig.SenderModulationInfoDic = _senderModulationDict;
                        frmSysConfig.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
                        frmSysConfig.StartPosition = FormStartPosition.CenterParent;
                        frmSysConfig.ScreenConfigType = ScreenConfigType.QuickScreenConfig;

                        // Cancel aborts the flow. OK applies the sent configuration and rebuilds
                        // the quick configuration window without showing it. Any other result
                        // falls through to the full path after this block.
                        DialogResult result = frmSysConfig.ShowDialog(this);
                        if (result == DialogResult.Cancel)
                        {
                            Interlocked.Exchange(ref _stripBtLockState, 0);
                            return;
                        }
                        else if (result == DialogResult.OK)
                        {
                            // Results are copied back only when sending the system configuration
                            // succeeded. On OK without success, the lock is simply released.
                            if (frmSysConfig.SendSysCfgRes == FrmSysConfigMode.SendSysConfigRes.Success)
                            {
                                LEDDisplayInfoList = frmSysConfig.LEDDisplayInfo;
                                if (frmSysConfig.ScanBoardProp != null)
                                {
                                    this.ScanBoardProp = frmSysConfig.ScanBoardProp;
                                }

                                // The port-to-display dictionary and the redundancy dictionary are
                                // replaced only when the dialog reports that communication info
                                // changed.
                                if (frmSysConfig.IsAllCommInfoChanged)
                                {
                                    AllCommPortLedDisplayDic = frmSysConfig.AllCommPortLedDisplayDic;
                                    SenderReduInfoDic = frmSysConfig.SenderReduInfoDic;
                                }

                                // Any previous quick configuration window is disposed before the
                                // field is replaced, so only one instance stays alive.
                                if ((_quickScreenConfig != null) && (!_quickScreenConfig.IsDisposed))
                                {
                                    _quickScreenConfig.Dispose();
                                }

                                CreateQuickScreenConfigDialog(frmSysConfig.LEDDisplayInfo, frmSysConfig.SenderReduInfoList, frmSysConfig.SelectedPortName, frmSysConfig.ScanBoardInfo, false);
                            }

                            Interlocked.Exchange(ref _stripBtLockState, 0);
                            return;
                        }

                        // This path is reached for any result other than OK or Cancel. It copies
                        // the card type, port, redundancy list and sender properties back into the
                        // form's state.
                        HWCardType = frmSysConfig.HWCardType;
                        _selectedPortName = frmSysConfig.SelectedPortName;

                        _senderReduInfoList = frmSysConfig.SenderReduInfoList;
                        _senderProp = frmSysConfig.SenderProp;

                        // A visible message window is hidden while the quick configuration window
                        // is up. _bShowMessageForm records that it was visible so it can be shown
                        // again later.
                        if (_commuMessageForm.Visible == true)
                        {
                            _bShowMessageForm = true;
                            _commuMessageForm.Hide();
                        }

                        if ((_quickScreenConfig != null) && (!_quickScreenConfig.IsDisposed))
                        {
                            _quickScreenConfig.Dispose();
                        }

                        CreateQuickScreenConfigDialog(frmSysConfig.LEDDisplayInfo, frmSysConfig.SenderReduInfoList, frmSysConfig.SelectedPortName, frmSysConfig.ScanBoardInfo, false);

                        // A minimized window is restored before being brought forward and centered
                        // on this form.
                        if (_quickScreenConfig.WindowState == FormWindowState.Minimized)
                        {
                            _quickScreenConfig.WindowState = FormWindowState.Normal;
                        }
                        _quickScreenConfig.BringToFront();
                        SetChildFrmShowCenter(this, _quickScreenConfig);
                    }
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
            }
        }

        /// <summary>
        /// 创建智能配置屏幕
        /// </summary>
        /// <param name="ledDisplayInfo">屏信息</param>
        /// <param name="scanBoardVersionInfo">扫描板版本信息</param>
        /// <param name="isAsynchronous">是否异步</param>
        private void CreateQuickScreenConfigDialog(List<ILEDDisplayInfo> ledDisplayInfoList, List<SenderRedundancyInfo> senderReduList,
            string selectPortName, HWConfigAccessor.ScanBoardProgramVersion scanBoardVersionInfo, bool isAsynchronous)
        {
            // Only builds and wires the quick configuration window and does not show it; callers
            // decide whether to bring it forward. The scan board properties given to the
            // constructor come from the form's field, not from a parameter. Both callers here pass
            // false for isAsynchronous.
            _quickScreenConfig = new Frm_SmartConfigScreen(_proxy, _senderProp, _scanBoardProp,
                _moduleCabinetDB, _chipInherentPropertyDict, _hwCardType, selectPortName, _programConfig, isAsynchronous);
            _quickScreenConfig.UpdateLanguage(_ledScreenConfigLangFile, _protocalLangFile);
            _quickScreenConfig.UpdateFont(_softwareFont);
            _quickScreenConfig.SenderReduInfoList = senderReduList;
            _quickScreenConfig.LEDDisplayInfo = ledDisplayInfoList;
            _quickScreenConfig.ScanBoardVersionInfo = scanBoardVersionInfo;
            _quickScreenConfig.VisibleChanged += new EventHandler(OnReShowMessageForm);
            // The advanced-mode event lets the quick configuration window hand control back to the
            // main form's advanced configuration UI.
            _quickScreenConfig.EnterAdvancedConfigModeEvent += OnEnterAdvancedMode;
        }

        /// <summary>
        /// 进入高级配置模式
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="args">事件参数</param>
        void OnEnterAdvancedMode(object sender, EnterAdvancedConfigModeEventArgs args)
        {
            // Scan board properties and version info are taken from the event only when the
            // configuration file loaded successfully. The advanced UI is shown either way, using
            // whatever values the fields already hold.
            if (args.IsLoadConfigFileSuccess)
            {
                _scanBoardProp = args.ScanBoardProp;
                _scanBoardVersionInfo = args.ScanBoardVersionInfo;
            }
            ShowAdvancedConfigUI();
        }

        #endregion
    }
}
