#region Resharper法则定义
// ReSharper disable RedundantNameQualifier
// ReSharper disable RedundantStringFormatCall
#endregion

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Reflection;
using System.Linq;
using Nova.Windows.Forms;
using System.Timers;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Correction;
using Nova.LCT.GigabitSystem.MonitorClientManager;
using Nova.LCT.GigabitSystem.PollingScannerRegister;
using Nova.Resource.Language;
using Nova.LCT.GigabitSystem.HWConfigAccessor.Accessors;
using Nova.LCT.GigabitSystem.Log;
using Nova.Correct.ComputeCommon;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Xml;
using Nova.Equipment.Protocol;
using RSG;

namespace ImagequalityEngine
{
    /// <summary>
    /// 画质
    /// </summary>
    public partial class ImagequalityEdit : Form
    {
        #region CSharp17内容
        /// <summary>
        /// Sets the form's Visible flag. When called from a worker thread it re-invokes itself
        /// through the IsShow delegate, so the change always runs on the thread that owns the
        /// handle. Invoke is synchronous, so the caller waits until the UI thread has applied it.
        /// </summary>
        private void ContronlFormShow(bool isshow)
        {
            if (this.InvokeRequired)
            {
                IsShow del = new IsShow(ContronlFormShow);
                this.Invoke(del, isshow);
            }
            else
            {
                this.Visible = isshow;
            }
        }
        #endregion

