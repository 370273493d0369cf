/*
 * Lets the user pick light points on a simulated picture of the screen and edit their red, green
 * and blue correction coefficients, and also refreshes localized text and sets screen brightness.
 * A drag in rectangle or ellipse mode runs through three handlers: MouseDown records the start
 * point, Paint turns the start and end points into _selectRect, draws it, converts it to
 * light-point units and passes it to _frmDisplay, and MouseUp places the _tabAffirm confirmation
 * control under the box and locks the nearby controls. Coefficients move from a slider to its text
 * box under the _isColorSliderChange guard, then colorSlider_coefChange writes clamped values into
 * every checked grid row, saves and redraws. Undo uses _lstSelectedPoint, a capped stack of copies
 * of _dicSelectedPoint: SelectedPointChange pushes a copy, and the undo button pops the newest and
 * rebuilds the picture and the grid from it.
 */
using ColorSlider;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Common.Controls;
using Nova.LCT.GigabitSystem.Correction.Control;
using Nova.LCT.GigabitSystem.VideoProcess.Module;
using Nova.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using static Nova.LCT.GigabitSystem.VideoProcess.Module.CorrectionModule;

namespace LightspotCorrectionTool
{
    public partial class Form_LightspotCorrection : Form, ILCTFunctionForm
    {
        /// <summary>
        /// Copies each localized string from _hashtable into its field, but only when the key is
        /// present, so a missing key keeps the field's earlier text; keys are looked up in lower
        /// case, so the table must store lower-case keys for a match.
        /// </summary>
        private void UpdateLanguage()
        {
            // With no table loaded, nothing changes and all strings keep their current values.
            if (_hashtable != null)
            {
                //窗口显示多语言更新时，hashtable中除本窗口的多语言外，还包含其他多语言
                if (_hashtable.Contains("str_Title".ToLower()))
                {
                    str_Title = (string)_hashtable["str_Title".ToLower()];
                }
                if (_hashtable.Contains("str_NoScreen".ToLower()))
                {
                    str_NoScreen = (string)_hashtable["str_NoScreen".ToLower()];
                }
                if (_hashtable.Contains("str_InvalidDB".ToLower()))
                {
                    str_InvalidDB = (string)_hashtable["str_InvalidDB".ToLower()];
                }
                if (_hashtable.Contains("str_ErrScreen".ToLower()))
                {
                    str_ErrScreen = (string)_hashtable["str_ErrScreen".ToLower()];
                }
                if (_hashtable.Contains("str_NoChange".ToLower()))
                {
                    str_NoChange = (string)_hashtable["str_NoChange".ToLower()];
                }
                if (_hashtable.Contains("str_UnloadDB".ToLower()))
                {
                    str_UnloadDB = (string)_hashtable["str_UnloadDB".ToLower()];
                }
                if (_hashtable.Contains("str_IsClearData".ToLower()))
                {
                    str_IsClearData = (string)_hashtable["str_IsClearData".ToLower()];
                }
                if (_hashtable.Contains("str_LoadingDb".ToLower()))
                {
                    str_LoadingDb = (string)_hashtable["str_LoadingDb".ToLower()];
                }
                if (_hashtable.Contains("str_SavingDb".ToLower()))
                {
                    str_SavingDb = (string)_hashtable["str_SavingDb".ToLower()];
                }
                if (_hashtable.Contains("str_SolidifingCoef".ToLower()))
                {
                    str_SolidifingCoef = (string)_hashtable["str_SolidifingCoef".ToLower()];
                }
                if (_hashtable.Contains("str_Uploadding".ToLower()))
                {
                    str_Uploadding = (string)_hashtable["str_Uploadding".ToLower()];
                }
                if (_hashtable.Contains("str_ApplyAllCabinets".ToLower()))
                {
                    str_ApplyAllCabinets = (string)_hashtable["str_ApplyAllCabinets".ToLower()];
                }
                if (_hashtable.Contains("str_ScreenChange".ToLower()))
                {
                    str_ScreenChange = (string)_hashtable["str_ScreenChange".ToLower()];
                }
                if (_hashtable.Contains("str_DbTypeChange".ToLower()))
                {
                    str_DbTypeChange = (string)_hashtable["str_DbTypeChange".ToLower()];
                }
                if (_hashtable.Contains("str_UploadSuccessful".ToLower()))
                {
                    str_UploadSuccessful = (string)_hashtable["str_UploadSuccessful".ToLower()];
                }
                if (_hashtable.Contains("str_UploadFailed".ToLower()))
                {
                    str_UploadFailed = (string)_hashtable["str_UploadFailed".ToLower()];
                }
                if (_hashtable.Contains("str_SolidifySuccessful".ToLower()))
                {
                    str_SolidifySuccessful = (string)_hashtable["str_SolidifySuccessful".ToLower()];
                }
                if (_hashtable.Contains("str_SolidifyFailed".ToLower()))
                {
                    str_SolidifyFailed = (string)_hashtable["str_SolidifyFailed".ToLower()];
                }
                if (_hashtable.Contains("str_SaveDBSuccessful".ToLower()))
                {
                    str_SaveDBSuccessful = (string)_hashtable["str_SaveDBSuccessful".ToLower()];
                }
                if (_hashtable.Contains("str_SaveDBFailed".ToLower()))
                {
                    str_SaveDBFailed = (string)_hashtable["str_SaveDBFailed".ToLower()];
                }
                if (_hashtable.Contains("str_Number".ToLower()))
                {
                    str_Number = (string)_hashtable["str_Number".ToLower()];
                }
                if (_hashtable.Contains("str_ColNo".ToLower()))
                {
                    str_ColNo = (string)_hashtable["str_ColNo".ToLower()];
                }
                if (_hashtable.Contains("str_RowNo".ToLower()))
                {
                    str_RowNo = (string)_hashtable["str_RowNo".ToLower()];
                }
                if (_hashtable.Contains("str_RCoef".ToLower()))
                {
                    str_RCoef = (string)_hashtable["str_RCoef".ToLower()];
                }
                if (_hashtable.Contains("str_GCoef".ToLower()))
                {
                    str_GCoef = (string)_hashtable["str_GCoef".ToLower()];
                }
                if (_hashtable.Contains("str_BCoef".ToLower()))
                {
                    str_BCoef = (string)_hashtable["str_BCoef".ToLower()];
                }
                if (_hashtable.Contains("str_SettingGamma".ToLower()))
                {
                    str_SettingGamma = (string)_hashtable["str_SettingGamma".ToLower()];
                }
                if (_hashtable.Contains("str_SetGammaFailed".ToLower()))
                {
                    str_SetGammaFailed = (string)_hashtable["str_SetGammaFailed".ToLower()];
                }
            }
        }

