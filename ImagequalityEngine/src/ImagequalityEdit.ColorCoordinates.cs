/*
 * Converts between a 256-byte data block and two four-colour gamuts, an original and a target, and
 * drives the form's colour-management controls from them. Each colour holds chromaticity x, y and
 * a luminance. Incoming bytes go through SetColorCoordinatesSource, which rebuilds the shared
 * _colorCoordinatesSource list, sets the two flag fields and records the current original-gamut
 * name. GetCoordBySoftwareSpace then syncs the combo box, colour temperature and drawing panel
 * from that state. The GetData methods reverse the path, encoding the list or caller-given gamuts
 * back into the same offsets. GetCoefByColorGamut feeds two gamuts and their white points to
 * ConvertCoef.
 */
namespace ImagequalityEngine
{
    using Nova.LCT.GigabitSystem.Common;
    using Nova.LCT.GigabitSystem.Log;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;

    public partial class ImagequalityEdit : Form
    {
        /// <summary>
        /// Builds the input gamut and white point from color and the output ones from originalInfo,
        /// then lets ConvertCoef fill the nine coefficients; the temperature returned through temp
        /// is not used here. Both lists must contain a red, green, blue and white item, because
        /// Find yields null for an absent type and its properties are read straight away.
        /// </summary>
        private short[] GetCoefByColorGamut(ColorGamut originalInfo, ColorGamut color)
        {
            // Stays all zeros when the guard below returns early, so a null or incomplete target
            // gamut yields nine zero coefficients.
            short[] coef = new short[9];


            if (color == null || color.ColorItemList.Count != 4)
            {
                return coef;
            }

            double temp;
            ColorGamutPARM inColorGmt = new ColorGamutPARM
            {
                Red_x = color.ColorItemList.Find(c => c.ColLedType == LedType.RedLed).LedCx,
                Red_y = color.ColorItemList.Find(c => c.ColLedType == LedType.RedLed).LedCy,
                Green_x = color.ColorItemList.Find(c => c.ColLedType == LedType.GreenLed).LedCx,
                Green_y = color.ColorItemList.Find(c => c.ColLedType == LedType.GreenLed).LedCy,
                Blue_x = color.ColorItemList.Find(c => c.ColLedType == LedType.BlueLed).LedCx,
                Blue_y = color.ColorItemList.Find(c => c.ColLedType == LedType.BlueLed).LedCy
            };

            // The white item supplies both the white point and its luminance L.
            OnePointLxy inOnePointLxy = new OnePointLxy
            {
                x = color.ColorItemList.Find(c => c.ColLedType == LedType.WhiteLed).LedCx,
                y = color.ColorItemList.Find(c => c.ColLedType == LedType.WhiteLed).LedCy,
                L = color.ColorItemList.Find(c => c.ColLedType == LedType.WhiteLed).LedLum
            };

            ColorGamutPARM outColorGmt = new ColorGamutPARM
            {
                Red_x = originalInfo.ColorItemList.Find(c => c.ColLedType == LedType.RedLed).LedCx,
                Red_y = originalInfo.ColorItemList.Find(c => c.ColLedType == LedType.RedLed).LedCy,
                Green_x = originalInfo.ColorItemList.Find(c => c.ColLedType == LedType.GreenLed).LedCx,
                Green_y = originalInfo.ColorItemList.Find(c => c.ColLedType == LedType.GreenLed).LedCy,
                Blue_x = originalInfo.ColorItemList.Find(c => c.ColLedType == LedType.BlueLed).LedCx,
                Blue_y = originalInfo.ColorItemList.Find(c => c.ColLedType == LedType.BlueLed).LedCy
            };

            OnePointLxy outOnePointLxy = new OnePointLxy
            {
                x = originalInfo.ColorItemList.Find(c => c.ColLedType == LedType.WhiteLed).LedCx,
                y = originalInfo.ColorItemList.Find(c => c.ColLedType == LedType.WhiteLed).LedCy,
                L = originalInfo.ColorItemList.Find(c => c.ColLedType == LedType.WhiteLed).LedLum
            };
            // coef is filled in place, which is why the same array is returned below.
            ConvertCoef(coef, out temp, inColorGmt, outColorGmt, inOnePointLxy, outOnePointLxy);

            return coef;
        }