        /// <summary>
        /// Runs readHardwareData on the UI thread. Off-thread calls re-enter through Invoke, and
        /// the second pass sees InvokeRequired as false and does the read. The calling thread
        /// blocks until the read returns.
        /// </summary>
        private void DoEvent()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() =>
                {
                    DoEvent();
                }));
            }
            else
            {
                readHardwareData();
            }
        }

        /// <summary>
        /// 进入临时色彩管理
        /// </summary>
        /// <returns></returns>
        private bool ReadyToGrayCoefficient()
        {
            // The initial true is overwritten by the result of SetScannerRGBColor, so the return
            // value reflects only that last send. The correction-switch, enable and self-test
            // calls before it are not checked.
            bool flag_Recv = true;
            //不进行动态校正运算色彩转换
            SetHWCorrectionSwitchState(false);
            // The current enable value is read before it is overwritten with 170.
            // ExitToGrayCoefficient later writes back _lastInfoList.GrayCoefficientEN, so the read
            // must stay ahead of the set.
            GetGrayCoefficientEN();
            SetGrayCoefficientEN(170);
            SetSelfTestMode(TestMode.GrayCoef);
            // Sends a three-byte colour with every channel at 0. Its success is what the method
            // returns.
            flag_Recv = SetScannerRGBColor(new byte[3] { 0, 0, 0 });
            return flag_Recv;
        }
        /// <summary>
        /// 退出临时色彩管理
        /// </summary>
        /// <returns></returns>
        private bool ExitToGrayCoefficient()
        {
            // Only the GrayScaleCreateImage call decides the result. The enable restore and the
            // self-test change that follow are not checked.
            bool flag_Recv = false;
            //恢复原始数据
            flag_Recv = GrayScaleCreateImage(Color.Green, 0);
            // Restores the enable value held in _lastInfoList in place of the 170 written by
            // ReadyToGrayCoefficient.
            SetGrayCoefficientEN(_lastInfoList.GrayCoefficientEN);
            // Every exit method in this file leaves the self-test mode at BlackTest.
            SetSelfTestMode(TestMode.BlackTest);
            return flag_Recv;
        }
        /// <summary>
        /// 进入临时色彩管理
        /// </summary>
        /// <returns></returns>
        private bool ReadyToColorManage()
        {
            // This flag never changes, so the method returns false only when GetGammaBackUpInfo
            // fails. The brightness, gamma, self-test and correction calls after it are not
            // checked.
            bool flag_Recv = true;

            // Writes 100, the same value button_22bit_Click sends when it turns the switch off.
            // This happens before the backup check, so it stays applied even when the method
            // returns false.
            SetXbitSwitchStatue(100);
            // ExitToColorManage restores brightness from _scanBoardGammaBackUp. A failed backup
            // therefore stops here, before brightness and gamma are overwritten.
            if (!GetGammaBackUpInfo())
            {
                return false;
            }
            // Overall and per-channel brightness are all set to 255, the largest byte value.
            ScanBoardGammaBackUpInfo brightnessPara = new ScanBoardGammaBackUpInfo();
            brightnessPara.Brightness = 255;
            brightnessPara.RBrightness = 255;
            brightnessPara.GBrightness = 255;
            brightnessPara.BBrightness = 255;
            SetBrightness(brightnessPara);
            //第一步、临时线性gamma  第二步:设置自检为宽恐为127的灰色显色
            SendGamma(10);
            // Runs after the gamma of 10 has been sent. It switches the self-test pattern to
            // GrayCoef and turns hardware correction on, the reverse of ReadyToGrayCoefficient,
            // which forces correction off.
            SetSelfTestMode(TestMode.GrayCoef);
            SetHWCorrectionSwitchState(true);
            
            return flag_Recv;
        }
        /// <summary>
        /// 退出临时色彩管理
        /// </summary>
        /// <returns></returns>
        private bool ExitToColorManage()
        {
            // Always returns true; none of the restore calls report back.
            bool flag_Recv = true;
            //恢复原始数据
            SetBrightness(_scanBoardGammaBackUp);
            // All three exit paths send 256 here, against 10 on entry.
            SendGamma(256);
            SetSelfTestMode(TestMode.BlackTest);
            //进行动态校正运算色彩转换
            SetHWCorrectionSwitchState(_lastInfoList.ScanBdProp.IsEnableCalibration);
            return flag_Recv;
        }
        /// <summary>
        /// 进入画质QC
        /// </summary>
        private bool ReadyToQCManage(string contrast)
        {
            // Returns false only when the gamma backup fails; otherwise true whatever the device
            // answers.
            bool flag_Recv = true;
            // A contrast of exactly "1" skips the backup, gamma, brightness and correction steps,
            // and only the self-test mode changes. Any other string, null included, takes the full
            // path.
            if (contrast != "1")
            {
                // On a failed backup the method returns before the self-test mode is touched.
                if (GetGammaBackUpInfo())
                {
                    // Unlike ReadyToColorManage, gamma is sent before brightness, and the xbit
                    // switch is left alone.
                    SendGamma(10);
                    ScanBoardGammaBackUpInfo brightnessPara = new ScanBoardGammaBackUpInfo();
                    brightnessPara.Brightness = 255;
                    brightnessPara.RBrightness = 255;
                    brightnessPara.GBrightness = 255;
                    brightnessPara.BBrightness = 255;
                    SetBrightness(brightnessPara);
                    SetHWCorrectionSwitchState(true);
                }
                else
                {
                    return false;
                }
            }
            // Reached on both contrast paths, so QC always runs with the GrayCoef pattern.
            SetSelfTestMode(TestMode.GrayCoef);
            return flag_Recv;
        }
        /// <summary>
        /// 退出画质QC
        /// </summary>
        private bool ExitToQCManage()
        {
            // Always returns true. It restores gamma, brightness and correction whichever path
            // ReadyToQCManage took. With contrast "1", brightness comes from _scanBoardGammaBackUp
            // as it was last filled.
            bool flag_Recv = true;
            //恢复原始数据
            SendGamma(256);
            SetSelfTestMode(TestMode.BlackTest);
            SetBrightness(_scanBoardGammaBackUp);
            SetHWCorrectionSwitchState(_lastInfoList.ScanBdProp.IsEnableCalibration);
            return flag_Recv;
        }
        /// <summary>
        /// 上传系数
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool UploadToCoef(string path)
        {
            // Only a path whose extension is exactly ".vglc" is processed. Path.GetExtension keeps
            // the case, so ".VGLC" or any other file returns false without touching the device.
            var msg = "";
            if (Path.GetExtension(path) == ".vglc")
            {
                var tempFolder = ConstValue.TEMP_FOLDER;
                // The previous extraction folder is removed recursively, so files left by an
                // earlier archive cannot be picked up by the scan below.
                if (Directory.Exists(tempFolder + "tmpFile"))
                {
                    Directory.Delete(tempFolder + "tmpFile", true);
                }
                UnZip(path, tempFolder + "tmpFile");
                // GetFiles lists only the top level of the extracted folder, so files inside
                // subfolders are ignored.
                var files = Directory.GetFiles(tempFolder + "tmpFile");
                string file_scaneFile = "";
                string file_gammaFile = "";
                string file_bitGammaFile = "";
                // Files are sorted by extension: ".nicc" goes to the colour file, ".gray" to the
                // gray file, and a name with no extension to the scanner file. When two files
                // share an extension, the last one enumerated wins.
                foreach (var item in files)
                {
                    var extension = Path.GetExtension(item);
                    if (extension == ".nicc")
                    {
                        file_gammaFile = item;
                    }
                    else if (extension == ".gray")
                    {
                        file_bitGammaFile = item;
                    }
                    else if (extension == "")
                    {
                        file_scaneFile = item;
                    }
                }

                // Starts at true, so an archive without a scanner file does not fail by itself.
                // Each later upload overwrites it.
                var isSuccess = true;

                // File.Exists("") is false, so when no extensionless file was found this block is
                // skipped and the case is only logged.
                if (File.Exists(file_scaneFile))
                {
                    List<ScreenPortAddrInfo> ltSacnPortAddr;
                    // One ScanBoardPosition is built for each port address of the selected screen,
                    // each carrying ScanBdIndex -1. The whole file is then sent once to all of
                    // them.
                    LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out ltSacnPortAddr);
                    List<ScanBoardPosition> scanBoardPositions = new List<ScanBoardPosition>();
                    foreach (ScreenPortAddrInfo item in ltSacnPortAddr)
                    {
                        ScanBoardPosition scanBoardPosition = new ScanBoardPosition();
                        scanBoardPosition.SenderIndex = item.SenderIndex;
                        scanBoardPosition.PortIndex = item.PortIndex;
                        scanBoardPosition.ScanBdIndex = -1;

                        scanBoardPositions.Add(scanBoardPosition);
                    }

                    // The scanner file is read whole into a byte array and passed unchanged as the
                    // config payload.
                    byte[] receiveCardBuffer = ReadBinFormFile(file_scaneFile);
                    var dataAccess = new ScanBoradParamAccessor(_serverProxy);
                    isSuccess = dataAccess.SendConfigArray(_selectedPortName, scanBoardPositions, receiveCardBuffer);
                    if (isSuccess)
                    {
                        // Lets this thread block until the polling callback signals it. The poll
                        // runs on a pool task while this method waits.
                        AutoResetEvent waitForMoudelInfo = new AutoResetEvent(false);
                        // 重新计算模组灰度数据
                        // 此处使用异步轮询，否则整体时间过长
                        Task.Factory.StartNew(() =>
                          {
                              PollingScannerRegisterAccessor pollingScannerRegisterAccessor = new PollingScannerRegisterAccessor(_serverProxy);
                              // Returns a promise, and Then runs the callback when the screen
                              // check completes. The arguments 0, 200 and 500 are passed as given.
                              pollingScannerRegisterAccessor.CheckOneScreenScannerState(_selectedPortName,
                              (byte)0, 200, 500, this._ledDisplayInfoList[_curSelectScreenIndex]).Then(
                                  ren =>
                                      {
                                          // A failed check is only logged. It does not change
                                          // isSuccess, so the upload carries on as if the check
                                          // had passed.
                                          if (ren != CheckResult.Success)
                                          {
                                              SystemLogCtrl.Error(
                                                  $"ImagequalityEditFunction >> SaveToHardware >> 画质引擎重算大表轮询失败！");
                                          }
                                          // Set on every outcome of the check, so the waiting
                                          // thread is always released once the promise resolves.
                                          waitForMoudelInfo.Set();
                                      });
                          });
                        // Waits at most 100000 ms (100 s). The WaitOne result is ignored, so a
                        // timeout continues exactly like a completed check.
                        waitForMoudelInfo.WaitOne(100000, false);
                    }
                    if (isSuccess)
                    {
                        // When the archive holds a ".gray" file, the switch is set to 101 and the
                        // 18-bit gamma sent before saving. This is the same pair
                        // button_22bit_Click applies when turning it on.
                        if (Path.GetExtension(file_bitGammaFile) == ".gray" && File.Exists(file_bitGammaFile))
                        {
                            SetXbitSwitchStatue(101);
                            Set18BitGamma();
                        }
                        SaveToHardware(0);
                        msg = GetLanguageInfo("SendScanerFileSuccess", "接收卡参数下发成功");
                        UpdateRecv(string.Format(msg));
                    }
                    else
                    {
                        SystemLogCtrl.Error($"#sll >> ImagequalityEdit >> UploadToCoef  接收卡参数下发失败");
                        //接收卡参数文件下发失败
                        msg = GetLanguageInfo("SendScanerFileFild", "接收卡参数下发失败");
                        UpdateRecv(string.Format(msg));
                        // A failed scanner send returns false here, so the colour and gray
                        // coefficients are not uploaded.
                        return false;
                    }
                }
                else
                {
                    // A missing scanner file is only logged. Processing still continues to the
                    // colour and gray coefficient uploads.
                    SystemLogCtrl.Error($"#sll >> ImagequalityEdit >> UploadToCoef  没有bin文件");
                }
                //上传色彩管理系数
                if (Path.GetExtension(file_gammaFile) == ".nicc")
                {
                    // Reached only when a .nicc file was found, because the empty default path has
                    // an empty extension.
                    isSuccess = UploadColorManageCoef(file_gammaFile);
                    if (isSuccess)
                    {
                        msg = GetLanguageInfo("ColorManageCoefSucess", "色彩管理系数上传成功");
                        UpdateRecv(msg);
                        // Saved with 7 only after a successful colour upload; a failure returns
                        // false before the gray step.
                        SaveToHardware(7);
                    }
                    else
                    {
                        SystemLogCtrl.Error($"#sll >> ImagequalityEdit >> UploadToCoef  色彩管理系数上传失败");
                        msg = GetLanguageInfo("ColorManageCoefFild", "色彩管理系数上传失败");
                        UpdateRecv(msg);
                        return false;
                    }
                }
                //上传精细灰度系数
                if (Path.GetExtension(file_bitGammaFile) == ".gray")
                {
                    // Reached only when a .gray file was found. Its success triggers a fixed
                    // sequence: save 5, set the softData flag, resend and save 7, clear the 1d8
                    // register, and set the switch back to 100.
                    isSuccess = UploadGrayCoef(file_bitGammaFile);
                    if (isSuccess)
                    {
                        SaveToHardware(5);
                        msg = GetLanguageInfo("GrayCoefSendSuccess", "精细灰度系数上传成功");
                        UpdateRecv(msg);
                        // Byte 193 of the shared softData block is set to 1. The whole block is
                        // then sent again with SetColorManageCoefData and saved with 7, so the
                        // flag goes out together with the colour data.
                        _lastInfoList.softData[193] = 1;
                        SetColorManageCoefData(_lastInfoList.softData);
                        SaveToHardware(7);
                        // A one-byte array holds a single zero byte.
                        SetScannerxBit1d8(new byte[1]);
                        // Returns the switch to 100 after it was set to 101 for the scanner step.
                        SetXbitSwitchStatue(100);
                    }
                    else
                    {
                        msg = GetLanguageInfo("GrayCoefSendFild", "精细灰度系数上传失败");
                        UpdateRecv(msg);
                        return false;
                    }
                }
                // The result comes from the last step that ran. Without .nicc or .gray files it is
                // the scanner send result; if nothing was found at all it is the initial true.
                return isSuccess;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Packs the low 16 bits of each int as two little-endian bytes, so output length is twice
        /// the input. For example, 0x00011234 gives 0x34, 0x12, and the upper bits are dropped. An
        /// empty array gives an empty result.
        /// </summary>
        public static byte[] GetGammaTable(int[] gammaArray)
        {
            byte[] gammaData = new byte[gammaArray.Length * 2];
            for (int i = 0, j = 0; j < gammaArray.Length; i++, j++)
            {
                gammaData[i] = (byte)gammaArray[j];
                // The second increment, together with the one in the loop header, advances i by
                // two per element while j advances by one.
                i++;
                gammaData[i] = (byte)(gammaArray[j] >> 8);
            }
            return gammaData;
        }

        /// <summary>
        /// Same layout as GetGammaTable but from bits 16 to 31. For example, 0x00ABCDEF gives 0xAB,
        /// 0x00. The two methods together split each 32-bit value into a low and a high 16-bit
        /// table.
        /// </summary>
        public static byte[] GetExtendGammaTable(int[] gammaArray)
        {
            byte[] gammaData = new byte[gammaArray.Length * 2];
            for (int i = 0, j = 0; j < gammaArray.Length; i++, j++)
            {
                gammaData[i] = (byte)(gammaArray[j] >> 16);
                i++;
                gammaData[i] = (byte)(gammaArray[j] >> 24);
            }
            return gammaData;
        }

        #region 实时信息更新
        /// <summary>
        /// 委托
        /// </summary>
        /// <param name="msg"></param>
        private void UpdateRecv(string msg)
        {
            // Off-thread calls are forwarded through the delegate. Any exception from Invoke, such
            // as one thrown when the handle is gone, is swallowed and that message is lost.
            if (this.InvokeRequired)
            {
                try
                {
                    //針對虛擬屏界面，【千万注意！！】委托方法内部不能使用控件的InvokeRequired
                    delegateUpdateRecv del = new delegateUpdateRecv(UpdateRecv);
                    this.Invoke(del, msg);
                }
                catch { }
            }
            else
            {
                // Each entry is prefixed with the current long time string. Selecting the last
                // index scrolls the list to the newest entry, and every message is also written to
                // the log at Error level.
                listBox_communication.Items.Add(DateTime.Now.ToLongTimeString() + "  " + msg);
                this.listBox_communication.SelectedIndex = this.listBox_communication.Items.Count - 1;
                SystemLogCtrl.Error($"#sll >> ImagequalityEdit >> MSG:{msg}");
            }
        }
        #endregion

        #region 界面操作相关
        /// <summary>
        /// 端口号改变时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox_SerilPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Everything tied to the previous port is reset first: both combo lists are cleared,
            // start is disabled, and both toggle images show closed.
            SelectedPortName = comboBox_SerilPort.Text;
            comboBox_colorManageType.Items.Clear();
            comboBox_screenList.Items.Clear();
            crystalButton_start.Enabled = false; 
            button_SGrayCoefficient.Enabled = false;
            button_SGrayCoefficient.Image = ImagequalityEngine.Properties.Resources.btnclose;
            button_22bit.Image = ImagequalityEngine.Properties.Resources.btnclose;
            // The colour type list was just cleared, so SelectedItem is null and the null check
            // yields a value other than "CUSTOM". PanelDraw therefore shows the panel and draws
            // default gamut models.
            PanelDraw(null, null);
            // A port missing from the dictionary, or a null dictionary, gets an empty screen list.
            // No screen selection event fires, and the UI keeps its reset state.
            if (_allCommPortLedDisplayDic != null && _allCommPortLedDisplayDic.ContainsKey(_selectedPortName))
            {
                LEDDisplayInfoList = _allCommPortLedDisplayDic[_selectedPortName];
                // A known port with no screens disables the UI instead of filling the list.
                if (LEDDisplayInfoList.Count == 0)
                {
                    SetUIEnable(false);
                }
                else
                {
                    var str = GetLanguageInfo("Screen", "显示屏");
                    for (int i = 0; i < LEDDisplayInfoList.Count; i++)
                    {
                        comboBox_screenList.Items.Add(str + " " + (i + 1));
                    }

                    if (comboBox_screenList.Items.Count > 0)
                    {
                        // Setting the index raises comboBox_screenList_SelectedIndexChanged, which
                        // starts reading screen 1. Items are the localized word followed by 1, 2
                        // and so on.
                        comboBox_screenList.SelectedIndex = 0;
                    }
                }
            }
            else
            {
                LEDDisplayInfoList = new List<ILEDDisplayInfo>();
            }
        }

        /// <summary>
        /// 改变显示屏时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox_screenList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The 18-bit flag is cleared before the capability query runs, so it is false while
            // the query is pending.
            _isSupport18Bit = false;
            _curSelectScreenIndex = comboBox_screenList.SelectedIndex;
            var str = GetLanguageInfo("strReadingData", "正在读取数据……");
            // The capability query runs on a pool task, and its ContinueWith also runs on a pool
            // thread. Panel changes therefore go through Invoke, while the hardware reads are
            // called from that pool thread.
            Task.Factory.StartNew(() =>
            {
                // The shared func field is written by the task and read by the continuation that
                // follows it.
                func = GetScanFunction(LEDDisplayInfoList[_curSelectScreenIndex]);
            }).ContinueWith((t) =>
            {
                // A null map makes the null-conditional comparison false, so both a null and an
                // empty map take the error branch.
                if (func?.Keys.Count > 0)
                {
                    _isSupport18Bit = false;
                    // GammaParam takes precedence: it selects panel_Ver2 and ReadHardwareData2
                    // even when the ImageQuality flags are also set.
                    if (func[ScannerFunctionListEnum.GammaParam])
                    {
                        this.Invoke(new Action(() =>
                        {
                            panel_Ver2.Visible = true; panel_Ver1.Visible = false; SetUIShow(func);
                        }));
                        ReadHardwareData2();
                    }
                    else
                    {
                        // Either quality flag selects the older panel and readHardwareData.
                        if (func[ScannerFunctionListEnum.ImageQuality] ||
                            func[ScannerFunctionListEnum.ImageNewQuality])
                        {
                            this.Invoke(new Action(() => { panel_Ver2.Visible = false; panel_Ver1.Visible = true; }));
                            readHardwareData();
                        }
                        else
                        {
                            // With no supported flag, panel_Ver2 is still shown, but start stays
                            // disabled and an information box is raised.
                            this.Invoke(new Action(() =>
                            {
                                panel_Ver2.Visible = true; panel_Ver1.Visible = false; SetUIShow(func);
                            }));
                            CloseProcessForm();
                            ChangeButtonStatue(false);
                            str = GetLanguageInfo("NotSurport", "当前屏不支持设置画质引擎");
                            ShowCustomMessage(this.ParentForm, str, "", MessageBoxButtons.OK,
                                MessageBoxIconType.Information);
                        }
                    }
                }
                else
                {
                    CloseProcessForm();
                    ChangeButtonStatue(false);
                    str = GetLanguageInfo("GetScanerFileFild", "获取接收卡参数文件失败！");
                    ShowCustomMessage(this.ParentForm, str, "", MessageBoxButtons.OK,
                        MessageBoxIconType.Error);
                    // The UI is disabled only when the map is empty or null; the
                    // unsupported-screen branch leaves it enabled.
                    SetUIEnable(false);
                }
            });
            // Shown on the UI thread right after the task starts, so the progress form appears
            // while the query runs.
            ShowProcessForm(str, false);
        }

        /// <summary>
        /// Uses the same self re-invoke pattern as ContronlFormShow, so workers such as the
        /// continuation above can call it.
        /// </summary>
        private void ChangeButtonStatue(bool enabled)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() =>
                {
                    ChangeButtonStatue(enabled);
                }));
            }
            else
            {
                crystalButton_start.Enabled = enabled;
            }
        }



        /// <summary>
        /// 加载时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImagequalityEdit_Load(object sender, EventArgs e)
        {
            // Gamma modes and colour gamut types are loaded before the TCP server starts.
            LoadGammaMode();
            LoadColorManageType2(GetColorGamutInfo());

            // The server is created and started with OnConnectChanged and OnRecvRequest attached
            // before startService.
            server = new TcpServer();
            server.NetConnectedEvent += new NetConnectedEventHandler(OnConnectChanged);
            server.ReceiveMsgEvent += new ReSiveMsgEventHandler(OnRecvRequest);
            server.startService();
            // The correction manager is built on the same _serverProxy used by the accessors.
            _coefManger = new CorrectionManager(this._serverProxy);
            // The port is preselected only when the stored name is in the list. The selection is
            // posted from a task, so it happens after Load has returned (BeginInvoke: under Mono,
            // InvokeRequired is false on other threads while Load runs).
            if (!string.IsNullOrEmpty(_selectedPortName) && comboBox_SerilPort.Items.Count > 0 && comboBox_SerilPort.Items.Contains(_selectedPortName))
            {
                // The index comes from Items, so it is non-negative in this branch. Setting it
                // raises the port handler, which fills the screen list.
                var index = comboBox_SerilPort.Items.IndexOf(_selectedPortName);
                Task.Factory.StartNew(
                () =>
                {
                    if (this.IsHandleCreated)
                    {
                        this.BeginInvoke(new MethodInvoker(() =>
                        {
                            comboBox_SerilPort.SelectedIndex = index < 0 ? 0 : index;
                        }));
                    }
                    else
                    {
                        comboBox_SerilPort.SelectedIndex = index < 0 ? 0 : index;
                    }
                });
            }
            else
            {
                // With no stored port name, or one not in the list, the UI starts disabled.
                SetUIEnable(false);
            }
            //加载颜色三角形
            colorGamut_colorAdjust.BitmapSize = new Size(386, 386);
            // The same size and black-body setting are applied again on every colour type change.
            colorGamut_colorAdjust.IsDrawBlackBodyLine = true;
        }

        /// <summary>
        /// 清除日志
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void crystalButton_clearLog_Click(object sender, EventArgs e)
        {
            listBox_communication.Items.Clear();
        }

        /// <summary>
        /// 保存日志
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void crystalButton_saveLog_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog returns without writing.
            SaveFileDialog f = new SaveFileDialog();
            f.Filter = "Log文件(*.log)|*.log";
            f.DefaultExt = ".log";
            if (!(f.ShowDialog() == DialogResult.OK))
            {
                return;
            }

            FileStream fs = null;
            StreamWriter sw = null;
            try
            {
                // FileMode.Create replaces an existing file, and FileShare.None blocks other
                // access while the lines are written. Each list item is written through its string
                // form, one per line.
                fs = new FileStream(f.FileName, FileMode.Create, FileAccess.Write, FileShare.None);
                sw = new StreamWriter(fs);
                for (int i = 0; i < listBox_communication.Items.Count; i++)
                {
                    sw.WriteLine(listBox_communication.Items[i]);
                }
            }
            catch (Exception ex)
            {
                // A write failure is only printed to the console; the user gets no message.
                Console.WriteLine(ex.ToString());
            }
            finally
            {
                // The writer is closed first so its buffered text is flushed into the stream
                // before the stream is closed.
                if (sw != null)
                {
                    sw.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }


        /// <summary>
        /// 切换色彩管理类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox_colorManageType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                colorGamut_colorAdjust.BitmapSize = new Size(386, 386);

                colorGamut_colorAdjust.IsDrawBlackBodyLine = true;
                // A null SelectedItem throws here. The catch below logs it and returns without
                // saving or drawing.
                var szText = ((ColorGamutModel)comboBox_colorManageType.SelectedItem).datatag;
                int nIndex = -1;
                SystemLogCtrl.Error($"#sll >> ImagequalityEdit >> comboBox_colorManageType_SelectedIndexChanged  选择的text是:{szText}");

                ColorGamutModel selectedModel = (ColorGamutModel)comboBox_colorManageType.SelectedItem;
                nIndex = selectedModel.index;
                SystemLogCtrl.Error($"#sll >> ImagequalityEdit >> comboBox_colorManageType_SelectedIndexChanged  选择的index是:{nIndex}");
                // The target gamut starts at default values. It stays that way for "custom", for a
                // name missing from the file, and for index -1.
                ColorGamutMode colorGamutMode = new ColorGamutMode();
                // Takes 24 bytes from softData offset 202 as twelve little-endian 16-bit values:
                // luminance, x and y for red, green, blue and white. A softData shorter than 226
                // bytes throws and is caught below.
                byte[] dataHandle = new byte[24];
                Array.Copy(_lastInfoList.softData, 202, dataHandle, 0, 24);
                // Luminances are used as raw integers, while chromaticities are divided by 1000.
                // For example, bytes 0x8A, 0x02 give 0x028A = 650, so rp.X becomes 0.65.
                measuredcolorGamut.Rlum = Convert.ToDouble(dataHandle[0b0001] * 256 + dataHandle[0b0000]);
                measuredcolorGamut.rp.X = (float)(Convert.ToDouble(dataHandle[0b0011] * 256 + dataHandle[0b0010]) / 1000);
                measuredcolorGamut.rp.Y = (float)(Convert.ToDouble(dataHandle[0b0101] * 256 + dataHandle[0b0100]) / 1000);
                measuredcolorGamut.Glum = Convert.ToDouble(dataHandle[0b0111] * 256 + dataHandle[0b0110]);
                measuredcolorGamut.gp.X = (float)(Convert.ToDouble(dataHandle[0b1001] * 256 + dataHandle[0b1000]) / 1000);
                measuredcolorGamut.gp.Y = (float)(Convert.ToDouble(dataHandle[0b1011] * 256 + dataHandle[0b1010]) / 1000);
                measuredcolorGamut.Blum = Convert.ToDouble(dataHandle[0b1101] * 256 + dataHandle[0b1100]);
                measuredcolorGamut.bp.X = (float)(Convert.ToDouble(dataHandle[0b1111] * 256 + dataHandle[0b1110]) / 1000);
                measuredcolorGamut.bp.Y = (float)(Convert.ToDouble(dataHandle[0b10001] * 256 + dataHandle[0b10000]) / 1000);
                measuredcolorGamut.Wlum = Convert.ToDouble(dataHandle[0b10011] * 256 + dataHandle[0b10010]);
                measuredcolorGamut.wp.X = (float)(Convert.ToDouble(dataHandle[0b10101] * 256 + dataHandle[0b10100]) / 1000);
                measuredcolorGamut.wp.Y = (float)(Convert.ToDouble(dataHandle[0b10111] * 256 + dataHandle[0b10110]) / 1000);

                // An index of -1 only disables the matrix. Any other index enables it and sets the
                // type before the target primaries are read from the config file.
                if (nIndex != -1)
                {
                    SetColorAdjustMatrixAndEnableNew(true);
                    SetColorAdjustMatrixType(nIndex);
                    XmlDocument xmlDocument = new XmlDocument();
                    // With a null resolver the loader does not fetch external DTDs or entities.
                    xmlDocument.XmlResolver = null;
                    // The file sits next to the executable. If it is missing, the method returns
                    // after enabling the matrix but before ResetColorGamut, SaveToHardware and
                    // PanelDraw.
                    string path = Application.StartupPath + "\\colorgamut.cfg";
                    if (!File.Exists(path))
                    {
                        SystemLogCtrl.Error($"#sll >> ImagequalityEdit >> comboBox_colorManageType_SelectedIndexChanged 文件不存在");
                        return;
                    }
                    xmlDocument.Load(path);
                    // Each child of the ColorGamutInfo root is matched by element name against
                    // datatag, case-sensitively. A child that is not an element fails the cast and
                    // lands in the catch.
                    XmlNode allColorGamutInfoNode = xmlDocument.SelectSingleNode("ColorGamutInfo");
                    XmlNodeList allColorGamutInfoNodes = allColorGamutInfoNode.ChildNodes;
                    foreach (XmlNode item in allColorGamutInfoNodes)
                    {
                        if (((XmlElement)item).Name == szText)
                        {
                            // "custom" in any letter case stops the search and keeps default
                            // targets. Only the exact "CUSTOM" below hides the target triangle.
                            if (szText.ToLower() == "custom")
                            {
                                break;
                            }

                            XmlNodeList colorGamutInfoNodes = ((XmlElement)item).ChildNodes;
                            foreach (XmlNode item2 in colorGamutInfoNodes)
                            {
                                // In each colour item, child nodes 1, 2 and 3 are parsed as
                                // luminance, x and y, and node 0 is not read. Parse follows the
                                // current culture's decimal separator.
                                if (((XmlElement)item2).Name == "RedItem")
                                {
                                    colorGamutMode.Rlum = double.Parse(((XmlElement)item2).ChildNodes[1].InnerText);
                                    colorGamutMode.rp.X = float.Parse(((XmlElement)item2).ChildNodes[2].InnerText);
                                    colorGamutMode.rp.Y = float.Parse(((XmlElement)item2).ChildNodes[3].InnerText);
                                }
                                if (((XmlElement)item2).Name == "GreenItem")
                                {
                                    colorGamutMode.Glum = double.Parse(((XmlElement)item2).ChildNodes[1].InnerText);
                                    colorGamutMode.gp.X = float.Parse(((XmlElement)item2).ChildNodes[2].InnerText);
                                    colorGamutMode.gp.Y = float.Parse(((XmlElement)item2).ChildNodes[3].InnerText);
                                }
                                if (((XmlElement)item2).Name == "BlueItem")
                                {
                                    colorGamutMode.Blum = double.Parse(((XmlElement)item2).ChildNodes[1].InnerText);
                                    colorGamutMode.bp.X = float.Parse(((XmlElement)item2).ChildNodes[2].InnerText);
                                    colorGamutMode.bp.Y = float.Parse(((XmlElement)item2).ChildNodes[3].InnerText);
                                }
                                if (((XmlElement)item2).Name == "WhiteItem")
                                {
                                    colorGamutMode.Wlum = double.Parse(((XmlElement)item2).ChildNodes[1].InnerText);
                                    colorGamutMode.wp.X = float.Parse(((XmlElement)item2).ChildNodes[2].InnerText);
                                    colorGamutMode.wp.Y = float.Parse(((XmlElement)item2).ChildNodes[3].InnerText);
                                }
                            }
                            break;
                        }
                    }
                }
                else
                {
                    SetColorAdjustMatrixAndEnableNew(false);
                }

                // For the exact text "CUSTOM", ResetColorGamut draws the measured triangle twice
                // instead of showing a target.
                if (szText != "CUSTOM")
                {
                    ResetColorGamut(colorGamutMode, measuredcolorGamut, true);
                }
                else
                {
                    ResetColorGamut(colorGamutMode, measuredcolorGamut, false);
                }

                // Saved with 1 after every successful selection, including index -1.
                SaveToHardware(1);
                PanelDraw(colorGamutMode, measuredcolorGamut);
            }
            catch (Exception ee)
            {
                SystemLogCtrl.Error($"#sll >> ImagequalityEdit >> comboBox_colorManageType_SelectedIndexChanged Error:{ee.Message}");
                return;
            }
        }

        /// <summary>
        /// Marshals to the UI thread first, then rebuilds the three labels from scratch on each
        /// call.
        /// </summary>
        private void PanelDraw(ColorGamutMode targetcolorGamut, ColorGamutMode measuredcolorGamut,bool isClose=false)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Action(() =>
                {
                    PanelDraw(targetcolorGamut, measuredcolorGamut, isClose);
                }));
            }
            else
            {
                // A null SelectedItem is not "CUSTOM", so it still draws; only the exact "CUSTOM"
                // hides the panel.
                if (((ColorGamutModel)comboBox_colorManageType.SelectedItem)?.datatag == "CUSTOM")
                {
                    panel_draw.Visible = false;
                }
                else
                {
                    //显示面板
                    panel_draw.Visible = true;
                    //清空所有控件
                    panel_draw.Controls.Clear();

                    // Null models are replaced with defaults, so the port-change call with two
                    // nulls can still draw.
                    if (targetcolorGamut == null)
                    {
                        targetcolorGamut = new ColorGamutMode();
                    }

                    if (measuredcolorGamut == null)
                    {
                        measuredcolorGamut = new ColorGamutMode();
                    }

                    double fRateTemp = 0.0;
                    double percentage = 0.0;
                    // The measured and target xy primaries go to ICCGamutCoverge. Only percentage
                    // is shown, and fRateTemp is ignored.
                    ColorGamutPARM cXYZWithPrim = new ColorGamutPARM(measuredcolorGamut.rp.X, measuredcolorGamut.rp.Y, measuredcolorGamut.gp.X, measuredcolorGamut.gp.Y, measuredcolorGamut.bp.X, measuredcolorGamut.bp.Y);
                    ColorGamutPARM cxyData = new ColorGamutPARM(targetcolorGamut.rp.X, targetcolorGamut.rp.Y, targetcolorGamut.gp.X, targetcolorGamut.gp.Y, targetcolorGamut.bp.X, targetcolorGamut.bp.Y);
                    AlgorithmLibrary algorithmLibrary = new AlgorithmLibrary();
                    algorithmLibrary.ICCGamutCoverge(ref fRateTemp, ref percentage, cXYZWithPrim, cxyData);

                    Label label1 = new Label();
                    if (isClose)
                    {
                        label1.Text = "--";
                    }
                    else
                    {
                        // Percentage is treated as a fraction. For example, 0.8735 is shown as
                        // "87.35%".
                        label1.Text = (percentage * 100).ToString("0.00") + "%";
                    }
                    // All three labels share one y position: (panel height - 4) * 4 / 6, using
                    // integer division. A height of 64 gives 60 * 4 / 6 = 40, and the labels sit
                    // at x 3, 103 and 198.
                    label1.Location = new System.Drawing.Point(3, (this.panel_draw.Height-4) * 4 / 6);
                    label1.AutoSize = false;
                    label1.ForeColor = Color.White;
                    label1.AutoEllipsis = true;
                    label1.Width = 80;
                    label1.Height = 20;
                    panel_draw.Controls.Add(label1);
                    int colorTemp = 0;
                    double nColorTemp;
                    // The colour temperature comes from the target white point and is truncated to
                    // int.
                    GetColorTemperatureFromXY(targetcolorGamut.wp.X, targetcolorGamut.wp.Y, out nColorTemp);
                    colorTemp = (int)nColorTemp;
                    Label label2 = new Label();
                    if (isClose)
                    {
                        label2.Text = "--";
                    }
                    else
                    {
                        label2.Text = colorTemp.ToString();
                    }
                    label2.Location = new System.Drawing.Point(103, (this.panel_draw.Height - 4) * 4 / 6);
                    label2.AutoSize = false;
                    label2.ForeColor = Color.White;
                    label2.AutoEllipsis = true;
                    label2.Width = 40;
                    label2.Height = 20;
                    panel_draw.Controls.Add(label2);
                    Label label3 = new Label();
                    // In the closed state the coverage and temperature labels show "--", and the
                    // white-point label shows the measured value instead of the target.
                    if (isClose)
                    {
                        label3.Text = "(" + measuredcolorGamut.wp.X + "," + measuredcolorGamut.wp.Y + ")";
                    }
                    else
                    {
                        label3.Text = "(" + targetcolorGamut.wp.X + "," + targetcolorGamut.wp.Y + ")";
                    }
                    label3.Location = new System.Drawing.Point(198, (this.panel_draw.Height - 4) * 4 / 6);
                    label3.AutoSize = false;
                    label3.ForeColor = Color.White;
                    label3.AutoEllipsis = true;
                    label3.Width = 150;
                    label3.Height = 20;
                    panel_draw.Controls.Add(label3);
                }
            }
        }
        /// <summary>
        /// Builds the list for the gamut control, with the measured triangle first in white and its
        /// white point and luminances. Then comes either the target in black or a second copy of
        /// the measured triangle. Assigning ChromaList and calling RefreshAreaNew redraws it.
        /// </summary>
        private void ResetColorGamut(ColorGamutMode target, ColorGamutMode measured, bool isVisible)
        {
            List<ColorTriangleObject> colorObjects_Gamut = new List<ColorTriangleObject>();
            //修改以方便设置亮度
            ColorTriangleObject triangle_target =
                new ColorTriangleObject(
                    new TrianglePoint(measured.rp, measured.gp, measured.bp), Color.White, 3);
            triangle_target.Triangle.Whihte = measured.wp;
            triangle_target.Triangle.RedLum = measured.Rlum;
            triangle_target.Triangle.GreenLum = measured.Glum;
            triangle_target.Triangle.BlueLum = measured.Blum;

            colorObjects_Gamut.Add(triangle_target);
            if (isVisible)
            {
                ColorTriangleObject triangle_Gamut =
                new ColorTriangleObject(
                    new TrianglePoint(target.rp, target.gp, target.bp), Color.Black, 1);
                triangle_Gamut.Triangle.Whihte = target.wp;
                colorObjects_Gamut.Add(triangle_Gamut);
                triangle_Gamut.Triangle.RedLum = target.Rlum;
                triangle_Gamut.Triangle.GreenLum = target.Glum;
                triangle_Gamut.Triangle.BlueLum = target.Blum;
            }
            else
            {
                ColorTriangleObject tempColor =
                new ColorTriangleObject(
                    new TrianglePoint(measured.rp,
                        measured.gp,
                        measured.bp)
                    , Color.White, 3);
                tempColor.Triangle.Whihte = measured.wp;
                tempColor.Triangle.RedLum = measured.Rlum;
                tempColor.Triangle.GreenLum = measured.Glum;
                tempColor.Triangle.BlueLum = measured.Blum;
                colorObjects_Gamut.Add(tempColor);
            }
            colorGamut_colorAdjust.ChromaList = colorObjects_Gamut;
            colorGamut_colorAdjust.RefreshAreaNew();
        }

        /// <summary>
        /// 关闭事件触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void crystalButton_exit_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// 窗体关闭事件触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImagequalityEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs for every way of closing, including both close buttons. It resumes monitor data
            // under the name "ImagequalityEdit" and turns auto-connect back on.
            MonitorClient.Instance().ResumeMonitorDataSend("ImagequalityEdit");
            _serverProxy.SetAutoConnectSwitch(true);
        }

        /// <summary>
        /// 移动面板事件触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel2_MouseDown(object sender, MouseEventArgs e)
        {
            // Make form move if it's dragged
            ReleaseCapture();
            // Releasing mouse capture first lets the system take over the drag once the system
            // command is sent, so the form can be moved by this panel.
            SendMessage(this.Handle, WM_SYSCOMMAND, 0xF012, 0); // Drag the form!
        }

        /// <summary>
        /// 移动窗口事件触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_imagequalityEngine_MouseDown(object sender, MouseEventArgs e)
        {
            // Make form move if it's dragged
            ReleaseCapture();
            // Same move behaviour as panel2_MouseDown, applied to the title label.
            SendMessage(this.Handle, WM_SYSCOMMAND, 0xF012, 0); // Drag the form!
        }
        /// <summary>
        /// 关闭窗口事件触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 22bit点击触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_SGrayCoefficient_Click(object sender, EventArgs e)
        {
            // Toggles the local flag and updates both gray coefficient buttons so their images
            // stay in step. SaveToHardware(1) runs after either direction.
            if (_isopenSGrayCoefficient == false)
            {
                button_SGrayCoefficient.Image = ImagequalityEngine.Properties.Resources.btnopen;
                button_SGrayCoefficient2.Image = ImagequalityEngine.Properties.Resources.btnopen;
                SetGrayCoeffSwitchStatue(true);
                _isopenSGrayCoefficient = true;
            }
            else
            {
                SetGrayCoeffSwitchStatue(false);
                button_SGrayCoefficient.Image = ImagequalityEngine.Properties.Resources.btnclose;
                button_SGrayCoefficient2.Image = ImagequalityEngine.Properties.Resources.btnclose;
                _isopenSGrayCoefficient = false;
            }
            SaveToHardware(1);
        }
        /// <summary>
        /// 22bit点击触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_22bit_Click(object sender, EventArgs e)
        {
            // Turning on sends 101 and the 18-bit gamma before the switch write; turning off sends
            // 100 with no gamma. Both values match those used in UploadToCoef, and the state is
            // saved with 1 afterwards.
            if (_isopen22bit == false)
            {
                xbitdata = 101;
                _isopen22bit = true;
                button_22bit.Image = ImagequalityEngine.Properties.Resources.btnopen;
                Set18BitGamma();
            }
            else
            {
                xbitdata = 100;
                _isopen22bit = false;
                button_22bit.Image = ImagequalityEngine.Properties.Resources.btnclose;
            }
            SetXbitSwitchStatue(xbitdata);
            SaveToHardware(1);
        }
        #endregion
    }
}
