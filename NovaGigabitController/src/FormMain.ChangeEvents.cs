/*
 * Handles the main form's reactions to outside changes: switching the system type, picking a
 * device port, screen, sender-modulation and redundancy updates, and hardware-save results. It
 * also drives language and font switching, the language and help-document menus, and pausing or
 * resuming monitoring around long operations. Localized text comes from _hsLangTable through
 * CustomTransform.GetLanguageString, with a built-in Chinese literal used whenever the key is
 * missing. Helpers that touch the UI check InvokeRequired and call themselves again on the UI
 * thread through Invoke. A language change runs in this order: menu click, CloseAllModule,
 * UpdateLanguage (build resource paths, push them to each open child form, pick and apply the
 * font, rebuild the title), then write Lang.txt.
 */
#region using

using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Nova.LCT.GigabitSystem.UI;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using Nova.Monitoring.Common;
using Nova.LCT.GigabitSystem.MonitorClientManager;
using Nova.Diagnostics;
using Nova.LCT.Message.Client;
using Nova.Windows.Forms;
using Nova.FuncCard.UI;
using ImagequalityEngine;
using Nova.Control;
using KT8RelaySwitch;
using Nova.Resource.Language;

#endregion using

namespace Nova.GigabitController
{
    public partial class FormMain : Form, ILCTFunctionForm
    {
        /// <summary>
        /// Calling with the current system type returns at once, so the server proxy is not
        /// restarted. Otherwise the field rate is set (30 for ServerMedia, 60 for ServerControl),
        /// then the old proxy is torn down before a new one is built for the new type.
        /// </summary>
        private void ChangeSystemType(SystemType sysType)
        {
            if (_curSystemType == sysType) return;

            // Any other system type keeps whatever FieldRate _senderProp already holds.
            if (sysType == SystemType.ServerMedia)
                _senderProp.FieldRate = 30F;
            else if (sysType == SystemType.ServerControl)
                _senderProp.FieldRate = 60F;

            // TerminateServerProxy runs first so the old proxy is gone before InitalizeServerProxy
            // creates the one for sysType.
            TerminateServerProxy();
            InitalizeServerProxy(sysType);
        }

        /// <summary>
        /// Turns a card type into a display label. Each branch looks up a language key and falls
        /// back to a fixed Chinese string when the table has no entry.
        /// </summary>
        private string NSCardTypeToString(NSCardType cardType)
        {
            string tempValue = string.Empty;
            switch (cardType)
            {
                // All three controller variants share the single "ControllerSystem" label.
                case NSCardType.NSC_CTR:
                case NSCardType.NSC_CTR_II:
                case NSCardType.NSC_CTR_II_5200:
                    {
                        if (!CustomTransform.GetLanguageString("ControllerSystem", _hsLangTable, out tempValue))
                        {
                            tempValue = "控制系统";
                        }
                    }
                    break;
                case NSCardType.NSC_TVC:
                    {
                        if (!CustomTransform.GetLanguageString("TVCard", _hsLangTable, out tempValue))
                        {
                            tempValue = "电视卡";
                        }
                    }
                    break;
                case NSCardType.NSC_FCS:
                    {
                        if (!CustomTransform.GetLanguageString("FunctionCard", _hsLangTable, out tempValue))
                        {
                            tempValue = "多功能卡";
                        }
                    }
                    break;
                // Any card type not listed above, however it was produced, is shown under the
                // "Unknown" key.
                default:
                    {
                        if (!CustomTransform.GetLanguageString("Unknown", _hsLangTable, out tempValue))
                         {
                            tempValue = "未知";
                        }
                    }
                    break;
            }
            return tempValue;
        }

        /// <summary>
        /// A null or empty port name becomes the localized "HaveNone" text. Any other value is
        /// returned unchanged, so "COM3" stays "COM3".
        /// </summary>
        private string PortNameToString(string portName)
        {
            string tempValue = string.Empty;
            if (portName == null || portName == string.Empty)
            {
                if (!CustomTransform.GetLanguageString("HaveNone", _hsLangTable, out tempValue))
                {
                    tempValue = "无";
                }
            }
            else
            {
                tempValue = portName;
            }
            return tempValue;
        }

        /// <summary>
        /// Zero is treated as an unknown count and shown with the "Unknown" text. Any other value
        /// is printed as a plain decimal, so 4 gives "4" and -1 gives "-1".
        /// </summary>
        private string EquipmentCountToString(int equipmentCount)
        {
            string tempValue = string.Empty;
            if (equipmentCount == 0)
            {
                if (!CustomTransform.GetLanguageString("Unknown", _hsLangTable, out tempValue))
                {
                    tempValue = "未知";
                }
            }
            else
            {
                tempValue = equipmentCount.ToString();
            }
            return tempValue;
        }



