/*
 * Manages the editing, preview, saving, flash storing and upload of per-point correction
 * coefficients for one LED screen. Selected points live in _dicSelectedPoint and are mirrored as
 * rows in the selected-point grid and as squares on the simulated scan-board picture. _coefsNew
 * holds the edited coefficients, nine per point in row-major order by m_iCols. _coefsDB holds the
 * last saved values and _coefsUpload the baseline that the display preview compares against.
 * Saving and flash storing run on worker threads while a processing dialog is shown, and the
 * outcome is read only after that dialog call returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Linq;
using Nova.Windows.Forms;
using Nova.Resource.Language;
using Nova.Message.Common;
using Nova.LCT.GigabitSystem.Common;
using Nova.Database.CoefsAccessor;
using Nova.LCT.GigabitSystem.PollingScannerRegister;
using Nova.LCT.CorrectionProtocol;
using Nova.LCT.GigabitSystem.UI;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.IO.Port;
using RSG;

namespace LightspotCorrectionTool
{
    public partial class Form_LightspotCorrection : Form, ILCTFunctionForm
    {
        /// <summary>
        /// 点亮点/灭了点
        /// </summary>
        /// <param name="lstPoints">点亮的点集合</param>
        /// <param name="iBeginCol">起始列</param>
        /// <param name="iBeginRow">起始行</param>
        private void AddPoints(List<Point> lstPoints, int iBeginCol, int iBeginRow)
        {
            // A null or empty list returns before any bitmap is made or _isEditData is set.
            if (lstPoints == null || lstPoints.Count == 0)
                return;

            // Set only when at least one point passes the filters below; only then is the picture
            // refreshed and the display image redrawn.
            bool isNeedDraw = false;

            //绘制坏点图片
            if (_simulateImage == null)
            {
                // The bitmap is created once at the picture box's current size and then reused, so
                // marks build up on it until _simulateImage is set back to null, as the
                // screen-change handler does.
                _simulateImage = new Bitmap(pictureBox_Simulate.Width, pictureBox_Simulate.Height);
            }
            pictureBox_Simulate.Image = _simulateImage;
            // Draws directly onto the bitmap the picture box shows, so the squares filled below
            // appear after Refresh.
            Graphics graphics = Graphics.FromImage(pictureBox_Simulate.Image);

            // One rectangle is reused for every point; only its position and size are set inside
            // the loop.
            Rectangle rec = new Rectangle(0, 0, 0, 0);

            //标志为正在进行数据编辑
            _isEditData = true;

            //坏点填充颜色
            m_solidBrush.Color = Color.FromArgb(0, 0, 0);

            //清空原有选中点
            SelectedPointChange();

            // Points are absolute screen column (X) and row (Y), not picture-box pixels.
            foreach (Point current in lstPoints)
            {
                // A point already in the dictionary is skipped, so adding the same point twice
                // still leaves only one grid row and one entry.
                if (_dicSelectedPoint.ContainsKey(current))
                {
                    //过滤重复数据
                    continue;
                }

                // Each point owns nine consecutive coefficients. Example: with m_iCols 64, point
                // (3,2) starts at (2*64+3)*9 = 1179 and uses slots 1179 to 1187.
                int iPointBeginIndex = (current.Y * m_iCols + current.X) * 9;
                // With no array loaded, or a block that would run past its end, the point is
                // dropped silently: it is not listed and not drawn.
                if (_coefsNew == null || _coefsNew.Length < iPointBeginIndex + 9)
                {
                    continue;
                }
                // The key is what the other methods test for membership; the value records the red
                // coefficient at the moment of selection.
                _dicSelectedPoint.Add(current, (int)_coefsNew[iPointBeginIndex + m_iSubColorRed]);

                //数据表格中加行
                int iRowIndex = dataGridView_SelectedPoint.Rows.Add();
                // The number column is the 1-based grid position; RemovePoints renumbers it after
                // deletions.
                dataGridView_SelectedPoint.Rows[iRowIndex].Cells["select"].Value = true;
                dataGridView_SelectedPoint.Rows[iRowIndex].Cells["number"].Value = iRowIndex + 1;
                dataGridView_SelectedPoint.Rows[iRowIndex].Cells["rowNo"].Value = current.Y;
                dataGridView_SelectedPoint.Rows[iRowIndex].Cells["colNo"].Value = current.X;
                dataGridView_SelectedPoint.Rows[iRowIndex].Cells["rCoef"].Value = _coefsNew[iPointBeginIndex + m_iSubColorRed].ToString();
                dataGridView_SelectedPoint.Rows[iRowIndex].Cells["gCoef"].Value = _coefsNew[iPointBeginIndex + m_iSubColorGreen].ToString();
                dataGridView_SelectedPoint.Rows[iRowIndex].Cells["bCoef"].Value = _coefsNew[iPointBeginIndex + m_iSubColorBlue].ToString();

                // Maps the absolute column and row back to picture pixels: subtract the scan board
                // origin, then scale by m_iSideLength. Example: side 8, begin column 32, point X
                // 35 gives rec.X = 24.
                rec.X = (current.X - iBeginCol) * m_iSideLength;
                rec.Y = (current.Y - iBeginRow) * m_iSideLength;
                rec.Width = m_iSideLength;
                rec.Height = m_iSideLength;

                // Selected points are drawn as black squares, since the brush was set to black
                // before the loop.
                graphics.FillRectangle(m_solidBrush, rec);
                isNeedDraw = true;
            }

            if (dataGridView_SelectedPoint.Rows.Count > 0)
            {
                // Puts the current cell on the first row, column 1, whenever the grid has rows.
                dataGridView_SelectedPoint.CurrentCell = dataGridView_SelectedPoint.Rows[0].Cells[1];
            }
            // Cleared only after every grid write above, so the flag covers all the cell changes
            // made in this call.
            _isEditData = false;

            if (isNeedDraw)
            {
                pictureBox_Simulate.Refresh();
                // false makes DrawDisplayImage paint only the selected points in black, not
                // coefficient ratios.
                DrawDisplayImage(false);
            }
        }

        /// <summary>
        /// 点亮点/灭了点
        /// </summary>
        /// <param name="lstPoints">删除点据的集合</param>
        /// <param name="iBeginCol">起始列</param>
        /// <param name="iBeginRow">起始行</param>
        private void RemovePoints(List<Point> lstPoints, int iBeginCol, int iBeginRow)
        {
            // A null or empty list returns before any state changes.
            if (lstPoints == null || lstPoints.Count == 0)
                return;

            bool isNeedDraw = false;
            _isEditData = true;
            //绘制坏点图片
            if (_simulateImage == null)
            {
                _simulateImage = new Bitmap(pictureBox_Simulate.Width, pictureBox_Simulate.Height);
            }
            pictureBox_Simulate.Image = _simulateImage;
            Graphics graphics = Graphics.FromImage(pictureBox_Simulate.Image);

            Rectangle rec = new Rectangle(0, 0, 0, 0);

            //清空原有选中点
            SelectedPointChange();

            // Points not in the dictionary are skipped, so removing an unselected point changes
            // nothing.
            foreach (Point point in lstPoints)
            {
                if (!_dicSelectedPoint.ContainsKey(point))
                {
                    //过滤不存在的数据
                    continue;
                }

                //当前点从字典中去掉
                _dicSelectedPoint.Remove(point);
                //从表格中去掉
                int iRowCount = dataGridView_SelectedPoint.Rows.Count;
                // The grid row is found by comparing the text of its rowNo and colNo cells with
                // the point; only the first match is removed.
                for (int i = 0; i < dataGridView_SelectedPoint.Rows.Count; i++)
                {
                    if (dataGridView_SelectedPoint.Rows[i].Cells["rowNo"].Value.ToString().Equals(point.Y.ToString())
                        && dataGridView_SelectedPoint.Rows[i].Cells["colNo"].Value.ToString().Equals(point.X.ToString()))
                    {
                        dataGridView_SelectedPoint.Rows.RemoveAt(i);
                        break;
                    }
                }
                // Same nine-slot index as AddPoints. A point out of range has already left the
                // dictionary and the grid at this stage, but its square is not repainted.
                int iPointBeginIndex = (point.Y * m_iCols + point.X) * 9;
                if (_coefsNew == null || _coefsNew.Length < iPointBeginIndex + 9)
                {
                    continue;
                }
                // Same pixel mapping as in AddPoints: offset from the scan board origin times the
                // side length.
                rec.X = (point.X - iBeginCol) * m_iSideLength;
                rec.Y = (point.Y - iBeginRow) * m_iSideLength;
                rec.Width = m_iSideLength;
                rec.Height = m_iSideLength;

                byte bColor = 0;
                // The square is repainted with a shade scaled to 0–255 against m_uMaxCoef.
                // Example: coefficient 2048 with a maximum of 4096 gives 2048*255/4096 = 127.
                bColor = (byte)((_coefsNew[iPointBeginIndex]) * 255 / m_uMaxCoef[m_iSubColorRed]);
                // m_iColor picks the channel: 0 red (slot 0), 1 green (slot 4), 2 blue (slot 8).
                // Any other value gives a gray level built from the slot 0 shade.
                switch (m_iColor)
                {
                    case 0:
                        m_solidBrush.Color = Color.FromArgb(bColor, 0, 0);
                        break;
                    case 1:
                        bColor = (byte)((_coefsNew[iPointBeginIndex + 4]) * 255 / m_uMaxCoef[m_iSubColorGreen]);
                        m_solidBrush.Color = Color.FromArgb(0, bColor, 0);
                        break;
                    case 2:
                        bColor = (byte)((_coefsNew[iPointBeginIndex + 8]) * 255 / m_uMaxCoef[m_iSubColorBlue]);
                        m_solidBrush.Color = Color.FromArgb(0, 0, bColor);
                        break;
                    default:
                        m_solidBrush.Color = Color.FromArgb(bColor, bColor, bColor);
                        break;
                }

                graphics.FillRectangle(m_solidBrush, rec);
                isNeedDraw = true;
            }

            // Renumbering and redrawing run only when at least one square was repainted.
            if (isNeedDraw)
            {
                //删除列序号
                for (int i = 0; i < dataGridView_SelectedPoint.Rows.Count; i++)
                {
                    // Keeps the number column contiguous from 1 to n after rows are removed.
                    dataGridView_SelectedPoint.Rows[i].Cells["number"].Value = i + 1;
                }

                pictureBox_Simulate.Refresh();
                DrawDisplayImage(false);
            }

            _isEditData = false;
        }

        #region 模拟图鼠标移动事件
        /// <summary>
        /// 模拟图鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox_Simulate_MouseMove(object sender, MouseEventArgs e)
        {
            // Returns when no scan board is selected, when the index is outside
            // _lstScanBoardRegionInfo, or when the pointer has a negative coordinate.
            if (_iSelectedScanBoard < 0 || _lstScanBoardRegionInfo == null || _lstScanBoardRegionInfo.Count <= _iSelectedScanBoard || e.X < 0 || e.Y < 0) { return; }
            int iStartCol = _lstScanBoardRegionInfo[_iSelectedScanBoard].X, iStartRow = _lstScanBoardRegionInfo[_iSelectedScanBoard].Y;

            // Converts pixels to an absolute point: divide by m_iSideLength, then add the board
            // origin. Example: side 8, e.X 25, origin column 32 gives 3+32 = 35.
            Point pointTmp = new Point(e.X / m_iSideLength + iStartCol, e.Y / m_iSideLength + iStartRow);

            string strTmp = string.Format("({0},{1})", pointTmp.X, pointTmp.Y);

            // The tooltip is rebuilt only when the cell under the pointer changes, detected by
            // comparing its "(x,y)" text with m_strTipMessage.
            if (!m_strTipMessage.Equals(strTmp))
            {
                //如果超出范围，则显示为空
                int iColTmp = Math.Max(0, pointTmp.X);
                int iRowTmp = Math.Max(0, pointTmp.Y);
                // Coordinates are clamped at zero first. The tooltip and m_strTipMessage change
                // only if all nine slots exist, so an out-of-range cell is retried on the next
                // move.
                int iIndex = (iRowTmp * m_iCols + iColTmp) * 9;
                if (_coefsNew != null && _coefsNew.Length > iIndex + 8)
                {
                    string strTmpRGB = "({0},{1},{2})";
                    // The text is the position followed by that point's R, G and B coefficients.
                    strTmpRGB = String.Format(strTmpRGB, _coefsNew[iIndex + m_iSubColorRed], _coefsNew[iIndex + m_iSubColorGreen], _coefsNew[iIndex + m_iSubColorBlue]);

                    ShowToolTip(strTmp + strTmpRGB);

                    m_strTipMessage = strTmp;
                }
            }

            // With no selection mode active, moving the mouse only updates the tooltip.
            if (_selectType == SelectType.Null)
            {
                return;
            }
            else if (_isSimulateMouseDown && e.Button == MouseButtons.Left)
            {
                // While the left button is held after a press in the picture, the drag end point
                // is stored, and Invalidate schedules a repaint that can use it.
                _endPoint = e.Location;

                pictureBox_Simulate.Invalidate();
            }
        }
        #endregion

        #region 下拉框值改变
        /// <summary>
        /// 下拉框值发生改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox_SelectScreen_SelectedValueChanged(object sender, EventArgs e)
        {
            // The previous index is kept so that choosing the same screen again returns without
            // doing anything.
            int iScreenIndex = _iSelectScreen;
            _iSelectScreen = comboBox_SelectScreen.SelectedIndex;

            // Also returns when nothing is selected or no ports with displays are known.
            if (_iSelectScreen < 0 || _allCommPortLedDisplayDic == null || _allCommPortLedDisplayDic.Count == 0 || iScreenIndex == _iSelectScreen)
                return;

            // For each port's display list, the size and regions come from the entry at the
            // selected index. With several ports the last one processed wins. If any list is too
            // short, the method returns before the reset and redraw below.
            foreach (KeyValuePair<string, List<ILEDDisplayInfo>> item in _allCommPortLedDisplayDic)
            {
                if (item.Value.Count < _iSelectScreen + 1)
                {
                    return;
                }
                Size oneScreenSize = item.Value[_iSelectScreen].GetScreenSize();
                _iScreenCols = oneScreenSize.Width;
                _iScreenRows = oneScreenSize.Height;
                // Scan board regions are requested for the whole screen rectangle starting at
                // (0,0).
                _lstScanBoardRegionInfo = item.Value[_iSelectScreen].GetAreaScanBdList(new Rectangle(new Point(0, 0), oneScreenSize));
            }
            // A loaded database belongs to the previous screen. The user is told, and the path,
            // averages, cabinet list, selection, images and load flag are all cleared.
            if (_isLoadDb)
            {
                CustomMessageBox.ShowTopMostCustomMessageBox(this, str_ScreenChange, str_Title);

                textBox_DbPath.Text = string.Empty;
                label_AvgCoefRed.Text = "R:" + "---";
                label_AvgCoefGreen.Text = "G:" + "---";
                label_AvgCoefBlue.Text = "B:" + "---";
                comboBox_CabinetSelect.Items.Clear();
                dataGridView_SelectedPoint.Rows.Clear();
                SelectedPointChange();
                _dicSelectedPoint.Clear();
                _simulateImage = null;
                pictureBox_Simulate.Image = null;
                pictureBox_Simulate.BackgroundImage = null;
                pictureBox_Topology.BackgroundImage = null;
                _isLoadDb = false;
            }

            //选择的屏幕发生更改，重绘拓扑图和扫描板分区图
            DrawTopologyImage();
            // Both images are redrawn for the new screen, whether or not a database was loaded.
            DrawDisplayBmp();
        }
        #endregion

        #region 复选框状态发生改变
        /// <summary>
        /// Only redraws both images, so the new checkbox state shows on the next draw.
        /// </summary>
        private void checkBox_ShowNo_CheckedChanged(object sender, EventArgs e)
        {
            DrawTopologyImage();
            DrawDisplayBmp();
        }

        /// <summary>
        /// Same redraw as the number checkbox.
        /// </summary>
        private void checkBox_ShowBorder_CheckedChanged(object sender, EventArgs e)
        {
            DrawTopologyImage();
            DrawDisplayBmp();
        }
        #endregion

        #region 拓扑图中鼠标点击事件
        private void pictureBox_Topology_MouseClick(object sender, MouseEventArgs e)
        {
            if (_lstScanBoardRegionInfo == null || _lstScanBoardRegionInfo.Count == 0)
            {
                return;
            }
            // Turns pixel coordinates into screen columns and rows by undoing the topology zoom.
            // Example: zoom 0.5 and e.X 100 gives column 200.
            int x = (int)(e.X / _fTopologyZoom);
            int y = (int)(e.Y / _fTopologyZoom);
            // Picks the region that contains the point. Clicking the board that is already
            // selected returns without redrawing. Clicking outside every region keeps the
            // selection but still redraws.
            for (int i = 0; i < _lstScanBoardRegionInfo.Count; i++)
            {
                if (x >= _lstScanBoardRegionInfo[i].X && x < _lstScanBoardRegionInfo[i].X + _lstScanBoardRegionInfo[i].Width
                     && y >= _lstScanBoardRegionInfo[i].Y && y < _lstScanBoardRegionInfo[i].Y + _lstScanBoardRegionInfo[i].Height)
                {
                    if (_iSelectedScanBoard == i)
                    {
                        return;
                    }
                    else
                    {
                        _iSelectedScanBoard = i;
                    }
                }
            }
            //拓扑图或者显示图发生改变
            DrawTopologyImage();
            DrawDisplayBmp();
        }
        #endregion

        #region 拓扑图双击
        private void pictureBox_Topology_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_lstScanBoardRegionInfo == null || _lstScanBoardRegionInfo.Count == 0)
            {
                return;
            }
            // A double-click with regions loaded runs the simulation button handler with null
            // arguments.
            button_Simulation_Click(null, null);
            return;
        }
        #endregion

        private void comboBox_SelectScreen_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        #region 修正画面函数
        /// <summary>
        /// 计算修正画面在屏幕上的位置
        /// </summary>
        /// <param name="isExpand">是否显示在扩展屏</param>
        /// <param name="screenPosition">画面位置</param>
        /// <returns></returns>
        private Point GetScreenDisplayLocation(bool isExpand, Point screenPosition)
        {
            // On the extended screen the position is shifted right by the primary working area
            // width. Example: width 1920 and position (0,0) give (1920,0).
            if (isExpand)
            {
                return new Point(SystemInformation.WorkingArea.Width + screenPosition.X, screenPosition.Y);
            }
            else
            {
                return screenPosition;
            }
        }

        private void DrawDisplayBmp()
        {
            // Does nothing while no display form exists.
            if (_frmDisplay != null)
            {
                if (!string.IsNullOrEmpty(_languageFilePath))
                {
                    // The display form takes its language from this tool's path with
                    // "LightspotCorrectionTool" replaced by "Correction".
                    _frmDisplay.UpdateLanguage(_languageFilePath.Replace("LightspotCorrectionTool", "Correction"));
                }
                if (_frmDisplay.Visible == false)
                {
                    _frmDisplay.Visible = true;
                }
                //计算画面位置
                Point displayPos = new Point(0, 0);
                // The form goes at the origin of the main or extended screen, chosen by the radio
                // button; StartPoint stays (0,0).
                _frmDisplay.Location = GetScreenDisplayLocation(radioButton_ExtendScreen.Checked, displayPos);
                Size sizeTmp = new Size(_iScreenCols, _iScreenRows);
                _frmDisplay.StartPoint = displayPos;

                //颜色相应改变
                Color backColor = Color.FromArgb(120, 120, 120);
                switch (m_iColor)
                {
                    case 0:
                        backColor = Color.FromArgb(120, 0, 0);
                        break;
                    case 1:
                        backColor = Color.FromArgb(0, 120, 0);
                        break;
                    case 2:
                        backColor = Color.FromArgb(0, 0, 120);
                        break;
                    default:
                        break;
                }
                // In topology mode the whole-screen topology image is shown over a colored area
                // the size of the screen.
                if (_isTopologyUI)
                {
                    //画出拓扑图
                    _frmDisplay.Bmp = _topologyImage;

                    _frmDisplay.setPictureBackImage(backColor, displayPos, sizeTmp);
                    _frmDisplay.setFormBackImage(backColor, sizeTmp);
                }
                else
                {
                    // Otherwise the form background is black across the screen, and the colored
                    // picture is placed at the selected board's origin with the board's size. This
                    // relies on _iSelectedScanBoard being a valid index.
                    _frmDisplay.Bmp = _displayImage;
                    displayPos.X = (int)_lstScanBoardRegionInfo[_iSelectedScanBoard].X;
                    displayPos.Y = (int)_lstScanBoardRegionInfo[_iSelectedScanBoard].Y;
                    _frmDisplay.setFormBackImage(Color.FromArgb(0, 0, 0), sizeTmp);
                    sizeTmp.Width = (int)_lstScanBoardRegionInfo[_iSelectedScanBoard].Width;
                    sizeTmp.Height = (int)_lstScanBoardRegionInfo[_iSelectedScanBoard].Height;
                    _frmDisplay.setPictureBackImage(backColor, displayPos, sizeTmp);
                }
            }
        }
        #endregion

        private void radioButton_MainScreen_CheckedChanged(object sender, EventArgs e)
        {
            // Each radio button sets the uploader's extended-screen flag and then moves the
            // display form to match.
            _dviUploader.IsUseExtendScreen = false;
            DrawDisplayBmp();
        }

        private void radioButton_ExtendScreen_CheckedChanged(object sender, EventArgs e)
        {
            _dviUploader.IsUseExtendScreen = true;
            DrawDisplayBmp();
        }

        private void Form_LightspotCorrection_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The display form is closed and released first, so later calls to DrawDisplayBmp do
            // nothing.
            if (_frmDisplay != null)
            {
                _frmDisplay.Close();
                _frmDisplay = null;
            }

            if (_lstGamma != null)
            {
                // _lastInfoList is indexed in step with _lstGamma, so it needs at least as many
                // entries. For each entry, smart brightness is turned back on and the saved gamma,
                // brightness and HD mode are sent.
                for (int i = 0; i < _lstGamma.Count; i++)
                {
                    // 退出校正：恢复进入前的Gamma、亮度与HD模式，重新打开智能亮度
                    _lastInfoList[i].IsEnterCorrenct = false;
                    SetIsEnableSmartBright(i, true);
                    SetGammaBright(i, _lstGamma[i], _lastInfoList[i].ScanBdProp.Brightness, _lastInfoList[i].HDMode, false, SetGammaType.SetGamma);
                }
            }

            if (_isLoadDb)
            {
                // The database is closed only if one was loaded; the cabinet flag tells which
                // kind.
                DataProcess.getInstance().closeDataBase(_isCabinetDb);
            }

            if (CloseCorrectionhandle != null)
            {
                // Notifies whoever registered the close callback, after local cleanup.
                CloseCorrectionhandle();
            }
        }

        #region 绘制校正画面
        /// <summary>
        /// 绘制显示图片
        /// </summary>
        /// <param name="isCoefChange"></param>
        private void DrawDisplayImage(bool isCoefChange)
        {
            // Nothing is drawn until the point grid has dimensions.
            if (m_iCols <= 0 || m_iRows <= 0)
            {
                return;
            }

            // The chosen mode is stored in _isCoefChange for use elsewhere.
            _isCoefChange = isCoefChange;

            #region 确定可见区域
            // The visible area is normally the selected scan board; topology mode widens it to the
            // whole screen from (0,0).
            int iStartCol = _lstScanBoardRegionInfo[_iSelectedScanBoard].X, iStartRow = _lstScanBoardRegionInfo[_iSelectedScanBoard].Y;
            int iWidth = _lstScanBoardRegionInfo[_iSelectedScanBoard].Width, iHeight = _lstScanBoardRegionInfo[_iSelectedScanBoard].Height;
            if (_isTopologyUI)
            {
                iStartRow = 0;
                iStartCol = 0;
                iWidth = _iScreenCols;
                iHeight = _iScreenRows;
            }
            #endregion

            // A new bitmap is made on each call and handed to the display form. Each pixel maps to
            // one LED point of the area.
            _displayImage = new Bitmap(iWidth, iHeight);

            _frmDisplay.Bmp = _displayImage;

            Graphics graphics = Graphics.FromImage(_displayImage);

            // 120 is the base intensity that ratios are applied to.
            int iColorWeightRed = 120;
            int iColorWeightGreen = iColorWeightRed;
            int iColorWeightBlue = iColorWeightRed;
            int iColorWeightGray = iColorWeightRed; //灰度
            int[] iColorWeightRGB = { 1, 1, 1 };
            switch (m_iColor)
            {
                case 0:
                    iColorWeightRGB[1] = 0;
                    iColorWeightRGB[2] = 0;
                    break;
                case 1:
                    iColorWeightRGB[0] = 0;
                    iColorWeightRGB[2] = 0;
                    break;
                case 2:
                    iColorWeightRGB[0] = 0;
                    iColorWeightRGB[1] = 0;
                    break;
                default:
                    break;
            }

            Rectangle rec = new Rectangle(0, 0, m_iCols, m_iRows);

            // In coefficient mode, points whose R, G and B all match _coefsUpload are skipped. The
            // others are painted with 120 scaled by the new-to-uploaded ratio. Skipped pixels keep
            // the new bitmap's initial value.
            if (isCoefChange)
            {
                for (int row = iStartRow; row < iStartRow + iHeight; row++)
                {
                    for (int col = iStartCol; col < iStartCol + iWidth; col++)
                    {
                        int index = (row * m_iCols + col) * 9;

                        if (_coefsNew[index + m_iSubColorRed] == _coefsUpload[index + m_iSubColorRed]
                            && _coefsNew[index + m_iSubColorGreen] == _coefsUpload[index + m_iSubColorGreen]
                            && _coefsNew[index + m_iSubColorBlue] == _coefsUpload[index + m_iSubColorBlue])
                        {
                            continue;
                        }
                        if (m_iColor == 3)
                        {
                            // Gray mode: a zero uploaded red value skips the point to avoid
                            // dividing by zero. Otherwise all three channels use the red ratio.
                            // Example: new 1200 over uploaded 1000 gives 120*1.2 = 144.
                            if (_coefsUpload[index + m_iSubColorRed] == 0) { continue; }
                            iColorWeightRed = (int)(iColorWeightGray * (_coefsNew[index + m_iSubColorRed] / (_coefsUpload[index + m_iSubColorRed] * 1.0)));
                            iColorWeightGreen = iColorWeightRed;
                            iColorWeightBlue = iColorWeightRed;
                        }
                        else
                        {
                            // Single-color modes divide each channel's new coefficient by the
                            // uploaded value at m_iColorIndex. A zero there skips the point.
                            if (_coefsUpload[index + m_iColorIndex] == 0) { continue; }
                            iColorWeightRed = (int)(iColorWeightGray * (_coefsNew[index + m_iSubColorRed] / (_coefsUpload[index + m_iColorIndex] * 1.0)));
                            iColorWeightGreen = (int)(iColorWeightGray * (_coefsNew[index + m_iSubColorGreen] / (_coefsUpload[index + m_iColorIndex] * 1.0)));
                            iColorWeightBlue = (int)(iColorWeightGray * (_coefsNew[index + m_iSubColorBlue] / (_coefsUpload[index + m_iColorIndex] * 1.0)));
                        }

                        // Ratios above about 2.1 are capped. Example: 3000 over 1000 gives 360,
                        // which becomes 255.
                        iColorWeightRed = Math.Min(255, iColorWeightRed);
                        iColorWeightGreen = Math.Min(255, iColorWeightGreen);
                        iColorWeightBlue = Math.Min(255, iColorWeightBlue);

                        // Each point is a 1x1 fill at its offset from the area origin.
                        rec.X = col - iStartCol;
                        rec.Y = row - iStartRow;
                        rec.Width = 1;
                        rec.Height = 1;
                        m_solidBrush.Color = Color.FromArgb(iColorWeightRed, iColorWeightGreen, iColorWeightBlue);
                        graphics.FillRectangle(m_solidBrush, rec);
                    }
                }
            }
            else
            {
                // Outside coefficient mode, only the selected points inside the area are painted
                // black.
                foreach (Point point in _dicSelectedPoint.Keys)
                {
                    if (point.X >= iStartCol && point.X < iStartCol + iWidth
                        && point.Y >= iStartRow && point.Y < iStartRow + iHeight)
                    {
                        rec.X = point.X - iStartCol;
                        rec.Y = point.Y - iStartRow;
                        rec.Width = 1;
                        rec.Height = 1;

                        m_solidBrush.Color = Color.FromArgb(0, 0, 0);

                        graphics.FillRectangle(m_solidBrush, rec);
                    }
                }
            }
            _frmDisplay.Refresh();
        }

        /// <summary>
        /// 保存到数据库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Save_Click(object sender, EventArgs e)
        {
            // Compares the whole arrays; with nothing different the user is told and nothing is
            // saved.
            if (!isCoefChange(_coefsDB, _coefsNew))
            {
                CustomMessageBox.ShowTopMostCustomMessageBox(this, str_NoChange, str_Title);
                return;
            }
            // _lstCoefChange must be built here, before the worker thread reads it in cabinet-wide
            // mode.
            getCoefChange();

            bool isSaveSuccessful = true;

            if (_isCabinetDb)       //柜体保存按柜体全局保存
            {
                // Yes applies the changes to every cabinet in the combo box, No saves only the
                // current cabinet's _coefsNew, and Cancel stops before anything runs.
                DialogResult ret = CustomMessageBox.ShowTopMostCustomMessageBox(this, str_ApplyAllCabinets, str_Title, MessageBoxButtons.YesNoCancel, MessageBoxIconType.Question);
                if (ret == DialogResult.Cancel)
                {
                    return;
                }
                //防止界面卡死，开线程来做保存的事
                Thread threadSave = new Thread(delegate()
                {
                    if (ret == DialogResult.Yes)
                    {
                        // One buffer is reused for every cabinet; loadCabinetDataFromDb fills it
                        // through the ref parameter.
                        UInt16[] uCoefTmp = new UInt16[m_iCols * m_iRows * 9];
                        foreach (object box_Value in comboBox_CabinetSelect.Items)
                        {
                            //需要把每个柜体数据都修正
                            DataProcess.getInstance().loadCabinetDataFromDb(textBox_DbPath.Text, box_Value.ToString(),
                                                            m_iCols, m_iRows, ref uCoefTmp);
                            //修正每个柜体的值
                            foreach (CoefChange coefTmp in _lstCoefChange)
                            {
                                // Uses the same nine-slot index, with each change's row and column
                                // applied to this cabinet's data.
                                int iBeginIndex = (coefTmp.iRow * m_iCols + coefTmp.iCol) * 9;
                                for (int j = 0; j < coefTmp.dZoom.Length; j++)
                                {
                                    switch (j)
                                    {
                                        // Slots 0, 4 and 8 are scaled by the ratio, so each
                                        // cabinet keeps its own level. Example: ratio 1.1 turns
                                        // 1000 into 1100 and another cabinet's 900 into 990,
                                        // truncated by the cast. The other slots take the values
                                        // recorded from _coefsDB.
                                        case 0: case 4: case 8:
                                            uCoefTmp[iBeginIndex + j] = (UInt16)(uCoefTmp[iBeginIndex + j] * coefTmp.dZoom[j]);
                                            break;
                                        default:
                                            uCoefTmp[iBeginIndex + j] = coefTmp.uCoefs[j];
                                            break;
                                    }
                                }
                            }
                            isSaveSuccessful = DataProcess.getInstance().saveCabinetData(textBox_DbPath.Text, box_Value.ToString(),
                                                            m_iCols, m_iRows, uCoefTmp);
                            // The first failed save stops the loop; cabinets saved before it stay
                            // changed.
                            if (!isSaveSuccessful)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        isSaveSuccessful = DataProcess.getInstance().saveCabinetData(textBox_DbPath.Text, _strCabinetName,
                                                    m_iCols, m_iRows, _coefsNew);
                    }
                    // Called once the worker is done, to end the processing dialog.
                    CloseProcessingText();
                });
                threadSave.Start();
            }
            else
            {
                Thread threadSave = new Thread(delegate()
                {
                    isSaveSuccessful = DataProcess.getInstance().saveScreenData(textBox_DbPath.Text, m_iCols, m_iRows, _coefsNew);
                    CloseProcessingText();
                });

                threadSave.Start();
            }
            // Shown after the worker starts; the result below is read only after this call
            // returns.
            ShowProcessingTextDialog(str_SavingDb, false);

            if (isSaveSuccessful)
            {
                CustomMessageBox.ShowTopMostCustomMessageBox(this, str_SaveDBSuccessful, str_Title);
                // On success the saved values become both the database baseline and the upload
                // baseline. isCoefChange then reports no change, and the coefficient preview shows
                // no differences until the next edit.
                _coefsNew.CopyTo(_coefsDB, 0);
                _coefsDB.CopyTo(_coefsUpload, 0);
            }
            else
            {
                CustomMessageBox.ShowTopMostCustomMessageBox(this, str_SaveDBFailed, str_Title);
            }
        }

        private bool isCoefChange(UInt16[] coefsOld, UInt16[] coefsNew)
        {
            bool isChange = false;
            // Walks the length of coefsOld, so coefsNew must be at least as long. It returns true
            // at the first differing slot.
            for (int i = 0; i < coefsOld.Length; i++)
            {
                if (coefsOld[i] != coefsNew[i])
                {
                    isChange = true;
                    break;
                }
            }
            return isChange;
        }

        private void getCoefChange()
        {
            _lstCoefChange.Clear();
            for (int row = 0; row < m_iRows; row++)
            {
                for (int col = 0; col < m_iCols; col++)
                {
                    // Same nine-slot index for every point of the grid.
                    int index = (row * m_iCols + col) * 9;
                    //不同且大于0才认为是不一致，为了柜体改硬件后参数为0时无法修改问题
                    if ((_coefsDB[index + m_iSubColorRed] != _coefsNew[index + m_iSubColorRed]
                      || _coefsDB[index + m_iSubColorGreen] != _coefsNew[index + m_iSubColorGreen]
                      || _coefsDB[index + m_iSubColorBlue] != _coefsNew[index + m_iSubColorBlue])
                      && (_coefsDB[index + m_iSubColorRed] > 0 && _coefsDB[index + m_iSubColorGreen] > 0 && _coefsDB[index + m_iSubColorBlue] > 0))
                    {
                        // Only points where R, G or B differs and all three stored values are
                        // above zero are recorded.
                        CoefChange coef = new CoefChange();
                        coef.iCol = col;
                        coef.iRow = row;
                        // For each slot of dZoom, the ratio is new over stored, or 1.0 when the
                        // stored value is 0, and the stored value is kept. Example: 1000 to 1100
                        // gives 1.1.
                        for (int i = 0; i < coef.dZoom.Length; i++)
                        {
                            if (_coefsDB[index + i] > 0)
                            {
                                coef.dZoom[i] = (_coefsNew[index + i] * 1.0) / _coefsDB[index + i];
                            }
                            else
                            {
                                coef.dZoom[i] = 1.0;
                            }
                            coef.uCoefs[i] = _coefsDB[index + i];
                        }
                        _lstCoefChange.Add(coef);
                    }
                }
            }
        }

        /// <summary>
        /// 将表格中的系数写回修正数据
        /// </summary>
        private void SaveData()
        {
            // The list is only cleared here; nothing in this method refills it.
            _lstSelectedPoint.Clear();
            for (int i = 0; i < dataGridView_SelectedPoint.Rows.Count; i++)
            {
                // The casts need the cells to hold boxed ints, as AddPoints stores them.
                int col = (int)dataGridView_SelectedPoint.Rows[i].Cells["colNo"].Value;
                int row = (int)dataGridView_SelectedPoint.Rows[i].Cells["rowNo"].Value;
                UInt16 u_r = 0;
                // A value that does not parse as 0–65535 stops the method. Rows before it are
                // already written and rows after it are not.
                if (!UInt16.TryParse(dataGridView_SelectedPoint.Rows[i].Cells["rCoef"].Value.ToString(), out u_r))
                {
                    return;
                }
                UInt16 u_g = 0;
                if (!UInt16.TryParse(dataGridView_SelectedPoint.Rows[i].Cells["gCoef"].Value.ToString(), out u_g))
                {
                    return;
                }
                UInt16 u_b = 0;
                if (!UInt16.TryParse(dataGridView_SelectedPoint.Rows[i].Cells["bCoef"].Value.ToString(), out u_b))
                {
                    return;
                }
                // This index uses m_iCols, like the rest of the file.
                int index = row * m_iCols + col;
                // A row whose nine-slot block would pass the end of the array also stops the
                // method.
                if (_coefsNew.Length < (index + 1) * 9)
                {
                    return;
                }
                // Only the R, G and B slots of the point are written; the other six keep their
                // values.
                _coefsNew[index * 9 + m_iSubColorRed] = u_r;
                _coefsNew[index * 9 + m_iSubColorGreen] = u_g;
                _coefsNew[index * 9 + m_iSubColorBlue] = u_b;
            }
        }
        #endregion

        #region 系数固化
        /// <summary>
        /// 系数固化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Solidify_Click(object sender, EventArgs e)
        {
            // The screen index is read again from the combo box rather than trusting
            // _iSelectScreen.
            _iSelectScreen = comboBox_SelectScreen.SelectedIndex;
            if (_iSelectScreen < 0)
                return;

            if (_ledDisplayList == null || _ledDisplayList.Count <= _iSelectScreen)
                return;

            bool isSuccessSolidify = true;
            // The task walks every sender and port pair of the screen, marks the last pair so its
            // request gets the completing description, and stops at the first failure.
            Task.Factory.StartNew(() =>
            {
                List<ScreenPortAddrInfo> portAddrInfos;
                _ledDisplayList[_iSelectScreen].GetScreenPortAddrInfo(out portAddrInfos);
                for (int i = 0; i < portAddrInfos.Count; i++)
                {
                    bool isLast = false;
                    if (i == portAddrInfos.Count - 1)
                    {
                        isLast = true;
                    }
                    isSuccessSolidify = SaveCoefsToFlash(portAddrInfos[i].SenderIndex, portAddrInfos[i].PortIndex, isLast);
                    if (!isSuccessSolidify)
                        break;
                }
                CloseProcessingText();
            });

            // The result below is read after this dialog call returns.
            ShowProcessingTextDialog(str_SolidifingCoef, false);

            if (isSuccessSolidify == true)
            {
                CustomMessageBox.ShowTopMostCustomMessageBox(this, str_SolidifySuccessful, str_Title);
            }
            else
            {
                CustomMessageBox.ShowTopMostCustomMessageBox(this, str_SolidifyFailed, str_Title);
            }
        }

        /// <summary>
        /// 查询控制器状态，等待探测完成
        /// </summary>
        private Promise<bool> WaitScannerFinshCoefSave()
        {
            // Builds a display description that holds all scan boards in one row (columns = count,
            // rows = 1) and asks the scanner accessor to check their state on the selected port.
            Promise<bool> ret = new Promise<bool>((resolver, reject) =>
            {
                StandardLEDDisplayInfo displayInfo = new StandardLEDDisplayInfo();
                List<ScanBoardRegionInfo> list = new List<ScanBoardRegionInfo>();

                displayInfo.SetScreenSbColsAndRows((ushort)_lstScanBoardRegionInfo.Count, 1);
                for (int i = 0; i < _lstScanBoardRegionInfo.Count; i++)
                {
                    displayInfo[i, 0] = _lstScanBoardRegionInfo[i];
                }

                PollingScannerRegisterAccessor scannerAccessor = new PollingScannerRegisterAccessor(this._proxy);
                scannerAccessor.CheckOneScreenScannerState(_selectedPortName, 0, 240, 50, displayInfo)
                    .Then(re =>
                    {
                        // Resolves true only for the Finshed result and false for any other; this
                        // promise never rejects.
                        if (re != CheckResult.Finshed)
                        {
                            resolver(false);
                            return;
                        }
                        resolver(true);
                    });
            });

            return ret;
        }

        /// <summary>
        /// 固化系数：切换控制器模式，切换其他模式不会影响当前模式下系数修改
        /// </summary>
        private bool SaveCoefsToFlash(byte senderIndex, byte portIndex, bool isLast)
        {
            // Shared with the reply callback, which may run on another thread.
            bool bRet = true;
            //系数固化
            PackageRequestWriteData requestWriteData = null;
            // The last pair sends a description ending in "_Complete"; every other pair uses the
            // plain one.
            string strDescription = "SetCoefficientStore2SpiFlash";
            if (isLast)
            {
                strDescription = "SetCoefficientStore2SpiFlash_Complete";
            }

            // Blocks the calling worker until the reply callback runs or the send fails.
            AutoResetEvent actionFinish = new AutoResetEvent(false);
            requestWriteData = TGProtocolParser.SetCoefficientStore2SpiFlash(_selectedPortName, senderIndex, portIndex,
                SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, strDescription,
                false, 0, null, (sender, readResult) =>
                {
                    PackageRequestWriteData package = readResult.Request as PackageRequestWriteData;
                    // Success is decided by IsCompleteOK on the request carried in the result.
                    bRet = IsCompleteOK(readResult.Request);
                    // Waits 3000 ms after each reply before releasing the caller, so each port
                    // takes at least three seconds.
                    Thread.Sleep(3000);
                    actionFinish.Set();

                });

            // If the request cannot be sent, the result is false and the event is set at once so
            // WaitOne returns.
            if (_proxy.SendRequestWriteData(requestWriteData) == false)
            {
                bRet = false;
                actionFinish.Set();
            }
            actionFinish.WaitOne();
            return bRet;
        }

        /// <summary>
        /// 检查系数固化是否成功
        /// </summary>
        /// <param name="packageBase"></param>
        /// <returns></returns>
        private bool IsCompleteOK(PackageBase packageBase)
        {
            // Success needs all three: no package error, an OK communication result and an ack
            // code of 0.
            if ((packageBase.PackResult != PackageResults.NoError)
                || packageBase.CommResult != CommResults.OK
                || packageBase.AckCode != 0)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region 上传系数
        private void button_UpLoad_Click(object sender, EventArgs e)
        {
            // Does nothing without an uploader. Otherwise the upload runs on a new thread while
            // the processing dialog is shown.
            if (_dviUploader != null)
            {
                Thread threadUpLoad = new Thread(upLoadCoefs);
                threadUpLoad.Start();

                ShowProcessingTextDialog(str_Uploadding, false);
            }
        }

        /// <summary>
        /// 上传系数
        /// </summary>
        private void upLoadCoefs()
        {
            // The test area is the whole selected screen, starting at (0,0).
            Rectangle testAreaRect = new Rectangle(0, 0, _iScreenCols, _iScreenRows);
            UC_OnLineCorrection.UploadCoefsParamsters coefsParamter = new UC_OnLineCorrection.UploadCoefsParamsters();
            // Every point's coefficients from _coefsNew are packed for the selected screen and
            // port.
            coefsParamter.UploadCoefsModeType = UC_OnLineCorrection.UploadCoefsMode.Data2CoefsAllPoints;
            coefsParamter.WriteCoefsInfos = CommonMethod.GetUpdateCoefLedInfos(ScreenOperationMode.Single,
                _iSelectScreen, _selectedPortName, _ledDisplayList, _phyDisplayInfoList, _coefsNew, testAreaRect);

            // Only the first entry of WriteCoefInfos is passed on, uploaded as brightness
            // coefficients.
            _dviUploader.StartUpload(_ledDisplayList, _iSelectScreen, coefsParamter.WriteCoefsInfos[0].WriteCoefInfo, CoefType.BrightnessCoef);
        }
        #endregion
    }
}