        //选择方式:点,矩形框,圆形框
        private void button_PointSelect_Click(object sender, EventArgs e)
        {
            // Only _selectType changes; the three button images are swapped so that just the
            // chosen tool shows its selected icon, and the two handlers below follow the same
            // pattern.
            _selectType = SelectType.Point;
            button_PointSelect.BackgroundImage = global::LightspotCorrectionTool.Properties.Resources.highlight_icon_click_sel;
            button_RectSelect.BackgroundImage = global::LightspotCorrectionTool.Properties.Resources.highlight_icon_frame_normal;
            button_CircleSelect.BackgroundImage = global::LightspotCorrectionTool.Properties.Resources.highlight_icon_oval_normal;
        }

        private void button_RectSelect_Click(object sender, EventArgs e)
        {
            // Rectangle mode: dragging on the simulated picture draws a rectangular selection box.
            _selectType = SelectType.Rect;
            button_PointSelect.BackgroundImage = global::LightspotCorrectionTool.Properties.Resources.highlight_icon_click_normal;
            button_RectSelect.BackgroundImage = global::LightspotCorrectionTool.Properties.Resources.highlight_icon_frame_sel;
            button_CircleSelect.BackgroundImage = global::LightspotCorrectionTool.Properties.Resources.highlight_icon_oval_normal;
        }

