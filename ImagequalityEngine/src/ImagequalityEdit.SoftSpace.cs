/*
 * Reads the 256-byte colour-management block back from hardware and mirrors its first two flag
 * bytes in the colour-management and gray-coefficient controls. It applies a named colour gamut by
 * copying it into the target entry, computing a nine-element coefficient set, sending it and
 * saving with code 13. It maps gamma-mode combo selections to bit-switch and gamma writes followed
 * by SaveToHardware, and converts gamut index bytes to names with a DCI-P3 fallback.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ImagequalityEngine.Properties;
using Newtonsoft.Json;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Log;
using Nova.Message;
using Nova.Windows.Forms;
namespace ImagequalityEngine
{
    /// <summary>
    /// 颜色管理
    /// </summary>
    public partial class ImagequalityEdit : Form
    {
        /// <summary>
        /// On a failed read only an error is logged and no control or field changes. On success the
        /// block is kept in _lastInfoList.softData, which must hold at least 256 bytes or
        /// Array.Copy throws.
        /// </summary>
        private void ReadTwoSoftSpace(byte colorIndex, bool isSecond = false)
        {
            byte[] reData;
            var len = 256;
            var ret = ReadColorManageCoefData(out reData, len, 1);
            if (ret)
            {
                SystemLogCtrl.Error($"#yx >> TcpServer >> ImagequalityEdit_Load  开始解析软件空间……");
                // Byte 0 and byte 1 are independent flags where only the value 5 counts as set.
                // For example, reData = {5, 0, ...} enables the colour group, disables the gray UI
                // with its button closed, and skips the ReadSoftSpace fallback.
                if (reData[0] == 5)
                {
                    groupBox_ColorMar.Enabled = true;
                    GetCoordBySoftwareSpace(reData);
                }
                else
                {
                    groupBox_ColorMar.Enabled = false;
                }

                if (reData[1] == 5)
                {
                    SetGrayUIEnable(true);
                    byte graySwith = ReadGrayCoeffSwitchStatue();
                    // Only 0x03 from the switch read counts as open; any other value shows the
                    // closed image.
                    if (graySwith == 0x03)
                    {
                        _isopenSGrayCoefficient2 = true;
                        button_SGrayCoefficient2.Image = Resources.btnopen;
                    }
                    else
                    {
                        _isopenSGrayCoefficient2 = false;
                        button_SGrayCoefficient2.Image = Resources.btnclose;
                    }
                }
                else
                {
                    _isopenSGrayCoefficient2 = false;
                    SetGrayUIEnable(false);
                    button_SGrayCoefficient2.Image = Resources.btnclose;
                }

                // The fallback runs only when neither flag is 5, and isSecond suppresses it.
                if (reData[0] != 5 && reData[1] != 5)
                {
                    if (!isSecond)
                        ReadSoftSpace(colorIndex, reData);
                }
                // The separate streamtem copy is what gets logged, apart from the buffer stored in
                // _lastInfoList.
                var streamtem = new byte[len];
                Array.Copy(reData, 0, streamtem, 0, len);
                Array.Copy(reData, 0, _lastInfoList.softData, 0, len);
                SetCoefLog(streamtem, "软件空间数据：");
            }
            else
            {
                SystemLogCtrl.Error($"#yx >> TcpServer >> ReadTwoSoftSpace  回读颜色管理256字节失败……");
            }
        }
        /// <summary>
        /// 设置色域并下发
        /// </summary>
        /// <param name="name"></param>
        /// <param name="closeColorGamut"></param>
        private void SetColourGamut(string name, bool closeColorGamut = false)
        {
            // The requested gamut comes from _colorGamuts, while the target and original entries
            // come from _colorCoordinatesSource, all matched by exact name.
            var colorGamut = _colorGamuts.Find(c => c.ColorGamutName == name);
            var targetColorGamut = _colorCoordinatesSource.Find(c => c.ColorGamutName == _targetName);

            var originalColorGamut = _colorCoordinatesSource.Find(c => c.ColorGamutName == _originalName);
            // For LED.recommend the blue LED coordinates are overwritten from the original gamut
            // and saved. Both lookups must succeed here, because Find returns null and the member
            // access would throw.
            if (name == "LED.recommend")
            {
                var colorItemLed = colorGamut.ColorItemList.Find(c => c.ColLedType == LedType.BlueLed);
                var colorItemorg = originalColorGamut.ColorItemList.Find(c => c.ColLedType == LedType.BlueLed);

                colorItemLed.LedCx = colorItemorg.LedCx;
                colorItemLed.LedCy = colorItemorg.LedCy;

                SaveColorGamutInfo();
            }
            // A missing target entry is created so CopyTo has a destination. It gets its name only
            // when the requested gamut is found.
            if (targetColorGamut == null)
            {
                targetColorGamut = new ColorGamut();
                _colorCoordinatesSource.Add(targetColorGamut);
            }

            // If the name is not found, coef stays nine zeros and _curOriginalName keeps its
            // previous value.
            var coef = new short[9];
            if (colorGamut != null)
            {
                colorGamut.CopyTo(targetColorGamut);
                targetColorGamut.ColorGamutName = _targetName;
                coef = GetCoefByColorGamut(originalColorGamut, colorGamut);
                _curOriginalName = colorGamut.ColorGamutName;
            }

            // Closing writes only coordinate data and disables the adjust matrix; no coefficients
            // are sent.
            if (closeColorGamut)
            {
                var streamData = GetDataByCoord();
                SetColorManageCoefData(streamData);
                SetColorAdjustMatrixAndEnableNew(false);
                SaveToHardware(13);
            }
            else
            {
                SendCoef(coef);
                // _curOriginalName was just set to the requested name, so this matches the earlier
                // LED.recommend check whenever the gamut was found.
                if (_curOriginalName == "LED.recommend")
                {
                    SetColorAdjustMatrixAndDataNew(20);//把灯珠坐标一起置为默认值
                }
                else
                {
                    SetColorAdjustMatrixAndEnableNew(true);
                }
                var streamData = GetDataByCoord();
                SetColorManageCoefData(streamData);
                SaveToHardware(13);
            }
        }

        /// <summary>
        /// Invoke blocks until the UI thread finishes the re-entered call. The gamut list, the type
        /// and the hardware data therefore load in this order on the UI thread.
        /// </summary>
        private void DoEvent2()
        {
            if (!InvokeRequired)
            {
                var colorInList = GetColorGamutInfo();
                LoadColorManageType2(colorInList);
                ReadHardwareData2();
            }
            else
            {
                Invoke(new Action(() => { DoEvent2(); }));
            }
        }

        /// <summary>
        /// Wraps both gamuts in DoubleColorGamutPARM and delegates to ICCMatrixCoef, whose out
        /// parameter assigns WhiteLumRatio.
        /// </summary>
        private void ConvertCoef(short[] pMatTRCCoef, out double WhiteLumRatio,
            ColorGamutPARM OrgColorGamut, ColorGamutPARM LEDColorGamut, OnePointLxy TargetTemp, OnePointLxy TestTemp)
        {
            var orgTem = new DoubleColorGamutPARM(OrgColorGamut);
            var ledTem = new DoubleColorGamutPARM(LEDColorGamut);
            ICCMatrixCoef(pMatTRCCoef, out WhiteLumRatio, orgTem, ledTem, TargetTemp, TestTemp);
        }


        /// <summary>
        /// 索引 转 色域
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private string IndexToColorGamutType(byte index)
        {
            // Each enum value is cast to byte before comparison, so the match is on the low byte.
            // An index that matches no member returns "DCIP3".
            foreach (
                ColorGamutType value in
                Enum.GetValues(typeof(ColorGamutType)).Cast<ColorGamutType>())
            {
                if ((byte)value == index)
                {
                    return value.ToString();
                }
            }
            return ColorGamutType.DCIP3.ToString();
        }

        private string ConvertColorGamutStr(byte index)
        {
            // The default also covers 0x03 and every unlisted code, for example 0x00, 0x05 or
            // 0x06, which all yield "DCI-P3".
            string str = "DCI-P3";

            switch (index)
            {
                case 0x01:
                    str = "BT.709";
                    break;
                case 0x02:
                    str = "BT.2020";
                    break;
                case 0x03:
                    str = "DCI-P3";
                    break;
                case 0x04:
                    str = "LED.709";
                    break;
                case 0x07:
                    str = "sRGB";
                    break;
                case 0x08:
                    str = "NSTC";
                    break;
                case 0x09:
                    str = "PAL";
                    break;
                case 0x0A:
                    str = "AdobeRGB";
                    break;
                case 0x0B:
                    str = "LEDCIE";
                    break;
                default:
                    break;
            }

            return str;
        }

        private void comboBox_GammaMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing happens with no selection or while _isopen22bit2 is false.
            if (comboBox_GammaMode.SelectedIndex > -1)
            {
                if (_isopen22bit2)
                {
                    button_22bit2.Image = Resources.btnopen;

                    // Any null in the property chain gives null, which differs from SM16825, so
                    // the generic path is taken.
                    if (_lastInfoList?.ScanBdProp?.StandardLedModuleProp?.DriverChipType != ChipType.SM16825)
                    {
                        // On the generic path index 2 means the Gamma 2.2 default. Any other index
                        // goes through the 18-bit gamma write and saves codes 1 and 3.
                        if (comboBox_GammaMode.SelectedIndex == 2)
                        {
                            SetGrayFist();
                        }
                        else
                        {
                            Set18BitGamma2(comboBox_GammaMode.SelectedIndex);
                            SetXbitSwitchStatue((byte)BitControlSwitchControlEnum.SpecifyBitValid);
                            SaveToHardware(1);
                            SaveToHardware(3);
                        }
                    }
                    else
                    {
                        Set2053_22bit(comboBox_GammaMode.SelectedIndex);
                    }
                }
            }
        }

        private void Set2053_22bit(int index)
        {
            if (index == 0)
            {
                Set18BitGamma2(comboBox_GammaMode.SelectedIndex);
                SetXbitSwitchStatue((byte)BitControlSwitchControlEnum.SpecifyBitValid);
                SaveToHardware(1);
                SaveToHardware(3);
            }
            else
            {
                SetGrayFist((byte)index);
            }
        }

        /// <summary>
        /// 默认参数Gamma2.2
        /// </summary>
        private void SetGrayFist()
        {
            // The switch is put in UnionBitValid while the gamma mode is written and then returned
            // to SpecifyBitValid. Only code 1 is saved, unlike the 18-bit path, and this overload
            // behaves the same as SetGrayFist(2).
            SetXbitSwitchStatue((byte)BitControlSwitchControlEnum.UnionBitValid);
            SetGammaMode(2);
            SetXbitSwitchStatue((byte)BitControlSwitchControlEnum.SpecifyBitValid);
            SaveToHardware(1);
        }

        /// <summary>
        /// 设置Gamma2.2模式
        /// </summary>
        /// <param name="gammaMode">Gamma模式索引</param>
        private void SetGrayFist(byte gammaMode)
        {
            // Same switch sequence as the parameterless overload, using the caller's mode.
            SetXbitSwitchStatue((byte)BitControlSwitchControlEnum.UnionBitValid);
            SetGammaMode(gammaMode);
            SetXbitSwitchStatue((byte)BitControlSwitchControlEnum.SpecifyBitValid);
            SaveToHardware(1);
        }


        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal; the base Form disposal
            // always runs afterwards.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
