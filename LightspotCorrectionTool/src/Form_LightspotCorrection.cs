/*
 * Runs the light-spot correction form: on load it picks the first port's LED screens, reads and
 * then sets gamma for each screen, and builds the uploader. It then lets the user load a screen-
 * or cabinet-level coefficient database, view topology or a simulation, pick points and change
 * coefficients. Coefficients sit in three parallel ushort arrays with nine values per pixel.
 * _coefsDB holds what was loaded, _coefsNew holds the working edits, and _coefsUpload holds the
 * last uploaded or loaded baseline. Loading the database must come first, because the Simulation
 * view and the edit, save and upload buttons stay blocked or disabled until _isLoadDb is set.
 * Database loads run on a worker thread while a processing dialog is shown, and the worker closes
 * the dialog when it is done.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Nova.Windows.Forms;
using Nova.IO.Port;
using Nova.Correct;
using Nova.LCT.CorrectionProtocol;
using Nova.Correct.CommonEnum;
using Nova.Database.CoefsAccessor;
using System.Threading;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.UI;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.MonitorClientManager;

namespace LightspotCorrectionTool
{
    public partial class Form_LightspotCorrection : Form, ILCTFunctionForm
    {
        #region Event

        private void Form_Main_Load(object sender, EventArgs e)
        {
            // The start callback is optional, so it runs only when a handler was attached.
            if (StartCorrectionhandle != null)
            {
                StartCorrectionhandle();                
            }

            // checkScreenInfo fills the screen combo and runs the gamma setup. If it returns
            // false, no screen is known and the form closes at once.
            _isUseLct = checkScreenInfo();

            if (!_isUseLct)
            {
                CustomMessageBox.ShowTopMostCustomMessageBox(this, str_NoScreen, str_Title, MessageBoxButtons.OK, MessageBoxIconType.Information);
                this.Close();
                return;
            }
            
            string strFirmwareVersion = string.Empty;

            // The uploader is built and subscribed only once. A later Load on the same instance
            // reuses it instead of attaching its three handlers a second time.
            if (null == _dviUploader)
            {
                _dviUploader = new DVICoefficientUpload(_proxy, _selectedPortName);

                _dviUploader.CoefUploadCompleted += new CoefUploadCompletedEventHandler(DviUploader_CoefUploadCompleted);
                _dviUploader.CoefUploadProcessing += new CoefUploadProcessingEventHandler(DviUploader_CoefUploadProcessing);
                _dviUploader.CoefUploadPercentChanged += new CoefUploadPercentChangedEventHandler(DviUploader_CoefUploadPercentChanged);
            }
            // The uploader takes the extend-screen choice as it stands when the form loads.
            _dviUploader.IsUseExtendScreen = radioButton_ExtendScreen.Checked;
            // The header texts come from the localized string fields. selectColor later overwrites
            // the three coefficient headers with channel names such as "R-G".
            dataGridView_SelectedPoint.Columns["number"].HeaderCell.Value = str_Number;
            dataGridView_SelectedPoint.Columns["colNo"].HeaderCell.Value = str_ColNo;
            dataGridView_SelectedPoint.Columns["rowNo"].HeaderCell.Value = str_RowNo;
            dataGridView_SelectedPoint.Columns["rCoef"].HeaderCell.Value = str_RCoef;
            dataGridView_SelectedPoint.Columns["gCoef"].HeaderCell.Value = str_GCoef;
            dataGridView_SelectedPoint.Columns["bCoef"].HeaderCell.Value = str_BCoef;
            DrawTopologyImage();
            DrawDisplayBmp();

            // After setup, the selected screen (index 0 after checkScreenInfo) gets brightness 30,
            // but only if a brightness delegate was supplied.
            if (null != setScreenLum)
            {
                setScreenLum(_iSelectScreen, 30);
            }
        }

        private void DviUploader_CoefUploadPercentChanged(object sender, CoefUploadPercentChangedEventArgs e)
        {
        }

        private void DviUploader_CoefUploadProcessing(object sender, CoefUploadProcessingEventArgs e)
        {
            string strText = string.Empty;

            // Builds the localized status text for each upload phase (erase, write, read-back)
            // from the language table and the 0-based index of the selected screen.
            if (e.CoefProcessingType == CoefProcessingType.Erase)
            {
                strText = Frm_CorrectionConfig.GetLanguageInfo("ScreenText") + _iSelectScreen.ToString() + Frm_CorrectionConfig.GetLanguageInfo("Kill");
            }
            else if (e.CoefProcessingType == CoefProcessingType.Write)
            {
                strText = Frm_CorrectionConfig.GetLanguageInfo("ScreenText") + _iSelectScreen.ToString() + Frm_CorrectionConfig.GetLanguageInfo("Coff");
            }
            else if (e.CoefProcessingType == CoefProcessingType.ReadBack)
            {
                strText = Frm_CorrectionConfig.GetLanguageInfo("ScreenText") + _iSelectScreen.ToString() + Frm_CorrectionConfig.GetLanguageInfo("Display");
            }
        }

        private void DviUploader_CoefUploadCompleted(object sender, CoefUploadCompletedEventArgs e)
        {
            // The uploader can raise this event off the UI thread. In that case the handler
            // re-enters itself through Invoke, so the dialog and drawing code always run on the
            // form's thread.
            if (!this.InvokeRequired)
            {
                CloseProcessingText();
                if (CoefOperationResult.SUCCESS == e.Result)
                {
                    // On success the uploaded edits become the new baseline, and
                    // DrawDisplayImage(true) then redraws against it. On failure _coefsUpload is
                    // left unchanged.
                    _coefsNew.CopyTo(_coefsUpload, 0);
                    DrawDisplayImage(true);
                    CustomMessageBox.ShowTopMostCustomMessageBox(this, str_UploadSuccessful, str_Title, MessageBoxButtons.OK, MessageBoxIconType.Information);
                }
                else
                {
                    CustomMessageBox.ShowTopMostCustomMessageBox(this, str_UploadFailed, str_Title, MessageBoxButtons.OK, MessageBoxIconType.Information);
                }
            }
            else
            {
                Uploader_CoefUploadCompletedDele obj = DviUploader_CoefUploadCompleted;
                this.Invoke(obj, new object[] { sender, e });
            }
        }

        private bool checkScreenInfo()
        {
            // A null or empty port dictionary means there is no screen to correct.
            if (null == _allCommPortLedDisplayDic || 0 == _allCommPortLedDisplayDic.Count)
            {
                return false;
            }
            comboBox_SelectScreen.Items.Clear();
            // Only the first dictionary entry in enumeration order is used. If its display list is
            // empty the method clears the port and list and returns false; otherwise the break at
            // the end stops the loop after this one entry.
            foreach (KeyValuePair<string, List<ILEDDisplayInfo>> temp in _allCommPortLedDisplayDic)
            {
                if (temp.Value.Count == 0)
                {
                    _selectedPortName = string.Empty;
                    _ledDisplayList = null;
                    return false;
                }
                else
                {
                    _ledDisplayList = temp.Value;
                    // _lastInfoList gets one fresh LastGammaBright for each display, so its
                    // indices line up with _ledDisplayList.
                    _lastInfoList.Clear();
                    for (int i = 0;i < _ledDisplayList.Count;i ++)
                    {
                        _lastInfoList.Add(new LastGammaBright());
                    }
                    _selectedPortName = temp.Key;
                    // The size of the first display stands for the whole screen. It sets
                    // _iScreenCols and _iScreenRows, which later database loads must match.
                    Size screenSize = temp.Value[0].GetScreenSize();
                    _iScreenCols = screenSize.Width;
                    _iScreenRows = screenSize.Height;
                    setBrightCorrection();
                    _lstGamma = new List<byte>();

                    // The gamma counter and success flag are reset before the per-display loop,
                    // because both wait loops below test them.
                    _iCountSetGamma = 0;
                    _isSetGammaSuccessFul = true;

                    // For each display i, the loop adds combo item i+1 (1-based for the user),
                    // seeds a zero gamma byte, reads that display's gamma, and waits before
                    // setting gamma 10.
                    for (int i = 0; i < temp.Value.Count; i++)
                    {
                        comboBox_SelectScreen.Items.Add(i + 1);
                        _iSelectScreen = i;
                        _lstGamma.Add((byte)0);
                        ReadGammaBright(i);
                        // the table read back is written to the file the entry's table goes to: read it first
                        while (_iCountSetGamma <= i && _isSetGammaSuccessFul)
                            Thread.Sleep(10);
                        SetGammaBright(i, 10);
                    }

                    // The watcher thread polls every 50 ms until _iCountSetGamma reaches the
                    // display count or a failure clears _isSetGammaSuccessFul, and then closes the
                    // processing dialog.
                    Thread t = new Thread(() =>
                    {
                        while(_iCountSetGamma < temp.Value.Count &&_isSetGammaSuccessFul)
                        {
                            System.Threading.Thread.Sleep(50);
                        }
                        // Mono answers InvokeRequired with false while the form loads, so the close
                        // is posted to the form's thread instead of running on this one.
                        EndInvoke(BeginInvoke(new NoParasDelegate(CloseProcessingText)));
                    });
                    t.Start();
                    // The processing dialog is shown after the watcher starts, so the watcher can
                    // close it. The failure check below is read once this call returns.
                    ShowProcessingTextDialog(str_SettingGamma, false);
                    if (_isSetGammaSuccessFul == false)
                    {
                        CustomMessageBox.ShowTopMostCustomMessageBox(this, str_SetGammaFailed, str_Title, MessageBoxButtons.OK, MessageBoxIconType.Information);
                    }
                    // Whatever the loop left in _iSelectScreen, selection returns to the first
                    // screen.
                    comboBox_SelectScreen.SelectedIndex = 0;
                    _iSelectScreen = 0;
                    // The scan-board regions are taken from the first display over the full screen
                    // rectangle. Point picking in the simulation view is limited to these regions.
                    _lstScanBoardRegionInfo = temp.Value[0].GetAreaScanBdList(new Rectangle(new Point(0, 0), screenSize));//***兼容多扫板用***
                    break;
                }
            }
            return true;
        }

        private void linkLabel_AvgCoef_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Resets the single coefficient slider to the stored middle value. Its ValueChanged
            // handler then passes this on as color 3.
            colorSlider_coef.Value = _iMiddleColorSlider;
        }

        private void button_Topology_Click(object sender, EventArgs e)
        {
            // Topology mode changes what the zoom buttons act on, and it hides the simulation
            // controls.
            _isTopologyUI = true;
            setSimulationControlVisible(false);
            DrawDisplayBmp();
        }

        private void button_Simulation_Click(object sender, EventArgs e)
        {
            // The simulation view needs loaded coefficients, so it refuses to open until a
            // database has been read.
            if (!_isLoadDb)
            {
                CustomMessageBox.ShowTopMostCustomMessageBox(this, str_UnloadDB, str_Title, MessageBoxButtons.OK, MessageBoxIconType.Information);
                return;
            }
            _isTopologyUI = false;
            setSimulationControlVisible(true);
            DrawSimulateImage();
            DrawBackgroundImage();
            DrawDisplayBmp();
            // _isCoefChange decides how DrawDisplayImage renders the display after the switch.
            DrawDisplayImage(_isCoefChange);
        }

        private void setSimulationControlVisible(bool visible)
        {
            // The active view's button is highlighted. The combo and database group are enabled
            // only in topology mode, so the screen and database cannot change while coefficients
            // are being edited in the simulation view.
            if (visible)
            {
                button_Topology.BackColor = SystemColors.ControlDark;
                button_Simulation.BackColor = SystemColors.Highlight;
            }
            else
            {
                button_Topology.BackColor = SystemColors.Highlight;
                button_Simulation.BackColor = SystemColors.ControlDark;
            }
            panel_Simulation.Visible = visible;
            panel_Topology.Visible = !visible;

            pictureBox_Topology.Visible = !visible;
            pictureBox_Simulate.Visible = visible;

            label1.Visible = visible;
            label7.Visible = visible;
            label8.Visible = visible;
            
            comboBox_SelectScreen.Enabled = !visible;
            groupBox_DataBase.Enabled = !visible;
        }

        private void button_Browse_Click(object sender, EventArgs e)
        {
            OpenFileDialog opf = new OpenFileDialog();
            opf.InitialDirectory = Environment.SpecialFolder.Desktop.ToString();
            opf.Filter = @"(*.db)|*.db";
            opf.CheckPathExists = true;
            if (DialogResult.OK != opf.ShowDialog())
            {
                return;
            }

            int iCol = 0, iRow = 0;
            UInt16[] coefs = null;
            // The extension is read but nothing below uses it.
            string strExtension = Path.GetExtension(opf.FileName);

            // The cabinet database also returns the cabinet names. Both branches load on a worker
            // thread, and their out and ref results are read only after ShowProcessingTextDialog
            // returns.
            if (radioButton_Cabinet.Checked)
            {
                List<CainetCorrectInfo> cabinetsNames = null;
                bool bRet = false;
                Thread t = new Thread(() => 
                { 
                    bRet = DataProcess.getInstance().loadCabinetDataFromDb(opf.FileName, out cabinetsNames, ref iCol, ref iRow, ref coefs);
                    CloseProcessingText();
                });
                t.Start();
                ShowProcessingTextDialog(str_LoadingDb, false);

                // The database is valid only if it holds nine coefficients for each pixel. For
                // example, a 128×64 screen needs 128*64*9 = 73728 values, and any other length is
                // rejected.
                if (!bRet || null == cabinetsNames || cabinetsNames.Count == 0 || iCol <= 0 || iRow <= 0 || null == coefs || coefs.Length == 0 || iCol * iRow * 9 != coefs.Length)
                {
                    CustomMessageBox.ShowTopMostCustomMessageBox(this, str_InvalidDB, str_Title, MessageBoxButtons.OK, MessageBoxIconType.Information);
                    return;
                }
                // The database grid must match the screen size taken from the first display. For a
                // 128×64 screen, a 128×96 database shows the screen error and leaves the arrays as
                // they were.
                if (_iScreenCols != iCol || _iScreenRows != iRow)
                {
                    CustomMessageBox.ShowTopMostCustomMessageBox(this, str_ErrScreen, str_Title, MessageBoxButtons.OK, MessageBoxIconType.Information);
                    return;
                }
                _coefsDB = coefs;
                // _coefsNew is reallocated only when its length changes. Otherwise the existing
                // buffer is overwritten in place with the loaded values.
                if (null == _coefsNew || _coefsNew.Length != _coefsDB.Length)
                {
                    _coefsNew = new ushort[_coefsDB.Length];
                }
                _coefsDB.CopyTo(_coefsNew, 0);
                comboBox_CabinetSelect.Items.Clear();
                foreach (var item in cabinetsNames)
                {
                    comboBox_CabinetSelect.Items.Add(item.CabinetName);
                }
                // The first cabinet is preselected and remembered as _strCabinetName. The cabinet
                // read button is enabled only on this path.
                comboBox_CabinetSelect.SelectedIndex = 0;
                _strCabinetName = cabinetsNames[0].CabinetName;
                button_ReadCabinetCoef.Enabled = true;
            }
            else
            {
                bool bRet = false;
                Thread t = new Thread(() => 
                {
                    
                    bRet = DataProcess.getInstance().loadScreenDataFromDb(opf.FileName, ref iCol, ref iRow, ref coefs);
                    CloseProcessingText();
                });
                t.Start();
                ShowProcessingTextDialog(str_LoadingDb, false);

                if (!bRet || iCol <= 0 || iRow <= 0 || null == coefs || coefs.Length == 0 || iCol * iRow * 9 != coefs.Length)
                {
                    CustomMessageBox.ShowTopMostCustomMessageBox(this, str_InvalidDB, str_Title, MessageBoxButtons.OK, MessageBoxIconType.Information);
                    return;
                }
                if (_iScreenCols != iCol || _iScreenRows != iRow)
                {
                    CustomMessageBox.ShowTopMostCustomMessageBox(this, str_ErrScreen, str_Title, MessageBoxButtons.OK, MessageBoxIconType.Information);
                    return;
                }
                _coefsDB = coefs;
                if (null == _coefsNew || _coefsNew.Length != _coefsDB.Length)
                {
                    _coefsNew = new ushort[_coefsDB.Length];
                }
                _coefsDB.CopyTo(_coefsNew, 0);
            }
            // m_iCols and m_iRows set the row stride for every coefficient index, (row * m_iCols +
            // col) * 9, and the per-cabinet read reuses them.
            m_iCols = iCol;
            m_iRows = iRow;
            _isCabinetDb = radioButton_Cabinet.Checked;

            if (null == _coefsUpload || _coefsUpload.Length != _coefsDB.Length)
            {
                _coefsUpload = new ushort[_coefsDB.Length];
            }
            // Right after loading, all three arrays hold the same values, so there is nothing yet
            // to upload as a change.
            _coefsDB.CopyTo(_coefsUpload, 0);
            _isLoadDb = true;
            textBox_DbPath.Text = opf.FileName;
            // The old point selection refers to the previous data, so it is cleared before
            // coefManage and the redraws run on the new arrays.
            clearSelectedPoints();
            coefManage();
            DrawBackgroundImage();
            DrawDisplayBmp();
            groupBox.Enabled = true;
            button_CoefSet.Enabled = true;
            button_AdvanceSet.Enabled = true;
            button_Save.Enabled = true;
            button_Solidify.Enabled = true;
            button_UpLoad.Enabled = true;
        }

        private void button_Subtract_Click(object sender, EventArgs e)
        {
            // The slider steps by one and stays within its Minimum and Maximum. Each change goes
            // on through colorSlider_coef_ValueChanged.
            if (colorSlider_coef.Value > colorSlider_coef.Minimum)
            {
                colorSlider_coef.Value--;
            }
        }

        private void button_Add_Click(object sender, EventArgs e)
        {
            if (colorSlider_coef.Value < colorSlider_coef.Maximum)
            {
                colorSlider_coef.Value++;
            }
        }

        private void radioButton_Color_CheckedChanged(object sender, EventArgs e)
        {
            // The labels pair the selected primary with each channel, for example "G-B" for the
            // green primary's blue part. selectColor then picks the matching slots in each pixel's
            // nine values.
            if (radioButton_Green.Checked)
            {
                label_NameR.Text = "G-R";
                label_NameG.Text = "G-G";
                label_NameB.Text = "G-B";
                selectColor(1);
            }
            else if (radioButton_Blue.Checked)
            {
                label_NameR.Text = "B-R";
                label_NameG.Text = "B-G";
                label_NameB.Text = "B-B";
                selectColor(2);
            }
            else
            {
                label_NameR.Text = "R-R";
                label_NameG.Text = "R-G";
                label_NameB.Text = "R-B";
                selectColor(0);
            }
            // The averages are shown for the three slots that selectColor has just set, so this
            // must run after it.
            label_RedCoefAvg.Text = m_uAvgCoef[m_iSubColorRed].ToString();
            label_GreenCoefAvg.Text = m_uAvgCoef[m_iSubColorGreen].ToString();
            label_BlueCoefAvg.Text = m_uAvgCoef[m_iSubColorBlue].ToString();
            DrawBackgroundImage();
        }
        /// <summary>
        /// 颜色更换
        /// </summary>
        private void selectColor(int iColor)
        {
            // Each pixel's nine coefficients are laid out so that primary p uses slots p, p+3 and
            // p+6. For example, green (1) reads slots 1, 4 and 7, and iColorIndex holds its
            // own-channel slot on the diagonal 0, 4 or 8. Any other value, including 3, uses the
            // diagonal 0, 4, 8 and the generic headers.
            int iColorIndex = 0;
            switch (iColor)
            {
                case 0:
                    iColorIndex = 0;
                    m_iSubColorRed = 0;
                    m_iSubColorGreen = 3;
                    m_iSubColorBlue = 6;
                    dataGridView_SelectedPoint.Columns["rCoef"].HeaderCell.Value = "R-R";
                    dataGridView_SelectedPoint.Columns["gCoef"].HeaderCell.Value = "R-G";
                    dataGridView_SelectedPoint.Columns["bCoef"].HeaderCell.Value = "R-B";
                    break;
                case 1:
                    iColorIndex = 4;
                    m_iSubColorRed = 1;
                    m_iSubColorGreen = 4;
                    m_iSubColorBlue = 7;
                    dataGridView_SelectedPoint.Columns["rCoef"].HeaderCell.Value = "G-R";
                    dataGridView_SelectedPoint.Columns["gCoef"].HeaderCell.Value = "G-G";
                    dataGridView_SelectedPoint.Columns["bCoef"].HeaderCell.Value = "G-B";
                    break;
                case 2:
                    iColorIndex = 8;
                    m_iSubColorRed = 2;
                    m_iSubColorGreen = 5;
                    m_iSubColorBlue = 8;
                    dataGridView_SelectedPoint.Columns["rCoef"].HeaderCell.Value = "B-R";
                    dataGridView_SelectedPoint.Columns["gCoef"].HeaderCell.Value = "B-G";
                    dataGridView_SelectedPoint.Columns["bCoef"].HeaderCell.Value = "B-B";
                    break;
                default:
                    iColorIndex = 0;
                    m_iSubColorRed = 0;
                    m_iSubColorGreen = 4;
                    m_iSubColorBlue = 8;
                    dataGridView_SelectedPoint.Columns["rCoef"].HeaderCell.Value = str_RCoef;
                    dataGridView_SelectedPoint.Columns["gCoef"].HeaderCell.Value = str_GCoef;
                    dataGridView_SelectedPoint.Columns["bCoef"].HeaderCell.Value = str_BCoef;
                    break;
            }

            // The headers and slot indices above are refreshed on every call, but the costly
            // slider and grid work below is skipped when the color has not changed.
            if (m_iColor == iColor)//***保证没有点击多次的时候执行大量的循环***
            {
                return;
            }

            m_iColor = iColor;

            if (3 != iColor)
            {
                // _isColorSliderChange stays true while the three sliders are reconfigured here in
                // code, and it is cleared once their text boxes are in step.
                _isColorSliderChange = true;

                // The stored values are read before the limits change and are written back
                // afterward.
                int oldValueR = _iColorSlider[m_iSubColorRed];
                int oldValueG = _iColorSlider[m_iSubColorGreen];
                int oldValueB = _iColorSlider[m_iSubColorBlue];

                // Maximum goes to 10000 before the per-color Minimum and Maximum are set, so the
                // new Minimum is never applied while a lower old Maximum is still in place.
                colorSlider_coefR.Maximum = 10000;
                colorSlider_coefG.Maximum = 10000;
                colorSlider_coefB.Maximum = 10000;

                colorSlider_coefR.Minimum = _minColorSlider[m_iSubColorRed];
                colorSlider_coefG.Minimum = _minColorSlider[m_iSubColorGreen];
                colorSlider_coefB.Minimum = _minColorSlider[m_iSubColorBlue];

                colorSlider_coefR.Maximum = _maxColorSlider[m_iSubColorRed];
                colorSlider_coefG.Maximum = _maxColorSlider[m_iSubColorGreen];
                colorSlider_coefB.Maximum = _maxColorSlider[m_iSubColorBlue];

                colorSlider_coefR.Value = oldValueR;
                colorSlider_coefG.Value = oldValueG;
                colorSlider_coefB.Value = oldValueB;

                textBox_CoefR.Text = colorSlider_coefR.Value.ToString();
                textBox_CoefG.Text = colorSlider_coefG.Value.ToString();
                textBox_CoefB.Text = colorSlider_coefB.Value.ToString();
                _isColorSliderChange = false;
            }
            m_iColorIndex = iColorIndex;
            // _isEditData is held true while grid cells are filled in code.
            _isEditData = true;
            for (int i = 0; i < dataGridView_SelectedPoint.Rows.Count; i++)
            {
                // The "select" cell is compared as case-insensitive text, so only rows whose value
                // prints as "true" are refreshed. For example, at col 2, row 1 with m_iCols 4,
                // index = (1*4+2)*9 = 54, and red shows slots 54, 57 and 60.
                bool isSelected = dataGridView_SelectedPoint.Rows[i].Cells["select"].Value.ToString().ToLower() == "true";
                if (!isSelected)
                {
                    continue;
                }
                int iCol = (int)dataGridView_SelectedPoint.Rows[i].Cells["colNo"].Value;
                int iRow = (int)dataGridView_SelectedPoint.Rows[i].Cells["rowNo"].Value;
                int index = (iRow * m_iCols + iCol) * 9;
                dataGridView_SelectedPoint.Rows[i].Cells["rCoef"].Value = _coefsNew[index + m_iSubColorRed];
                dataGridView_SelectedPoint.Rows[i].Cells["gCoef"].Value = _coefsNew[index + m_iSubColorGreen];
                dataGridView_SelectedPoint.Rows[i].Cells["bCoef"].Value = _coefsNew[index + m_iSubColorBlue];

            }
            _isEditData = false;
            // Both cases redraw the display bitmap, but only when it is not showing the topology
            // image does the coefficient display image get drawn as well.
            if (_frmDisplay.Bmp == _topologyImage)
            {
                DrawDisplayBmp();
            }
            else
            {
                DrawDisplayBmp();
                DrawDisplayImage(_isCoefChange);
            }
            DrawBackgroundImage();
            DrawSimulateImage();
        }

        private void button_ZoomOut_Click(object sender, EventArgs e)
        {
            if (_isTopologyUI)
            {
                // In topology mode zoom moves in 0.1 steps up to 2.0, and the picture box is
                // resized with a 2-pixel margin. For example, 128 columns at zoom 1.1 gives
                // (int)140.8 + 2 = 142 pixels.
                if (_fTopologyZoom < 2.0f)
                {
                    _fTopologyZoom += 0.1f;
                    pictureBox_Topology.Width = (int)(_iScreenCols * _fTopologyZoom) + 2;
                    pictureBox_Topology.Height = (int)(_iScreenRows * _fTopologyZoom) + 2;
                }
            }
            else
            {
                // In simulation mode each LED is drawn as a square of m_iSideLength pixels, and
                // this button grows it by one up to 10.
                if (m_iSideLength < 10)
                {
                    m_iSideLength++;
                    DrawBackgroundImage();
                    DrawSimulateImage();
                }
            }
        }

        private void button_ZoomIn_Click(object sender, EventArgs e)
        {
            if (_isTopologyUI)
            {
                // Topology zoom goes down in 0.1 steps and stops at 0.5.
                if (_fTopologyZoom > 0.5)
                {
                    _fTopologyZoom -= 0.1f;
                    pictureBox_Topology.Width = (int)(_iScreenCols * _fTopologyZoom) + 2;
                    pictureBox_Topology.Height = (int)(_iScreenRows * _fTopologyZoom) + 2;
                }
            }
            else
            {
                // In simulation mode the side length shrinks by one, with 3 pixels as the lower
                // bound.
                if (m_iSideLength > 3)
                {
                    m_iSideLength--;
                    DrawBackgroundImage();
                    DrawSimulateImage();
                }
            }
        }

        private void radioButton_Cabinet_CheckedChanged(object sender, EventArgs e)
        {
            // A loaded database belongs to one type. Switching the type therefore discards it: the
            // path, averages, cabinet list, selections and simulation images are reset, and
            // _isLoadDb is cleared so the editing views stay blocked until a new load.
            panel_CabinetSelect.Visible = true;
            if (_isLoadDb)
            {
                CustomMessageBox.ShowTopMostCustomMessageBox(this, str_DbTypeChange, str_Title, MessageBoxButtons.OK, MessageBoxIconType.Information);
                textBox_DbPath.Text = string.Empty;
                label_AvgCoefRed.Text = "R:---";
                label_AvgCoefGreen.Text = "G:---";
                label_AvgCoefBlue.Text = "B:---";
                comboBox_CabinetSelect.Items.Clear();
                dataGridView_SelectedPoint.Rows.Clear();
                _dicSelectedPoint.Clear();
                _simulateImage = null;
                pictureBox_Simulate.Image = null;
                pictureBox_Simulate.BackgroundImage = null;
                pictureBox_Topology.BackgroundImage = null;
                _isLoadDb = false;
                DrawTopologyImage();
                DrawDisplayBmp();
            }
        }

        private void radioButton_Screen_CheckedChanged(object sender, EventArgs e)
        {
            panel_CabinetSelect.Visible = false;
        }

        private void button_ReadCabinetCoef_Click(object sender, EventArgs e)
        {
            // The cabinet is read from the database already chosen by Browse. A missing or empty
            // path ends the call without a message.
            string dbPath = textBox_DbPath.Text;
            if (string.IsNullOrEmpty(dbPath))
            {
                return;
            }
            if (!File.Exists(dbPath))
            {
                return;
            }
            string strCabinetName = comboBox_CabinetSelect.SelectedItem.ToString();
            if (string.IsNullOrEmpty(strCabinetName))
            {
                return;
            }
            bool bRet = false;
            Thread t = new Thread(() => 
            { 
                // This overload reads one cabinet's coefficients into _coefsDB over the whole
                // m_iCols × m_iRows grid from the earlier load. The result is checked after the
                // dialog returns.
                bRet = DataProcess.getInstance().loadCabinetDataFromDb(dbPath, strCabinetName, m_iCols, m_iRows, ref _coefsDB);
                CloseProcessingText();
            });
            t.Start();
            ShowProcessingTextDialog(str_LoadingDb, false);

            if (!bRet || m_iCols <= 0 || m_iRows <= 0 || null == _coefsDB || _coefsDB.Length == 0)
            {
                CustomMessageBox.ShowTopMostCustomMessageBox(this, str_InvalidDB, str_Title, MessageBoxButtons.OK, MessageBoxIconType.Information);
                return;
            }
            // As after Browse, the working and baseline arrays are reset to the loaded values, so
            // edits from the previous cabinet are discarded.
            if (null == _coefsNew || _coefsNew.Length != _coefsDB.Length)
            {
                _coefsNew = new ushort[_coefsDB.Length];
            }
            _coefsDB.CopyTo(_coefsNew, 0);

            if (null == _coefsUpload || _coefsUpload.Length != _coefsDB.Length)
            {
                _coefsUpload = new ushort[_coefsDB.Length];
            }
            _coefsDB.CopyTo(_coefsUpload, 0);

            _strCabinetName = strCabinetName;
            // The selection, averages and images are rebuilt from the newly loaded cabinet data.
            clearSelectedPoints();
            coefManage();
            DrawBackgroundImage();
            DrawDisplayBmp();
        }

        private void ShowToolTip(string strMessage)
        {
            // The tooltip text is attached to the simulation picture box, and ShowAlways keeps it
            // visible even when the form is not active.
            m_toolTip.SetToolTip(pictureBox_Simulate, strMessage);
            m_toolTip.ShowAlways = true;
        }
        private void colorSlider_coef_ValueChanged(object sender, EventArgs e)
        {
            // Value 3 is the color code for the single, combined coefficient slider.
            colorSlider_coefChange(3);
        }

        private void button_Clear_Click(object sender, EventArgs e)
        {
            // Clearing needs the user's confirmation. On Yes, both the point dictionary and
            // _lstSelectedPoint are emptied and the background is redrawn.
            DialogResult dr = CustomMessageBox.ShowTopMostCustomMessageBox(this, str_IsClearData, str_Title, MessageBoxButtons.YesNo, MessageBoxIconType.Information);
            if (dr == DialogResult.Yes)
            {
                clearSelectedPoints();
                DrawBackgroundImage();
                _lstSelectedPoint.Clear();
            }
        }

        private void clearSelectedPoints()
        {
            // The selection overlay is swapped for a blank bitmap of the picture box's size only
            // when an overlay is shown. The previous bitmap is disposed first.
            if (null != pictureBox_Simulate.Image)
            {
                if (null != _simulateImage)
                {
                    _simulateImage.Dispose();
                }
                _simulateImage = new Bitmap(pictureBox_Simulate.Width, pictureBox_Simulate.Height);
                pictureBox_Simulate.Image = _simulateImage;
                pictureBox_Simulate.Refresh();
            }
            _dicSelectedPoint.Clear();
            dataGridView_SelectedPoint.Rows.Clear();
            // The display image is redrawn with false once the selection has been emptied.
            DrawDisplayImage(false);
        }

        private void pictureBox_Simulate_MouseClick(object sender, MouseEventArgs e)
        {
            // Single clicks act only in point-selection mode. Other selection types are handled
            // elsewhere.
            if (_selectType != SelectType.Point)
            {
                return;
            }
            Rectangle rect = new Rectangle();
            if (!getSimulateRect(ref rect))
            {
                return;
            }
            if (_iSelectedScanBoard < 0 || null == _lstScanBoardRegionInfo || _lstScanBoardRegionInfo.Count <= _iSelectedScanBoard)
            {
                return;
            }
            // The click position is divided by the LED side length and offset by the scan-board
            // origin. For example, with side 5 and rect.X 64, x = 23 gives 23/5 = 4 and column 68.
            // Points outside the board rectangle are ignored.
            Point newPoint = new Point(e.X / m_iSideLength + rect.X, e.Y / m_iSideLength + rect.Y);
            if (newPoint.X >= rect.X && newPoint.X < rect.X + rect.Width && newPoint.Y >= rect.Y && newPoint.Y < rect.Y + rect.Height)
            {
                List<Point> lstPoints = new List<Point>();
                lstPoints.Add(newPoint);
                // Clicking toggles the point: it is added if it is not yet in _dicSelectedPoint
                // and removed if it is.
                AddOrRemovePoints(lstPoints, rect.X, rect.Y, !_dicSelectedPoint.ContainsKey(newPoint));
            }
        }
        /// <summary>
        /// 获取当前扫描板的矩形定点
        /// </summary>
        private bool getSimulateRect(ref Rectangle rect)
        {
            // The selected scan-board index must be inside the region list, or there is no
            // rectangle to return.
            if (_iSelectedScanBoard < 0 || null == _lstScanBoardRegionInfo || _lstScanBoardRegionInfo.Count <= _iSelectedScanBoard)
            {
                return false;
            }
            // The region's position and size are cast to int, which truncates any fractional part.
            rect.X = (int)_lstScanBoardRegionInfo[_iSelectedScanBoard].X;
            rect.Y = (int)_lstScanBoardRegionInfo[_iSelectedScanBoard].Y;
            rect.Width = (int)_lstScanBoardRegionInfo[_iSelectedScanBoard].Width;
            rect.Height = (int)_lstScanBoardRegionInfo[_iSelectedScanBoard].Height;
            return true;
        }
        /// <summary>
        /// 将指定点数组进行添加或者移除
        /// </summary>
        private void AddOrRemovePoints(List<Point> lstPoints, int iBeginCol, int iBeginRow, bool isAdd)
        {
            // Adding and removing share one list-based entry point, so a single click and a
            // multi-point selection take the same path.
            if (isAdd)
            {
                AddPoints(lstPoints, iBeginCol, iBeginRow);//***列表的做法较为通用***
            }
            else
            {
                RemovePoints(lstPoints, iBeginCol, iBeginRow);
            }
        }
        #endregion
    }
}
