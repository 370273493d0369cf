/*
 * Sends grayscale, gamma, brightness, self-test and correction settings to the receiving cards of
 * the currently selected screen. Every sender reads the port list of
 * LEDDisplayInfoList[_curSelectScreenIndex], builds one protocol request per entry and passes it
 * to _serverProxy. Most setters then block on a local AutoResetEvent for up to 2000 ms per entry,
 * while a completion delegate stores the outcome in a captured bool. They stop at the first
 * rejected acknowledgement, but a timeout only logs. The grayscale image methods build on
 * SetGrayScaleState and Set22bitGrayScaleState, and _LastGrayColor carries the last colour drawn
 * from one call to the next.
 */
namespace ImagequalityEngine {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;
    using Nova.LCT.GigabitSystem.Common;
    using Nova.LCT.GigabitSystem.Files;
    using Nova.LCT.GigabitSystem.Log;
    using Nova.LCT.Message.Client;
    using Nova.Message.Common;

    public partial class ImagequalityEdit : Form {
        /// <summary>
        /// Only for GS2053 and GS9922 driver chips: picks a reference count, has CalibrationGamma
        /// fill 256 gamma outputs, packs them into 512 bytes, overwrites the start of
        /// scanBdProp.RedGammaTable and writes that table to ConstValue.TEMP_GAMMA_FILE. Any other
        /// chip type returns true and changes nothing.
        /// </summary>
        private unsafe bool Change2053IPCoreGammaTo1(ref ScanBoardProperty scanBdProp) {
            try {
                if (scanBdProp.StandardLedModuleProp.DriverChipType == ChipType.GS2053 ||
                    scanBdProp.StandardLedModuleProp.DriverChipType == ChipType.GS9922) {
                    int RefNum = 2220;
                    int RowNumMin, RefNum2, RowNum;
                    // Of the three values returned, only RefNum2 is read below, and only by the
                    // Dynamic branch.
                    CommonCaculator.GetGclkInfoByPartNumPerRef(scanBdProp.StandardLedModuleProp.DriverChipType, scanBdProp.SubFields, out RowNumMin, out RefNum2, out RowNum);
                    if (scanBdProp.StandardLedModuleProp.ScanType == ScanType.Dynamic)
                    {
                        // Evaluated in float and rounded by Convert.ToInt32 to the nearest
                        // integer, with ties going to even. Example: GCLKRate 10 and RefNum2 100
                        // give 125/10 = 12.5, times 1,000,000 = 12,500,000, divided by 100 =
                        // 125000. A zero GCLKRate or RefNum2 yields infinity, and Convert.ToInt32
                        // then throws OverflowException, which the catch turns into false.
                        int T = Convert.ToInt32(125f / scanBdProp.GCLKRate * 1000000f / RefNum2);
                        RefNum = T;
                    }
                    else {
                        // Non-dynamic scan: the count is the reference number per Vs times 60, so
                        // for example 40 becomes 2400.
                        RefNum = scanBdProp.RefNumPerVs * 60;
                    }
                    // 512 bytes hold the 256 gamma entries at two bytes each.
                    byte[] GammaTable = new byte[512];
                    int[] GammaOutputArry = new int[256];
                    unsafe {
                        // The array is pinned so the pointer handed to CalibrationGamma stays
                        // valid during the call. The pointer must not be used outside this block.
                        fixed (int* GammaOutput = &GammaOutputArry[0]) {
                            // A negative return from CalibrationGamma aborts the method before any
                            // table or file is touched.
                            if (CalibrationGamma(GammaOutput, RefNum) < 0) {
                                return false;
                            }
                        }
                    }
                    // Each int is split into a low byte followed by the next byte, so entry 0x0123
                    // becomes 0x23, 0x01.
                    GammaTable = GetGammaTableValue2053(GammaOutputArry);
                    // Only the red table is updated. If RedGammaTable is null or shorter than 512
                    // bytes, Array.Copy throws and the method returns false before the file is
                    // written.
                    Array.Copy(GammaTable, 0, scanBdProp.RedGammaTable, 0, 512);
                    GammaFileCreator.WriteGammaTable(ConstValue.TEMP_GAMMA_FILE, scanBdProp.RedGammaTable, true);

                }
            }
            catch (Exception) {
                // Any exception from the calculation, the copy or the file write becomes a false
                // result, and the exception itself is dropped.
                return false;
            }
            // Reached both after a successful write and when the chip type did not match.
            return true;
        }
        /// <summary>
        /// Packs each entry into two bytes, low byte first. Bits above 16 are dropped, so 0x12345
        /// becomes 0x45, 0x23. i advances twice per pass, once in the body and once in the loop
        /// header, while j advances once. An empty input returns an empty array.
        /// </summary>
        public byte[] GetGammaTableValue2053(int[] gammaArray) {
            byte[] gammaTableValue = new byte[gammaArray.Length * 2];
            for (int i = 0, j = 0; j < gammaArray.Length; i++, j++) {
                gammaTableValue[i] = (byte)(gammaArray[j] & 0xff);
                i++;
                gammaTableValue[i] = (byte)(gammaArray[j] >> 8);
            }
            return gammaTableValue;
        }
        #region 获取，设置屏体的精细灰度系数使能,灰阶打图

