/*
 * Switches the controller's main window between the quick screen-configuration dialog and the
 * advanced LED screen-configuration dialog. Each switch passes the selected port, display layout
 * and redundancy data from the dialog that is open to the other one. The advanced path acts only
 * for system-controller card types, while the TV card type gets a modal TV screen dialog instead.
 * Going back to the quick view disposes the quick dialog and rebuilds it from the advanced
 * dialog's current data, so the advanced dialog must already exist. Menu handlers open the
 * sender-state, light and threshold dialogs modally, and Dispose also stops the data engine
 * service.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Nova.FuncCard;
using Nova.IO.Port;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.DataBase;
using Nova.LCT.GigabitSystem.HWConfigAccessor;
using Nova.LCT.GigabitSystem.Log;
using Nova.LCT.GigabitSystem.UI;
using Nova.LCT.Message.Client;
using Nova.LCTTest.Engine;
using Nova.Message.Common;
using Nova.Monitoring.Common;
using Nova.Windows.Forms;
using Nova.Xml;
using HardwareInfo = Nova.LCT.GigabitSystem.Common.HardwareInfo;

namespace Nova.GigabitController
{
	/// <summary>
	/// 控制器主界面
	/// </summary>
	public partial class FormMain : Form, ILCTFunctionForm
	{
		/// <summary>
		/// Opens or refocuses the advanced dialog. It is reloaded from the shared fields only when
		/// it is hidden or its port differs from the quick dialog's port; otherwise it is restored
		/// from minimized and brought to the front.
		/// </summary>
		private void ShowAdvancedConfigUI()
		{
			if (CustomTransform.IsSystemController(_hwCardType))
			{
				if (_hwCardType == NSCardType.eCardHS)
				{
					// For the eCardHS card, the field rate is fixed at 60 and the graphics size at
					// ushort.MaxValue (65535) before these values reach the dialog.
					_senderProp.FieldRate = 60.0f;
					_graphicsDVIPortInfo.GraphicsWidth = ushort.MaxValue;
					_graphicsDVIPortInfo.GraphicsHeight = ushort.MaxValue;
				}

				// Records in _bShowMessageForm that the message window was open, then hides it.
				if (_commuMessageForm.Visible)
				{
					_bShowMessageForm = true;
					_commuMessageForm.Hide();
				}

				// CreateScreenConfigDialog must assign _ledScreenConfig when it is null or
				// disposed, because the next check dereferences it.
				if (_ledScreenConfig == null || _ledScreenConfig.IsDisposed)
				{
					CreateScreenConfigDialog(_quickScreenConfig.LEDDisplayInfo, _quickScreenConfig.SelectedPortName, _quickScreenConfig.SenderReduInfoList, false, false);
				}

				if (!_ledScreenConfig.Visible || _ledScreenConfig.SelectedPortName != _quickScreenConfig.SelectedPortName)
				{
					_ledScreenConfig.SelectedPortName = _quickScreenConfig.SelectedPortName;
					_ledScreenConfig.SenderModulationInfoList = _senderModulationInfoList;

					// A per-port layout stored in _allCommPortLedDisplayDic takes precedence over
					// the quick dialog's own layout.
					if (_allCommPortLedDisplayDic.ContainsKey(_quickScreenConfig.SelectedPortName))
					{
						_ledScreenConfig.LEDDisplayInfo = _allCommPortLedDisplayDic[_quickScreenConfig.SelectedPortName];
					}
					else
					{
						_ledScreenConfig.LEDDisplayInfo = _quickScreenConfig.LEDDisplayInfo;
					}

					_ledScreenConfig.HWCardType = _quickScreenConfig.HWCardType;
					_ledScreenConfig.SenderReduInfoList = _senderReduInfoList;
					_ledScreenConfig.ScanBoardProp = _scanBoardProp;
					// ModalID carries the numeric card type along with the sender properties.
					_senderProp.ModalID = (int)_hwCardType;
					_ledScreenConfig.SenderProp = _senderProp;
					_ledScreenConfig.ModuleCabinetDB = _moduleCabinetDB;
					_ledScreenConfig.GraphicsDVIInfo = _graphicsDVIPortInfo;
					_ledScreenConfig.CurUserLoginType = _userLoginInfo.UserLoginType;
					_ledScreenConfig.SaveDataToHW = _saveDataToHWInfo;
					_ledScreenConfig.IsDemoMode = _isNoHardware;
					_ledScreenConfig.IsTestMode = _isDemoMode;
					_ledScreenConfig.ScanBoardInfo = _scanBoardVersionInfo;

					// The asynchronous flag comes from the module ID listed for the selected port
					// in the equipment table. An empty port name or an exception during the lookup
					// sets it to false. A port missing from the table leaves the flag's previous
					// value unchanged.
					if (!string.IsNullOrEmpty(_quickScreenConfig.SelectedPortName))
					{
						try
						{
							if (_quickScreenConfig.ServerProxy.EquipmentTable.ContainsKey(_quickScreenConfig.SelectedPortName))
							{
								int moduleID = _quickScreenConfig.ServerProxy.EquipmentTable[_quickScreenConfig.SelectedPortName].ModuleID;
								if (HardwareInfo.HardwareInfoList.IsAsynchronous(moduleID))
								{
									_ledScreenConfig.isTheAsynchronous = true;
								}
								else
								{
									_ledScreenConfig.isTheAsynchronous = false;
								}
							}
						}
						catch (Exception sp)
						{
							SystemLogCtrl.Error("Exception----toolStripButton_LED_Click:" + sp.Message + ":" + sp.StackTrace);
							_ledScreenConfig.isTheAsynchronous = false;
						}
					}
					else
					{
						_ledScreenConfig.isTheAsynchronous = false;
					}

					_ledScreenConfig.SetQuickConfigButtonVisible(true);
					SetChildFrmShowCenter(this, _ledScreenConfig);
					_ledScreenConfig.isRefreshForm = true;
				}
				else
				{
					if (_ledScreenConfig.WindowState == FormWindowState.Minimized)
					{
						_ledScreenConfig.WindowState = FormWindowState.Normal;
					}

					_ledScreenConfig.BringToFront();
				}

				_ledScreenConfig.UpdateLEDScreenConfigSelectedTab();
			}
			else if (_hwCardType == NSCardType.eNSTVCard)
			{
				// Only a list holding exactly one ComplexLEDDisplayInfo opens the TV dialog. A
				// null list, zero or several entries, or another display type leads to an error
				// message.
				if (_ledDisplayInfoList != null && _ledDisplayInfoList.Count == 1 && _ledDisplayInfoList[0] is ComplexLEDDisplayInfo)
				{
					Frm_TVScreenConfig diagTVScreenConfig = new Frm_TVScreenConfig(_selectedPortName, _proxy, _ledDisplayInfoList[0] as ComplexLEDDisplayInfo, _chipInherentPropertyDict, 60);
					diagTVScreenConfig.ShowDialog();
				}
				else
				{
					string strTemp = string.Empty;

					// Uses the localized text when _hsLangTable has the key, and falls back to the
					// built-in Chinese message otherwise.
					if (!CustomTransform.GetLanguageString("TVCardScreenInfoError", _hsLangTable, out strTemp))
					{
						strTemp = "电视卡屏体信息不正确！";
					}

					CustomMessageBox.ShowCustomMessageBox(this, strTemp, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
				}
			}
		}

		/// <summary>
		/// Keeps a clone of the returned scan board settings, so later changes to the caller's
		/// object do not reach _scanBoardProp. A null argument keeps the current settings.
		/// </summary>
		private void OnReturnToQuickConfigScreenMode(object sender, ScanBoardProperty scanBoard)
		{
			if (scanBoard != null)
			{
				_scanBoardProp = (ScanBoardProperty)scanBoard.Clone();
			}

			ShowQuickConfigUI();
		}

		private void ShowQuickConfigUI()
		{
			if (CustomTransform.IsSystemController(_hwCardType))
			{
				// Exchange sets the flag to 1 and returns its old value. Only the caller that sees
				// 0 proceeds, so a call arriving during a rebuild is dropped, not queued.
				if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
				{
					bool isHideQuickCof = HideOtherModules(CurDisplayModule.QuickScreenConfig);

					if (_quickScreenConfig != null && !_quickScreenConfig.IsDisposed)
					{
						// The old quick dialog is always replaced by a new one built from the
						// advanced dialog's data.
						_quickScreenConfig.Dispose();
					}

					CreateQuickScreenConfigDialog(_ledScreenConfig.LEDDisplayInfo, _ledScreenConfig.SenderReduInfoList, _ledScreenConfig.SelectedPortName,
						_ledScreenConfig.ScanBoardInfo, false);

					if (_quickScreenConfig.WindowState == FormWindowState.Minimized)
					{
						_quickScreenConfig.WindowState = FormWindowState.Normal;
					}

					_quickScreenConfig.BringToFront();
					SetChildFrmShowCenter(this, _quickScreenConfig);
					Interlocked.Exchange(ref _stripBtLockState, 0);
				}
			}
		}

		private void EquiSetToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The using block disposes the sender-state form once its modal dialog closes.
			using (Nova.GigabitController.StateSetting.SenderStateForm senderStateForm = new Nova.GigabitController.StateSetting.SenderStateForm(_proxy))
			{
				senderStateForm.UpdateFont(_softwareFont);
				senderStateForm.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
				senderStateForm.ShowInTaskbar = false;
				senderStateForm.StartPosition = FormStartPosition.CenterScreen;
				senderStateForm.ShowDialog(this);
			}
		}


		private void LightToolStripMenuItem_Click(object sender, EventArgs e)
		{

			KT8RelaySwitch.LightForm lightForm = new KT8RelaySwitch.LightForm(_proxy);
			lightForm.UpdateFont(_softwareFont);
			lightForm.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
			lightForm.ShowInTaskbar = false;
			lightForm.StartPosition = FormStartPosition.CenterScreen;
			lightForm.ShowDialog(this);


		}

		/// <summary>
		/// 刷新光感工具是否显示
		/// </summary>
		private void VisbleLightTool()
		{
			// Invoke blocks until the UI thread has run the call. There the recursive call takes
			// the else branch.
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(() => { VisbleLightTool(); }));
			}
			else
				LightToolStripMenuItem.Visible = isVisbleLightToolStripMenuItem();
		}

		private void ThresholdToolStripMenuItem_Click(object sender, EventArgs e)
		{
			KT8RelaySwitch.ThresholdtForm thresholdtForm = new KT8RelaySwitch.ThresholdtForm(_proxy);
			thresholdtForm.UpdateFont(_softwareFont);
			thresholdtForm.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
			thresholdtForm.ShowInTaskbar = false;
			thresholdtForm.StartPosition = FormStartPosition.CenterScreen;
			thresholdtForm.ShowDialog(this);
		}
		#region IDisposable 成员

		/// <summary>
		/// Child components are disposed only when disposing is true. The location handler and
		/// DataEngine.StopService run on every call, and the service stops after base disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			FormMain_LocationUpdateChanged(null, null);
			base.Dispose(disposing);

			DataEngine.StopService();
		}

		#endregion

	}
}