        /// <summary>
        /// Blocks of 95 bytes or fewer are ignored, because the last record read ends at index 95.
        /// </summary>
        private void GetCoordBySoftwareSpace(byte[] data)
        {
            if (data.Length > 95)
            {
                // Must run first: it rebuilds _colorCoordinatesSource and sets _curOriginalName,
                // which the loop below compares against each combo item.
                this.SetColorCoordinatesSource(data);
                // When this returns true, the combo item whose name matches the current original
                // gamut is selected; otherwise the controls fall back to index 0.
                if (this.ReadAdjustMatrixAndEnable())
                {
                    for (int i = 0; i < this.comboBox_colorManageType2.Items.Count; i++)
                    {
                        ColorGamutModel colorGamutModel = (ColorGamutModel)this.comboBox_colorManageType2.Items[i];
                        if (colorGamutModel.name == this._curOriginalName)
                        {
                            // Bytes 88..91 are the target white point's x and y, so the
                            // temperature shown is derived from that white point.
                            this.SetColorTemperature((float)ColorManageConvert.CovertToDouble(data[89], data[88]), (float)ColorManageConvert.CovertToDouble(data[91], data[90]));
                            // The handler is detached while SelectedIndex is set in code, so the
                            // change does not run the user-selection logic; it is reattached after
                            // drawing, and the else branch keeps the same pairing.
                            this.comboBox_colorManageType2.SelectedIndexChanged -= new EventHandler(this.comboBox_colorManageType2_SelectedIndexChanged);
                            this.comboBox_colorManageType2.SelectedIndex = colorGamutModel.index;
                            this.SetOrinalControlEnable(true);
                            // Index 0 counts as the closed state: a match at index 0 gives isClose
                            // true and the panel draws the original gamut only, while a match at
                            // index 2 gives false and the gamut is reset and redrawn.
                            bool isClose = (colorGamutModel.index != 0) ? false : true;
                            this.DrawPanle(isClose);
                            this.comboBox_colorManageType2.SelectedIndexChanged += new EventHandler(this.comboBox_colorManageType2_SelectedIndexChanged);
                            // Stops at the first name match; if no item matches, nothing on the
                            // form changes.
                            break;
                        }
                    }
                }
                else
                {
                    // Falls back to the first entry, disables the temperature controls and
                    // restores the original gamut and temperature before drawing the closed panel.
                    this.comboBox_colorManageType2.SelectedIndexChanged -= new EventHandler(this.comboBox_colorManageType2_SelectedIndexChanged);
                    this.comboBox_colorManageType2.SelectedIndex = 0;
                    this.SetOrinalControlEnable(false);
                    this.ResetColorGamut(false);
                    this.SetOrginalTemp();
                    this.DrawPanle(true);
                    this.comboBox_colorManageType2.SelectedIndexChanged += new EventHandler(this.comboBox_colorManageType2_SelectedIndexChanged);
                }
            }
        }

        /// <summary>
        /// The track bar and its text box are always switched together, so they never differ in
        /// enabled state.
        /// </summary>
        private void SetOrinalControlEnable(bool enable)
        {
            if (enable)
            {
                this.trackBar_OrignalColorTemp.Enabled = true;
                this.textBox_TargetColorTemp.Enabled = true;
            }
            else
            {
                this.trackBar_OrignalColorTemp.Enabled = false;
                this.textBox_TargetColorTemp.Enabled = false;
            }
        }

        /// <summary>
        /// With isClose true only the gamut named _originalName is drawn, converted by
        /// GamutConvert, and only when it has exactly four items; otherwise PanelDraw gets null for
        /// it. With isClose false the gamut is reset through ResetColorGamut(true) and drawn with
        /// the parameterless PanelDraw.
        /// </summary>
        private void DrawPanle(bool isClose)
        {
            if (isClose)
            {
                ColorGamut colorGamut;

                colorGamut = _colorCoordinatesSource.Find(c => c.ColorGamutName == _originalName);

                if (colorGamut != null && colorGamut.ColorItemList != null && colorGamut.ColorItemList.Count == 4)
                {
                    this.PanelDraw(null, GamutConvert(colorGamut), true);
                }
                else
                {
                    this.PanelDraw(null, null, true);
                }
            }
            else
            {
                this.ResetColorGamut(true);
                this.PanelDraw();
            }
        }