        /// <summary>
        /// 获取屏体的精细灰度系数使能
        /// </summary>
        private void GetGrayCoefficientEN() {
            // Starts an asynchronous read of the coefficient enable state. The result is handled
            // by CompleteRequestDealing and not by this method, which returns right after sending.
            string str = string.Empty;
            List<ScreenPortAddrInfo> portList;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out portList);
            // An empty port list is reported to the user through UpdateRecv, and nothing is sent.
            if (portList.Count < 1) {
                str = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                this.UpdateRecv(str);
                System.Diagnostics.Debug.WriteLine("获取精细灰度使能开关状态失败:屏体列表为空");
                return;
            }
            // Only the first port entry's sender and port index are addressed. The read is built
            // with the fixed value 254 as it stands and carries the tag "GetGrayCoefficientEN".
            ScreenPortAddrInfo portInfo = portList[0];
            Nova.Message.Common.PackageRequestReadData request = Nova.Equipment.Protocol.TGProtocol.TGProtocolParser.GetGrayCoefficientEN(
                _selectedPortName,
                254,
                portInfo.SenderIndex,
                portInfo.PortIndex,
                0,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                "GetGrayCoefficientEN",
                null,
                CompleteRequestDealing);
            _serverProxy.SendRequestReadData(request);
        }
        /// <summary>
        /// 设置屏体的精细灰度系数使能
        /// </summary>
        /// <param name="val">0：关闭，1：开启</param>
        /// <returns></returns>
        private bool SetGrayCoefficientEN(byte val) {
            // re is shared with the completion delegate through the closure. The loop reads it
            // only after the delegate has signalled the event.
            bool re = false;
            List<ScreenPortAddrInfo> portList;
            // The same empty-list check is repeated in every sender, so each one fails on its own
            // without any card being contacted.
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out portList);
            if (portList.Count < 1) {
                string str = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                this.UpdateRecv(str);
                System.Diagnostics.Debug.WriteLine("设置精细灰度使能开关状态失败！");
                return false;
            }

            // One auto-reset event serves every port entry. Each Set releases exactly one WaitOne
            // and then resets itself, so the next entry waits afresh.
            AutoResetEvent waitForMoudelInfo = new AutoResetEvent(false);

            for (int cardIndex = 0; cardIndex < portList.Count; cardIndex++) {
                CompletePackageRequestEventHandler endFun = null;
                // Counts as success only when the package result, the communication result and an
                // AckCode of 0 all agree. Any other outcome is logged with all three values. The
                // event is signalled in both cases so the waiting loop resumes.
                endFun = delegate (object sender, Nova.Message.Common.CompletePackageRequestEventArgs e) {
                    if ((e.Request.PackResult == Nova.Message.Common.PackageResults.Success
                       && e.Request.CommResult == Nova.IO.Port.CommResults.Success)
                       && (e.Request.AckCode == 0)) {
                        re = true;
                    }
                    else {
                        re = false;
                        SystemLogCtrl.Error(String.Format("#sll >> ImagequalityEdit >> RequestComplete >> 设置精细灰度使能开关状态失败" +
                                "e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}",
                               e.Request.PackResult,
                               e.Request.CommResult,
                               e.Request.AckCode));
                    }
                    waitForMoudelInfo.Set();
                };
                // Written to the scanboard broadcast address behind each sender and port pair,
                // with val as the enable value.
                Nova.Message.Common.PackageRequestWriteData request = Nova.Equipment.Protocol.TGProtocol.TGProtocolParser.SetGrayCoefficientEN(
                _selectedPortName,
                portList[cardIndex].SenderIndex,
                portList[cardIndex].PortIndex,
                SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                "",
                val,
                false,
                null,
                endFun);
                _serverProxy.SendRequestWriteData(request);
                // A timeout only logs and the loop moves on to the next entry. The final return
                // value is therefore whatever the latest callback stored, or false if none
                // arrived.
                if (!waitForMoudelInfo.WaitOne(2000, false)) {
                    SystemLogCtrl.Error(string.Format("#sll >> ImagequlityEngineFunction >>SetScannerRGBColor >>" +
                        " 设置精细灰度使能开关状态超时！"));
                }
                else {
                    // The first entry whose callback reports failure ends the loop at once, and
                    // later entries are not sent.
                    if (!re) {
                        return false;
                    }
                }
            }