        private void button_CircleSelect_Click(object sender, EventArgs e)
        {
            // Ellipse mode: the same drag draws an ellipse inside the box, and the mode is passed
            // on to the display form as an int.
            _selectType = SelectType.Circle;
            button_PointSelect.BackgroundImage = global::LightspotCorrectionTool.Properties.Resources.highlight_icon_click_normal;
            button_RectSelect.BackgroundImage = global::LightspotCorrectionTool.Properties.Resources.highlight_icon_frame_normal;
            button_CircleSelect.BackgroundImage = global::LightspotCorrectionTool.Properties.Resources.highlight_icon_oval_sel;
        }
        //撤销
        private void button_Revocation_Click(object sender, EventArgs e)
        {
            // Restores the normal icon that replaces the pressed icon set on MouseDown; this runs
            // before the empty check, so the button recovers even when there is nothing to undo.
            button_Revocation.BackgroundImage = global::LightspotCorrectionTool.Properties.Resources.highlight_icon_cancel_normal;
            if (_lstSelectedPoint == null || _lstSelectedPoint.Count == 0)
            {
                return;
            }
            // The newest snapshot becomes the current selection and is removed from the stack, so
            // each click steps back one saved selection.
            _dicSelectedPoint = _lstSelectedPoint[_lstSelectedPoint.Count - 1];
            _lstSelectedPoint.RemoveAt(_lstSelectedPoint.Count - 1);
            //显示有对勾图片显示，但选择所有灯点不显示边框
            DrawDisplayImage(false);
            // The simulated picture and the grid are both rebuilt from the restored dictionary, so
            // they match the display image drawn just above.
            resetSimulateImage(_dicSelectedPoint);
            resetTable(_dicSelectedPoint);


        }
        //根据数据重新填充灯点数据表格,使用字典数据填充
        private void resetTable(Dictionary<Point, int> dic)
        {
            // The flag stays true while the rows are filled by code and is cleared at the end,
            // marking grid changes made during the fill as programmatic.
            _isEditData = true;
            dataGridView_SelectedPoint.Rows.Clear();
            if (dic != null && dic.Count > 0)
            {
                foreach (var item in dic.Keys)
                {
                    // Coefficients are stored nine per light point in row-major order; for example
                    // with m_iCols = 100, point (X 3, Y 2) starts at (2*100+3)*9 = 1827, and its
                    // red value sits at 1827 + m_iSubColorRed.
                    int intemindex = (item.Y * m_iCols + item.X) * 9;
                    int newIndex = dataGridView_SelectedPoint.Rows.Add();
                    dataGridView_SelectedPoint.Rows[newIndex].Cells["select"].Value = true;
                    // The number column is the 1-based row position, not an index into the
                    // coefficient array.
                    dataGridView_SelectedPoint.Rows[newIndex].Cells["number"].Value = newIndex + 1;
                    // The row number column takes Y and the column number column takes X;
                    // colorSlider_coefChange reads them back as ints to rebuild the Point key.
                    dataGridView_SelectedPoint.Rows[newIndex].Cells["rowNo"].Value = item.Y;
                    dataGridView_SelectedPoint.Rows[newIndex].Cells["colNo"].Value = item.X;
                    dataGridView_SelectedPoint.Rows[newIndex].Cells["rCoef"].Value = _coefsNew[intemindex + m_iSubColorRed].ToString();
                    dataGridView_SelectedPoint.Rows[newIndex].Cells["gCoef"].Value = _coefsNew[intemindex + m_iSubColorGreen].ToString();
                    dataGridView_SelectedPoint.Rows[newIndex].Cells["bCoef"].Value = _coefsNew[intemindex + m_iSubColorBlue].ToString();
                }
            }
            _isEditData = false;
        }
        //根据操作重新填充模拟灯点图片,重新修改图片，根据模拟灯点字典数据重绘模拟灯点图片
        private void resetSimulateImage(Dictionary<Point, int> dic)
        {

            // Nothing is redrawn until the picture box already shows an image.
            if (pictureBox_Simulate.Image != null)
            {
                if (_simulateImage != null)
                {
                    // The previous bitmap is disposed before a new one of the picture box's
                    // current size replaces it.
                    _simulateImage.Dispose();
                }
                //创建新的图片和画布
                _simulateImage = new Bitmap(pictureBox_Simulate.Width, pictureBox_Simulate.Height);
                Graphics _simulateGrp = Graphics.FromImage(_simulateImage);
                Rectangle rect = new Rectangle();

                _isEditData = true;
                // Every selected point is painted as a solid black square on the new bitmap.
                m_solidBrush.Color = Color.FromArgb(0, 0, 0);

                Rectangle rectSimulate = new Rectangle();
                // getSimulateRect fills rectSimulate by reference; its X and Y are subtracted from
                // each point's coordinates below, which places the point relative to that origin.
                getSimulateRect(ref rectSimulate);

                if (dic != null && dic.Count > 0)
                {
                    foreach (var item in dic.Keys)
                    {
                        int index = (item.Y * m_iCols + item.X) * 9;                       
                        // Skips a point when there is no coefficient array or when the array is
                        // too short to hold that point's full block of nine values.
                        if (_coefsNew == null || _coefsNew.Length < index + 9)
                        {
                            continue;
                        }
                        // Converts light-point coordinates to pixels; for example with side length
                        // 8, rectSimulate.X = 10 and item.X = 13, the square starts at (13-10)*8 =
                        // 24.
                        rect.X = (item.X - rectSimulate.X) * m_iSideLength;
                        rect.Y = (item.Y - rectSimulate.Y) * m_iSideLength;
                        rect.Width = m_iSideLength;
                        rect.Height = m_iSideLength;
                        _simulateGrp.FillRectangle(m_solidBrush, rect);
                    }
                }
                // The new bitmap is assigned and Refresh repaints the box at once, which also runs
                // the Paint handler that draws the selection box.
                pictureBox_Simulate.Image = _simulateImage;
                pictureBox_Simulate.Refresh();
            }
        }

        private void button_Revocation_MouseDown(object sender, MouseEventArgs e)
        {
            // Shows the pressed icon while the button is held; the Click handler sets it back to
            // normal.
            button_Revocation.BackgroundImage = global::LightspotCorrectionTool.Properties.Resources.highlight_icon_cancel_pressed;
        }
        //模拟灯点图片进入，离开事件
        private void pictureBox_Simulate_MouseEnter(object sender, EventArgs e)
        {
            // Point mode keeps the arrow cursor, while the rectangle and ellipse modes show a
            // crosshair for dragging out a box.
            if (_selectType == SelectType.Point)
            {
                this.Cursor = Cursors.Arrow;
            }
            else
            {
                this.Cursor = Cursors.Cross;
            }
        }

        private void pictureBox_Simulate_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the picture always restores the arrow cursor, whatever the mode.
            this.Cursor = Cursors.Arrow;
        }

