/*
 * Turns data read back from scan boards into the chip property objects of a ScanBoardProperty, and
 * backs up and writes gamma settings for the selected screen. Parse2065RegToUshort splits an
 * interleaved ICN2065 register block into red, green, blue and V arrays. It then calls
 * ConvertDataAndProp, which copies clock, DCLK count and gain values from the per-channel chip
 * properties onto the board-level fields. GetGammaBackUpInfo reads the live parameters of one
 * responding board into _scanBoardGammaBackUp. The SetGrayPriorityGammaInfo overloads and
 * SetGammaMode send write packets through _serverProxy to every scan board on a sender port via
 * the broadcast address.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Correction;
using Nova.LCT.GigabitSystem.Log;
using Nova.LCT.GigabitSystem.PollingScannerRegister;
using Nova.Message.Common;
using Nova.Windows.Forms;
using Nova.Equipment.Protocol.TGProtocol;

namespace ImagequalityEngine
{
    /// <summary>
    /// 校正编辑页面类
    /// </summary>
    public partial class ImagequalityEdit : Form
    {
        /// <summary>
        /// The input holds one 8-byte record per register index: bytes 0-1 are red, 2-3 green, 4-5
        /// blue and 6-7 V, each little-endian. data must therefore hold at least RegLength*8 bytes
        /// and at least 215, because of the fixed reads at 198, 206 and 214. For example, record 2
        /// starts at byte 16, so if data[16]=0x34 and data[17]=0x12, red register 2 becomes 0x1234.
        /// </summary>
        private void Parse2065RegToUshort(byte[] data, ScanBoardProperty _scanBdProperty)
        {
            // An existing ChipPropey is kept and used from here on through `as` casts to
            // ChipICN2065RGBVExtendProperty; a new object is made only when none exists.
            if (_scanBdProperty.ChipPropey == null)
            {
                _scanBdProperty.ChipPropey = new ChipICN2065RGBVExtendProperty();
            }
            // The V values come from slot 6-7 of each record. Right after this, the V slot bytes
            // of records 24, 25 and 26 (offsets 198, 206 and 214) are also passed to
            // GetCompensationEnable, which sets the first-sweep dark compensation enable for red,
            // green and blue.
            ushort[] vRedRegValueArray = new ushort[ChipICN2065ExtendProperty.RegLength];
            for (int i = 0; i < ChipICN2065ExtendProperty.RegLength; i++)
            {
                vRedRegValueArray[i] = data[i * 8 + 6 + 0];
                // The high byte is shifted left by 8 and added to the low byte already stored,
                // which rebuilds a 16-bit value from two bytes without overflow.
                vRedRegValueArray[i] += (ushort)((data[i * 8 + 7 + 0] << 8));
            }
            (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).VRedProperty.RegValue = vRedRegValueArray;
            (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).VRedProperty.IsAdvancedMode = true;//2065板卡V有93寄存器.
            (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).RedProperty.FineTuningTheFirstSweepDarkCompensationEnable = GetCompensationEnable(data[198]);
            (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).GreenProperty.FineTuningTheFirstSweepDarkCompensationEnable = GetCompensationEnable(data[206]);
            (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).BlueProperty.FineTuningTheFirstSweepDarkCompensationEnable = GetCompensationEnable(data[214]);

            // Red uses slot 0-1 of each record; green and blue below use slots 2-3 and 4-5.
            ushort[] redRegValueArray = new ushort[ChipICN2065ExtendProperty.RegLength];
            for (int i = 0; i < ChipICN2065ExtendProperty.RegLength; i++)
            {
                redRegValueArray[i] = data[i * 8 + 0];
                redRegValueArray[i] += (ushort)((data[i * 8 + 1 + 0] << 8));
            }
            // Red's IsAdvancedMode is saved before being forced to true. After ConvertDataAndProp,
            // this one saved value is written to all four channels, including V. So every channel
            // ends up with red's prior mode, whatever mode it had before.
            bool hasVSharpData = (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).RedProperty.IsAdvancedMode;
            (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).RedProperty.IsAdvancedMode = true;
            (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).RedProperty.RegValue = redRegValueArray;
            ushort[] greenRegValueArray = new ushort[ChipICN2065ExtendProperty.RegLength];
            for (int i = 0; i < ChipICN2065ExtendProperty.RegLength; i++)
            {
                greenRegValueArray[i] = data[i * 8 + 2 + 0];
                greenRegValueArray[i] += (ushort)((data[i * 8 + 3 + 0] << 8));
            }
            (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).GreenProperty.IsAdvancedMode = true;
            (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).GreenProperty.RegValue = greenRegValueArray;
            ushort[] blueRegValueArray = new ushort[ChipICN2065ExtendProperty.RegLength];
            for (int i = 0; i < ChipICN2065ExtendProperty.RegLength; i++)
            {
                blueRegValueArray[i] = data[i * 8 + 4 + 0];
                blueRegValueArray[i] += (ushort)((data[i * 8 + 5 + 0] << 8));
            }
            (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).BlueProperty.IsAdvancedMode = true;
            (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).BlueProperty.RegValue = blueRegValueArray;
            // This call runs while all four channels are in advanced mode, with the new register
            // arrays already set. The modes are restored only afterwards, so this order must be
            // kept.
            ConvertDataAndProp(_scanBdProperty);

            (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).RedProperty.IsAdvancedMode = hasVSharpData;
            (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).GreenProperty.IsAdvancedMode = hasVSharpData;
            (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).BlueProperty.IsAdvancedMode = hasVSharpData;
            (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).VRedProperty.IsAdvancedMode = hasVSharpData;
        }

        /// <summary>
        /// 数据和属性进行转换
        /// </summary>
        /// <param name="_scanBdProperty"></param>
        private void ConvertDataAndProp(ScanBoardProperty _scanBdProperty)
        {
            // Acts only on ICND2055 and ICN2065 boards; a null property or any other chip type
            // leaves everything unchanged. The two branches do the same work, differing only in
            // the RGBV property type that ChipPropey is cast to. Red is the one source for the
            // GCLK P/M/N and group fields.
            if (_scanBdProperty != null && _scanBdProperty.StandardLedModuleProp.DriverChipType == ChipType.ICND2055)
            {
                //统一把GCLK相关数据赋值给其他的。
                _scanBdProperty.GclkFreqP = (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).RedProperty.GclkFreqP;
                _scanBdProperty.GclkFreqM = (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).RedProperty.GclkFreqM;
                _scanBdProperty.GclkFreqN = (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).RedProperty.GclkFreqN;
                _scanBdProperty.RefNumPerVs = (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).RedProperty.Group_Num;
                // The result is 125 / DclkUnitCycle * P / (M * N), computed in double and then
                // cast to float. Example: DclkUnitCycle=5, P=4, M=2, N=1 gives 125/5=25, 25*4=100,
                // 100/2=50. Because 125d makes the sum double, a zero divisor gives infinity
                // instead of throwing.
                _scanBdProperty.GCLKRate2055 = (float)(125d / _scanBdProperty.DclkUnitCycle * _scanBdProperty.GclkFreqP / (_scanBdProperty.GclkFreqM * _scanBdProperty.GclkFreqN));

                _scanBdProperty.GclkNumFor2055 = (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).RedProperty.GclkNum;
                // The initial DCLK count is the largest of the three channels'
                // DclkNumPerScanRegPart values. The next line finishes that maximum, and
                // RowChangePoint is then added to it. Example: red 40, green 52, blue 48 gives 52;
                // with RowChangePoint 3, DclkNumFor2055 is 55.
                int iInitDclkNumPerScanRegPart = (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).RedProperty.DclkNumPerScanRegPart > (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).GreenProperty.DclkNumPerScanRegPart ? (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).RedProperty.DclkNumPerScanRegPart : (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).GreenProperty.DclkNumPerScanRegPart;
                iInitDclkNumPerScanRegPart = iInitDclkNumPerScanRegPart > (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).BlueProperty.DclkNumPerScanRegPart ? iInitDclkNumPerScanRegPart : (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).BlueProperty.DclkNumPerScanRegPart;
                _scanBdProperty.DclkNumFor2055 = iInitDclkNumPerScanRegPart + _scanBdProperty.RowChangePoint;

                //通道内增益   
                ushort redGain = 0;
                ushort greenGain = 0;
                ushort blueGain = 0;
                // Each channel's register-29 value is copied into a local and passed by ref with
                // the flag true, so TwentyEightRegValueConvert fills in the gain. Any change it
                // makes to the register value lands in the local and is then dropped.
                ushort twentyNineRegValue = (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).RedProperty.TwentyNineRegValue;
                (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).RedProperty.TwentyEightRegValueConvert(true, ref twentyNineRegValue, ref redGain);
                ushort twentyNineRegValue1 = (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).GreenProperty.TwentyNineRegValue;
                (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).GreenProperty.TwentyEightRegValueConvert(true, ref twentyNineRegValue1, ref greenGain);
                ushort twentyNineRegValue2 = (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).BlueProperty.TwentyNineRegValue;
                (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).BlueProperty.TwentyEightRegValueConvert(true, ref twentyNineRegValue2, ref blueGain);
              
                // The gains are written both to the board-level fields and back to each channel's
                // Gain, so the two places agree after conversion.
                _scanBdProperty.RedGain = redGain;
                _scanBdProperty.GreenGain = greenGain;
                _scanBdProperty.BlueGain = blueGain;

                (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).RedProperty.Gain = redGain;
                (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).GreenProperty.Gain = greenGain;
                (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).BlueProperty.Gain = blueGain;

            }
            else if (_scanBdProperty != null && _scanBdProperty.StandardLedModuleProp.DriverChipType == ChipType.ICN2065)
            {
                //统一把GCLK相关数据赋值给其他的。
                _scanBdProperty.GclkFreqP = (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).RedProperty.GclkFreqP;
                _scanBdProperty.GclkFreqM = (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).RedProperty.GclkFreqM;
                _scanBdProperty.GclkFreqN = (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).RedProperty.GclkFreqN;
                _scanBdProperty.RefNumPerVs = (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).RedProperty.Group_Num;
                // This is the same clock formula as the ICND2055 branch, with the same
                // zero-divisor behaviour, but it reads from the ICN2065 property type.
                _scanBdProperty.GCLKRate2055 = (float)(125d / _scanBdProperty.DclkUnitCycle * _scanBdProperty.GclkFreqP / (_scanBdProperty.GclkFreqM * _scanBdProperty.GclkFreqN));

                _scanBdProperty.GclkNumFor2055 = (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).RedProperty.GclkNum;
                // As in the ICND2055 branch, this takes the largest per-channel DCLK count, and
                // RowChangePoint is added after it.
                int iInitDclkNumPerScanRegPart = (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).RedProperty.DclkNumPerScanRegPart > (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).GreenProperty.DclkNumPerScanRegPart ? (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).RedProperty.DclkNumPerScanRegPart : (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).GreenProperty.DclkNumPerScanRegPart;
                iInitDclkNumPerScanRegPart = iInitDclkNumPerScanRegPart > (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).BlueProperty.DclkNumPerScanRegPart ? iInitDclkNumPerScanRegPart : (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).BlueProperty.DclkNumPerScanRegPart;
                _scanBdProperty.DclkNumFor2055 = iInitDclkNumPerScanRegPart + _scanBdProperty.RowChangePoint;

                //通道内增益   
                ushort redGain = 0;
                ushort greenGain = 0;
                ushort blueGain = 0;
                // The register-29 values go through TwentyEightRegValueConvert just as in the
                // ICND2055 branch, and the gains are stored on both the board and the channels.
                ushort twentyNineRegValue = (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).RedProperty.TwentyNineRegValue;
                (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).RedProperty.TwentyEightRegValueConvert(true, ref twentyNineRegValue, ref redGain);
                ushort twentyNineRegValue1 = (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).GreenProperty.TwentyNineRegValue;
                (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).GreenProperty.TwentyEightRegValueConvert(true, ref twentyNineRegValue1, ref greenGain);
                ushort twentyNineRegValue2 = (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).BlueProperty.TwentyNineRegValue;
                (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).BlueProperty.TwentyEightRegValueConvert(true, ref twentyNineRegValue2, ref blueGain);
             
                _scanBdProperty.RedGain = redGain;
                _scanBdProperty.GreenGain = greenGain;
                _scanBdProperty.BlueGain = blueGain;

                (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).RedProperty.Gain = redGain;
                (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).GreenProperty.Gain = greenGain;
                (_scanBdProperty.ChipPropey as ChipICN2065RGBVExtendProperty).BlueProperty.Gain = blueGain;

            }
        }

        /// <summary>
        /// Runs only when ChipPropey is a ChipGW6808ExtendProperty and does nothing otherwise.
        /// Bytes 0 to 31 go one by one into ConfigValue1 to ConfigValue32, so data needs at least
        /// 32 bytes. The array itself is kept as ConfigArray; since arrays are reference types,
        /// later changes to data will show through it.
        /// </summary>
        private void GetGW6808Config(byte[] data, ScanBoardProperty _scanBdProperty)
        {
            if ((_scanBdProperty != null) && (_scanBdProperty.ChipPropey is ChipGW6808ExtendProperty))
            {
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue1 = data[0];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue2 = data[1];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue3 = data[2];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue4 = data[3];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue5 = data[4];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue6 = data[5];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue7 = data[6];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue8 = data[7];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue9 = data[8];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue10 = data[9];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue11 = data[10];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue12 = data[11];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue13 = data[12];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue14 = data[13];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue15 = data[14];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue16 = data[15];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue17 = data[16];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue18 = data[17];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue19 = data[18];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue20 = data[19];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue21 = data[20];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue22 = data[21];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue23 = data[22];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue24 = data[23];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue25 = data[24];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue26 = data[25];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue27 = data[26];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue28 = data[27];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue29 = data[28];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue30 = data[29];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue31 = data[30];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigValue32 = data[31];
                (_scanBdProperty.ChipPropey as ChipGW6808ExtendProperty).ConfigArray = data;
            }
        }

        /// <summary>
        /// Returns true only when both the package result and the communication result are
        /// Successful; any other combination returns false.
        /// </summary>
        private bool VerifyRequestPackageIsOk(PackageBase requestpack)
        {
            if (requestpack.PackResult == PackageResults.Successful && requestpack.PackResult == PackageResults.Successful && requestpack.CommResult == Nova.IO.Port.CommResults.Successful)
            {
                return true;
            }
            return false;
        }
        #region 灰度优先

        /// <summary>
        /// 获取接收卡Gamma,亮度,三通道亮度的原始数据备份到程序备份变量中
        /// </summary>
        /// <returns></returns>
        private bool GetGammaBackUpInfo()
        {
            // Reads the board's live parameters and backs them up. Every failure path returns
            // false and leaves _scanBoardGammaBackUp as it was, because the backup object is
            // replaced only after a successful read.
            bool result = false;
            // Finds a responding scan board on the selected screen; its sender, port and scanner
            // indices address the read below.
            PollingScannerRegisterAccessor.PackInfo info = GetAliveScan(_ledDisplayInfoList[_curSelectScreenIndex]);
            if (info == null)
            {
                // If no responding board is found, the failure is logged and a localized warning
                // box is shown.
                SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> ImagequalityEdit_Load  获取活动状态接收卡参数失败"));
                string strFindSenderFail = GetLanguageInfo("GetScanerFileFild", "获取接收卡参数失败！");
                CustomMessageBox.ShowCustomMessageBox(this, strFindSenderFail, "", MessageBoxButtons.OK, Nova.Windows.Forms.MessageBoxIconType.Warning);
                return false;
            }
            //获取接受卡参数
            Nova.LCT.GigabitSystem.Correction.ScreenRequestParam coefCallBackParam = new Nova.LCT.GigabitSystem.Correction.ScreenRequestParam();
            coefCallBackParam.ScreenIndex = _curSelectScreenIndex;
            coefCallBackParam.ComPort = SelectedPortName;
            coefCallBackParam.SenderIndex = info.Sender;
            coefCallBackParam.Port = info.Port;
            coefCallBackParam.RecvCardIndex = info.Scanner;
            CorrectionEnterParam enterParam = null;
            try
            {
                // A false return gets a log entry and a warning box, while an exception gets a log
                // entry only, with no message shown. Both return false.
                result = _coefManger.GetOnlineParamFromHardware(coefCallBackParam, out enterParam);
                if (result == false)
                {
                    SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> ImagequalityEdit_Load  获取接收卡参数失败"));
                    string strFindSenderFail = GetLanguageInfo("GetScanerFileFild", "获取接收卡参数失败！");
                    CustomMessageBox.ShowCustomMessageBox(this, strFindSenderFail, "", MessageBoxButtons.OK, Nova.Windows.Forms.MessageBoxIconType.Warning);
                    return false;
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> ImagequalityEdit_Load error:{0}", ex.Message));
                return false;
            }
            //获取到原始值只要Gamma,亮度,以及三通道亮度数据
            _scanBoardGammaBackUp = new ScanBoardGammaBackUpInfo();
            // RecvCardParam is read by position: index 0 is gamma, 1 is overall brightness, and 2
            // to 4 are red, green and blue brightness. It must hold at least five entries.
            _scanBoardGammaBackUp.GammaValue = enterParam.RecvCardParam[0];
            _scanBoardGammaBackUp.Brightness = enterParam.RecvCardParam[1];
            _scanBoardGammaBackUp.RBrightness = enterParam.RecvCardParam[2];
            _scanBoardGammaBackUp.GBrightness = enterParam.RecvCardParam[3];
            _scanBoardGammaBackUp.BBrightness = enterParam.RecvCardParam[4];
            // Both the normal and the extended 8-bit gamma tables are kept for each color channel.
            _scanBoardGammaBackUp.RedGamma = enterParam.Red8BitGamma;
            _scanBoardGammaBackUp.ExtendRedGamma = enterParam.ExtendRed8BitGamma;
            _scanBoardGammaBackUp.GreenGamma = enterParam.Green8BitGamma;
            _scanBoardGammaBackUp.ExtendGreenGamma = enterParam.ExtendGreen8BitGamma;
            _scanBoardGammaBackUp.BlueGamma = enterParam.Blue8BitGamma;
            _scanBoardGammaBackUp.ExtendBlueGamma = enterParam.ExtendBlue8BitGamma;

            // Each table read back is written to the coefficient log with its label.
            this.SetCoefLog(enterParam.Red8BitGamma, "回读到的红色gamma为：");
            this.SetCoefLog(enterParam.ExtendRed8BitGamma, "回读到的红色扩展gamma为：");
            this.SetCoefLog(enterParam.Green8BitGamma, "回读到的绿色gamma为：");
            this.SetCoefLog(enterParam.ExtendGreen8BitGamma, "回读到的绿色扩展gamma为：");
            this.SetCoefLog(enterParam.Blue8BitGamma, "回读到的蓝色gamma为：");
            this.SetCoefLog(enterParam.ExtendBlue8BitGamma, "回读到的蓝色扩展gamma为：");
            return true;
        }

        /// <summary>
        /// Sends a gamma table taken from a file to every scan board on one sender port, using the
        /// broadcast address and the simple-file timeout. The return value of SendRequestWriteFile
        /// is not checked here.
        /// </summary>
        private void SetGrayPriorityGammaInfo(string commPort, ScreenPortAddrInfo screenPort, string filePath)
        {
            PackageRequestWriteFile requestFile = TGProtocolParser.SetRedGammaTable(commPort, screenPort.SenderIndex, screenPort.PortIndex,SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT, "", false, filePath, 0, null, null);
            _serverProxy.SendRequestWriteFile(requestFile);
        }

        /// <summary>
        /// This overload sends the same kind of gamma table from an in-memory byte array instead of
        /// a file path. It is also broadcast and its result is not checked.
        /// </summary>
        private void SetGrayPriorityGammaInfo(string commPort, ScreenPortAddrInfo screenPort, byte[] data)
        {
            PackageRequestWriteData requestFile = TGProtocolParser.SetRedGammaTableData(commPort, screenPort.SenderIndex, screenPort.PortIndex,SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT, "", false, data, null, null, true);
            _serverProxy.SendRequestWriteData(requestFile);
        }
        
        private void SetGammaMode(byte GammaMode)
        {
            // The mode is ORed with 0x50 before sending, so the bits of 0x50 are always set. For
            // example, a mode of 0x02 is sent as 0x52.
            GammaMode = (byte)(GammaMode | 0x50);
            string ss = "";
            // With no display list, nothing is sent.
            if (LEDDisplayInfoList == null)
            {
                return;
            }
            List<ScreenPortAddrInfo> currentScreenPortAddrInfoList;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out currentScreenPortAddrInfoList);
            // An empty port list only reports a message. The loop below then runs zero times, so
            // no packets go out.
            if (currentScreenPortAddrInfoList.Count < 1)
            {
                ss = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                UpdateRecv(ss);
                Debug.WriteLine("获取屏体信息失败！");
            }
            // One mode packet is sent per sender and port pair of the selected screen, each
            // broadcast to all scan boards on that port over _selectedPortName.
            for (int i = 0; i < currentScreenPortAddrInfoList.Count; i++)
            {
                PackageRequestWriteData requestWrite = TGProtocolParser.SetXbitGammaMode(_selectedPortName, currentScreenPortAddrInfoList[i].SenderIndex, currentScreenPortAddrInfoList[i].PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", false, GammaMode, null,null);
                _serverProxy.SendRequestWriteData(requestWrite);
            }
        }

        #endregion
    }
}