            // The result reflects the outcome of the last completed callback.
            return re;
        }
        /// <summary>
        /// 设置接收卡自测试画面模式
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private bool SetSelfTestMode(TestMode val) {
            // Follows the same per-entry send-and-wait pattern as SetGrayCoefficientEN. Start and
            // finish are logged at error level, and the finish line is written only when the loop
            // completes without an early failure.
            bool re = false;
            List<ScreenPortAddrInfo> portList;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out portList);
            if (portList.Count < 1) {
                string str = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                this.UpdateRecv(str);
                System.Diagnostics.Debug.WriteLine("设置接收卡自测试模式失败！");
                return false;
            }

            SystemLogCtrl.Error(String.Format("#sll >> ImagequalityEditFunction >>SetSelfTestModet>> " +
                "开始设置自测试模式！"));
            AutoResetEvent waitForMoudelInfo = new AutoResetEvent(false);

            for (int cardIndex = 0; cardIndex < portList.Count; cardIndex++) {
                CompletePackageRequestEventHandler endFun = null;
                endFun = delegate (object sender, Nova.Message.Common.CompletePackageRequestEventArgs e) {
                    if ((e.Request.PackResult == Nova.Message.Common.PackageResults.Success
                       && e.Request.CommResult == Nova.IO.Port.CommResults.Success)
                       && (e.Request.AckCode == 0)) {
                        re = true;
                    }
                    else {
                        re = false;
                        SystemLogCtrl.Error(String.Format("#sll >> ImagequalityEdit >> RequestComplete >> 设置接收卡自测试模式失败" +
                                "e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}",
                               e.Request.PackResult,
                               e.Request.CommResult,
                               e.Request.AckCode));
                    }
                    waitForMoudelInfo.Set();
                };

                // Unlike the other writes, this one passes the literal 65535 as the target
                // address.
                Nova.Message.Common.PackageRequestWriteData request = Nova.Equipment.Protocol.TGProtocol.TGProtocolParser.SetSelfTestMode(
                    _selectedPortName,
                    portList[cardIndex].SenderIndex,
                    portList[cardIndex].PortIndex,
                    65535,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    "",
                    false,
                    val,
                    null,
                    endFun);
                _serverProxy.SendRequestWriteData(request);
                // Waits up to 2000 ms for this entry's callback. A timeout logs and continues; an
                // explicit failure returns false.
                if (!waitForMoudelInfo.WaitOne(2000, false)) {
                    SystemLogCtrl.Error(string.Format("#sll >> ImagequlityEngineFunction >>SetScannerRGBColor >>" +
                        " 设置自测试模式超时！"));
                }
                else {
                    if (!re) {
                        return false;
                    }
                }
            }
            SystemLogCtrl.Error(String.Format("#sll >> ImagequalityEditFunction >>SetSelfTestModet>> " +
                "设置自测试模式完成！"));
            return re;
        }

        /// <summary>
        /// 设置接收卡自测试画面的RGB值
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private bool SetScannerRGBColor(byte[] val) {
            // Sends the same byte array val to every port entry with the send-and-wait pattern
            // used above. It returns false on the first rejected acknowledgement.
            bool re = false;
            List<ScreenPortAddrInfo> portList;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out portList);
            if (portList.Count < 1) {
                string str = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                this.UpdateRecv(str);
                System.Diagnostics.Debug.WriteLine("设置接收卡自测试画面RGB失败！");
                return false;
            }

            AutoResetEvent waitForMoudelInfo = new AutoResetEvent(false);

            for (int cardIndex = 0; cardIndex < portList.Count; cardIndex++) {
                CompletePackageRequestEventHandler endFun = null;
                endFun = delegate (object sender, Nova.Message.Common.CompletePackageRequestEventArgs e) {
                    if ((e.Request.PackResult == Nova.Message.Common.PackageResults.Success
                       && e.Request.CommResult == Nova.IO.Port.CommResults.Success)
                       && (e.Request.AckCode == 0)) {
                        re = true;
                    }
                    else {
                        re = false;
                        SystemLogCtrl.Error(String.Format("#sll >> ImagequalityEdit >> RequestComplete >> 设置接收卡自测试画面RGB失败" +
                                "e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}",
                               e.Request.PackResult,
                               e.Request.CommResult,
                               e.Request.AckCode));
                    }
                    waitForMoudelInfo.Set();
                };
                // val is passed through unchanged, and its length is not checked here.
                Nova.Message.Common.PackageRequestWriteData request = Nova.Equipment.Protocol.TGProtocol.TGProtocolParser.SetScannerRGBColor(
                    _selectedPortName,
                    portList[cardIndex].SenderIndex,
                    portList[cardIndex].PortIndex,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    "",
                    false,
                    val,
                    null,
                    endFun);
                _serverProxy.SendRequestWriteData(request);
                // A timeout logs and continues, so the return value comes from the latest
                // completed callback.
                if (!waitForMoudelInfo.WaitOne(2000, false)) {
                    SystemLogCtrl.Error(string.Format("#sll >> ImagequlityEngineFunction >>SetScannerRGBColor >>" +
                        " 自测试画面RGB超时！"));
                }
                else {
                    if (!re) {
                        return false;
                    }
                }
            }
            return re;
        }

        /// <summary>
        /// 设置接收卡的亮度
        /// </summary>
        /// <param name="BrightnessInfo"></param>
        private void SetBrightness(ScanBoardGammaBackUpInfo BrightnessInfo) {
            // Sets global, red, green and blue brightness on every port entry, in that order,
            // pausing through CustomTransform.Delay between writes. Only the last entry's blue
            // write carries a completion handler. The method reports no result.
            string str = String.Empty;
            List<ScreenPortAddrInfo> portList;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out portList);
            if (portList.Count < 1) {
                str = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                this.UpdateRecv(str);
                System.Diagnostics.Debug.WriteLine("设置接收卡自测试画面RGB失败！");
                return;
            }

            str = GetLanguageInfo("SetLight", "设置亮度：");
            // Shows only the global brightness value to the user; the per-colour values are not
            // displayed.
            this.UpdateRecv(str + BrightnessInfo.Brightness);

            for (int cardIndex = 0; cardIndex < portList.Count; cardIndex++) {
                CompletePackageRequestEventHandler endFun = null;
                // Every entry except the last gets a null handler, so its four writes complete
                // without a callback.
                if (cardIndex == portList.Count - 1) {
                    endFun = CompleteRequestDealing;
                }
                // Each of the four writes uses the scanboard broadcast address for its sender and
                // port pair.
                Nova.Message.Common.PackageRequestWriteData request = Nova.Equipment.Protocol.TGProtocol.TGProtocolParser.SetGlobalBrightness(
                    _selectedPortName,
                    portList[cardIndex].SenderIndex,
                    portList[cardIndex].PortIndex,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    "SetBrightness",
                    false,
                    BrightnessInfo.Brightness,
                    null,
                    null);
                _serverProxy.SendRequestWriteData(request);
                CustomTransform.Delay(20, 1);

                request = Nova.Equipment.Protocol.TGProtocol.TGProtocolParser.SetRedBrightness(
                   _selectedPortName,
                    portList[cardIndex].SenderIndex,
                    portList[cardIndex].PortIndex,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    "SetBrightnessRed",
                    false,
                    BrightnessInfo.RBrightness,
                    null,
                    null);
                _serverProxy.SendRequestWriteData(request);
                CustomTransform.Delay(20, 1);

                request = Nova.Equipment.Protocol.TGProtocol.TGProtocolParser.SetGreenBrightness(
                     _selectedPortName,
                    portList[cardIndex].SenderIndex,
                    portList[cardIndex].PortIndex,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    "SetBrightnessGreen",
                    false,
                    BrightnessInfo.GBrightness,
                    null,
                    null);
                _serverProxy.SendRequestWriteData(request);
                CustomTransform.Delay(20, 1);

                // The blue write goes last so that, for the final entry, the handler fires on the
                // last request sent.
                request = Nova.Equipment.Protocol.TGProtocol.TGProtocolParser.SetBlueBrightness(
                     _selectedPortName,
                    portList[cardIndex].SenderIndex,
                    portList[cardIndex].PortIndex,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    "SetBrightnessBlue",
                    false,
                    BrightnessInfo.BBrightness,
                    null,
                    endFun);
                _serverProxy.SendRequestWriteData(request);

                // The method waits only once, after the final entry's four writes have been sent.
                if (cardIndex == portList.Count - 1) {
                    // Blocks for up to 20000 ms on the class-level auBright event. A timeout only
                    // logs.
                    if (!auBright.WaitOne(20000, false)) {
                        SystemLogCtrl.Error(string.Format("#sll >> ImagequlityEngineFunction >>SetBrightness >> 设置亮度超时！"));
                    }
                }
            }
        }

        /// <summary>
        /// 设置接收卡的硬件校正功能开关
        /// </summary>
        /// <param name="isOpen"></param>
        private void SetHWCorrectionSwitchState(bool isOpen) {
            // Switches CMOS chroma correction on or off on every port entry.
            // CompleteRequestDealing is attached only to the last entry's request. Nothing here
            // waits for an answer, so the finish log follows immediately after the last send call
            // returns.
            SystemLogCtrl.Error(String.Format("#sll >> ImagequalityEditFunction >>SetSelfTestModet>> " +
               "开始设置校正开关！"));
            List<ScreenPortAddrInfo> portList;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out portList);
            if (portList.Count < 1) {
                string str = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                this.UpdateRecv(str);
                System.Diagnostics.Debug.WriteLine("设置接收卡自测试画面RGB失败！");
                return;
            }
            for (int cardIndex = 0; cardIndex < portList.Count; cardIndex++) {
                CompletePackageRequestEventHandler endFun = null;
                if (cardIndex == portList.Count - 1) {
                    endFun = CompleteRequestDealing;
                }
                // isOpen picks the on or off state, and CorrectType.CmosChromaCorrect selects the
                // kind of correction.
                Nova.Message.Common.PackageRequestWriteData request = Nova.Equipment.Protocol.TGProtocol.TGProtocolParser.SetCorrectionOn(
                    _selectedPortName,
                    portList[cardIndex].SenderIndex,
                    portList[cardIndex].PortIndex,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    "SetCorrectionOn",
                    false,
                    isOpen,
                    CorrectType.CmosChromaCorrect,
                    false,
                    null,
                    endFun);
                _serverProxy.SendRequestWriteData(request);
            }
            SystemLogCtrl.Error(String.Format("#sll >> ImagequalityEditFunction >>SetSelfTestModet>> " +
                 "设置校正开关完成！"));
        }
        /// <summary>
        /// 灰度打图
        /// </summary>
        /// <param name="color">设置的颜色</param>
        /// <param name="val">传入的值</param>
        /// <returns></returns>
        private bool GrayScaleCreateImage(Color color, ushort val) {
            // val is split low byte first: 300 becomes 0x2C, 0x01. On a colour change, the other
            // two channels are first zeroed through SetGrayScaleState, and then the value is
            // written to the chosen channel. Channel 0 is red, 1 is green and 2 is blue. Color
            // equality also compares how the colour was made, so an ARGB-built red matches no
            // branch. Any colour other than the three named ones sends nothing and returns false,
            // yet still becomes _LastGrayColor.
            byte[] data = new byte[] { (byte)val, (byte)(val >> 8) };
            bool result = false;

            //需要判断是否之前打过图
            if (color != _LastGrayColor) {
                // Red clears channels 1 and 2 with two-byte zero arrays. If either clear fails,
                // the method returns false before the value is written.
                if (color == Color.Red) {
                    if (SetGrayScaleState(1, new byte[2]) && SetGrayScaleState(2, new byte[2]))//清空系数
                    {
                        result = true;
                    }
                    else
                        return false;
                }
                else if (color == Color.Green) {
                    if (SetGrayScaleState(0, new byte[2]) && SetGrayScaleState(2, new byte[2]))//清空系数
                    {
                        result = true;
                    }
                    else
                        return false;
                }
                else if (color == Color.Blue) {
                    if (SetGrayScaleState(0, new byte[2]) && SetGrayScaleState(1, new byte[2]))//清空系数
                    {
                        result = true;
                    }
                    else
                        return false;
                }

                // Updated only after the clears succeed. An early failure leaves the previous
                // colour in place, so the next call tries the clears again.
                _LastGrayColor = color;
            }
            // Runs on every call, including repeats of the same colour, which skip the clears and
            // write only this channel.
            if (color == Color.Red) {
                result = SetGrayScaleState(0, data);
            }
            else if (color == Color.Green) {
                result = SetGrayScaleState(1, data);
            }
            else if (color == Color.Blue) {
                result = SetGrayScaleState(2, data);
            }
            return result;
        }
        /// <summary>
        /// 灰度打图
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private bool WhiteGrayScaleCreateImage(int val) {
            // Writes the low 16 bits of val to all three channels in turn, stopping at the first
            // failure through short-circuit evaluation. Values above 65535 then send bits 16 to 23
            // as one byte per channel. Example: 74565 (0x12345) sends 0x45, 0x23 and then 0x01.
            // _LastGrayColor is not changed.
            bool re = false;
            byte[] p = new byte[] { (byte)val, (byte)(val >> 8) };
            if (SetGrayScaleState(0, p) && SetGrayScaleState(1, p) && SetGrayScaleState(2, p)) {
                re = true;
            }
            else {
                re = false;
            }
            // The upper byte is sent only when the 16-bit writes succeeded. Negative values never
            // reach this step.
            if (val > 65535 && re)//如果是22位的精细灰度，进行下一步方法
            {
                byte[] q = new byte[] { (byte)(val >> 16) };
                // All three channels get the same single byte, and the first failure ends the
                // chain.
                if (Set22bitGrayScaleState(0, q) && Set22bitGrayScaleState(1, q) && Set22bitGrayScaleState(2, q)) {
                    re = true;
                }
                else {
                    re = false;
                }
            }
            return re;
        }

        /// <summary>
        /// 设置屏体的灰度学习状态
        /// </summary>
        /// <param name="data">单双色sta系数</param>
        /// <returns></returns>
        private bool SetGrayScaleState(int colorType, byte[] data, bool iscreateImage = true) {
            // A null or empty data array returns false before any port lookup or send.
            if (data == null || data.Length < 1) {
                return false;
            }

            string str = string.Empty;
            // Starts as true, unlike the other setters, so a run in which every wait times out
            // returns true.
            bool re = true;
            List<ScreenPortAddrInfo> portList;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out portList);
            if (portList.Count < 1) {
                str = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                this.UpdateRecv(str);
                System.Diagnostics.Debug.WriteLine("设置接收卡自测试画面RGB失败！");
                return false;
            }
            AutoResetEvent waitForMoudelInfo = new AutoResetEvent(false);

            for (int cardIndex = 0; cardIndex < portList.Count; cardIndex++) {
                CompletePackageRequestEventHandler endFun = null;
                // On failure, the text shown to the user depends on iscreateImage: grayscale image
                // drawing or coefficient upload.
                endFun = delegate (object sender, Nova.Message.Common.CompletePackageRequestEventArgs e) {
                    if ((e.Request.PackResult == Nova.Message.Common.PackageResults.Success
                       && e.Request.CommResult == Nova.IO.Port.CommResults.Success)
                       && (e.Request.AckCode == 0)) {
                        re = true;
                    }
                    else {
                        if (iscreateImage) {
                            str = GetLanguageInfo("GrayScaleCreateImage", "灰阶打图：");
                            string fild = GetLanguageInfo("Fild", "失败");
                            this.UpdateRecv(str + fild);
                        }
                        else {
                            str = GetLanguageInfo("UploadGrayScaleCoef", "上传精细灰度系数：");
                            string fild = GetLanguageInfo("Fild", "失败");
                            this.UpdateRecv(str + fild);
                        }
                        re = false;
                        SystemLogCtrl.Error(String.Format(
                        "ImagequalityEdit >> SetGrayScaleState >> 灰度打图或上传系数 Faild!!!!!" +
                        "e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}",
                             e.Request.PackResult,
                             e.Request.CommResult,
                             e.Request.AckCode));
                    }
                    waitForMoudelInfo.Set();
                };
                Nova.Message.Common.PackageRequestWriteData request = null;
                // Drawing an image addresses the port broadcast address of each entry's sender, so
                // several entries on one sender repeat the same broadcast. Uploading coefficients
                // targets each entry's own port.
                if (iscreateImage) {
                    request = Nova.Equipment.Protocol.TGProtocol.TGProtocolParser.SetScannerGrayScale(
                        _selectedPortName,
                        portList[cardIndex].SenderIndex,
                        SystemAddress.PORT_BROADCAST_ADDRESS,
                        SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                        CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                         "",
                        false,
                        data,
                        colorType,
                        null,
                        endFun);
                }
                else {
                    request = Nova.Equipment.Protocol.TGProtocol.TGProtocolParser.SetScannerGrayScaleCoef(
                        _selectedPortName,
                        portList[cardIndex].SenderIndex,
                        portList[cardIndex].PortIndex,
                        SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                        CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                         "",
                        false,
                        data,
                        colorType,
                        null,
                        endFun);
                }

                _serverProxy.SendRequestWriteData(request);

                // Waits up to 2000 ms per entry. A timeout logs and continues, and a reported
                // failure returns false at once.
                if (!waitForMoudelInfo.WaitOne(2000, false)) {
                    SystemLogCtrl.Error(string.Format("#sll >> ImagequlityEngineFunction >>SetScannerRGBColor >>" +
                        " 灰度打图或上传系数超时！"));
                }
                else {
                    if (!re) {
                        return false;
                    }
                }
            }
            // The result is true unless the latest completed callback reported failure.
            return re;
        }

        /// <summary>
        /// 设置屏体的灰度学习状态(22位精细灰度)
        /// </summary>
        /// <param name="data">单双色sta系数</param>
        /// <returns></returns>
        private bool Set22bitGrayScaleState(int colorType, byte[] data) {
            // Same send-and-wait flow as the image branch of SetGrayScaleState, but uses the
            // 22-bit request. WhiteGrayScaleCreateImage passes it a single byte. A null or empty
            // array returns false before anything is sent.
            if (data == null || data.Length < 1) {
                return false;
            }

            string str = string.Empty;
            // Starting at true means timeouts on every entry still yield true.
            bool re = true;
            List<ScreenPortAddrInfo> portList;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out portList);
            if (portList.Count < 1) {
                str = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                this.UpdateRecv(str);
                System.Diagnostics.Debug.WriteLine("设置接收卡自测试画面RGB失败！");
                return false;
            }
            AutoResetEvent waitForMoudelInfo = new AutoResetEvent(false);

            for (int cardIndex = 0; cardIndex < portList.Count; cardIndex++) {
                CompletePackageRequestEventHandler endFun = null;
                endFun = delegate (object sender, Nova.Message.Common.CompletePackageRequestEventArgs e) {
                    if ((e.Request.PackResult == Nova.Message.Common.PackageResults.Success
                       && e.Request.CommResult == Nova.IO.Port.CommResults.Success)
                       && (e.Request.AckCode == 0)) {
                        re = true;
                    }
                    else {
                        str = GetLanguageInfo("GrayScaleCreateImage", "灰阶打图：");
                        string fild = GetLanguageInfo("Fild", "失败");
                        this.UpdateRecv(str + fild);
                        re = false;
                        SystemLogCtrl.Error(String.Format(
                        "ImagequalityEdit >> Set22bitGrayScaleState >> 灰度打图或上传系数 Faild!!!!!" +
                        "e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}",
                             e.Request.PackResult,
                             e.Request.CommResult,
                             e.Request.AckCode));
                    }
                    waitForMoudelInfo.Set();
                };
                // Sent to the port broadcast address of each entry's sender, with colorType
                // choosing the channel.
                Nova.Message.Common.PackageRequestWriteData request = Nova.Equipment.Protocol.TGProtocol.TGProtocolParser.SetScanner22bitGrayScale(
                    _selectedPortName,
                    portList[cardIndex].SenderIndex,
                    SystemAddress.PORT_BROADCAST_ADDRESS,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                     "",
                    false,
                    data,
                    colorType,
                    null,
                    endFun);
                _serverProxy.SendRequestWriteData(request);
                // A timeout logs and continues, and a reported failure ends the loop with false.
                if (!waitForMoudelInfo.WaitOne(2000, false)) {
                    SystemLogCtrl.Error(string.Format("#sll >> ImagequlityEngineFunction >>Set22bitGrayScaleState >>" +
                        " 灰度打图或上传系数超时！"));
                }
                else {
                    if (!re) {
                        return false;
                    }
                }
            }
            return re;
        }
        #endregion
    }
}