        //亮度减一
        private void button_SubtractLum_Click(object sender, EventArgs e)
        {
            // Steps down only while above Minimum, so the assignment never leaves the slider's
            // range; the ValueChanged handler then pushes the new value out.
            if (colorSlider_Lum.Value > colorSlider_Lum.Minimum)
            {
                colorSlider_Lum.Value--;
            }
        }
        //设置屏亮度
        private void colorSlider_Lum_ValueChanged(object sender, EventArgs e)
        {
            // setScreenLum is called with the selected screen index and the new percentage when it
            // is set; the label updates either way.
            if (setScreenLum != null)
            {
                setScreenLum(_iSelectScreen, colorSlider_Lum.Value);
            }
            label_Lum.Text = colorSlider_Lum.Value.ToString() + "%";
        }
        //亮度加一
        private void button_SubtractAdd_Click(object sender, EventArgs e)
        {
            // Despite its name, this handler raises the brightness by one, stopping at Maximum.
            if (colorSlider_Lum.Value < colorSlider_Lum.Maximum)
            {
                colorSlider_Lum.Value++;
            }
        }
        //系数设置面板
        private void button_CoefSet_Click(object sender, EventArgs e)
        {
            // The basic panel uses an offset of 50 and a divisor of 100 for the whole-colour
            // slider, so in colorSlider_coefChange the applied scale is (slider value + 50)
            // percent of the average coefficient.
            _iMiddleColorSlider = 50;
            _iMaxColorSlider = 100;
            selectColor(3);
            panel_CoefSet.Visible = true;
            panel_Advance.Visible = false;
            panel_ColorSelect.Visible = false;
            button_CoefSet.BackColor = SystemColors.Highlight;
            button_AdvanceSet.BackColor = SystemColors.ControlDark;
        }
        //高级设置面板
        private void button_AdvanceSet_Click(object sender, EventArgs e)
        {
            // The advanced panel uses _maxRowCount as the offset and 512 as the divisor, and the
            // checked radio button chooses which subcolor becomes active.
            _iMiddleColorSlider = _maxRowCount;
            _iMaxColorSlider = 512;
            if (radioButton_Red.Checked)
            {
                selectColor((int)SubcolorConstant.Red);
            }
            else if (radioButton_Green.Checked)
            {
                selectColor((int)SubcolorConstant.Green);
            }
            else
            {
                selectColor((int)SubcolorConstant.Blue);
            }
            //重新读取屏体平均系数并显示
            label_RedCoefAvg.Text = m_uAvgCoef[m_iSubColorRed].ToString();
            label_GreenCoefAvg.Text = m_uAvgCoef[m_iSubColorGreen].ToString();
            label_BlueCoefAvg.Text = m_uAvgCoef[m_iSubColorBlue].ToString();
            // The two panels are exclusive; the colour selection panel appears only with the
            // advanced panel.
            panel_CoefSet.Visible = false;
            panel_Advance.Visible = true;
            panel_ColorSelect.Visible = true;
            button_CoefSet.BackColor = SystemColors.ControlDark;
            button_AdvanceSet.BackColor = SystemColors.Highlight;

        }
        //显示画面鼠标按下,准备选点或选框,保存对应的模拟图片坐标
        private void pictureBox_Simulate_MouseDown(object sender, MouseEventArgs e)
        {
            // In point mode no drag starts; start and end are both set to the click point, so the
            // box begins with zero size.
            if (_selectType == SelectType.Point)
            {
                return;
            }
            _startPoint = e.Location;
            _endPoint = e.Location;
            _isSimulateMouseDown = true;
        }
        //显示画面鼠标抬起,开始选点或选框
        private void pictureBox_Simulate_MouseUp(object sender, MouseEventArgs e)
        {
            if (_selectType == SelectType.Point)
            {
                return;
            }
            // A zero width or height means a click without a drag, so the confirmation control is
            // hidden, the display form's rectangle is removed and no selection is offered.
            if (_selectRect.Width == 0 || _selectRect.Height == 0)
            {
                _tabAffirm.Hide();
                _frmDisplay.removeRect();
                return;
            }

            // A background thread clears the mouse-down flag after 100 ms, so for that short time
            // Paint still recomputes _selectRect from the start and end points.
            new Thread(_ =>
            {
                Thread.Sleep(100);
                _isSimulateMouseDown = false;
            }).Start();

            // The confirmation control is moved onto the form so it can float over other controls,
            // and its position is worked out in form coordinates.
            _tabAffirm.Parent = this;
            // Aligns the control's right edge with the box's right edge, one pixel below the box;
            // for example box (40,30,100,50) and control width 60 give (80,81) in picture box
            // coordinates.
            int x = _selectRect.X + _selectRect.Width - _tabAffirm.Width;
            int y = _selectRect.Y + _selectRect.Height + 1;
            //控件间的距离
            for (Control con = pictureBox_Simulate; this != con; con = con.Parent)
            {
                // Adds the Location of each control from the picture box up to, but not including,
                // the form, which turns picture box coordinates into form coordinates.
                x += con.Location.X;
                y += con.Location.Y;
            }
            // Clamps the control to the form's left edge and to the right and bottom edges of
            // panel_Background; the top is not clamped.
            if (x < 0)
            {
                x = 0;
            }
            if (x + _tabAffirm.Width > panel_Background.Location.X + panel_Background.Width)
            {
                x = panel_Background.Location.X + panel_Background.Width - _tabAffirm.Width;
            }
            if (y + _tabAffirm.Height > panel_Background.Location.Y + panel_Background.Height)
            {
                y = panel_Background.Location.Y + panel_Background.Height - _tabAffirm.Height - 1;
            }
            _tabAffirm.Location = new Point(x, y);
            _tabAffirm.BringToFront();
            _tabAffirm.Show();
            // While the confirmation is showing, the simulation panel and the zoom, topology and
            // simulation buttons are disabled.
            AffirmShow(true);
        }
        //显示或隐藏起操作
        private void AffirmShow(bool visible)
        {
            // The argument is inverted: showing the confirmation disables these controls, and
            // hiding it enables them again.
            panel_Simulation.Enabled = !visible;
            button_ZoomOut.Enabled = !visible;
            button_ZoomIn.Enabled = !visible;
            button_Topology.Enabled = !visible;
            button_Simulation.Enabled = !visible;
        }
        //绘制选择框图
        private void pictureBox_Simulate_Paint(object sender, PaintEventArgs e)
        {
            // Nothing is drawn without an image or in point mode.
            if (pictureBox_Simulate.Image == null || _selectType == SelectType.Point)
            {
                return;
            }
            if (_isSimulateMouseDown)
            {
                // Normalizes the box so that dragging up or left also works; start (50,40) and end
                // (20,10) give location (20,10) and size (30,30).
                _selectRect.Location = new Point(Math.Min(_startPoint.X, _endPoint.X), Math.Min(_startPoint.Y, _endPoint.Y));
                _selectRect.Size = new Size(Math.Abs(_startPoint.X - _endPoint.X), Math.Abs(_startPoint.Y - _endPoint.Y));
            }
            if (_selectRect.Width > 0 && _selectRect.Height > 0)
            {
                if (_selectType == SelectType.Rect)
                {
                    // The pen width equals m_iSideLength, so the outline is one light point thick;
                    // ellipse mode draws inside the same box.
                    e.Graphics.DrawRectangle(new Pen(Color.Black, m_iSideLength), _selectRect);
                }
                else
                {
                    e.Graphics.DrawEllipse(new Pen(Color.Black, m_iSideLength), _selectRect);
                }
                // Integer division turns pixels into whole light points and truncates; with side
                // length 8, a box X of 45 becomes 5.
                _selectLightRect.X = _selectRect.X / m_iSideLength;
                _selectLightRect.Y = _selectRect.Y / m_iSideLength;
                _selectLightRect.Width = _selectRect.Width / m_iSideLength;
                _selectLightRect.Height = _selectRect.Height / m_iSideLength;

                // The display bitmap is created lazily, sized to the region of the selected scan
                // board.
                if (_frmDisplay.Bmp == null)
                {
                    //创建图片
                    int iWidth = _lstScanBoardRegionInfo[_iSelectedScanBoard].Width;
                    int iHeight = _lstScanBoardRegionInfo[_iSelectedScanBoard].Height;

                    _displayImage = new Bitmap(iWidth, iHeight);
                    _frmDisplay.Bmp = _displayImage;
                }
                // The box in light-point units is passed with the selection mode as an int, so the
                // display form can mark the same area.
                _frmDisplay.DrawPicture(_selectLightRect, (int)_selectType);
            }
        }