        /// <summary>
        /// Handler for the change-device menu items. It makes the items behave like radio buttons:
        /// all are unchecked, then the clicked one is checked. The clicked item's Tag must be a
        /// DeviceMenuInfo, or the cast throws.
        /// </summary>
        private void PortSelectedChange(object sender, EventArgs e)
        {
            // The foreach casts each drop-down entry to ToolStripMenuItem, so a separator or any
            // other item type in this menu would throw InvalidCastException.
            foreach (ToolStripMenuItem item in toolStripMenuItem_changeDevice.DropDownItems)
            {
                item.Checked = false;
            }
            ToolStripMenuItem tsMenuItem = (ToolStripMenuItem)sender;
            tsMenuItem.Checked = true;
            DeviceMenuInfo tagObj = (DeviceMenuInfo)tsMenuItem.Tag;
            // If the proxy no longer knows this port, the handler stops after the check mark has
            // moved. HWCardType, SelectedPortName and the labels keep their old values.
            if (!_proxy.EquipmentTable.ContainsKey(tagObj.SelectPortName)) return;
            LCT.Message.Client.EquipmentInfo equipInfo = _proxy.EquipmentTable[tagObj.SelectPortName];
            // The equipment's ModuleID picks the card type. HWCardType and the type label both
            // take it, the label through NSCardTypeToString.
            NSCardType sendCardType = CustomTransform.ModelIdToNSCarType((int)equipInfo.ModuleID);
            string cardTypeString = NSCardTypeToString(sendCardType);
            HWCardType = sendCardType;
            SelectedPortName = tagObj.SelectPortName;
            label_AsynComInfo.Text = tagObj.SelectPortName;
            label_AsynTypeCountInfo.Text = equipInfo.EquipTypeCount.ToString();
            label_AsynTypeInfo.Text = cardTypeString;
            // The equipment-change handler is called directly with null sender and args, after
            // SelectedPortName and HWCardType are already updated.
            OnEquipmentChangeEvent(null, null);
        }

        /// <summary>
        /// Refreshes the cached module-cabinet database reference from the screen-config form
        /// whenever that form reports a database change.
        /// </summary>
        private void OnDataBaseChangeEvent(object sender, EventArgs e)
        {
            _moduleCabinetDB = _ledScreenConfig.ModuleCabinetDB;
        }

