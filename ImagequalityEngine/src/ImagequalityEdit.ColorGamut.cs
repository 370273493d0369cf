/*
 * Manages colour gamuts for the image quality form. It reads named gamuts (red, green, blue and
 * white LED luminance plus xy chromaticity) from the XML file at _colorPath into _colorGamuts,
 * writes them back after edits or deletions, and lists them in a combo box behind an "original
 * gamut" entry at index 0. Choosing an entry either restores the original gamut and calls
 * SaveToHardware(1), or applies the chosen gamut, moves the white point to its coordinates and
 * redraws. Drawing and coefficient building look up gamuts by name in _colorCoordinatesSource,
 * using _originalName and _targetName. Other handlers paint the legend panel, swap title-bar
 * icons, open the help manual and enable controls by scanner capability, marshalling to the UI
 * thread where needed.
 */
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Log;
using Nova.Resource.Language;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace ImagequalityEngine
{
    public partial class ImagequalityEdit : Form
    {
        private void panel_draw_Paint(object sender, PaintEventArgs e)
        {
            // Draws a white frame inset 2 pixels from each panel edge, a horizontal line at
            // mid-height and two vertical dividers at the fixed x positions 100 and 195. The
            // dividers do not move with the panel width. Example: with Height 124 the horizontal
            // line is at y = (124 - 4) / 2 = 60.
            Graphics graphics = panel_draw.CreateGraphics();
            Pen pen = new System.Drawing.Pen(System.Drawing.Color.White, 1);
            graphics.DrawLine(pen, 2, 2, panel_draw.Width - 2, 2);
            graphics.DrawLine(pen, 2, panel_draw.Height - 2, panel_draw.Width - 2, panel_draw.Height - 2);
            graphics.DrawLine(pen, 2, 2, 2, panel_draw.Height - 2);
            graphics.DrawLine(pen, panel_draw.Width - 2, 2, panel_draw.Width - 2, panel_draw.Height - 2);
            graphics.DrawLine(pen, 2, (panel_draw.Height - 4) / 2, panel_draw.Width - 2, (panel_draw.Height - 4) / 2);
            //竖线，百分之30
            graphics.DrawLine(pen, 100, 2, 100, panel_draw.Height - 2);
            //竖线，百分之78
            graphics.DrawLine(pen, 195, 2, 195, panel_draw.Height - 2);
            // The Graphics is disposed before the labels are set up; the labels are child controls
            // that paint themselves, so they need no Graphics.
            graphics.Dispose();

            /*绘制字符*/
            string labelText = GetLanguageInfo("CoverageRate", "色域覆盖率");
            // The label is looked up by Name among the panel's controls so that a repaint reuses
            // it. The as-cast plus ?? creates a new Label only on the first paint, or when the
            // control under that name is not a Label. Each label sits 3 pixels right of its
            // column's left line (x = 3, 103, 198) at one sixth of the inner height; with Height
            // 124 that is y = 20, in the upper half.
            Label lbl_GradientCoefficient = panel_draw.Controls["lbl_GradientCoefficient"] as Label ?? new Label();
            lbl_GradientCoefficient.Name = "lbl_GradientCoefficient";
            lbl_GradientCoefficient.Text = labelText;
            lbl_GradientCoefficient.Location = new Point(3, (panel_draw.Height - 4) / 6);
            lbl_GradientCoefficient.AutoSize = false;
            lbl_GradientCoefficient.ForeColor = Color.White;
            lbl_GradientCoefficient.AutoEllipsis = true;
            // With AutoSize off and AutoEllipsis on, a translated text longer than the fixed width
            // is cut with an ellipsis instead of spilling into the next column. Width 75 ends this
            // label at x = 78, before the divider at 100.
            lbl_GradientCoefficient.Width = 75;
            lbl_GradientCoefficient.Height = 20;
            // Each label is created once and reused on later Paint events, so the panel's
            // control count stays the same across repaints.
            panel_draw.Controls.Add(lbl_GradientCoefficient);
            // The second column uses the same pattern; its label is 30 pixels wide, from 103 to
            // 133.
            labelText = GetLanguageInfo("ColorTemperature", "色温");
            Label lbl_SingleLineGray = panel_draw.Controls["lbl_SingleLineGray"] as Label ?? new Label();
            lbl_SingleLineGray.Name = "lbl_SingleLineGray";
            lbl_SingleLineGray.Text = labelText;
            lbl_SingleLineGray.Location = new Point(103, (panel_draw.Height - 4) / 6);
            lbl_SingleLineGray.AutoSize = false;
            lbl_SingleLineGray.ForeColor = Color.White;
            lbl_SingleLineGray.AutoEllipsis = true;
            lbl_SingleLineGray.Width = 30;
            lbl_SingleLineGray.Height = 20;
            panel_draw.Controls.Add(lbl_SingleLineGray);
            // The third column starts at 198, 3 pixels right of the divider at 195, and its label
            // is 60 pixels wide.
            labelText = GetLanguageInfo("WhitePoint", "白点坐标");
            Label lbl_gentleBias = panel_draw.Controls["lbl_gentleBias"] as Label ?? new Label();
            lbl_gentleBias.Name = "lbl_gentleBias";
            lbl_gentleBias.Text = labelText;
            lbl_gentleBias.Location = new Point(198, (panel_draw.Height - 4) / 6);
            lbl_gentleBias.AutoSize = false;
            lbl_gentleBias.ForeColor = Color.White;
            lbl_gentleBias.AutoEllipsis = true;
            lbl_gentleBias.Width = 60;
            lbl_gentleBias.Height = 20;
            panel_draw.Controls.Add(lbl_gentleBias);

            /*绘制字符结束*/
        }

        /// <summary>
        /// 关闭按钮的悬浮效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pBox_close_MouseHover(object sender, EventArgs e)
        {
            // While the pointer rests on the close box, it gets a red background and the other
            // icon resource.
            this.pBox_close.Image = Properties.Resources.tittlebar_icon_close_normal;
            this.pBox_close.BackColor = System.Drawing.Color.Red;
        }
        /// <summary>
        /// 关闭按钮的悬浮后离开效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pBox_close_MouseLeave(object sender, EventArgs e)
        {
            // Restores the title-bar background RGB(32, 30, 36) and the icon. This handler and the
            // hover handler must stay paired, or the box keeps its hover look.
            this.pBox_close.Image = Properties.Resources.tittlebar_icon_close_hover;
            this.pBox_close.BackColor = System.Drawing.Color.FromArgb(32, 30, 36);
        }

        /// <summary>
        /// 帮助按钮的悬浮效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pBox_help_MouseHover(object sender, EventArgs e)
        {
            // Only the icon changes for help; its background is left as it is.
            this.pBox_help.Image = Properties.Resources.tittlebar_icon_help_normal;
        }

        /// <summary>
        /// 帮助按钮的悬浮效果后离开效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pBox_help_MouseLeave(object sender, EventArgs e)
        {
            this.pBox_help.Image = Properties.Resources.tittlebar_icon_help_hover;
        }

        /// <summary>
        /// 帮助按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pBox_help_Click(object sender, EventArgs e)
        {
            // Any exception raised while locating or starting the manual is caught and discarded,
            // so the click then shows nothing to the user.
            try
            {
                int sn = Application.StartupPath.LastIndexOf(@"\");
                // Help files live in an ImageHelp folder beside the executable, with a zh
                // subfolder for Chinese and an en subfolder for every other language.
                string coeFilePath = Application.StartupPath + @"\ImageHelp\";
                // The flag is lower-cased before comparing, so the match ignores case. Both
                // "zh-cn" and "zh-cht" open the same Chinese manual by a fixed file name.
                // Process.Start on a document path hands it to the shell, which opens it with its
                // associated viewer.
                if (_testToolsLangFlag.ToLower() == "zh-cn" || _testToolsLangFlag.ToLower() == "zh-cht")
                {
                    Process.Start(coeFilePath + "zh\\SyveTra LED配置工具 画质引擎用户手册.chm");
                }
                else
                {
                    // For any other language, the first file that GetFiles returns in the en
                    // folder is opened, whatever its name. If that folder does not exist, nothing
                    // happens.
                    if (Directory.Exists(coeFilePath + "en\\"))
                    {
                        DirectoryInfo fileInfos = new DirectoryInfo(coeFilePath + "en\\");
                        string filePath = fileInfos.GetFiles().Count() > 0 ? fileInfos.GetFiles()[0].FullName : "";
                        if (filePath != null) Process.Start(filePath);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 根据EP数据库调整界面控制元素可操作性　True：可操作
        /// </summary>
        /// <param name="enable"></param>
        private void SetUIEnable(bool enable)
        {
            // Control properties may only be set on the thread that created the form. When this is
            // called from another thread, Invoke runs the same method on the UI thread and blocks
            // until it returns; the recursive call then takes the else branch.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                 {
                     SetUIEnable(enable);
                 }));
            }
            else
            {
                // Enables or disables the colour group box, the two buttons and, through
                // SetComboBox_GammaModeEnable, the gamma mode combo box as one unit.
                groupBox_ColorMar.Enabled = enable;
                button_SGrayCoefficient2.Enabled = enable;
                button_22bit2.Enabled = enable;
                SetComboBox_GammaModeEnable(enable);
            }
        }

        /// <summary>
        /// 根据EP数据库调整灰度界面控制元素可操作性　True：可操作
        /// </summary>
        /// <param name="enable"></param>
        private void SetGrayUIEnable(bool enable)
        {
            // Uses the same marshalling as SetUIEnable, but only the multi-section gray button is
            // changed.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    SetGrayUIEnable(enable);
                }));
            }
            else
            {
                button_SGrayCoefficient2.Enabled = enable;
            }
        }

        /// <summary>
        /// SetComboBox_GammaModeEnable
        /// </summary>
        /// <param name="enable"></param>
        private void SetComboBox_GammaModeEnable(bool enable)
        {
            // This is also called from SetUIEnable on the UI thread, where InvokeRequired is false
            // and the combo box is set directly.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    SetComboBox_GammaModeEnable(enable);
                }));
            }
            else
            {
                comboBox_GammaMode.Enabled = enable;
            }
        }

        /// <summary>
        /// 根据EP数据库情况进行设置界面UI及开启相关功能
        /// </summary>
        private void SetUIShow(Dictionary<ScannerFunctionListEnum, bool> func)
        {
            // Each key read here must be present in func, because the Dictionary indexer throws
            // KeyNotFoundException for a missing key. D75Excitation is read only when
            // ComprehensiveStandard is false.
            if (func[ScannerFunctionListEnum.MultiSectionGray])
            {
                button_SGrayCoefficient2.Enabled = true;
            }
            else
            {
                button_SGrayCoefficient2.Enabled = false;
                button_SGrayCoefficient2.Image = Properties.Resources.btnclose;
            }
            // There are three outcomes. Comprehensive standard enables the bit-depth button and
            // the gamma combo. Otherwise, D75 excitation enables the button, labels it 18bit+ and
            // sets _isSupport18Bit true. Otherwise, the button is disabled and labelled 22bit+. In
            // the first case _isSupport18Bit and the label keep their earlier values.
            if (func[ScannerFunctionListEnum.ComprehensiveStandard])
            {
                button_22bit2.Enabled = true;
                SetComboBox_GammaModeEnable(true);
            }
            else
            {
                if (func[ScannerFunctionListEnum.D75Excitation])
                {
                    _isSupport18Bit = true;
                    label_Xbit.Text = "18bit+";
                    button_22bit2.Enabled = true;
                }
                else
                {
                    _isSupport18Bit = false;
                    label_Xbit.Text = "22bit+";
                    button_22bit2.Image = Properties.Resources.btnclose;
                    button_22bit2.Enabled = false;
                }

                SetComboBox_GammaModeEnable(false);
            }
        }

        /// <summary>
        /// 色彩厂家色域信息
        /// </summary>
        /// <returns></returns>
        private List<ColorGamut> GetColorGamutInfo()
        {
            // The cache is emptied before the file check. When the file is missing, _colorGamuts
            // therefore ends up empty while the method returns null.
            _colorGamuts.Clear();
            XmlDocument doc = new XmlDocument();
            // A null XmlResolver stops Load from fetching external DTDs or entities referenced by
            // the file.
            doc.XmlResolver = null;
            string fileName = _colorPath;
            if (!System.IO.File.Exists(fileName))
            {
                SystemLogCtrl.Error($"#yx >> ImagequalityEdit >> GetColorGamutInfo 文件不存在");
                return null;
            }
            doc.Load(fileName);

            // The expected layout has a root named ColorGamutInfo. Each child element is one
            // gamut, and its element name becomes ColorGamutName. Each grandchild (RedItem,
            // GreenItem, BlueItem or WhiteItem) holds LedLum, LedCx and LedCy. Example: a root
            // holding G1 with four colour elements gives one gamut G1 with four items.
            XmlNode xn = doc.SelectSingleNode("ColorGamutInfo");
            XmlNodeList xnl = xn.ChildNodes;
            foreach (XmlNode item in xnl)
            {
                ColorGamut newItem = new ColorGamut();
                newItem.ColorGamutName = ((XmlElement)item).Name;

                newItem.ColorItemList = new List<ColorItem>();

                XmlNodeList xconItem = ((XmlElement)item).ChildNodes;
                foreach (XmlNode cnBase in xconItem)
                {
                    ColorItem c = new ColorItem();
                    string colType = ((XmlElement)cnBase).Name;
                    // Any other element name leaves ColLedType at its default value, and the item
                    // is still added to the list.
                    switch (colType)
                    {
                        case "RedItem": c.ColLedType = LedType.RedLed; break;
                        case "GreenItem": c.ColLedType = LedType.GreenLed; break;
                        case "BlueItem": c.ColLedType = LedType.BlueLed; break;
                        case "WhiteItem": c.ColLedType = LedType.WhiteLed; break;
                    }
                    // Only LedLum, LedCx and LedCy are read. The LedColor child written by
                    // SaveColorGamutInfo is ignored here; the type comes from the parent element
                    // name alone.
                    foreach (XmlNode cnItm in cnBase)
                    {
                        string xmlChild = ((XmlElement)cnItm).Name;
                        if (xmlChild == "LedLum")
                        {
                            // double.Parse and float.Parse use the current culture, as does
                            // ToString in SaveColorGamutInfo, so values round-trip under the same
                            // culture settings. Text that does not parse throws FormatException
                            // out of this method.
                            c.LedLum = double.Parse(((XmlElement)cnItm).InnerText);
                        }
                        else if (xmlChild == "LedCx")
                        {
                            c.LedCx = float.Parse(((XmlElement)cnItm).InnerText);
                        }
                        else if (xmlChild == "LedCy")
                        {
                            c.LedCy = float.Parse(((XmlElement)cnItm).InnerText);
                        }
                    }
                    newItem.ColorItemList.Add(c);
                }
                // Gamuts are appended in file order, and items in the order of their elements.
                _colorGamuts.Add(newItem);
            }
            // Returns the field itself, so a caller holding this list sees later changes made by
            // UpdateColorGamuts and DeleteColorGamuts.
            return _colorGamuts;
        }

        /// <summary>
        /// 保存更改色域
        /// </summary>
        /// <returns></returns>
        private bool SaveColorGamutInfo()
        {
            // An empty list is written as an empty root element, so deleting the last gamut
            // clears the file contents on disk.
            if (_colorGamuts == null)
                return false;
            XmlDocument doc = new XmlDocument();

            // File.Create returns an open FileStream, which is closed at once so that doc.Save can
            // write to the path. Save replaces the whole file contents either way.
            if (!File.Exists(_colorPath))
            {
                File.Create(_colorPath).Close();
            }

            try
            {
                // The document is rebuilt from _colorGamuts rather than patched, so after a
                // successful save the file holds exactly the in-memory list.
                XmlElement name = doc.CreateElement("ColorGamutInfo");
                _colorGamuts.ForEach(_s =>
                {
                    // Gamut names become element names. A name that is not a valid XML name, such
                    // as one with a space or one starting with a digit, makes CreateElement throw;
                    // that is logged and the method returns false.
                    XmlElement newName = doc.CreateElement(_s.ColorGamutName);

                    _s.ColorItemList.ForEach(_c =>
                    {
                        string cName = "";
                        // The default branch writes any type other than green, blue or white as
                        // RedItem, one of the element names GetColorGamutInfo reads.
                        switch (_c.ColLedType)
                        {
                            case LedType.GreenLed: cName = "GreenItem"; break;
                            case LedType.BlueLed: cName = "BlueItem"; break;
                            case LedType.WhiteLed: cName = "WhiteItem"; break;
                            default: cName = "RedItem"; break;
                        }

                        XmlElement colorGam = doc.CreateElement(cName);


                        // LedColor stores the enum name as text; GetColorGamutInfo does not read
                        // it back.
                        XmlElement ledcolorInfo = doc.CreateElement("LedColor");
                        ledcolorInfo.InnerText = _c.ColLedType.ToString();

                        XmlElement ledLum = doc.CreateElement("LedLum");
                        ledLum.InnerText = _c.LedLum.ToString();
                        XmlElement ledCx = doc.CreateElement("LedCx");
                        ledCx.InnerText = _c.LedCx.ToString();
                        XmlElement ledCy = doc.CreateElement("LedCy");
                        ledCy.InnerText = _c.LedCy.ToString();

                        // Children are appended as LedColor, LedLum, LedCx, LedCy. The reader
                        // matches them by element name, so the order does not matter when loading.
                        colorGam.AppendChild(ledcolorInfo);
                        colorGam.AppendChild(ledLum);
                        colorGam.AppendChild(ledCx);
                        colorGam.AppendChild(ledCy);

                        newName.AppendChild(colorGam);
                    });
                    name.AppendChild(newName);
                });
                doc.AppendChild(name);
                doc.Save(_colorPath);
            }
            catch (Exception ex)
            {
                // The error is logged with its message only and reported to the caller through the
                // false return.
                SystemLogCtrl.Error($"#yx >> ImagequalityEdit >> SaveColorGamutInfo Error:{ex.Message}");
                return false;
            }

            // Returns true only when the document was saved without an exception.
            return true;
        }

        /// <summary>
        /// 色域管理下拉菜单选择索引变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox_colorManageType2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs ColorTypeChange with isChangeTemp at its default of true, so picking a gamut
            // also moves the colour temperature to that gamut's white point.
            ColorTypeChange();
        }

        /// <summary>
        /// percentage 色彩百分比值
        /// </summary>
        /// <param name="isChangeTemp">改版要求 色域变化时 滑竿不变化（这里专门指的是 和 WhiteX WhiteY）</param>
        private void ColorTypeChange(bool isChangeTemp = true)
        {
            try
            {
                // The cast assumes the combo items are ColorGamutModel, as LoadColorManageType2
                // adds them. With no selection, SelectedItem is null and reading tmp.index throws;
                // the catch below logs it.
                ColorGamutModel tmp = (ColorGamutModel)comboBox_colorManageType2.SelectedItem;
                int item = tmp.index;
                // Index 0 is the original-gamut entry that LoadColorManageType2 adds first; every
                // manufacturer gamut has index 1 or more.
                if (item < 1)
                {
                    // For the original gamut, the steps run in this order: disable the matrix
                    // controls, reset the temperature to the original white point, call
                    // SaveToHardware(1), restore the original drawing and redraw.
                    SetColorAdjustMatrixAndEnableNew(false);
                    SetOrinalControlEnable(false);
                    SetOrginalTemp();
                    SaveToHardware(1);
                    ResetColorGamut(false);
                    DrawPanle(true);    //切换到原始色域
                }
                else
                {
                    SetOrinalControlEnable(true);
                    SetColourGamut(tmp.name, false);//根据色域名称显示显示

                    // The white point comes from the gamut in _colorCoordinatesSource named
                    // _targetName, read after SetColourGamut has run. If either lookup finds
                    // nothing, the next member access throws and the catch logs it.
                    ColorGamut gamutTarget = _colorCoordinatesSource.Find(_g => _g.ColorGamutName == _targetName);
                    ColorItem descWhite = gamutTarget.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed);
                    // With isChangeTemp false, the temperature controls keep their current values
                    // and only the gamut and the drawing change.
                    if (isChangeTemp)
                    {
                        SetColorTemperature(descWhite.LedCx, descWhite.LedCy);
                    }
                    DrawPanle(false);
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error($"#yx >> ImagequalityEdit >> comboBox_colorManageType_SelectedIndexChanged Error:{ex.Message}");
            }
        }

        /// <summary>
        /// 设置进入时判别当前色域 和 滑竿值  (在进入界面初始化中调用） 进来就得是原始色温
        /// </summary>
        private void SetOrginalTemp()
        {
            // Every lookup is null-checked, so the method does nothing when there is no original
            // gamut, its item list is empty or it has no white item.
            ColorGamut goalColor = _colorCoordinatesSource.Find(_g => _g.ColorGamutName == _originalName);
            if (goalColor != null && goalColor.ColorItemList?.Count > 0)
            {   //记录用于切换回色域时 下发
                ColorItem wColor = goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed);
                if (wColor != null)
                {
                    SetColorTemperature(wColor.LedCx, wColor.LedCy);//初始化滑竿值   和为原始色域
                }
            }
        }

        /// <summary>
        /// 色域转换
        /// </summary>
        /// <param name="gamut"></param>
        /// <returns></returns>
        private ColorGamutMode GamutConvert(ColorGamut gamut)
        {
            // Each colour needs one item of its LedType. Find returns the first match, and a
            // missing type gives null, so reading LedLum or LedCx throws NullReferenceException.
            // Example: a white item with LedCx 0.31 and LedCy 0.33 becomes wp = (0.31, 0.33).
            ColorGamutMode result = new ColorGamutMode
            {
                Rlum = gamut.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedLum,
                Glum = gamut.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedLum,
                Blum = gamut.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedLum,
                Wlum = gamut.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedLum,
                rp = new PointF(gamut.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedCx, gamut.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedCy),
                gp = new PointF(gamut.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedCx, gamut.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedCy),
                bp = new PointF(gamut.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedCx, gamut.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedCy),
                wp = new PointF(gamut.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedCx, gamut.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedCy),
            };
            return result;
        }
        /// <summary>
        ///  绘制两个图形
        /// </summary>
        private void PanelDraw()
        {
            // Draws the original gamut together with the gamut named _targetName, both read from
            // _colorCoordinatesSource.
            ColorGamut goalColor = _colorCoordinatesSource.Find(_g => _g.ColorGamutName == _originalName);//原始色域
            ColorGamut targetColor = _colorCoordinatesSource.Find(_g => _g.ColorGamutName == _targetName);
            // Both gamuts need exactly four items. Otherwise PanelDraw receives two nulls, and
            // this method returns before building anything.
            if (goalColor == null || goalColor.ColorItemList?.Count != 4 || targetColor == null || targetColor.ColorItemList?.Count != 4)
            {
                PanelDraw(null, null, false);
                return;
            }

            //设置显示图形           
            ColorGamutMode targetGamut = new ColorGamutMode()
            {
                Rlum = targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedLum,
                Glum = targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedLum,
                Blum = targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedLum,
                Wlum = targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedLum,
                rp = new PointF(targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedCx, targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedCy),
                gp = new PointF(targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedCx, targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedCy),
                bp = new PointF(targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedCx, targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedCy),
                wp = new PointF(targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedCx, targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedCy)
            };
            // Builds the same mapping as GamutConvert, here for the original gamut; the target is
            // passed first and the original second.
            ColorGamutMode orginalGamut = new ColorGamutMode()
            {
                Rlum = goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedLum,
                Glum = goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedLum,
                Blum = goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedLum,
                Wlum = goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedLum,
                rp = new PointF(goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedCx, goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedCy),
                gp = new PointF(goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedCx, goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedCy),
                bp = new PointF(goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedCx, goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedCy),
                wp = new PointF(goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedCx, goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedCy)
            };

            PanelDraw(targetGamut, orginalGamut, false);
        }

        /// <summary>
        /// 用于画图时恢复色域 是原始色域还是厂家色域，
        /// </summary>
        /// <param name="isVisible"></param>
        private void ResetColorGamut(bool isVisible)
        {
            //设置显示图形
            ColorGamut goalColor = _colorCoordinatesSource.Find(_g => _g.ColorGamutName == _originalName);//原始色域
            ColorGamut targetColor = _colorCoordinatesSource.Find(_g => _g.ColorGamutName == _targetName);

            // Without a complete original gamut there is nothing to restore; a missing or
            // incomplete target gamut restores only the original gamut.
            if (goalColor == null || goalColor.ColorItemList?.Count != 4)
                return;
            // With a missing or incomplete target gamut, a null target and isVisible false are
            // passed, whatever isVisible the caller gave.
            if (targetColor == null || targetColor.ColorItemList?.Count != 4)
            {
                ResetColorGamut(null,
                    new ColorGamutMode()
                    {
                        Rlum = goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedLum,
                        Glum = goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedLum,
                        Blum = goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedLum,
                        Wlum = goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedLum,
                        rp = new PointF(goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedCx, goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedCy),
                        gp = new PointF(goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedCx, goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedCy),
                        bp = new PointF(goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedCx, goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedCy),
                        wp = new PointF(goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedCx, goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedCy)
                    },
                    false);
            }
            else
            {
                //设置显示图形           
                ColorGamutMode targetGamut = new ColorGamutMode()
                {
                    Rlum = targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedLum,
                    Glum = targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedLum,
                    Blum = targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedLum,
                    Wlum = targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedLum,
                    rp = new PointF(targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedCx, targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedCy),
                    gp = new PointF(targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedCx, targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedCy),
                    bp = new PointF(targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedCx, targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedCy),
                    wp = new PointF(targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedCx, targetColor.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedCy)
                };
                // When both gamuts are complete, the target and the original are passed in that
                // order together with the caller's isVisible.
                ColorGamutMode orginalGamut = new ColorGamutMode()
                {
                    Rlum = goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedLum,
                    Glum = goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedLum,
                    Blum = goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedLum,
                    Wlum = goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedLum,
                    rp = new PointF(goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedCx, goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedCy),
                    gp = new PointF(goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedCx, goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedCy),
                    bp = new PointF(goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedCx, goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedCy),
                    wp = new PointF(goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedCx, goalColor.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedCy)
                };
                ResetColorGamut(targetGamut, orginalGamut, isVisible);
            }
        }

        /// <summary>
        /// 删除色域
        /// </summary>
        /// <param name="deleName"></param>
        /// <returns></returns>
        private bool DeleteColorGamuts(string deleName)
        {
            // The name match is exact and case-sensitive, and only the first matching gamut is
            // removed.
            ColorGamut goalDel = _colorGamuts.Find(_g => _g.ColorGamutName == deleName);
            if (goalDel == null)
                return false;
            // The entry is removed from memory before saving, so it stays removed even when
            // SaveColorGamutInfo returns false.
            _colorGamuts.Remove(goalDel);
            return SaveColorGamutInfo();
        }

        /// <summary>
        /// 更新色域
        /// </summary>
        /// <param name="color"></param>
        private void UpdateColorGamuts(ColorGamut color)
        {
            // A null list is replaced with an empty one before the lookup.
            if (_colorGamuts == null)
            {
                _colorGamuts = new List<ColorGamut>();
            }
            // Works as an upsert by exact name. An existing gamut receives the new values through
            // CopyTo in place; otherwise a new ColorGamut receives them and is appended. Either
            // way, the caller's instance itself is not added to the list.
            ColorGamut goalColor = _colorGamuts.Find(_g => _g.ColorGamutName == color.ColorGamutName);
            if (goalColor != null)
            {
                color.CopyTo(goalColor);
            }
            else
            {
                goalColor = new ColorGamut();
                color.CopyTo(goalColor);
                _colorGamuts.Add(goalColor);
            }
            // The result of SaveColorGamutInfo is not passed on, so this method's caller cannot
            // tell whether the file was written.
            SaveColorGamutInfo();
        }

        /// <summary>
        /// 初始化色彩厂家信息
        /// </summary>
        /// <param name="colors"></param>
        private void LoadColorManageType2(List<ColorGamut> colors)
        {
            // Items are cleared first. With a null or empty list the combo stays empty, without
            // even the original entry.
            comboBox_colorManageType2.Items.Clear();
            if (colors == null || colors.Count < 1)
                return;
            ColorGamutModel orginalColorModel = new ColorGamutModel();
            orginalColorModel.index = 0;
            orginalColorModel.name = GetLanguageInfo("OriginalColor", "原始色域");
            comboBox_colorManageType2.Items.Add(orginalColorModel);
            // Indexes are offset by one after the original entry. Example: colors G1 and G2 give
            // the items original (0), G1 (1) and G2 (2), which ColorTypeChange reads through
            // tmp.index.
            for (int i = 0; i < colors.Count; i++)
            {
                ColorGamutModel colorGamutModel = new ColorGamutModel();
                colorGamutModel.index = i + 1;
                colorGamutModel.name = colors[i].ColorGamutName;
                comboBox_colorManageType2.Items.Add(colorGamutModel);
            }
            comboBox_colorManageType2.DisplayMember = "name";
            comboBox_colorManageType2.ValueMember = "index";
            // The handler is detached while SelectedIndex is set to 0, so loading does not run
            // ColorTypeChange and its SaveToHardware(1) call. PanelDraw(null, null, false) sets
            // the drawing directly instead. Removing before adding also keeps a single
            // subscription across repeated loads.
            comboBox_colorManageType2.SelectedIndexChanged -= this.comboBox_colorManageType2_SelectedIndexChanged;
            comboBox_colorManageType2.SelectedIndex = 0;
            PanelDraw(null, null, false);
            comboBox_colorManageType2.SelectedIndexChanged += comboBox_colorManageType2_SelectedIndexChanged;
        }

        /// <summary>
        /// 转换并获取系数
        /// </summary>
        /// <param name="OrgColorGamut">原始色域</param>
        /// <param name="TestTemp">色温请通过GetColorTemperature()获取</param>
        /// <returns></returns>
        private short[] GetCoefByColorGamut(ColorGamutPARM OrgColorGamut, OnePointLxy TestTemp, ColorGamut color)
        {
            // Nine zeroed coefficients are returned unchanged when color is null or does not hold
            // exactly four items.
            short[] testMatrix = new short[9];
            if (color == null || color.ColorItemList.Count != 4)
                return testMatrix;

            double rel;
            // The primaries' xy values come from the red, green and blue items, and the white
            // point's xy and luminance come from the white item. Each type must be present, or
            // Find returns null and the member access throws.
            ColorGamutPARM red = new ColorGamutPARM()
            {
                Red_x = color.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedCx,
                Red_y = color.ColorItemList.Find(_c => _c.ColLedType == LedType.RedLed).LedCy,
                Green_x = color.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedCx,
                Green_y = color.ColorItemList.Find(_c => _c.ColLedType == LedType.GreenLed).LedCy,
                Blue_x = color.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedCx,
                Blue_y = color.ColorItemList.Find(_c => _c.ColLedType == LedType.BlueLed).LedCy
            };
            OnePointLxy white = new OnePointLxy()
            {
                x = color.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedCx,
                y = color.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedCy,
                L = color.ColorItemList.Find(_c => _c.ColLedType == LedType.WhiteLed).LedLum
            };
            // The returned array is whatever ConvertCoef leaves in testMatrix; the rel output is
            // not used here.
            ConvertCoef(testMatrix, out rel, red, OrgColorGamut, white, TestTemp);

            return testMatrix;
        }

    }
}