        /// <summary>
        /// 修改选择的灯点数据
        /// </summary>
        private void SelectedPointChange()
        {
            // The first call only creates an empty stack and pushes no snapshot; later calls push
            // a copy of the current selection.
            if (_lstSelectedPoint == null)
            {
                _lstSelectedPoint = new List<Dictionary<Point, int>>();
            }
            else
            {
                if (_dicSelectedPoint == null)
                {
                    _dicSelectedPoint = new Dictionary<Point, int>();
                }
                // Once the stack holds _iMaxReturnTime snapshots, the oldest is dropped, which
                // keeps undo depth bounded.
                if (_lstSelectedPoint.Count >= _iMaxReturnTime)
                {
                    _lstSelectedPoint.RemoveAt(0);
                }
                // A fresh dictionary is filled from the current one, so later edits to
                // _dicSelectedPoint do not change the saved snapshot.
                Dictionary<Point, int> dic = new Dictionary<Point, int>();
                foreach (var item in _dicSelectedPoint)
                {
                    dic.Add(item.Key, item.Value);
                }
                _lstSelectedPoint.Add(dic);
            }
        }

        #region 灯点数据表格
        //错误提示
        private void dataGridView_SelectedPoint_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }
        //R系数减一
        private void button_SubtractR_Click(object sender, EventArgs e)
        {
            // Each of the plus and minus buttons in this group changes its slider by one and stops
            // at the slider's bounds; the slider's ValueChanged handler does the rest.
            if (colorSlider_coefR.Value > colorSlider_coefR.Minimum)
            {
                colorSlider_coefR.Value--;
            }
        }
        //R系数加一
        private void button_AddR_Click(object sender, EventArgs e)
        {
            if (colorSlider_coefR.Value < colorSlider_coefR.Maximum)
            {
                colorSlider_coefR.Value++;
            }

        }
        //G系数减一
        private void button_SubtractG_Click(object sender, EventArgs e)
        {
            if (colorSlider_coefG.Value > colorSlider_coefG.Minimum)
            {
                colorSlider_coefG.Value--;
            }
        }
        //B系数减一
        private void button_SubtractB_Click(object sender, EventArgs e)
        {
            if (colorSlider_coefB.Value > colorSlider_coefB.Minimum)
            {
                colorSlider_coefB.Value--;
            }
        }
        //G系数加一
        private void button_AddG_Click(object sender, EventArgs e)
        {
            if (colorSlider_coefG.Value < colorSlider_coefG.Maximum)
            {
                colorSlider_coefG.Value++;
            }
        }
        //B系数加一
        private void button_AddB_Click(object sender, EventArgs e)
        {
            if (colorSlider_coefB.Value < colorSlider_coefB.Maximum)
            {
                colorSlider_coefB.Value++;
            }
        }
        //R系数块滑动
        private void colorSlider_coefR_ValueChanged(object sender, EventArgs e)
        {
            // In whole-colour mode the per-channel sliders are ignored.
            if (m_iColor == (int)SubcolorConstant.Color)
            {
                return;
            }
            // Remembers the channel value in _iColorSlider, indexed by subcolor.
            _iColorSlider[m_iSubColorRed] = colorSlider_coefR.Value;
            // Reentrancy guard: the flag is true while the text box is written, so its TextChanged
            // handler returns without writing back to the slider; if the flag was already set, the
            // change came from code and is not applied, otherwise the flag is cleared and the
            // coefficients are applied.
            bool tempIsColorSliderChange = _isColorSliderChange;
            _isColorSliderChange = true;
            textBox_CoefR.Text = colorSlider_coefR.Value.ToString();
            if (tempIsColorSliderChange)
            {
                return;
            }
            _isColorSliderChange = false;

            colorSlider_coefChange((int)SubcolorConstant.Red);
        }
        /// <summary>
        /// 系数滑块改变
        /// </summary>
        /// <param name="iColor">颜色</param>
        private void colorSlider_coefChange(int iColor)
        {
            // With no grid rows nothing is written or saved, but in whole-colour mode the
            // percentage label is still updated below.
            if (dataGridView_SelectedPoint.Rows.Count > 0)
            {
                uint uRcoef, uGcoef, uBcoef;
                if (m_iColor == (int)SubcolorConstant.Color)
                {
                    // Whole-colour scaling: (slider + offset) / divisor times the average
                    // coefficient, where the *1.0 forces floating-point division and the cast
                    // truncates; basic panel with slider 10 and red average 1000 gives
                    // (10+50)/100*1000 = 600.
                    uRcoef = (uint)((colorSlider_coef.Value + _iMiddleColorSlider) * 1.0 / _iMaxColorSlider * m_uAvgCoef[m_iSubColorRed]);
                    uGcoef = (uint)((colorSlider_coef.Value + _iMiddleColorSlider) * 1.0 / _iMaxColorSlider * m_uAvgCoef[m_iSubColorGreen]);
                    uBcoef = (uint)((colorSlider_coef.Value + _iMiddleColorSlider) * 1.0 / _iMaxColorSlider * m_uAvgCoef[m_iSubColorBlue]);
                }
                else
                {
                    // In per-channel mode the slider values are used directly as coefficients.
                    uRcoef = (uint)colorSlider_coefR.Value;
                    uGcoef = (uint)colorSlider_coefG.Value;
                    uBcoef = (uint)colorSlider_coefB.Value;
                }
                // Each channel is capped at 2457 before it is written.
                if (uRcoef > 2457u)
                {
                    uRcoef = 2457u;
                }
                if (uGcoef > 2457u)
                {
                    uGcoef = 2457u;
                }
                if (uBcoef > 2457u)
                {
                    uBcoef = 2457u;
                }
                _isEditData = true;

                for (int i = 0; i < dataGridView_SelectedPoint.Rows.Count; i++)
                {
                    // The checkbox value is compared as lower-case text against "true", so only
                    // checked rows are changed.
                    bool bIsSelected = dataGridView_SelectedPoint.Rows[i].Cells["select"].Value.ToString().ToLower() == "true";
                    if (bIsSelected)
                    {
                        // The row and column cells hold the ints stored by resetTable, so these
                        // unboxing casts depend on that type.
                        int X = (int)dataGridView_SelectedPoint.Rows[i].Cells["colNo"].Value;
                        int Y = (int)dataGridView_SelectedPoint.Rows[i].Cells["rowNo"].Value;
                        Point p = new Point(X, Y);
                        if (_dicSelectedPoint.ContainsKey(p))
                        {
                            _dicSelectedPoint[p] = (int)uRcoef;
                        }
                        // Only the column of the channel being edited is written; any other
                        // iColor, such as whole colour, writes all three columns.
                        switch (iColor)
                        {
                            case (int)SubcolorConstant.Red:
                                dataGridView_SelectedPoint.Rows[i].Cells["rCoef"].Value = uRcoef;
                                break;
                            case (int)SubcolorConstant.Green:
                                dataGridView_SelectedPoint.Rows[i].Cells["gCoef"].Value = uGcoef;
                                break;
                            case (int)SubcolorConstant.Blue:
                                dataGridView_SelectedPoint.Rows[i].Cells["bCoef"].Value = uBcoef;
                                break;
                            default:
                                dataGridView_SelectedPoint.Rows[i].Cells["rCoef"].Value = uRcoef;
                                dataGridView_SelectedPoint.Rows[i].Cells["gCoef"].Value = uGcoef;
                                dataGridView_SelectedPoint.Rows[i].Cells["bCoef"].Value = uBcoef;
                                break;
                        }
                    }
                }
                _isEditData = false;
                // After the grid holds the new values, SaveData is called and the display is
                // redrawn with true, while the undo path passes false.
                SaveData();
                DrawDisplayImage(true);
            }
            // The label shows the effective percentage; slider 10 with offset 50 shows "60%".
            if (iColor == (int)SubcolorConstant.Color)
            {
                //更新label
                label_CoefZoom.Text = (colorSlider_coef.Value + _iMiddleColorSlider).ToString() + "%";
            }
        }

        //G系数块滑动
        private void colorSlider_coefG_ValueChanged(object sender, EventArgs e)
        {
            // Same guard and flow as the red handler, for the green channel.
            if (m_iColor == (int)SubcolorConstant.Color)
            {
                return;
            }
            _iColorSlider[m_iSubColorGreen] = colorSlider_coefG.Value;
            bool tempIsColorSliderChange = _isColorSliderChange;
            _isColorSliderChange = true;
            textBox_CoefG.Text = colorSlider_coefG.Value.ToString();
            if (tempIsColorSliderChange)
            {
                return;
            }
            _isColorSliderChange = false;

            colorSlider_coefChange((int)SubcolorConstant.Green);
        }
        //B系数块滑动
        private void colorSlider_coefB_ValueChanged(object sender, EventArgs e)
        {
            // Same guard and flow as the red handler, for the blue channel.
            if (m_iColor == (int)SubcolorConstant.Color)
            {
                return;
            }
            _iColorSlider[m_iSubColorBlue] = colorSlider_coefB.Value;
            bool tempIsColorSliderChange = _isColorSliderChange;
            _isColorSliderChange = true;
            textBox_CoefB.Text = colorSlider_coefB.Value.ToString();
            if (tempIsColorSliderChange)
            {
                return;
            }
            _isColorSliderChange = false;

            colorSlider_coefChange((int)SubcolorConstant.Blue);
        }
        //系数数字修改,控制输入数字，回车改变系数滑块值
        private void textBox_Coef_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marks as handled every key except backspace, unless it is a digit and the box holds
            // at most four characters, so at most five digits can be typed; Enter is also marked
            // handled but still runs the block below.
            if (e.KeyChar != '\b' && (!Char.IsDigit(e.KeyChar) || (sender as TextBox).Text.Length > 4))
            {
                e.Handled = true;
            }
            // Enter checks the boxes in order red, green, blue: an out-of-range value is clamped
            // to the slider bounds, and an unparsable value is reset to the slider value, which
            // stops the checks for the boxes after it.
            if (e.KeyChar == '\r')
            {
                int ivalue;
                if (Int32.TryParse(textBox_CoefR.Text, out ivalue))
                {
                    if (ivalue < colorSlider_coefR.Minimum)
                    {
                        textBox_CoefR.Text = colorSlider_coefR.Minimum.ToString();
                    }
                    else if (ivalue > colorSlider_coefR.Maximum)
                    {
                        textBox_CoefR.Text = colorSlider_coefR.Maximum.ToString();
                    }
                    if (Int32.TryParse(textBox_CoefG.Text, out ivalue))
                    {
                        if (ivalue < colorSlider_coefG.Minimum)
                        {
                            textBox_CoefG.Text = colorSlider_coefG.Minimum.ToString();
                        }
                        else if (ivalue > colorSlider_coefG.Maximum)
                        {
                            textBox_CoefG.Text = colorSlider_coefG.Maximum.ToString();
                        }
                        if (Int32.TryParse(textBox_CoefB.Text, out ivalue))
                        {
                            if (ivalue < colorSlider_coefB.Minimum)
                            {
                                textBox_CoefB.Text = colorSlider_coefB.Minimum.ToString();
                            }
                            else if (ivalue > colorSlider_coefB.Maximum)
                            {
                                textBox_CoefB.Text = colorSlider_coefB.Maximum.ToString();
                            }
                        }
                        else
                        {
                            textBox_CoefB.Text = colorSlider_coefB.Value.ToString();
                        }
                    }
                    else
                    {
                        textBox_CoefG.Text = colorSlider_coefG.Value.ToString();
                    }
                }
                else
                {
                    textBox_CoefR.Text = colorSlider_coefR.Value.ToString();
                }
            }
        }
        //点击恢复默认系数值
        private void linkLabel_AvgCoefR_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Each link sets its slider to the screen's average coefficient for that channel;
            // ValueChanged then syncs the text box and applies the value to the checked points.
            colorSlider_coefR.Value = (int)m_uAvgCoef[m_iSubColorRed];
        }
        private void linkLabel_AvgCoefG_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            colorSlider_coefG.Value = (int)m_uAvgCoef[m_iSubColorGreen];
        }
        private void linkLabel_AvgCoefB_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            colorSlider_coefB.Value = (int)m_uAvgCoef[m_iSubColorBlue];
        }
        //系数块值更改
        private void textBox_CoefR_TextChanged(object sender, EventArgs e)
        {
            // Skips changes written by the slider handlers, so the slider is not set again from
            // its own value.
            if (_isColorSliderChange)
            {
                return;
            }

            int ivalue;
            if (Int32.TryParse(textBox_CoefR.Text, out ivalue))
            {
                // Out-of-range numbers are ignored while typing; the Leave and Enter handlers
                // clamp or reset them.
                if (ivalue <= colorSlider_coefR.Maximum && ivalue >= colorSlider_coefR.Minimum)
                {
                    colorSlider_coefR.Value = ivalue;
                }
            }
        }
        private void textBox_CoefG_TextChanged(object sender, EventArgs e)
        {
            if (_isColorSliderChange)
            {
                return;
            }
            int ivalue;
            if (Int32.TryParse(textBox_CoefG.Text, out ivalue))
            {
                if (ivalue <= colorSlider_coefG.Maximum && ivalue >= colorSlider_coefG.Minimum)
                {
                    colorSlider_coefG.Value = ivalue;
                }
            }
        }
        private void textBox_CoefB_TextChanged(object sender, EventArgs e)
        {
            if (_isColorSliderChange)
            {
                return;
            }
            int ivalue;
            if (Int32.TryParse(textBox_CoefB.Text, out ivalue))
            {
                if (ivalue <= colorSlider_coefB.Maximum && ivalue >= colorSlider_coefB.Minimum)
                {
                    colorSlider_coefB.Value = ivalue;
                }
            }
        }
        //改变文本输入框时,当输入框在focus时，焦点变为其他控件焦点，发生变化，进行判定
        private void textBox_CoefR_Leave(object sender, EventArgs e)
        {
            UInt16 ivalue;
            // Parsing as UInt16 makes negative numbers, values above 65535 and non-digit text
            // fail, and failed text is reset to the slider value; parsed values are clamped to the
            // slider bounds.
            if (UInt16.TryParse(textBox_CoefR.Text, out ivalue))
            {
                if (ivalue < colorSlider_coefR.Minimum)
                {
                    textBox_CoefR.Text = colorSlider_coefR.Minimum.ToString();
                }
                else if (ivalue > colorSlider_coefR.Maximum)
                {
                    textBox_CoefR.Text = colorSlider_coefR.Maximum.ToString();
                }
            }
            else
            {
                textBox_CoefR.Text = colorSlider_coefR.Value.ToString();
            }
        }

        private void textBox_CoefG_Leave(object sender, EventArgs e)
        {
            UInt16 ivalue;
            if (UInt16.TryParse(textBox_CoefG.Text, out ivalue))
            {
                if (ivalue < colorSlider_coefG.Minimum)
                {
                    textBox_CoefG.Text = colorSlider_coefG.Minimum.ToString();
                }
                else if (ivalue > colorSlider_coefG.Maximum)
                {
                    textBox_CoefG.Text = colorSlider_coefG.Maximum.ToString();
                }
            }
            else
            {
                textBox_CoefG.Text = colorSlider_coefG.Value.ToString();
            }
        }

        private void textBox_CoefB_Leave(object sender, EventArgs e)
        {
            UInt16 ivalue;
            if (UInt16.TryParse(textBox_CoefB.Text, out ivalue))
            {
                if (ivalue < colorSlider_coefB.Minimum)
                {
                    textBox_CoefB.Text = colorSlider_coefB.Minimum.ToString();
                }
                else if (ivalue > colorSlider_coefB.Maximum)
                {
                    textBox_CoefB.Text = colorSlider_coefB.Maximum.ToString();
                }
            }
            else
            {
                textBox_CoefB.Text = colorSlider_coefB.Value.ToString();
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose, and base cleanup then
            // always runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
