/*
 * Shows a processing dialog, lets the user edit per-point correction coefficients in a grid, and
 * sends gamma, brightness, HD-enable and correction-switch commands to LED screens through _proxy.
 * Write commands go through CommonMethod.SendPortData, which calls a per-port callback
 * (commonMethod_SendDataEvent or commonMethod_SendSetHWCorrectionSwitchStateEvent); a completion
 * handler is attached only when isLast is set. Every reply arrives at CompleteRequestDealing and
 * is dispatched by its tag string in RequestComplete, which stores results in _lastInfoList at
 * index _iSelectScreen. ReadGammaBright blocks on _autoResetEvent until the scanner-parameter
 * reply sets it, whether that read succeeds or fails. _coefsDB and _coefsNew share one layout of
 * nine entries per point.
 */
#region using

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Nova.Correct.CommonEnum;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.IO.Port;
using Nova.LCT.CorrectionProtocol;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Log;
using Nova.LCT.GigabitSystem.UI;
using Nova.LCT.Message.Client;
using Nova.Message.Common;
using Nova.Resource.Language;
using Nova.Windows.Forms;
using Nova.LCT.GigabitSystem.Files;
using Nova.LCT.GigabitSystem.MonitorClientManager;

#endregion

namespace LightspotCorrectionTool
{
	public partial class Form_LightspotCorrection : Form,
													ILCTFunctionForm
	{
		#region 窗体函数区
		/// <summary>
		/// BeginInvoke queues the call on the UI thread without waiting. A dialog that is already
		/// visible is closed and replaced by a new one, so each call shows a fresh dialog with the
		/// given text and cancel-button setting.
		/// </summary>
		private void ShowProcessingTextDialog(string processText, bool isShowCancelBtn)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ShowProcessTextDelegate(ShowProcessingTextDialog),
							new object[]
							{
								processText, isShowCancelBtn
							});
			}
			else
			{
				if ((_frmProcessing == null) || (_frmProcessing.IsDisposed))
				{
					_frmProcessing = new Form_Processing();

					_frmProcessing.ExitEvent += _frmProcessing_ExitEvent;
				}

				if (_frmProcessing.Visible)
				{
					_frmProcessing.Close();
					_frmProcessing = new Form_Processing();

					_frmProcessing.ExitEvent += _frmProcessing_ExitEvent;
				}
				_frmProcessing.IsShowCancelButton = isShowCancelBtn;
				_frmProcessing.ShowProcessTextDialog(this,
													   processText);
			}
		}

		private void _frmProcessing_ExitEvent(object sender,
											  EventArgs e)
		{
			// Off the UI thread this handler re-runs itself synchronously on the UI thread; on the
			// UI thread its body is empty, so the dialog's exit event triggers no action here.
			if (InvokeRequired)
			{
				Invoke(new EventHandler(_frmProcessing_ExitEvent),
					   sender,
					   e);
			}
		}

		private void CloseProcessingText()
		{
			// Invoke waits until the dialog is closed, so a worker thread that calls this can
			// continue knowing the dialog is gone. Setting the field to null makes the next
			// ShowProcessingTextDialog create a new dialog.
			if (InvokeRequired)
			{
				Invoke(new NoParasDelegate(CloseProcessingText));
			}
			else
			{
				if (_frmProcessing != null)
				{
					_frmProcessing.Hide();
					_frmProcessing.Close();
					_frmProcessing.Dispose();
					_frmProcessing = null;
				}
			}
		}

		private void RefreshProcessText(string processText)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new RefreshProcessTextDelegate(RefreshProcessText),
							new object[]
							{
								processText
							});
			}
			else
			{
				// A text update is dropped if no dialog is showing; it is not buffered for a later
				// dialog.
				if ((_frmProcessing != null) && (!_frmProcessing.IsDisposed) && (_frmProcessing.Visible))
				{
					_frmProcessing.RefreshText(this,
												 processText);
				}
			}
		}

		private void button_Reset_Click(object sender,
												EventArgs e)
		{
			// Setting _isEditData stops dataGridView_SelectedPoint_CellValueChanged from
			// validating and saving while this method writes the rCoef/gCoef/bCoef cells.
			_isEditData = true;


			for (int i = 0; i < dataGridView_SelectedPoint.Rows.Count; i++)
			{
				// The checkbox cell is read through its string form, compared case-insensitively
				// with "true".
				bool bValue = dataGridView_SelectedPoint.Rows[i].Cells["select"].Value.ToString().ToLower()
							  == "true";
				if (bValue)
				{
					int iDBCol = (int)dataGridView_SelectedPoint.Rows[i].Cells["colNo"].Value;
					int iDBRow = (int)dataGridView_SelectedPoint.Rows[i].Cells["rowNo"].Value;
					// Each point owns nine consecutive coefficients. For example, m_iCols 100, row
					// 2, col 3 gives (2*100+3)*9 = 1827, so entries 1827 to 1835.
					int iDBIndex = (iDBRow * m_iCols + iDBCol) * 9;
					Point pt = new Point(iDBCol,
										 iDBRow);
					// The loop stops at the first row whose block does not fit in _coefsDB, and
					// rows after it are not reset either.
					if (iDBIndex + 8 >= _coefsDB.Length)
					{
						break;
					}
					for (int j = 0; j < 9; j++)
					{
						_coefsNew[iDBIndex + j] = _coefsDB[iDBIndex + j];
					}
					// Red, green and blue coefficients sit at the offsets m_iSubColorRed,
					// m_iSubColorGreen and m_iSubColorBlue inside the point's nine-entry block.
					dataGridView_SelectedPoint.Rows[i].Cells["rCoef"].Value = _coefsNew[iDBIndex + m_iSubColorRed];
					dataGridView_SelectedPoint.Rows[i].Cells["gCoef"].Value = _coefsNew[iDBIndex + m_iSubColorGreen];
					dataGridView_SelectedPoint.Rows[i].Cells["bCoef"].Value = _coefsNew[iDBIndex + m_iSubColorBlue];
				}
			}
			// The image is redrawn once after all rows are reset, then the selection list is
			// emptied.
			DrawDisplayImage(true);
			_isEditData = false;
			_lstSelectedPoint.Clear();
		}

		/// <summary>
		/// 编辑系数后校验取值范围并保存
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridView_SelectedPoint_CellValueChanged(object sender,
																 DataGridViewCellEventArgs e)
		{
			// Only user edits in the coefficient columns (index 4 and above) are handled; during
			// button_Reset_Click the _isEditData flag skips this handler.
			if (e.RowIndex < 0 || e.ColumnIndex < 4 || _isEditData)
			{
				return;
			}

			DataGridView dataGridView = sender as DataGridView;
			if (dataGridView == null)
			{
				return;
			}

			// The point's row and column are taken from the grid's current row, not from
			// e.RowIndex.
			int iDBRow = (int)dataGridView.CurrentRow.Cells["rowNo"].Value;
			int iDBCol = (int)dataGridView.CurrentRow.Cells["colNo"].Value;
			int iDBIndex = (iDBRow * m_iCols + iDBCol) * 9;
			int iMinValue = 0;
			int iMaxValue = 0;

			// Column 4 maps to block offset 0 (red), column 5 to offset 4 (green), and any later
			// column to offset 8 (blue). The allowed range is half to 1.5 times that color's
			// average coefficient; for example, an average of 1000 gives 500 to 1500.
			switch (e.ColumnIndex)
			{
				case 4:
					iMinValue = m_uAvgCoef[m_iSubColorRed] / 2;
					iMaxValue = (int)(m_uAvgCoef[m_iSubColorRed] * 1.5);
					break;
				case 5:
					iDBIndex += 4;
					iMinValue = m_uAvgCoef[m_iSubColorGreen] / 2;
					iMaxValue = (int)(m_uAvgCoef[m_iSubColorGreen] * 1.5);
					break;
				default:
					iDBIndex += 8;
					iMinValue = m_uAvgCoef[m_iSubColorBlue] / 2;
					iMaxValue = (int)(m_uAvgCoef[m_iSubColorBlue] * 1.5);
					break;
			}

			// When the edited column is not the current color's column (m_iColor + 4) and m_iColor
			// is not 3, the range widens to 0..512. For example, m_iColor 0 with an edit in column
			// 5 gives 0..512. The upper bound is then capped at 2457 in every case.
			if (m_iColor + 4 != e.ColumnIndex && m_iColor != 3)
			{
				iMinValue = 0;
				iMaxValue = 512;
			}
			iMaxValue = Math.Min(iMaxValue, 2457);

			if (_coefsDB == null || _coefsDB.Length <= iDBIndex)
			{
				return;
			}
			if (_coefsNew == null || _coefsNew.Length <= iDBIndex)
			{
				return;
			}

			// iNewValue is the value written back when the cell is emptied or holds text that is
			// not an integer.
			int iNewValue = _coefsNew[iDBIndex];
			int iDBValue = _coefsDB[iDBIndex];
			DataGridViewCell cell = dataGridView.CurrentRow.Cells[e.ColumnIndex];

			if (cell.Value == null)
			{
				cell.Value = iNewValue.ToString();
				return;
			}

			int iInputValue = 0;
			if (!int.TryParse(cell.Value.ToString(), out iInputValue))
			{
				cell.Value = iNewValue.ToString();
				return;
			}

			// Clamping applies only when the input differs from the stored DB value. With a DB
			// value of 1600 and a maximum of 1500, typing 1600 is kept. Writing a clamped value
			// raises CellValueChanged again, and that second pass sees an in-range value.
			if (iInputValue != iDBValue)
			{
				if (iInputValue > iMaxValue)
				{
					cell.Value = iMaxValue.ToString();
				}
				else if (iInputValue < iMinValue)
				{
					cell.Value = iMinValue.ToString();
				}
			}

			// SaveData runs for every accepted edit, clamped or not.
			SaveData();

			// Only a red-column edit redraws the display image.
			if (e.ColumnIndex == 4)
			{
				DrawDisplayImage(true);
			}
		}
		#endregion

		#region 接口实现
		public bool UpdateFont(Font windowFont)
		{
			_fontAdjuster.UpdateFont(windowFont);
			// UpdateFont always returns true; the font change is left to _fontAdjuster.
			return true;
		}

		public bool UpdateLanguage(string langFileName,
								   string proxyLangName)
		{
			// The language path is stored before the control texts are updated and the string
			// table is reloaded into _hashtable. The parameterless UpdateLanguage overload then
			// applies the reloaded strings.
			_languageFilePath = langFileName;
			MultiLanguageUtils.UpdateLanguage(langFileName,
												this);


			MultiLanguageUtils.ReadLanguageResource(langFileName,
													 "Form_LightspotCorrection_String",
													 ref _hashtable);

			UpdateLanguage();

			return true;
		}
		#endregion

		#region 发送一次命令
		#region 按钮点击事件
		/// <summary>
		/// 亮度补正
		/// </summary>
		private void setBrightCorrection()
		{
			// Resolves the ports of _iSelectScreen and turns hardware correction on for each of
			// them. An out-of-range screen or an empty port map returns without any message.
			Dictionary<string, List<ScreenPortAddrInfo>> dicScreens = null;

			ScreenGetPortEnum result = CommonMethod.ScreenPortProcess(ScreenOperationMode.All,
			                                                          _iSelectScreen,
			                                                          _selectedPortName,
			                                                          _ledDisplayList,
			                                                          _phyDisplayInfoList,
			                                                          ref dicScreens);

			if (result == ScreenGetPortEnum.ScreenOutOfRange) return;

			if (dicScreens == null) return;

			CommonMethod.SendPortData(dicScreens,
			                          commonMethod_SendSetHWCorrectionSwitchStateEvent,
			                          null);
		}
		#endregion 

		#region 查询返回
		/// <summary>
		/// 接收包的完整回调
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CompleteRequestDealing(
			object sender,
			CompletePackageRequestEventArgs e)
		{
			// The completion args are cast to RecvedPackageRequestEventArgs to reach the request.
			// The request's Tag is the only key RequestComplete uses to choose how to handle the
			// reply.
			PackageBase request = ((RecvedPackageRequestEventArgs)e).Request;
			if (request != null)
			{
				string strTag = request.Tag;
				RequestComplete((PackageResults)request.PackResult,
								(CommResults)request.CommResult,
								(AckResults)request.AckCode,
								strTag,
								request);
			}
		}

		/// <summary>
		/// 包请求完整回调函数
		/// </summary> 
		/// <param name="packResult"></param>
		/// <param name="commResult"></param>
		/// <param name="ackType"></param>
		/// <param name="strTag"></param>
		/// <param name="request"></param>
		private void RequestComplete(PackageResults packResult,
									 CommResults commResult,
									 AckResults ackType,
									 string strTag,
		                             PackageBase request)
		{
			// A reply counts as successful only when the ack is AckResults.NakRead and both the
			// communication and package results are Success. On failure, a SetCorrectionOn tag is
			// ignored and a red-gamma read failure clears _isSetGammaSuccessFul.
			if (ackType != AckResults.NakRead || commResult != CommResults.Success || packResult != PackageResults.Success)
			{
				if (strTag == "SetCorrectionOn")
				{
				}
				else if (strTag == "ReadScannerParameters")
				{
					// a failed read ends the wait too
					_autoResetEvent.Set();
				}
				else if (strTag == "ReadRedGammaTable")
				{ 
					_isSetGammaSuccessFul = false;
				}

				return;
			}

			// SetCorrectionOn replies take no action on success either.
			if (strTag == "SetCorrectionOn")
			{
			}

			if (strTag == "ReadRedGammaTable")
			{
				// Without a selected screen or screen info, the gamma read is marked failed and
				// _iCountSetGamma is not incremented.
				if (_iSelectScreen == -1 || _lastInfoList == null || _lastInfoList.Count < _iSelectScreen)
				{
					_isSetGammaSuccessFul = false;
					return;
				}
				try
				{
					string strRedGammaFile;

					// When parsing fails, the screen's gamma value is set to 28 and no table is
					// stored. On success, the first GAMMAVALUE_COUNT bytes of the returned file
					// become LastGammaTable, which SetGammaBright writes back when exiting.
					bool result = TGProtocolParser.ParseRedGammaTable((PackageRequestReadFile)request, out strRedGammaFile);

					if (!result)
					{
						_lastInfoList[_iSelectScreen].ScanBdProp.GammaValue = 28;
					}
					else
					{
						using (
							FileStream stream = new FileStream(strRedGammaFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						{
							_lastInfoList[_iSelectScreen].LastGammaTable = new byte[MaxValue.GAMMAVALUE_COUNT];

							stream.Read(_lastInfoList[_iSelectScreen].LastGammaTable, 0, MaxValue.GAMMAVALUE_COUNT);
						}
					}

				}
				catch
				{
				}
				// _iCountSetGamma increments after every successful-ack gamma read, even when an
				// exception was swallowed above.
				_iCountSetGamma++;
			}
			else if (strTag == "ReadHDEnable")
			{
				// Replies for a screen index beyond _lastInfoList are ignored.
				if (_iSelectScreen >= _lastInfoList.Count)
				{
					return;
				}

				HDEnableMode hdEnableMode = HDEnableMode.On;

				TGProtocolParser.ParseHDEnable((PackageRequestReadData)request, out hdEnableMode);

				_lastInfoList[_iSelectScreen].HDMode = hdEnableMode;
			}
			else if (strTag == "ReadScannerParameters")
			{
				// Copies exactly DataLength bytes of the reply into a new ScanBoardProperty. The
				// gamma value is mirrored into _lstGamma only when that list covers the screen.
				// Setting the event releases ReadGammaBright.
				PackageRequestReadData readDataRequest = request as PackageRequestReadData;

				byte[] arrBoardProp = new byte[readDataRequest.DataLength];

				Array.Copy(readDataRequest.Data, arrBoardProp, arrBoardProp.Length);

				_lastInfoList[_iSelectScreen].ScanBdProp = new ScanBoardProperty();

				_lastInfoList[_iSelectScreen].ScanBdProp.FromArray(arrBoardProp);

				if (_lstGamma != null && _lstGamma.Count > _iSelectScreen && _lastInfoList[_iSelectScreen].ScanBdProp != null)
				{
					_lstGamma[_iSelectScreen] = _lastInfoList[_iSelectScreen].ScanBdProp.GammaValue;
				}

				_autoResetEvent.Set();
			}
		}


		/// <summary>
		/// 设置Gamma和亮度的命令封装
		/// </summary>
		/// <param name="screenIndex"></param>
		/// <param name="gammaValue"></param>
		/// <returns></returns>
		private bool SetGammaBright(int screenIndex,
									byte gammaValue)
		{
			// Marks the screen as in correction and switches smart brightness off before sending.
			// It then calls the full overload with brightness 255, HD enable On, the enter command
			// set and SetGammaType.GetGamma. Returns the result of that overload.
			string processContent = Frm_CorrectionConfig.GetLanguageInfo("ScreenText");
			string strInfo = "";


			strInfo = Frm_CorrectionConfig.GetLanguageInfo("EnterCof");


			_lastInfoList[screenIndex].IsEnterCorrenct = true;

			SetIsEnableSmartBright(screenIndex, false);

			return SetGammaBright(screenIndex, gammaValue, 255, HDEnableMode.On, true, SetGammaType.GetGamma);
		}

		private bool SetGammaBright(int screenIndex,
									byte gamma,
									byte bright,
									HDEnableMode hdEnable,
									bool isEnter,
									SetGammaType setGammaType)
		{
			try
			{
				// Returns false when the screen index is out of range or the screen has no ports;
				// nothing is sent in either case.
				string processContent = Frm_CorrectionConfig.GetLanguageInfo("ScreenText");
				string strInfo = "";

				string strTitle = string.Empty;

				string suffix = string.Empty; //进入或退出时，指定执行的命令不同 

				#region 屏体确认
				Dictionary<string, List<ScreenPortAddrInfo>> dicScreens = null;

				ScreenGetPortEnum result;

				if (setGammaType == SetGammaType.SetGamma)
				{
					result = CommonMethod.ScreenPortProcess(ScreenOperationMode.All,
															screenIndex,
															_selectedPortName,
															_ledDisplayList,
															_phyDisplayInfoList,
															ref dicScreens);
				}
				else
				{
					result = CommonMethod.ScreenPortProcess(ScreenOperationMode.All,
															screenIndex,
															_selectedPortName,
															_ledDisplayList,
															_phyDisplayInfoList,
															ref dicScreens);
				}
				if (result == ScreenGetPortEnum.ScreenOutOfRange)
				{
					strInfo = Frm_CorrectionConfig.GetLanguageInfo("ScreenIndexOut");

					strTitle = strInfo;

					return false;
				}
				if (dicScreens == null)
				{
					strInfo = Frm_CorrectionConfig.GetLanguageInfo("PortIsNull");

					strTitle = processContent + (screenIndex + 1).ToString()
							   + " 的网口信息为空！";

					return false;
				}
				#endregion

				// Entering uses TEMP_GAMMA_FILE and the "_Enter" tag suffix; exiting uses
				// TempGammaExit.tmp and "_Exit". The suffix makes every request tag differ between
				// the two directions.
				string strFile = ConstValue.TEMP_GAMMA_FILE;

				if (isEnter)
				{
					suffix = "_Enter";
				}
				else
				{
					suffix = "_Exit";

					strFile = ConstValue.TEMP_FOLDER + "TempGammaExit.tmp";
				}

				// On exit, a table saved by the ReadRedGammaTable reply is written back as it was
				// read. Otherwise the scanner config, when present, decides how the table is
				// built.
				if (!isEnter && _lastInfoList[screenIndex].LastGammaTable != null)
				{
					GammaFileCreator.WriteGammaTable(strFile,
													 _lastInfoList[screenIndex].LastGammaTable,
													 true);
				}
				else
				{
					byte[] arrGamma;

					ScanBoardProperty scanBdProp = new ScanBoardProperty();

					if (File.Exists(ConstValue.SCANNER_PAGE_CONFIG_FILE)) //默认读的V1的Page0文件
					{
						bool bLoad = LoadScanProFile(ConstValue.SCANNER_PAGE_CONFIG_FILE, ref scanBdProp);
					}

					// 为了满足ABGR模组的驱动芯片类型2053，RUL带G信号(MY6126)的Gamma补正改正                        

					if (scanBdProp.StandardLedModuleProp.DriverChipType == ChipType.SM2135EN ||
						scanBdProp.StandardLedModuleProp.DriverChipType == ChipType.SM2135SN)
					{
						Change2053IPCoreGammaTo1(ref scanBdProp);
					}
					else
					{
						GammaFileCreator.WriteGammaTable(strFile,
											  (gamma / 10f),
											  true,
											  out arrGamma);
					}
				}



				// commonMethod_SendDataEvent reads this array by position: 0 gamma tag, 1 gamma
				// byte, 2 table tag, 3 table file path, 4 HD tag, 5 HD mode name, 6 brightness
				// tag, 7 brightness byte. gamma and bright must stay byte values, because the
				// callback unboxes them with (byte).
				CommonMethod.SendPortData(dicScreens,
												 commonMethod_SendDataEvent,
												 new object[]
												 {
														"SetGammaBright_Gamma" + suffix,
														gamma,
														"SetRedGammaTable" + suffix,
														strFile,
														"SetHDEnable" + suffix,
														hdEnable.ToString(),
														"SetGammaBright_Bright" + suffix,
														bright
												 });

				return true;
			}
			catch (Exception ex)
			{
				// Any exception is logged and reported as false; commands already queued are not
				// withdrawn.
				SystemLogCtrl.Error(string.Format("#devuser >> Form_LightspotCorrection >> {0} >> {1}", "SetGammaBright", ex.Message));
				return false;
			}
		}

		/// <summary>
		/// 依次发送Gamm、亮度的命令
		/// </summary>
		/// <param name="isLast"></param>
		/// <param name="commPort"></param>
		/// <param name="screenPort"></param>
		/// <param name="param"></param>
		private void commonMethod_SendDataEvent(bool isLast,
												string commPort,
												ScreenPortAddrInfo screenPort,
												params object[] param)
		{
			// Fewer than eight parameters sends nothing. The completion handler is attached only
			// on the last port, so CompleteRequestDealing fires once per request type for that
			// port. None of these tags matches a branch in RequestComplete.
			if (param == null || param.Length < 8)
			{
				return;
			}
			CompletePackageRequestEventHandler completeCallBack = null;
			if (isLast)
			{
				completeCallBack = new CompletePackageRequestEventHandler(CompleteRequestDealing);
			}

			PackageRequestWriteData request =
				TGProtocolParser.SetGamma(commPort,
										  screenPort.SenderIndex,
										  screenPort.PortIndex,
										  SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
										  CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
										  param[0].ToString(),
										  false,
										  (byte)param[1],
										  null,
										  completeCallBack);

			// Requests go out in this order: gamma value, red gamma table, HD enable, global
			// brightness.
			_proxy.SendRequestWriteData(request);

			string strexitGammaFile = param[3].ToString();

			byte[] arrGammaFile = null;

			// When the table file is missing, only the gamma value has been sent for this port;
			// the table, HD and brightness requests are skipped.
			if (!File.Exists(strexitGammaFile))
			{ 
				return;
			}

			try
			{
				// The whole file is read into memory. If reading throws, arrGammaFile stays null
				// and the table request is built with that null.
				using (FileStream fs = new FileStream(param[3].ToString(), FileMode.Open, FileAccess.Read))
				{
					long len = new FileInfo(strexitGammaFile).Length;
					arrGammaFile = new byte[len];
					fs.Read(arrGammaFile, 0, (int)len);
				}
			}
			catch
			{
			}

			request =
					TGProtocolParser.SetRedGammaTableData(commPort,
														  screenPort.SenderIndex,
														  screenPort.PortIndex,
														  SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
														  CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT,
														  param[2].ToString(),
														  false,
														  arrGammaFile,
														  null,
														  completeCallBack,
														  false);

			_proxy.SendRequestWriteData(request);

			request =
				TGProtocolParser.SetHDEnable(commPort,
											 screenPort.SenderIndex,
											 CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
											 param[4].ToString(),
											 false,
											 (HDEnableMode)Enum.Parse(typeof(HDEnableMode),
																	  param[5].ToString(),
																	  true),
											 null,
											 completeCallBack);

			_proxy.SendRequestWriteData(request);

			request =
				TGProtocolParser.SetGlobalBrightness(commPort,
													 screenPort.SenderIndex,
													 screenPort.PortIndex,
													 SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
													 CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
													 param[6].ToString(),
													 false,
													 (byte)param[7],
													 null,
													 completeCallBack);

			_proxy.SendRequestWriteData(request);
		}

		/// <summary>
		///	2053IC Gamma
		///	从0.1到2.5的Gamma，对于2053IC只需要改变亮度，添加全白像素，其Gamma表生成方式和1.0是一样的。
		/// </summary>
		/// <param name="scanBdProp"></param>
		/// <returns></returns>
		private bool Change2053IPCoreGammaTo1(ref ScanBoardProperty scanBdProp)
		{
			try
			{
				// Only SM2135EN/SN chips are handled; any other chip returns true without writing
				// a table.
				if (scanBdProp.StandardLedModuleProp.DriverChipType == ChipType.SM2135EN || scanBdProp.StandardLedModuleProp.DriverChipType == ChipType.SM2135SN)
				{
					int iMinTim = 2220;

					int igclkOnly;

					int igclkAndCurLevelCnt;

					int iTimeOffset;

					CommonCaculator.GetGclkInfoByPartNumPerRef(scanBdProp.StandardLedModuleProp.DriverChipType,
						scanBdProp.SubFields,
										out igclkOnly,
										out igclkAndCurLevelCnt,
										out iTimeOffset);

					if (scanBdProp.StandardLedModuleProp.ScanType == ScanType.StaticScan)
					{
						// For static scan, the timing is 125/GCLKRate*1e6 divided by
						// igclkAndCurLevelCnt. For example, GCLKRate 25 and a count of 1000 give
						// 5*1e6/1000 = 5000.
						int itemp = Convert.ToInt32(125.0f / scanBdProp.GCLKRate * 1000000 / igclkAndCurLevelCnt);

							iMinTim = itemp;
					}
					else
					{
							// For other scan types the field-rate ratio is 1 for a nonzero rate,
							// so RefNumPerVs 32 gives 32*60 = 1920.
							iMinTim = (int)(scanBdProp.RefNumPerVs * (Frm_CorrectionConfig.SenderProp.FieldRate
							    									/ Frm_CorrectionConfig.SenderProp.FieldRate) * 60);
					}


					byte[] gammaTable = new byte[512];

					int[] GammaTableArray = new int[_maxRowCount];    //用来存储输出16位的最终gamma table

					unsafe
					{

						// CalibrationGamma fills the pinned array in place; a negative return ends
						// the method with false and writes no file.
						fixed (int* Output = &GammaTableArray[0])
						{
							if (CalibrationGamma(Output, iMinTim) < 0)
							{
								return false;
							}
						}

					}
					// The int table is turned into byte pairs, and only the first 512 bytes reach
					// RedGammaTable. If _maxRowCount is below 256, Array.Copy throws, which is
					// caught below and returns false.
					gammaTable = GetGammaTableValue2053(GammaTableArray);


					Array.Copy(gammaTable, 0,
							   scanBdProp.RedGammaTable, 0,
							   512);

					GammaFileCreator.WriteGammaTable(ConstValue.TEMP_GAMMA_FILE, scanBdProp.RedGammaTable, true);
				}
			}

			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message);
				Debug.WriteLine(ex.StackTrace);
				return false;
			}
			return true;
		}

		public byte[] GetGammaTableValue2053(int[] gammaArray)
		{
            byte[] gammaTable = new byte[gammaArray.Length * 2];

			// Each entry becomes two bytes, low byte first. For example, 0x1234 becomes 0x34 then
			// 0x12, and any bits above 16 are dropped. The output is twice the input length.
			for (int iIndex = 0, iGammaTableIndex = 0; iGammaTableIndex < gammaArray.Length; iIndex++, iGammaTableIndex++)
			{
				gammaTable[iIndex] = ((byte)gammaArray[iGammaTableIndex]);
				iIndex++;
				gammaTable[iIndex] = ((byte)(gammaArray[iGammaTableIndex] >> 8));
			}

			return gammaTable;
		}

		/// <summary>
		/// 从配置文件读取扫描板属性
		/// </summary>
		/// <param name="openFileName"></param>
		/// <param name="scanBdProp"></param>
		/// <returns></returns>
		private bool LoadScanProFile(string openFileName,
									 ref ScanBoardProperty scanBdProp)
		{
			// Returns false when the XML is not a ScanBoardProperty or reading throws. On success,
			// values are copied into the caller's object and CopyTo's result is returned. The
			// finally block closes the readers on every path.
			XmlSerializer serializer = null;
			StreamReader streamReader = null;
			XmlReader xmlReader = null;
			bool bResult = false;

			try
			{
				serializer = new XmlSerializer(typeof(ScanBoardProperty));
				streamReader = new StreamReader(openFileName);
				xmlReader = XmlReader.Create(streamReader);

				if (!serializer.CanDeserialize(xmlReader))
				{
					return false;
				}

				ScanBoardProperty loadedProp = (ScanBoardProperty)serializer.Deserialize(xmlReader);

				bResult = loadedProp.CopyTo(scanBdProp);
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message);
				Debug.WriteLine(ex.StackTrace);
				bResult = false;
			}
			finally
			{
				if (streamReader != null)
				{
					streamReader.Close();
					streamReader.Dispose();
				}
				if (xmlReader != null)
				{
					xmlReader.Close();
				}
			}

			return bResult;
		}


		/// <summary>
		/// 获取整体的亮度和gamma
		/// </summary>
		/// <param name="screenIndex"></param>
		private void ReadGammaBright(int screenIndex)
		{
			string strErrInfo = string.Empty;

			ScanBoardRegionInfo scann = null;

			string strPort = String.Empty;

			// The reads go to the first scan board found for the screen. An out-of-range screen or
			// a missing board returns without sending anything.
			ScreenGetPortEnum getPortResult = CommonMethod.GetFirstScanBoardInList(ScreenOperationMode.All,
			                                                                       screenIndex,
			                                                                       _selectedPortName,
			                                                                       _ledDisplayList,
			                                                                       _phyDisplayInfoList,
			                                                                       out strPort,
			                                                                       out scann);

			if (getPortResult == ScreenGetPortEnum.ScreenOutOfRange)
			{
				strErrInfo = "屏体设置超出范围！无法设置亮度和Gamma!";

				return;
			}

			if (scann == null)
			{
				strErrInfo = "读取对象信息为空！";

				return;
			}

			// The red gamma table, HD enable and scanner parameters are read in that order. Their
			// replies are stored under _iSelectScreen, not under the screenIndex argument.
			PackageRequestReadFile readRedGamaFileRequest =
				TGProtocolParser.ReadRedGammaTable(strPort,
												   scann.SenderIndex,
												   scann.PortIndex,
												   scann.ConnectIndex,
												   CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT,
												   "ReadRedGammaTable",
												   ConstValue.TEMP_GAMMA_FILE,
												   null,
												   new CompletePackageRequestEventHandler(CompleteRequestDealing),
												   false);

			_proxy.SendRequestReadFile(readRedGamaFileRequest);

			//发送读取光开关状态命令  
			PackageRequestReadData readHDEnableRequest = TGProtocolParser.ReadHDEnable(strPort,
																					   scann.SenderIndex,
																					   CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
																					   "ReadHDEnable",
																					   null,
																					   new CompletePackageRequestEventHandler(CompleteRequestDealing));

			_proxy.SendRequestReadData(readHDEnableRequest);


			//发送读取扫描板参数命令  

			uint addr = 0x02000000;
			// The 32-bit parameter address is split into its high and low 16-bit halves (0x0200
			// and 0x0000).
			readHDEnableRequest = new PackageRequestReadData(strPort,
															 (byte)SenderMcuCmd.CMD_READ_PARAMETER_TABLE,
															 scann.SenderIndex,
															 (byte)SenderReadType.SenderLocalAndConnected,
															 scann.PortIndex,
															 scann.ConnectIndex,
															 (ushort)(addr >> 16),
															 (ushort)addr,
															 (byte)0,
															 CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
															 "ReadScannerParameters",
															 MaxValueInfo.MAX_PARAMETER_TABLE_LEN,
															 null,
															 new CompletePackageRequestEventHandler(CompleteRequestDealing));

			// The parameter read's answer sets the event: waited for right after the read is sent.
			_autoResetEvent.Reset();

			// Resetting before the send stops an earlier Set from releasing the wait early.
			// WaitOne has no timeout, and only this read's reply sets the event. The gamma-table
			// and HD replies may still be pending when the method returns.
			_proxy.SendRequestReadData(readHDEnableRequest);

			_autoResetEvent.WaitOne();
		}

		#endregion
		#endregion

		#region 获取光开关状态

		private void SetHWCorrectionSwitchState(string commPort,
											   byte senderIndex,
											   byte portIndex,
											   bool isEnable,
											   CorrectType correctType,
											   bool isChromaCorrentionLowGray,
											   CompletePackageRequestEventHandler completeCallBack)
		{
			// Broadcasts to every scan board on the port. The "SetCorrectionOn" tag is recognised
			// by RequestComplete, but no action is taken for either outcome.
			PackageRequestWriteData request =
				TGProtocolParser.SetCorrectionOn(commPort,
												 senderIndex,
												 portIndex,
												 SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
												 CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
												 "SetCorrectionOn",
												 false,
												 isEnable,
												 correctType,
												 isChromaCorrentionLowGray,
												 null,
												 completeCallBack);

			_proxy.SendRequestWriteData(request);
		}


		#region 查询返回



		/// <summary>
		/// 发送数据的命令回调
		/// </summary>
		/// <param name="isLast"></param>
		/// <param name="commPort"></param>
		/// <param name="screenPort"></param>
		/// <param name="param"></param>
		private void commonMethod_SendSetHWCorrectionSwitchStateEvent(bool isLast,
																	  string commPort,
																	  ScreenPortAddrInfo screenPort,
																	  params object[] param)
		{
			// Called once per port by CommonMethod.SendPortData. Correction is enabled with manual
			// coefficients and low-gray chroma correction off. Only the last port's request
			// reports completion.
			CompletePackageRequestEventHandler completeCallBack = null;
			if (isLast)
			{
				completeCallBack = CompleteRequestDealing;
			}

			//TG发送光开关命令
			SetHWCorrectionSwitchState(commPort, screenPort.SenderIndex, screenPort.PortIndex, true, CorrectType.ManualCoef, false, completeCallBack);
		}
		#endregion
		#endregion

		#region 获取光开关状态
		#region 查询返回

		/// <summary>
		/// 读取光开关状态
		/// </summary>
		/// <param name="senderIndex"></param>
		/// <param name="portIndex"></param>
		/// <param name="connectedIndex"></param>
		private void ReadHWCorrectionSwitchState(byte senderIndex,
												 byte portIndex,
												 ushort connectedIndex)
		{
			// Uses the currently selected port name.
			ReadHWCorrectionSwitchState(_selectedPortName, senderIndex, portIndex, connectedIndex);
		}

		/// <summary>
		/// 读取光开关状态
		/// </summary>
		/// <param name="commPort"></param>
		/// <param name="senderIndex"></param>
		/// <param name="portIndex"></param>
		/// <param name="connectedIndex"></param>
		private void ReadHWCorrectionSwitchState(string commPort,
												 byte senderIndex,
												 byte portIndex,
												 ushort connectedIndex)
		{
			// No branch in RequestComplete handles the "ReadOnePackageSBParameters" tag, so a
			// successful reply changes no state there.
			PackageRequestReadData request = TGProtocolParser.ReadOnePackageSBParameters(commPort,
																						 senderIndex,
																						 portIndex,
																						 connectedIndex,
																						 CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
																						 "ReadOnePackageSBParameters",
																						 null,
																						 new CompletePackageRequestEventHandler(CompleteRequestDealing));

			_proxy.SendRequestReadData(request);
		}
		#endregion
		#endregion


		#region 设置光开关，Gamma和亮度

		/// <summary>
		/// 激活自动亮度开关
		/// </summary>
		/// <param name="screenIndex"></param>
		/// <param name="isEnable"></param>
		private void SetIsEnableSmartBright(int screenIndex,
											bool isEnable)
		{
			// Passes the selected port and screen to the MonitorClient singleton. SetGammaBright
			// switches this off before entering correction.
			MonitorClient.Instance().SetIsEnableSmartBright(_selectedPortName,
															screenIndex,
															isEnable);
		}
		#endregion
	}
}