        /// <summary>
        /// Converts chromaticity x, y to a temperature, clamps it to 1700..15000 and passes it on
        /// truncated to int. For example, a computed 1200 becomes 1700, 16000 becomes 15000, and
        /// 6504.8 becomes 6504.
        /// </summary>
        private void SetColorTemperature(double x, double y)
        {
            double temp;

            GetColorTemperatureFromXY(x, y, out temp);

            if (temp < 1700)
            {
                temp = 1700;
            }
            else if (temp > 15000)
            {
                temp = 15000;
            }

            this.SetColorTemperature((int)temp);
        }

        private void SetColorTemperature(int temp)
        {
             // Invoke runs the assignment on the thread that owns the form's handle, so the setter
             // works whichever thread calls it; both controls receive the same value.
             this.Invoke(new Action(() =>
              {
                  trackBar_OrignalColorTemp.Value = temp;
                  textBox_TargetColorTemp.Value = temp;
              }));
        }

        //本次更改UI数据结构中正，原色域数值的接收结构
        private void SetColorCoordinatesSource(byte[] data)
        {
            // The list is rebuilt from scratch, so any earlier entries are dropped; afterwards it
            // holds exactly two, named _originalName and _targetName.
            this._colorCoordinatesSource.Clear();
            ColorGamut originalColorGamutTemp = new ColorGamut();
            originalColorGamutTemp.ColorGamutName = _originalName;
            originalColorGamutTemp.ColorItemList = new List<ColorItem>();

            ColorGamut targetColorGamutTemp = new ColorGamut();
            targetColorGamutTemp.ColorGamutName = _targetName;
            targetColorGamutTemp.ColorItemList = new List<ColorItem>();

            _colorCoordinatesSource.Add(originalColorGamutTemp);
            // Each colour record is eight bytes: x at +0, y at +2, integer luminance at +4 as a
            // little-endian word, and a fraction at +6. Each pair goes to CovertToDouble with the
            // higher-offset byte first. Original records run from red at 16 to white at 40. For
            // luminance bytes 0x2C and 0x01 at 20 and 21, the integer part is 44 + 256 = 300, and
            // the converted fraction is added to it.
            _colorCoordinatesSource.Add(targetColorGamutTemp);

            //添加
            originalColorGamutTemp.ColorItemList.Add(new ColorItem()
            {
                ColLedType = LedType.RedLed,//0 red；1 green；2 blue；3 white
                LedCx = (float)ColorManageConvert.CovertToDouble(data[17], data[16]),
                LedCy = (float)ColorManageConvert.CovertToDouble(data[19], data[18]),
                LedLum = data[20] + (data[21] << 8) + ColorManageConvert.CovertToDouble(data[23], data[22])
            
            });

            originalColorGamutTemp.ColorItemList.Add(new ColorItem()
            {
                ColLedType = LedType.GreenLed,//0 red；1 green；2 blue；3 white
                LedCx = (float)ColorManageConvert.CovertToDouble(data[25], data[24]),
                LedCy = (float)ColorManageConvert.CovertToDouble(data[27], data[26]),
                LedLum = data[28] + (data[29] << 8) + ColorManageConvert.CovertToDouble(data[31], data[30])

            });

            originalColorGamutTemp.ColorItemList.Add(new ColorItem()
            {
                ColLedType = LedType.BlueLed,//0 red；1 green；2 blue；3 white
                LedCx = (float)ColorManageConvert.CovertToDouble(data[33], data[32]),
                LedCy = (float)ColorManageConvert.CovertToDouble(data[35], data[34]),
                LedLum = data[36] + (data[37] << 8) + ColorManageConvert.CovertToDouble(data[39], data[38])

            });

            originalColorGamutTemp.ColorItemList.Add(new ColorItem()
            {
                ColLedType = LedType.WhiteLed,//0 red；1 green；2 blue；3 white
                LedCx = (float)ColorManageConvert.CovertToDouble(data[41], data[40]),
                LedCy = (float)ColorManageConvert.CovertToDouble(data[43], data[42]),
                LedLum = data[44] + (data[45] << 8) + ColorManageConvert.CovertToDouble(data[47], data[46])

            });


            // Target records use the same layout, with red, green, blue and white starting at 64,
            // 72, 80 and 88.
            targetColorGamutTemp.ColorItemList.Add(new ColorItem()
            {
                ColLedType = LedType.RedLed,//0 red；1 green；2 blue；3 white
                LedCx = (float)ColorManageConvert.CovertToDouble(data[65], data[64]),
                LedCy = (float)ColorManageConvert.CovertToDouble(data[67], data[66]),
                LedLum = data[68] + (data[69] << 8) + ColorManageConvert.CovertToDouble(data[71], data[70])

            });

            targetColorGamutTemp.ColorItemList.Add(new ColorItem()
            {
                ColLedType = LedType.GreenLed,//0 red；1 green；2 blue；3 white
                LedCx = (float)ColorManageConvert.CovertToDouble(data[73], data[72]),
                LedCy = (float)ColorManageConvert.CovertToDouble(data[75], data[74]),
                LedLum = data[76] + (data[77] << 8) + ColorManageConvert.CovertToDouble(data[79], data[78])

            });

            targetColorGamutTemp.ColorItemList.Add(new ColorItem()
            {
                ColLedType = LedType.BlueLed,//0 red；1 green；2 blue；3 white
                LedCx = (float)ColorManageConvert.CovertToDouble(data[81], data[80]),
                LedCy = (float)ColorManageConvert.CovertToDouble(data[83], data[82]),
                LedLum = data[84] + (data[85] << 8) + ColorManageConvert.CovertToDouble(data[87], data[86])

            });

            targetColorGamutTemp.ColorItemList.Add(new ColorItem()
            {
                ColLedType = LedType.WhiteLed,//0 red；1 green；2 blue；3 white
                LedCx = (float)ColorManageConvert.CovertToDouble(data[89], data[88]),
                LedCy = (float)ColorManageConvert.CovertToDouble(data[91], data[90]),
                LedLum = data[92] + (data[93] << 8) + ColorManageConvert.CovertToDouble(data[95], data[94])

            });

            // Flags and name are read only after both gamuts are built; bytes 48..63 hold the
            // original-gamut name as UTF-8.
            this.SetTag(data);
            // Trim with a one-element array of '\0' strips the zero padding, so a 16-byte field
            // holding "ABC" and 13 zero bytes becomes "ABC".
            this._curOriginalName = Encoding.UTF8.GetString(data, 0x30, 0x10).Trim(new char[1]);//获取当前原色域名称

            //从接收回来的数据中获取当前原色域名称，若该名称不在色域列表中，添加并重新加载色域菜单
            ColorGamut colorgamut = _colorGamuts.Find(c => c.ColorGamutName == this._curOriginalName);
            // A name that is not in _colorGamuts is added using the coordinates of the target
            // gamut just read, then saved, and the combo box is reloaded.
            if (colorgamut == null)
            {
                colorgamut = new ColorGamut();
                // CopyTo runs before the name is overwritten, so the stored entry carries the
                // received name rather than _targetName.
                targetColorGamutTemp.CopyTo(colorgamut);

                colorgamut.ColorGamutName = this._curOriginalName;
                _colorGamuts.Add(colorgamut);
                SaveColorGamutInfo();

                // The reload touches a control, so it is marshalled to the UI thread when called
                // from another thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action(() =>
                   {
                       LoadColorManageType2(this._colorGamuts);
                   }));
                }
                else
                {
                    LoadColorManageType2(this._colorGamuts);
                }
            }
        }

        /// <summary>
        /// Each flag is on only when its byte equals 0x05; any other value, such as 0x01, reads as
        /// off. Writing it back through GetDataByCoord then stores 0x00.
        /// </summary>
        private void SetTag(byte[] data)
        {
            //数据区第一第二个字节为标志位，0x05表示打开，其他值表示关闭
            if (data[0] == 0x05)
            {
                this._haveColorGamut = true;
            }
            else
            {
                this._haveColorGamut = false;
            }

            if (data[1] == 0x05)
            {
                this._haveGary = true;
            }
            else
            {
                this._haveGary = false;
            }
        }


        /// <summary>
        /// Builds the full 256-byte block: the two flag bytes, the original gamut at 16..47, the
        /// name at 48..63 and the target gamut at 64..95, with all other bytes zero. An entry named
        /// _originalName must already exist in _colorCoordinatesSource.
        /// </summary>
        private byte[] GetDataByCoord()
        {
            byte[] result = new byte[256];

            //数据区第一第二个字节为标志位，0x05表示打开，0x00表示关闭
            if (this._haveColorGamut)
            {
                result[0] = 0x05;
            }
            else
            {
                result[0] = 0x00;
            }

            if (this._haveGary)
            {
                result[1] = 0x05;
            }
            else
            {
                result[1] = 0x00;
            }

            ColorGamut orignalColorGamut = this._colorCoordinatesSource.Find(c => c.ColorGamutName == this._originalName);
            // Items are placed by LED type, not by list position, so their order in ColorItemList
            // does not matter; a type absent from the list leaves its eight bytes zero.
            orignalColorGamut.ColorItemList.ForEach(c =>
            {
                if (c.ColLedType == LedType.RedLed)
                {
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCx), 0, result, 16, 2);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCy), 0, result, 18, 2);

                    // Luminance is split into a truncated integer, written low byte first, and the
                    // remaining fraction. For example, 300.25 gives lum 300, bytes 0x2C and 0x01,
                    // and 0.25 passed to CovertDoubleToBtye. Only the low 16 bits of the integer
                    // fit, so 70000 is written as 4464.
                    int lum = (int)c.LedLum;
                    result[20] = (byte)lum;
                    result[21] = (byte)(lum >> 8);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedLum - lum), 0, result, 22, 2);

                }
                else if (c.ColLedType == LedType.GreenLed)
                {
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCx), 0, result, 24, 2);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCy), 0, result, 26, 2);

                    int lum = (int)c.LedLum;
                    result[28] = (byte)lum;
                    result[29] = (byte)(lum >> 8);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedLum - lum), 0, result, 30, 2);

                }
                else if (c.ColLedType == LedType.BlueLed)
                {
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCx), 0, result, 32, 2);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCy), 0, result, 34, 2);

                    int lum = (int)c.LedLum;
                    result[36] = (byte)lum;
                    result[37] = (byte)(lum >> 8);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedLum - lum), 0, result, 38, 2);
                }
                else if (c.ColLedType == LedType.WhiteLed)
                {
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCx), 0, result, 40, 2);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCy), 0, result, 42, 2);

                    int lum = (int)c.LedLum;
                    result[44] = (byte)lum;
                    result[45] = (byte)(lum >> 8);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedLum - lum), 0, result, 46, 2);
                }

            });

            // A target entry is added when absent, so later lookups by _targetName find one.
            ColorGamut targetColorGamut = this._colorCoordinatesSource.Find(c => c.ColorGamutName == this._targetName);

            //如果目标-----校正色域为NULL，添加目标色域
            if (targetColorGamut == null)
            {
                targetColorGamut = new ColorGamut();
                targetColorGamut.ColorGamutName = this._targetName;
                _colorCoordinatesSource.Add(targetColorGamut);
            }

            // Exceptions from the target loop are logged and swallowed, so the block is still
            // returned with whatever was written before the failure.
            try
            {
                targetColorGamut.ColorItemList.ForEach(c =>
                {
                    if (c.ColLedType == LedType.RedLed)
                    {
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCx), 0, result, 64, 2);
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCy), 0, result, 66, 2);

                        int lum = (int)c.LedLum;
                        result[68] = (byte)lum;
                        result[69] = (byte)(lum >> 8);
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedLum - lum), 0, result, 70, 2);

                    }
                    else if (c.ColLedType == LedType.GreenLed)
                    {
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCx), 0, result, 72, 2);
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCy), 0, result, 74, 2);

                        int lum = (int)c.LedLum;
                        result[76] = (byte)lum;
                        result[77] = (byte)(lum >> 8);
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedLum - lum), 0, result, 78, 2);

                    }
                    else if (c.ColLedType == LedType.BlueLed)
                    {
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCx), 0, result, 80, 2);
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCy), 0, result, 82, 2);

                        int lum = (int)c.LedLum;
                        result[84] = (byte)lum;
                        result[85] = (byte)(lum >> 8);
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedLum - lum), 0, result, 86, 2);
                    }
                    else if (c.ColLedType == LedType.WhiteLed)
                    {
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCx), 0, result, 88, 2);
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCy), 0, result, 90, 2);

                        int lum = (int)c.LedLum;
                        result[92] = (byte)lum;
                        result[93] = (byte)(lum >> 8);
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedLum - lum), 0, result, 94, 2);
                    }
                });
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEdit >> GetDataByCoord Error:{0}", ex.Message)); 
            }

            // A null or empty name leaves bytes 48..63 zero.
            if (!string.IsNullOrEmpty(this._curOriginalName))
            {
                byte[] btsoriginalName = System.Text.Encoding.UTF8.GetBytes(this._curOriginalName);
                // Resize pads shorter names with zero bytes and cuts longer ones to 16, so exactly
                // 16 bytes are copied and the target records at 64 are left alone.
                Array.Resize(ref btsoriginalName, 16);
                Array.Copy(btsoriginalName, 0, result, 48, btsoriginalName.Length);

            }

            return result;
        }

        /// <summary>
        /// Uses the same encoding as GetDataByCoord, but only for the flags and the original gamut.
        /// Bytes 48..255, including the name and the target gamut, stay zero.
        /// </summary>
        private byte[] GetDataByOriginalCoord()
        {
            byte[] result = new byte[256];

            //数据区第一第二个字节为标志位，0x05表示打开，0x00表示关闭
            if (this._haveColorGamut)
            {
                result[0] = 0x05;
            }
            else
            {
                result[0] = 0x00;
            }

           if (this._haveGary)
            {
                result[1] = 0x05;
            }
            else
            {
                result[1] = 0x00;
            }

            ColorGamut orignalColorGamut = this._colorCoordinatesSource.Find(c => c.ColorGamutName == this._originalName);
            orignalColorGamut.ColorItemList.ForEach(c =>
            {
                if (c.ColLedType == LedType.RedLed)
                {
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCx), 0, result, 16, 2);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCy), 0, result, 18, 2);

                    int lum = (int)c.LedLum;
                    result[20] = (byte)lum;
                    result[21] = (byte)(lum >> 8);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedLum - lum), 0, result, 22, 2);

                }
                else if (c.ColLedType == LedType.GreenLed)
                {
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCx), 0, result, 24, 2);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCy), 0, result, 26, 2);

                    int lum = (int)c.LedLum;
                    result[28] = (byte)lum;
                    result[29] = (byte)(lum >> 8);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedLum - lum), 0, result, 30, 2);

                }
                else if (c.ColLedType == LedType.BlueLed)
                {
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCx), 0, result, 32, 2);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCy), 0, result, 34, 2);

                    int lum = (int)c.LedLum;
                    result[36] = (byte)lum;
                    result[37] = (byte)(lum >> 8);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedLum - lum), 0, result, 38, 2);
                }
                else if (c.ColLedType == LedType.WhiteLed)
                {
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCx), 0, result, 40, 2);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedCy), 0, result, 42, 2);

                    int lum = (int)c.LedLum;
                    result[44] = (byte)lum;
                    result[45] = (byte)(lum >> 8);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye(c.LedLum - lum), 0, result, 46, 2);
                }

            });

            return result;
        }

        /// <summary>
        /// Writes the given original and target gamuts and originalName into the caller's buffer at
        /// the offsets the other encoders use, so data must be at least 96 bytes long. The flag
        /// bytes and any other bytes are left as they were. Each gamut must hold all four LED
        /// types, since each Find result is read directly.
        /// </summary>
        private void GetDataByCoord(ref byte[] data, ColorGamut originalInfo, ColorGamut targetNameInfo, string originalName)
        {

            ColorItem colorItem = originalInfo.ColorItemList.Find(c => c.ColLedType == LedType.RedLed);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedCx), 0, data, 16, 2);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedCy), 0, data, 18, 2);

            // Splits luminance the same way as GetDataByCoord: the integer part goes at 20 and 21,
            // low byte first, and the fraction goes at 22.
            int temp = (int)colorItem.LedLum;
            data[20] = (byte)temp;
            data[21] = (byte)(temp >> 8);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedLum - temp), 0, data, 22, 2);

            colorItem = originalInfo.ColorItemList.Find(c => c.ColLedType == LedType.GreenLed);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedCx), 0, data, 24, 2);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedCy), 0, data, 26, 2);

            temp = (int)colorItem.LedLum;
            data[28] = (byte)temp;
            data[29] = (byte)(temp >> 8);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedLum - temp), 0, data, 30, 2);

            colorItem = originalInfo.ColorItemList.Find(c => c.ColLedType == LedType.BlueLed);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedCx), 0, data, 32, 2);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedCy), 0, data, 34, 2);

            temp = (int)colorItem.LedLum;
            data[36] = (byte)temp;
            data[37] = (byte)(temp >> 8);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedLum - temp), 0, data, 38, 2);

            colorItem = originalInfo.ColorItemList.Find(c => c.ColLedType == LedType.WhiteLed);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedCx), 0, data, 40, 2);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedCy), 0, data, 42, 2);

            temp = (int)colorItem.LedLum;
            data[44] = (byte)temp;
            data[45] = (byte)(temp >> 8);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedLum - temp), 0, data, 46, 2);

            // Target records start at 64 and step by eight bytes per colour, ending with white at
            // 88.
            colorItem = targetNameInfo.ColorItemList.Find(c => c.ColLedType == LedType.RedLed);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedCx), 0, data, 64, 2);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedCy), 0, data, 66, 2);

            temp = (int)colorItem.LedLum;
            data[68] = (byte)temp;
            data[69] = (byte)(temp >> 8);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedLum - temp), 0, data, 70, 2);

            colorItem = targetNameInfo.ColorItemList.Find(c => c.ColLedType == LedType.GreenLed);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedCx), 0, data, 72, 2);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedCy), 0, data, 74, 2);

            temp = (int)colorItem.LedLum;
            data[76] = (byte)temp;
            data[77] = (byte)(temp >> 8);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedLum - temp), 0, data, 78, 2);

            colorItem = targetNameInfo.ColorItemList.Find(c => c.ColLedType == LedType.BlueLed);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedCx), 0, data, 80, 2);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedCy), 0, data, 82, 2);

            temp = (int)colorItem.LedLum;
            data[84] = (byte)temp;
            data[85] = (byte)(temp >> 8);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedLum - temp), 0, data, 86, 2);

            colorItem = targetNameInfo.ColorItemList.Find(c => c.ColLedType == LedType.WhiteLed);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedCx), 0, data, 88, 2);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedCy), 0, data, 90, 2);

            temp = (int)colorItem.LedLum;
            data[92] = (byte)temp;
            data[93] = (byte)(temp >> 8);
            Array.Copy(ColorManageConvert.CovertDoubleToBtye(colorItem.LedLum - temp), 0, data, 94, 2);

            // The name is padded or cut to 16 bytes and written at 48, filling the gap between the
            // two gamut regions.
            byte[] btsoriginalName = Encoding.UTF8.GetBytes(originalName);
            Array.Resize(ref btsoriginalName, 16);
            Array.Copy(btsoriginalName, 0, data, 48, btsoriginalName.Length);

        }
  
    }
}