        /// <summary>
        /// Acts only on a successful result, so a failure leaves the stored list and the panel as
        /// they were. The no-screen panel is hidden if the current port has screens, or if any port
        /// in AllCommPortLedDisplayDic has a non-empty list. It is shown only when every list is
        /// empty or null. For example, an empty current port while COM4 holds 2 displays sets
        /// nolcdflag and hides the panel.
        /// </summary>
        private void OnScreenInfoChangedEvent(object sender, ScreenInfoChangedEventArgs e)
        {
            if (e.IsSuccessful)
            {
                //保存当前串口的屏幕配置
                _ledDisplayInfoList = e.LEDDisplayInfoList;
                ResetCommDisplayInfoList(e.CommPortName, e.LEDDisplayInfoList);

                // nolcdflag becomes true only when the current list is empty and some port in
                // AllCommPortLedDisplayDic still has at least one display.
                bool nolcdflag = false;
                if (_ledDisplayInfoList == null || _ledDisplayInfoList.Count == 0)
                {
                    if (AllCommPortLedDisplayDic.Count > 0)
                    {
                        foreach (string key in AllCommPortLedDisplayDic.Keys)
                        {
                            if (AllCommPortLedDisplayDic[key] != null && AllCommPortLedDisplayDic[key].Count != 0)
                            {
                                nolcdflag = true;
                                break;
                            }
                        }
                    }
                }
                if (_ledDisplayInfoList != null && _ledDisplayInfoList.Count > 0)
                {
                    panel_noScreenInfo.Visible = false;
                }
                else
                {
                    if (nolcdflag)
                    {
                        panel_noScreenInfo.Visible = false;
                    }
                    else
                    {
                        panel_noScreenInfo.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// On success, stores the latest sender modulation list both as the current value and under
        /// its port through ResetCommSenderModulationInfoList. A failed result changes nothing.
        /// </summary>
        private void OnSenderModulationInfoChangedEvent(object sender, SenderModulationInfoChangedEventArgs e)
        {
            if (e.IsSuccessful)
            {
                SenderModulationInfoList = e.SenderModulationInfoList;
                ResetCommSenderModulationInfoList(e.CommPortName, e.SenderModulationInfoList);
            }
        }

        /// <summary>
        /// Unlike the other handlers, there is no success flag here. The redundancy list is always
        /// copied from the screen-config form and stored under that form's SelectedPortName, not
        /// this form's.
        /// </summary>
        private void OnReduInformationChangeEvent(object sender, EventArgs e)
        {
            SenderReduInfoList = _ledScreenConfig.SenderReduInfoList;
            ResetCommReduInfo(_ledScreenConfig.SelectedPortName, _ledScreenConfig.SenderReduInfoList);
        }

        /// <summary>
        /// Writing to hardware happens only when a proxy exists, the program is not in no-hardware
        /// mode and the screen-config form exists. In any other case the call does nothing and
        /// gives no message.
        /// </summary>
        private void SaveHWParameters()
        {
            if (_proxy != null)
            {
                if (!_isNoHardware && _ledScreenConfig != null)
                {
                    //以页为单位保存所有参数
                    _ledScreenConfig.SaveToHardware();
                }
            }
        }

        /// <summary>
        /// Any result other than ProcessResult.Success counts as a failure and gets the error text
        /// and icon. The message box is raised before CloseProcessForm, so the progress form is
        /// closed only after the box call returns.
        /// </summary>
        private void OnSaveScreenInfoCompelete(object sender, CommonInfoCompeleteArgs args)
        {
            string tempValue = string.Empty;
            MessageBoxIconType iconType = MessageBoxIconType.Success;
            if (args.Result != ProcessResult.Success)
            {
                if (!CustomTransform.GetLanguageString("SaveParametersFault", _hsLangTable, out tempValue))
                {
                    tempValue = "保存硬件参数失败！";
                }
                iconType = MessageBoxIconType.Error;
            }
            else
            {
                if (!CustomTransform.GetLanguageString("SaveParametersSuccessful", _hsLangTable, out tempValue))
                {
                    tempValue = "保存硬件参数成功！";
                }
                iconType = MessageBoxIconType.Success;
            }

            //提供消息框
            ShowCustomMessageBox(this, tempValue, "", MessageBoxButtons.OK, iconType);

            //关闭进度条
            CloseProcessForm();
        }

        /// <summary>
        /// Has the same signature as ShowCustomMessageBox so that method can hand itself to Invoke.
        /// </summary>
        private delegate DialogResult ShowCustomMessageBoxDele(Form parent, string sMsg, string sTitle, MessageBoxButtons Button, MessageBoxIconType messageType);
        /// <summary>
        /// On the UI thread the box is shown directly. From another thread, Invoke runs this same
        /// method on the UI thread and waits for it, then the boxed result is cast back to
        /// DialogResult for the worker-thread caller.
        /// </summary>
        private DialogResult ShowCustomMessageBox(Form parent, string sMsg, string sTitle, MessageBoxButtons Button, MessageBoxIconType messageType)
        {
            if (!this.InvokeRequired)
            {
                //在父窗体显示
                return CustomMessageBox.ShowCustomMessageBox(parent, sMsg, sTitle, Button, messageType);
            }
            else
            {
                ShowCustomMessageBoxDele messageDele = new ShowCustomMessageBoxDele(ShowCustomMessageBox);
                return (DialogResult)this.Invoke(messageDele, new object[] { parent, sMsg, sTitle, Button, messageType });
            }
        }

        /// <summary>
        /// Matches ShowProcessForm so that method can marshal itself through Invoke.
        /// </summary>
        private delegate void ShowProcessFormDele(string msg, bool isShowCancelButton);
        /// <summary>
        /// Any live progress form is disposed and a fresh one is always shown, centered on the
        /// parent, with the given text and Cancel-button setting. ShowDialog blocks the UI-thread
        /// call until CloseProcessForm closes it, and a worker thread that came in through Invoke
        /// waits that long too.
        /// </summary>
        private void ShowProcessForm(string msg, bool isShowCancelButton)
        {
            if (!this.InvokeRequired)
            {
                if (_processForm == null || _processForm.IsDisposed)
                {
                    _processForm = new Nova.LCT.GigabitSystem.UI.Form_ProcessingEx();
                }
                else
                {
                    _processForm.Dispose();
                }
                _processForm = new LCT.GigabitSystem.UI.Form_ProcessingEx();
                _processForm.StartPosition = FormStartPosition.CenterParent;
                _processForm.IsShowCancelButton = isShowCancelButton;
                _processForm.ProcessText = msg;
                // ShowDialog runs a nested message loop, so work queued earlier with BeginInvoke
                // still runs while this dialog is open.
                _processForm.ShowDialog();
            }
            else
            {
                ShowProcessFormDele tempDele = new ShowProcessFormDele(ShowProcessForm);
                this.Invoke(tempDele, new object[] { msg, isShowCancelButton });
            }
        }



        /// <summary>
        /// Lets CloseProcessForm call itself again through Invoke.
        /// </summary>
        private delegate void CloseProcessFormDele();
        /// <summary>
        /// Closes and disposes the progress form only if one exists and is not yet disposed, so
        /// repeated or early calls do nothing. From another thread the call is marshalled with a
        /// blocking Invoke.
        /// </summary>
        private void CloseProcessForm()
        {
            if (!this.InvokeRequired)
            {
                if ((_processForm != null) && (!_processForm.IsDisposed))
                {
                    _processForm.Close();
                    _processForm.Dispose();
                }
            }
            else
            {
                CloseProcessFormDele tempDele = new CloseProcessFormDele(CloseProcessForm);
                this.Invoke(tempDele);
            }
        }

        #region 画面监控

        /// <summary> 屏异常消息框-》触发打开监控功能 </summary>
        void OnOneErrInfoFrm_ClickErrInfoEvent(string displayName, MonitorDisplayType curType)
        {
            // The monitor-opening work is wrapped in an action so it can be queued ahead of the
            // modal progress form.
            Action tempAction = delegate()
            {
                //为了实现进度条不支持被遮挡
                CustomTransform.Delay(100, 20);
                // The command has the form "OpenMonitoring|<displayName>,<type as int>". For
                // example, displayName "Screen1" with a type value of 2 gives
                // "OpenMonitoring|Screen1,2".
                AsyscOpenMonitor(true, string.Format("OpenMonitoring|{0},{1}", displayName, (int)curType));
            };

            string tempValue = string.Empty;
            // Order matters here. The action is queued first, then ShowProcessForm blocks in
            // ShowDialog, and the queued action runs inside that dialog's message loop while the
            // progress form is on screen.
            this.BeginInvoke(tempAction);

            if (!CustomTransform.GetLanguageString("OpenMonitorFunc", _hsLangTable, out tempValue))
            {
                tempValue = "正在启动监控功能，请稍候...";
            }

            // No Cancel button is shown on this progress form.
            ShowProcessForm(tempValue, false);
        }

        #endregion

        #region 关闭监控

        /// <summary>
        /// Works only when the proxy is an LCTServerMessageProxy and returns quietly otherwise. The
        /// function-card form and its custom-power thread are created only when no live instance
        /// exists. Language and font are applied again on every call. The form is shown only when
        /// isShowFrm is true and it is not already visible.
        /// </summary>
        private void StartCustomPowerControl(bool isShowFrm)
        {
            if (!(_proxy is LCTServerMessageProxy))
            {
                return;
            }

            if (_frmFuncCard == null || _frmFuncCard.IsDisposed)
            {
                _frmFuncCard = new Nova.FuncCard.UI.Frm_FuncCardManagement((LCTServerMessageProxy)_proxy);
                _frmFuncCard.StartCustomPowerThread();
            }

            _frmFuncCard.UpdateLanguage(_frmFuncCardLangFile, _protocalLangFile);
            _frmFuncCard.UpdateFont(_softwareFont);
            if (isShowFrm && !_frmFuncCard.Visible)
            {
                _frmFuncCard.Show();
            }
        }

        /// <summary>
        /// Stops the power thread, sets IsCloseFrm and closes the form, in that order. The
        /// reference is then cleared so the next StartCustomPowerControl builds a new form and
        /// starts a new thread. When no form exists, nothing happens.
        /// </summary>
        private void StopCustomPowerControl()
        {
            if (_frmFuncCard != null)
            {
                _frmFuncCard.StopCustomPowerThread();
                _frmFuncCard.IsCloseFrm = true;
                _frmFuncCard.Close();
                _frmFuncCard = null;
            }
        }

        #endregion 关闭监控

        #region 设置语言

        /// <summary>
        /// Builds each module's resource path as APPLICATION_LANG_PATH + langFlag + "\" + module
        /// name + "." + langFlag + ".resources". For example, flag "en" gives &lt;lang
        /// path&gt;en\&lt;module&gt;.en.resources. Every open child form then gets its file plus
        /// the shared protocol file. After that the main form's own text, the font, the
        /// error-notice table and the window title are refreshed.
        /// </summary>
        private void UpdateLanguage(string langFlag)
        {
            // Folder and flag are the same string, so the directory name doubles as the file-name
            // suffix.
            string langDir = APPLICATION_LANG_PATH + langFlag + @"\";
            string translationName = langFlag;
            _curLangFlag = langFlag;
            _testToolsLangFlag = langFlag;
            _distributorLangFile = langDir + STR_DISTRIBUTOR + "." + translationName + ".resources";
            _sender3DLangFile = langDir + STR_SENDER3D + "." + translationName + ".resources";
            _ledScreenConfigLangFile = langDir + STR_SCREEN_CONFIG + "." + translationName + ".resources";
            _quickScreenConfigLangFile = langDir + STR_QUICK_SCREEN_CONFIG + "." + translationName + ".resources";
            _proHDLangFile = langDir + STR_PROHD_LOADP + "." + translationName + ".resources";
            _displayAdjustLangFile = langDir + STR_DISPLAY_ADJUST + "." + translationName + ".resources";
            _databaseLangFile = langDir + STR_DATABASE + "." + translationName + ".resources";
            _protocalLangFile = langDir + STR_PROTOCAL + "." + translationName + ".resources";
            _correctionLangFile = langDir + STR_CORRECTION + "." + translationName + ".resources";
            _screenCtrlLangFile = langDir + STR_SCREEN_CONTROL + "." + translationName + ".resources";
            _frmMainLangFile = langDir + STR_FORMMAIN + "." + translationName + ".resources";
            _monitorStatusLangFile = langDir + STR_MONITOR + "." + translationName + ".resources";
            _frmFuncCardLangFile = langDir + STR_FUNC_CARD + "." + translationName + ".resources";
            // The user-login, async-login and global-setting forms have no file of their own and
            // read from the main form's resource file.
            _frmUserLoginLangFile = _frmMainLangFile;
            _frmAsyncLoginLangFile = _frmMainLangFile;
            _frmGlobalLangFile = _frmMainLangFile;
            _frmHWInfoLangFile = langDir + STR_HWINFO + "." + translationName + ".resources";
            _frmCommunicationLangFile = langDir + STR_COMMUNICATION + "." + translationName + ".resources";
            _frmWriteEDIDLangFile = langDir + STR_EDID + "." + translationName + ".resources";
            _frmScreenManagerLangFile = langDir + STR_SCREENMANAGER + "." + translationName + ".resources";
            _frmPointDetectLangFile = langDir + STR_POINTDETECT + "." + translationName + ".resources";
            _frmStroeSettingFile = langDir + STR_STORESETTING + "." + translationName + ".resources";
            _frmProfessorFile = langDir + STR_PROFESSOR + "." + translationName + ".resources";
            _frmExternalProgramLangFile = langDir + STR_EXTERNALPROGRAM + "." + translationName + ".resources";
            _frmLightPlankFlashLangFile = langDir + STR_LIGHTPLANKFLASH + "." + translationName + ".resources";
            _frmVirtualModeLangFile = langDir + STR_VIRTUALMODE + "." + translationName + ".resources";
            _frmScanBdRelayLangFile = langDir + STR_SCANBDREPLAY + "." + translationName + ".resources";
            _frmSender660LangFile = langDir + STR_SENDER660_CFG + "." + translationName + ".resources";

            _multiBatchControlFile = langDir + STR_MULTIBATCHCONTROL + "." + translationName + ".resources";
            _frm_LightspotCorrectionFile = langDir + STR_LIGHTSPOT_CORRECTION + "." + translationName + ".resources";
            _frm_AdjustLinesFile = langDir + STR_ADJUSTLINES + "." + translationName + ".resources";
            //加载节目
            _frmLoadProgram = langDir + STR_FRMLOADPROGRAM + "." + translationName + ".resources";
            _frm_VideoControl = langDir + STR_VIDEOCONTROL + "." + translationName + ".resources";
            _form_ScreenEffectAdjustLangFile = langDir + STR_SCREENEFFECT_ADJUST + "." + translationName + ".resources";
            _hwInfoFile = langDir + STR_HWVERINFO + "." + translationName + ".resources";
            _bitErrorRateDetectionLangFile = langDir + STR_BITRATEDETECTION + "." + translationName + ".resources";
            // When the screen-config form is missing or disposed, its static UpdateStaticLanguage
            // is called with the same files instead.
            if (_ledScreenConfig != null && !_ledScreenConfig.IsDisposed)
            {
                _ledScreenConfig.UpdateLanguage(_ledScreenConfigLangFile, _protocalLangFile);
            }
            else
            {
                Form_LEDScreenConfig.UpdateStaticLanguage(_ledScreenConfigLangFile, _protocalLangFile);
            }
            // The quick-config form takes the screen-config resource file, and without a live
            // instance it also falls back to Form_LEDScreenConfig's static update.
            if (_quickScreenConfig != null && !_quickScreenConfig.IsDisposed)
            {
                _quickScreenConfig.UpdateLanguage(_ledScreenConfigLangFile, _protocalLangFile);
            }
            else
            {
                Form_LEDScreenConfig.UpdateStaticLanguage(_ledScreenConfigLangFile, _protocalLangFile);
            }

            if (_displayAdjustment != null && !_displayAdjustment.IsDisposed)
            {
                _displayAdjustment.UpdateLanguage(_displayAdjustLangFile, _protocalLangFile);
            }

            if (_screenCtrl != null && !_screenCtrl.IsDisposed)
            {
                _screenCtrl.UpdateLanguage(_screenCtrlLangFile, _protocalLangFile);
            }

            if (_frmFuncCard != null && !_frmFuncCard.IsDisposed)
            {
                _frmFuncCard.UpdateLanguage(_frmFuncCardLangFile, _protocalLangFile);
            }


            if (_frmGlobalSetting != null && !_frmGlobalSetting.IsDisposed)
            {
                _frmGlobalSetting.UpdateLanguage(_frmGlobalLangFile, _protocalLangFile);
            }

            if (_correctionFrm != null && !_correctionFrm.IsDisposed)
            {
                _correctionFrm.UpdateLanguage(_correctionLangFile, _protocalLangFile);
            }
            // _commuMessageForm is used without a null check, so it must exist before any language
            // change.
            _commuMessageForm.UpdateLanguage(_frmCommunicationLangFile, _protocalLangFile);
            if (_dataBaseManager != null && !_dataBaseManager.IsDisposed)
            {
                _dataBaseManager.UpdateLanguage(_databaseLangFile, _protocalLangFile);
            }

            if (_frmWriteEDID != null && !_frmWriteEDID.IsDisposed)
            {
                _frmWriteEDID.UpdateLanguage(_frmWriteEDIDLangFile, _protocalLangFile);
            }

            if (_frmHwInfo != null && !_frmHwInfo.IsDisposed)
            {
                _frmHwInfo.UpdateLanguage(_frmHWInfoLangFile, _protocalLangFile);
            }

            if (_frmCombineManager != null && !_frmCombineManager.IsDisposed)
            {
                _frmCombineManager.UpdateLanguage(_frmScreenManagerLangFile, _protocalLangFile);
            }

            if (_frmPointDetect != null && !_frmPointDetect.IsDisposed)
            {
                _frmPointDetect.UpdateLanguage(_frmPointDetectLangFile, _protocalLangFile);
            }

            if (_frmStroeSetting != null && !_frmStroeSetting.IsDisposed)
            {
                _frmStroeSetting.UpdateLanguage(_frmStroeSettingFile, _protocalLangFile);
            }

            if (_frmProfessor != null && !_frmProfessor.IsDisposed)
            {
                _frmProfessor.UpdateLanguage(_frmProfessorFile, _protocalLangFile);
            }
            if (_frmScanBdRelay != null && !_frmScanBdRelay.IsDisposed)
            {
                _frmScanBdRelay.UpdateLanguage(_frmScanBdRelayLangFile, _protocalLangFile);
            }
            if (_frmSender660Setting != null && !_frmSender660Setting.IsDisposed)
            {
                _frmSender660Setting.UpdateLanguage(_frmSender660LangFile, _protocalLangFile);
            }
            if (_multiBatchControl != null && !_multiBatchControl.IsDisposed)
            {
                _multiBatchControl.UpdateLanguage(_multiBatchControlFile, _protocalLangFile);
            }
            if (_loadProgram != null && !_loadProgram.IsDisposed)
            {
                _loadProgram.UpdateLanguage(_frmLoadProgram, _protocalLangFile);
            }

            if (_frm_AdjustLines != null && !_frm_AdjustLines.IsDisposed)
            {
                _frm_AdjustLines.UpdateLanguage(_frm_AdjustLinesFile, _protocalLangFile);
            }
            if (_lightspotCorrectionFrm != null && !_lightspotCorrectionFrm.IsDisposed)
            {
                _lightspotCorrectionFrm.UpdateLanguage(_frm_LightspotCorrectionFile, _protocalLangFile);
            }
            if (_form_Recovery != null && !_form_Recovery.IsDisposed)
            {
                _form_Recovery.UpdateLanguage(_frm_AdjustLinesFile, _protocalLangFile);
            }
            if (uC_HWInfo != null && !uC_HWInfo.IsDisposed)
            {
                uC_HWInfo.UpdateLanguage(_hwInfoFile, _protocalLangFile);
            }

            // This two-argument overload applies the main form's own resource file, unlike the
            // one-argument method it is called from.
            UpdateLanguage(_frmMainLangFile, _protocalLangFile);
            // Both sides are lowercased, so the folder name's letter case does not affect font
            // choice. Any language other than the two named constants gets _enFont.
            if (langFlag.ToLower() == STR_LANG_ZHCN.ToLower())
            {
                _softwareFont = _zhchFont;
            }
            else if (langFlag.ToLower() == STR_LANG_KOKR.ToLower())
            {
                _softwareFont = _kokrFont;
            }
            else
            {
                _softwareFont = _enFont;
            }
            UpdateFont(_softwareFont);
            // The error-notice text table is reloaded from the "Form_ErrorNotice" section of the
            // main form's file so it follows the new language.
            MultiLanguageUtils.ReadLanguageResource(_frmMainLangFile, "Form_ErrorNotice", out _errorFrmHashTable);
            //标题
            if (_isNoHardware)
            {
                string tempValue = "";
                if (!CustomTransform.GetLanguageString("NoHardware", _hsLangTable, out tempValue))
                {
                    tempValue = "未检测到发送卡";
                }
                // The title is rebuilt from _windowsName each time, so repeated language changes
                // do not stack suffixes. In no-hardware mode the localized notice is added in
                // parentheses.
                this.Text = _windowsName + "(" + tempValue + ")";
            }
            else
            {
                this.Text = _windowsName;
            }

            //显示演示程序模式
            if (_curSystemType == SystemType.Display)
            {
                string tempStr = "";
                if (!CustomTransform.GetLanguageString("DisplayDemoMode", _hsLangTable, out tempStr))
                {
                    tempStr = "演示模式";
                }
                // Demo mode appends "--" and its label after any no-hardware suffix, giving for
                // example Name(notice)--label.
                this.Text += "--" + tempStr;
            }
        }

        /// <summary>
        /// Sets the font on _fontAdjust and as the global CustomMessageBox font, then on each child
        /// form that exists and is not disposed. _commuMessageForm again has no null check. The
        /// method always returns true.
        /// </summary>
        public bool UpdateFont(Font font)
        {
            _fontAdjust.UpdateFont(font);
            CustomMessageBox.WindowFont = font;

            if (_ledScreenConfig != null && !_ledScreenConfig.IsDisposed)
            {
                _ledScreenConfig.UpdateFont(font);
            }

            if (_quickScreenConfig != null && !_quickScreenConfig.IsDisposed)
            {
                _quickScreenConfig.UpdateFont(font);
            }

            if (_displayAdjustment != null && !_displayAdjustment.IsDisposed)
            {
                _displayAdjustment.UpdateFont(font);
            }

            if (_screenCtrl != null && !_screenCtrl.IsDisposed)
            {
                _screenCtrl.UpdateFont(font);
            }

            if (_frmFuncCard != null && !_frmFuncCard.IsDisposed)
            {
                _frmFuncCard.UpdateFont(font);
            }

            if (_correctionFrm != null && !_correctionFrm.IsDisposed)
            {
                _correctionFrm.UpdateFont(font);
            }

            _commuMessageForm.UpdateFont(font);

            if (_dataBaseManager != null && !_dataBaseManager.IsDisposed)
            {
                _dataBaseManager.UpdateFont(font);
            }

            if (_frmWriteEDID != null && !_frmWriteEDID.IsDisposed)
            {
                _frmWriteEDID.UpdateFont(font);
            }

            if (_frmHwInfo != null && !_frmHwInfo.IsDisposed)
            {
                _frmHwInfo.UpdateFont(font);
            }

            if (_frmCombineManager != null && !_frmCombineManager.IsDisposed)
            {
                _frmCombineManager.UpdateFont(font);
            }

            if (_frmPointDetect != null && !_frmPointDetect.IsDisposed)
            {
                _frmPointDetect.UpdateFont(font);
            }
            if (_frmStroeSetting != null && !_frmStroeSetting.IsDisposed)
            {
                _frmStroeSetting.UpdateFont(font);
            }

            if (_frmProfessor != null && !_frmProfessor.IsDisposed)
            {
                _frmProfessor.UpdateFont(font);
            }

            if (_frmSender660Setting != null && !_frmSender660Setting.IsDisposed)
            {
                _frmSender660Setting.UpdateFont(font);
            }
            if (_loadProgram != null && !_loadProgram.IsDisposed)
            {
                _loadProgram.UpdateFont(font);
            }
            if (_multiBatchControl != null && !_multiBatchControl.IsDisposed)
            {
                _multiBatchControl.UpdateFont(font);
            }
            if (uC_HWInfo != null && !uC_HWInfo.IsDisposed)
            {
                uC_HWInfo.UpdateFont(font);
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the language menu from the subfolders of APPLICATION_LANG_PATH and creates that
        /// folder if it is missing. Each folder name must be a culture name that CultureInfo
        /// accepts. Any other name is logged to debug output and skipped. Items show the culture's
        /// native name followed by the folder name in parentheses, and the Tag keeps the folder
        /// name for the click handler.
        /// </summary>
        private void AddLaguaageItem()
        {
            ToolStripMenuItem_language.DropDownItems.Clear();
            if (!Directory.Exists(APPLICATION_LANG_PATH))
            {
                Directory.CreateDirectory(APPLICATION_LANG_PATH);
            }
            string[] dir = Directory.GetDirectories(APPLICATION_LANG_PATH);
            foreach (string langPath in dir)
            {
                string directoryName = Path.GetFileName(langPath);
                CultureInfo ci = null;
                try
                {
                    ci = new CultureInfo(directoryName);
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e.ToString());
                }
                if (ci == null)
                {
                    continue;
                }
                string showName = ci.NativeName + "(" + directoryName + ")";
                ToolStripMenuItem languageItem = new ToolStripMenuItem(showName);
                languageItem.Tag = directoryName;
                languageItem.Click += OnLanguageItemClick;
                // The comparison ignores case, so the menu item's font matches the font
                // UpdateLanguage would pick for the same folder.
                if (directoryName.ToLower() == STR_LANG_ZHCN.ToLower())
                {
                    languageItem.Font = _zhchFont;
                }
                else if (directoryName.ToLower() == STR_LANG_KOKR.ToLower())
                {
                    languageItem.Font = _kokrFont;
                }
                else
                {
                    languageItem.Font = _enFont;
                }
                ToolStripMenuItem_language.DropDownItems.Add(languageItem);
            }

            // The placeholder has no Tag and no click handler, so it cannot start a language
            // change.
            if (ToolStripMenuItem_language.DropDownItems.Count == 0)
            {
                ToolStripMenuItem no = new ToolStripMenuItem("No Language File");
                ToolStripMenuItem_language.DropDownItems.Add(no);
            }
        }

        /// <summary>
        /// If CloseAllModule returns false, the switch is cancelled and the check marks, saved
        /// setting and language all stay as they were. Otherwise the clicked item becomes the only
        /// checked one, the folder name is saved to the program config, the language is applied and
        /// Lang.txt is written.
        /// </summary>
        private void OnLanguageItemClick(object sender, EventArgs e)
        {
            if (!CloseAllModule())
            {
                return;
            }

            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            string dirName = (string)item.Tag;
            for (int i = 0; i < ToolStripMenuItem_language.DropDownItems.Count; i++)
            {
                ((ToolStripMenuItem)ToolStripMenuItem_language.DropDownItems[i]).Checked = false;
            }
            item.Checked = true;

            // LastLangExtern is set before UpdateLanguage, so code that reads the config during
            // the update already sees the new language.
            _programConfig.LastLangExtern = dirName;
            UpdateLanguage(dirName);
            SaveLanguageTagForBright(dirName);
            Hide1600ProConfigFunction();
        }

        /// <summary>
        /// Chooses the help folder by the saved language. Only an exact, case-sensitive "zh-CN"
        /// selects the Chinese folder, and every other value uses "en", so "ko-KR" gives
        /// HELP_FILE_PATH + "en". Each file directly in that folder becomes an item whose Tag and
        /// tooltip hold the full path. The menu is hidden when the folder is missing or empty.
        /// </summary>
        private void AddHelpDoctumentItem()
        {
            ToolStripMenuItem_userDocument.DropDownItems.Clear();

            string helpDir = string.Empty;
            // This comparison is case-sensitive, unlike the font selection, so "ZH-CN" falls
            // through to the English help folder.
            if (_programConfig.LastLangExtern == "zh-CN")
            {
                helpDir = HELP_FILE_PATH + "zh-CN";
            }
            else
            {
                helpDir = HELP_FILE_PATH + "en";
            }
            if (Directory.Exists(helpDir))
            {
                DirectoryInfo dirInfo = new DirectoryInfo(helpDir);
                FileInfo[] files = dirInfo.GetFiles();
                foreach (FileInfo file in files)
                {
                    string fileName = Path.GetFileName(file.FullName);
                    ToolStripMenuItem item = new ToolStripMenuItem(fileName);
                    item.AutoToolTip = true;
                    item.ToolTipText = file.FullName;
                    item.Tag = file.FullName;
                    item.Click += OnHelpDoctumentItemClick;
                    ToolStripMenuItem_userDocument.DropDownItems.Add(item);
                }
            }

            if (ToolStripMenuItem_userDocument.DropDownItems.Count == 0)
            {
                ToolStripMenuItem_userDocument.Visible = false;
            }
            else
            {
                ToolStripMenuItem_userDocument.Visible = true;
            }
        }

        /// <summary>
        /// The file is checked again at click time because it may have been removed after the menu
        /// was built. A missing file shows an error with the path appended. An existing one is
        /// opened with Process.Start and the returned process is stored in _myStartProcessList.
        /// </summary>
        private void OnHelpDoctumentItemClick(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            string helpFilePath = (string)item.Tag;
            if (!File.Exists(helpFilePath))
            {
                string tempValue = string.Empty;
                if (!CustomTransform.GetLanguageString("NoSuchFile", _hsLangTable, out tempValue))
                {
                    tempValue = "不存在该文档!";
                }

                tempValue += helpFilePath;
                CustomMessageBox.ShowCustomMessageBox(this, tempValue, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
            }
            else
            {
                Process outprocess = Process.Start(helpFilePath);
                _myStartProcessList.Add(outprocess);
            }
        }
        #endregion 设置语言

        /// <summary>
        /// Writes the language tag to Lang.txt in ConstValue.CONFIG_FOLDER. FileMode.Create
        /// truncates the file, so it holds only the latest tag, encoded with Encoding.Default. Any
        /// I/O failure, such as a missing folder, is only written to debug output, and the language
        /// change still finishes. The stream is closed in finally on every path.
        /// </summary>
        private static void SaveLanguageTagForBright(string langTag)
        {
            FileStream fStream = null;
            try
            {
                fStream = new FileStream(ConstValue.CONFIG_FOLDER + "Lang.txt", FileMode.Create, FileAccess.Write, FileShare.Read);
                Byte[] info = System.Text.Encoding.Default.GetBytes(langTag);
                if (info != null)
                {
                    fStream.Seek(0, SeekOrigin.Begin);
                    fStream.Write(info, 0, info.Length);
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
            }
            finally
            {
                if (fStream != null)
                {
                    fStream.Close();
                }
            }
        }

        #region 内部事件处理

        //添加stop monitor 和resume monitor事件
        private void StopAutoConnectSwitch(object sender, EventArgs e)
        {
            // Does nothing without a proxy. Otherwise it turns the proxy's auto-connect switch
            // off, and ResumeAutoConnectSwitch turns it back on.
            if (_proxy == null)
            {
                return;
            }
            _proxy.SetAutoConnectSwitch(false);
        }

        /// <summary>
        /// Counterpart of StopAutoConnectSwitch. It re-enables auto-connect and also ignores calls
        /// when no proxy exists.
        /// </summary>
        private void ResumeAutoConnectSwitch(object sender, EventArgs e)
        {
            if (_proxy == null)
            {
                return;
            }
            _proxy.SetAutoConnectSwitch(true);
        }

        //打开升级界面自动终止监控
        private void OnOpenUIStopMonitor(object sender, EventArgs e)
        {
            // Stop and resume pass the same key, "LoadProgramsControl". Keep the two strings
            // identical when changing either one.
            MonitorClient.Instance().StopMonitorDataSend("LoadProgramsControl");
        }

        //关闭升级界面恢复监控
        private void OnClosedUIResumeMonitor(object sender, EventArgs e)
        {
            MonitorClient.Instance().ResumeMonitorDataSend("LoadProgramsControl");
        }

        //载入控制参数时暂停监控
        private void OnScreenInfoBeginLoadProgramEvent(object sender, EventArgs e)
        {
            // This key string is the one that the matching end handler passes to resume.
            MonitorClient.Instance().StopMonitorDataSend("OnScreenInfoBeginLoadProgramEvent");
        }

        //继续监控
        private void OnScreenInfoEndLoadProgramEvent(object sender, EventArgs e)
        {
            // The end handler passes the begin handler's key, "OnScreenInfoBeginLoadProgramEvent",
            // not its own name, so both calls use the same string.
            MonitorClient.Instance().ResumeMonitorDataSend("OnScreenInfoBeginLoadProgramEvent");
        }
        #endregion
    }
}
