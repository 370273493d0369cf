/*
 * Keeps the colour-temperature slider and box in step and drives the gray-bit and fine gray
 * coefficient switches on the receiver cards. When the temperature is set, the white point of the
 * selected gamut moves and the gamut list is saved. Switch changes update shared flags
 * (_isopen22bit2, _is18bit, _isopenSGrayCoefficient2, xbitdata), then send them through
 * SaveToHardware; gamma tables are built from the driver chip in _lastInfoList and the selected
 * gamma mode. ReadHardwareData2 rebuilds that state from card readback. UploadTwoCoef unpacks a
 * .vglcx archive and sends its bin, cfg, gray and nicc contents in that order.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Nova.Resource.Language;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Files;
using Nova.LCT.GigabitSystem.HWConfigAccessor.Accessors;
using Nova.LCT.GigabitSystem.Log;
using Nova.LCT.GigabitSystem.PollingScannerRegister;
using Nova.Windows.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ImagequalityEngine
{
    public partial class ImagequalityEdit : Form
    {

       

        #region 灰度调整页签逻辑

        /// <summary>
        /// 色温调节--进度条滚动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trackBar_OrignalColorTemp_Scroll(object sender, ScrollEventArgs e)
        {
            // Setting the box value below would otherwise raise
            // textBox_TargetColorTemp_TextChanged, which sets the slider and calls this method
            // again.
            textBox_TargetColorTemp.ValueChanged -= new EventHandler(textBox_TargetColorTemp_TextChanged);//解绑
            int temp = trackBar_OrignalColorTemp.Value;
            textBox_TargetColorTemp.Value = temp;

            // A null e comes from the box handler and counts as a final value; during a drag only
            // the box follows the slider, and the gamut changes only on EndScroll.
            if (e == null || e?.Type == ScrollEventType.EndScroll)
            {
                // The selected combo item is cast to ColorGamutModel, and its name picks the gamut
                // from _colorGamuts.
                ColorGamutModel mode = (ColorGamutModel)comboBox_colorManageType2.SelectedItem;//获取当前色彩空间名称
                ColorGamut targetItem = _colorGamuts.Find(delegate (ColorGamut c)
                {
                    return c.ColorGamutName == mode.name;
                });
                // With no matching gamut, nothing is saved and ColorTypeChange is not called.
                if (targetItem != null)
                {
                    ColorItem item = targetItem.ColorItemList.Find(delegate (ColorItem c)
                    {
                        // Only the white point changes with colour temperature. If the gamut has
                        // no WhiteLed item, item is null and no coordinates are assigned.
                        return c.ColLedType == LedType.WhiteLed;
                    });
                    double cx = 0.0;
                    double cy = 0.0;
                    // The temperature in kelvin becomes a chromaticity pair, which is computed
                    // even when the gamut has no white item.
                    GetXYFromTemperature(temp, out cx, out cy);
                    if (item != null)
                    {
                        // ColorItem keeps coordinates as float, so the double results are narrowed
                        // here.
                        item.LedCx = (float)cx;
                        item.LedCy = (float)cy;
                    }
                    // The changed gamut list is saved first; ColorTypeChange(false) then refreshes
                    // from it.
                    SaveColorGamutInfo();

                    ColorTypeChange(false);
                }
                textBox_TargetColorTemp.ValueChanged += new EventHandler(textBox_TargetColorTemp_TextChanged);//绑定
            }
        }

        /// <summary>
        /// 色温调节的textbox数值变化出现的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_TargetColorTemp_TextChanged(object sender, EventArgs e)
        {
            // The slider takes the box value as an int. Calling the scroll handler with null then
            // applies the white point at once, as if a drag had ended.
            trackBar_OrignalColorTemp.Value = (int)textBox_TargetColorTemp.Value;
            trackBar_OrignalColorTemp_Scroll(null, null);
        }

        /// <summary>
        /// 色温调节---确保数值在规定范围内
        /// </summary>
        /// <returns></returns>
        private bool textBox_TargetColorTempValidating()
        {
            // Only 1700 to 15000 inclusive is accepted and moves the slider, e.g. 6500 sets the
            // slider and returns true, while 16000 or 1000 returns false and leaves the slider as
            // it was. Any exception also gives false.
            try
            {
                int val = (int)textBox_TargetColorTemp.Value;
                if (val > 15000)
                {
                    val = 15000;
                    return false;
                }
                else if (val < 1700)
                {
                    val = 1700;
                    return false;
                }
                trackBar_OrignalColorTemp.Value = val;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 灰阶的3个选项
        /// </summary>
        private void LoadGammaMode()
        {
            // Clearing first prevents duplicate entries on repeated loads. The order of the adds
            // fixes the indices used elsewhere: 1 is gray priority and 2 is low-gray, matching
            // readback bytes 81 and 82 and the GammaMode branches in Set18BitGamma2.
            // GetLanguageInfo's second argument is the fallback text.
            comboBox_GammaMode.Items.Clear();//清理comboBox的缓存
            comboBox_GammaMode.Items.Add(GetLanguageInfo("GammaModeStandStr", "标准"));
            comboBox_GammaMode.Items.Add(GetLanguageInfo("GammamodeGaryStr", "灰度优先"));
            comboBox_GammaMode.Items.Add(GetLanguageInfo("GammamodeLowGaryStr", "低灰优化"));

            // After the three adds this always holds, so the standard mode (index 0) starts
            // selected.
            if (comboBox_GammaMode.Items.Count > 0)
            {
                comboBox_GammaMode.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 精确灰度系数开关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_SGrayCoefficient2_Click(object sender, EventArgs e)
        {
            // Turning the coefficient on first opens gray-bit mode if it is closed, with xbitdata
            // 101 and SaveToHardware(3), so the coefficient is not on while gray-bit is off. Both
            // coefficient buttons always show the same image.
            if (!_isopenSGrayCoefficient2)
            {
                if (!_isopen22bit2)//灰阶
                {
                    Set22bitOpen();
                    xbitdata = 101;
                    SetXbitSwitchStatue(xbitdata);
                    SetComboBox_GammaModeEnable(true);
                    SaveToHardware(3);

                }
                button_SGrayCoefficient.Image = Properties.Resources.btnopen;
                button_SGrayCoefficient2.Image = Properties.Resources.btnopen;
                SetGrayCoeffSwitchStatue(true);
                _isopenSGrayCoefficient2 = true;

            }
            else
            {
                SetGrayCoeffSwitchStatue(false);
                button_SGrayCoefficient.Image = Properties.Resources.btnclose;
                button_SGrayCoefficient2.Image = Properties.Resources.btnclose;
                _isopenSGrayCoefficient2 = false;
            }
            // SaveToHardware(1) runs after either branch so the card gets the new switch state.
            SaveToHardware(1);
        }

        /// <summary>
        /// 灰阶开关--- 开关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_22bit2_Click(object sender, EventArgs e)
        {

            // On cards that support 18-bit, this button only toggles _is18bit. Otherwise it
            // toggles 22-bit gray mode together with its gamma handling.
            if (_isSupport18Bit)
            {
                _is18bit = !_is18bit;
                if (_is18bit)
                {
                    button_22bit2.Image = Properties.Resources.btnopen;
                }
                else
                {
                    button_22bit2.Image = Properties.Resources.btnclose;
                }
                Set18bitSwitchStatue(_is18bit);
                SaveToHardware(1);
            }
            else
            {
                if (!_isopen22bit2)
                {
                    Set22bitOpen();
                }
                else
                {
                    // Closing gray-bit also closes the fine gray coefficient, the reverse of the
                    // rule in button_SGrayCoefficient2_Click.
                    if (_isopenSGrayCoefficient2)
                    {
                        SetGrayCoeffSwitchStatue(false);
                        button_SGrayCoefficient.Image = Properties.Resources.btnclose;
                        button_SGrayCoefficient2.Image = Properties.Resources.btnclose;
                        _isopenSGrayCoefficient2 = false;
                    }

                    // 100 is the closed switch value; readback treats 101 as open.
                    xbitdata = 100;
                    _isopen22bit2 = false;
                    button_22bit2.Image = Properties.Resources.btnclose;
                }

                // The gamma mode combo is enabled only while gray-bit is open. The switch value is
                // then written, and both parameter groups 1 and 3 are saved.
                SetComboBox_GammaModeEnable(_isopen22bit2);
                SetXbitSwitchStatue(xbitdata);
                SaveToHardware(1);
                SaveToHardware(3);
            }
        }

        /// <summary>
        /// 22-bit开关---灰阶状态开启逻辑
        /// </summary>
        private void Set22bitOpen()
        {
            // A depth of 0 from ReadGrayBitStatue is treated as no reading, and the cached
            // GrayDepth is kept; Set18BitGamma2 mode 2 later builds its curve from GrayDepth.
            byte depth = ReadGrayBitStatue();
            if (depth != 0 && _lastInfoList != null && _lastInfoList.ScanBdProp != null)
            {
                _lastInfoList.ScanBdProp.GrayDepth = depth;
            }
            // There are three paths: an AM2053 driver chip uses Set2053_22bit with the selected
            // mode; otherwise low-gray mode (index 2) uses SetGrayFist; any other case sets
            // xbitdata to 101 and builds the table in Set18BitGamma2.
            if (_lastInfoList?.ScanBdProp?.StandardLedModuleProp?.DriverChipType == ChipType.AM2053)
            {
                _isopen22bit2 = true;
                button_22bit2.Image = Properties.Resources.btnopen;
                Set2053_22bit(comboBox_GammaMode.SelectedIndex);
                SetComboBox_GammaModeEnable(_isopen22bit2);
            }
            else if (comboBox_GammaMode.SelectedIndex == 2)
            {
                _isopen22bit2 = true;
                button_22bit2.Image = Properties.Resources.btnopen;
                SetGrayFist((byte)comboBox_GammaMode.SelectedIndex);
                SetComboBox_GammaModeEnable(_isopen22bit2);
            }
            else
            {
                xbitdata = 101;
                _isopen22bit2 = true;
                button_22bit2.Image = Properties.Resources.btnopen;
                Set18BitGamma2(comboBox_GammaMode.SelectedIndex);
            }
        }

        /// <summary>
        /// 回读硬件参数
        /// </summary>
        private void ReadHardwareData2()
        {
            // The task marshals all the work back to the UI thread through Invoke, which blocks
            // the task until that work ends; CloseProcessForm then runs from the task thread.
            Task.Factory.StartNew(() =>
            {
                byte[] RecvCardParam = null;
                string msg = "";
                this.Invoke(new Action(() =>
                {
                    // On failure msg carries the text shown to the user, and the start button and
                    // the rest of the UI are disabled.
                    bool IsGetHardMess = GetHardMessage(out RecvCardParam, ref msg);
                    if (!IsGetHardMess)
                    {
                        CloseProcessForm();
                        ChangeButtonStatue(false);
                        SetUIEnable(false);
                        CustomMessageBox.ShowCustomMessageBox(this, msg, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                    }
                    else
                    {
                        crystalButton_start.Enabled = true;

                        SystemLogCtrl.Error(string.Format("#yx >> TcpServer >> ImagequalityEdit_Load  开始回读软件空间……"));
                        // The byte at offset 487 of the readback is passed to ReadTwoSoftSpace;
                        // the switch value is read afterwards.
                        ReadTwoSoftSpace(RecvCardParam[487], false);
                        //读取该接收卡22bit开关状态
                        xbitdata = ReadXbitSwitchStatue();
                        SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> 22bit回读数据为：{0}", xbitdata));
                        // Without 18-bit support, only the value 101 counts as open, and any other
                        // value closes the switch and the gamma combo.
                        if (!_isSupport18Bit)
                        {
                            if (xbitdata == 101)
                            {
                                _isopen22bit2 = true;
                                button_22bit2.Image = Properties.Resources.btnopen;
                                SetComboBox_GammaModeEnable(true);
                            }
                            else
                            {
                                _isopen22bit2 = false;
                                button_22bit2.Image = Properties.Resources.btnclose;
                                SetComboBox_GammaModeEnable(false);
                            }
                        }
                        else
                        {
                            // In 18-bit mode both bits 0 and 2 must be set, e.g. 101 & 5 = 5
                            // counts as open, while 100 & 5 = 4 counts as closed. The gamma combo
                            // stays disabled in this mode.
                            if ((xbitdata & 5) == 5)//18bit开关
                            {
                                _is18bit = true;
                                button_22bit2.Image = Properties.Resources.btnopen;
                            }
                            else
                            {
                                _is18bit = false;
                                button_22bit2.Image = Properties.Resources.btnclose;
                            }

                            SetComboBox_GammaModeEnable(false);
                        }

                        // Byte 402 of the readback picks the gamma mode: 81 gives index 1, 82
                        // gives index 2, and anything else gives standard (0).
                        if (RecvCardParam[402] == 81)
                        {
                            comboBox_GammaMode.SelectedIndex = 1;
                        }
                        else if (RecvCardParam[402] == 82)
                        {
                            comboBox_GammaMode.SelectedIndex = 2;
                        }
                        else
                        {
                            comboBox_GammaMode.SelectedIndex = 0;
                        }
                        SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> ImagequalityEdit_Load  开始刷新上位机内存中的硬件信息"));
                    }
                }));
                // This runs after Invoke returns, so the progress form closes on success as well
                // as on failure.
                CloseProcessForm();
            });
        }

        /// <summary>
        /// 18-bit gamma逻辑
        /// </summary>
        /// <param name="GammaMode">画质模式</param>
        private void Set18BitGamma2(int GammaMode)
        {
            // Without display info or a selected screen, nothing is sent, not even the gamma mode.
            if (LEDDisplayInfoList == null || _curSelectScreenIndex < 0)
                return;
            SetGammaMode((byte)GammaMode);
            int[] tableinput;

            // AM2053 and AM2055 chips use their own table generators. If a generator returns
            // false, the standard curve is used instead: gamma 2.8, 18 bits, maximum 262143 (2^18
            // − 1), and 256 as the last argument.
            if (_lastInfoList?.ScanBdProp?.StandardLedModuleProp?.DriverChipType == ChipType.AM2053)
            {

                if (!GammaFileCreator.Generate2053GammaTable(_lastInfoList?.ScanBdProp, out tableinput, true))
                {
                    GammaFileCreator.CountGammaCurve(out tableinput, 2.8f, 18, 1.0, false, false, LowGrayQueryMode.Local, GrayRealizeType.Normal, 262143, 256);
                }
            }

            else if (_lastInfoList?.ScanBdProp?.StandardLedModuleProp?.DriverChipType == ChipType.AM2055)
            {

                if (!GammaFileCreator.Generate2055GammaTable(_lastInfoList?.ScanBdProp, out tableinput, true))
                {
                    GammaFileCreator.CountGammaCurve(out tableinput, 2.8f, 18, 1.0, false, false, LowGrayQueryMode.Local, GrayRealizeType.Normal, 262143, 256);
                }
            }

            else
            {

                // Gray priority sends the raw file at _gammaPath to every port and sets gray bit
                // 18. It then returns early, skipping the temp gamma files and
                // commonMethod_SetGammaEvent.
                if (GammaMode == 1)
                {
                    byte[] buffer = ReadBinFormFile(_gammaPath);


                    LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out List<ScreenPortAddrInfo> lisScreenPortAddrInfo);
                    for (int j = 0; j < lisScreenPortAddrInfo.Count; j++)
                    {
                        SetGrayPriorityGammaInfo(_selectedPortName, lisScreenPortAddrInfo[j], buffer);//下发灰度优先数据
                    }
                    SetGrayBit(18);
                    return;
                }
                else if (GammaMode == 2)
                {

                    // The curve maximum follows GrayDepth: for example, depth 16 keeps 65535 (2^16
                    // − 1), while depth 18 gives 262143.
                    int num = 65535;
                    if (_lastInfoList.ScanBdProp.GrayDepth > 16)
                    {
                        num = 262143;
                    }
                    GammaFileCreator.CountGammaCurve(out tableinput, 2.8f, (int)_lastInfoList.ScanBdProp.GrayDepth, 1.0, false, false, LowGrayQueryMode.Local, GrayRealizeType.Normal, num, 256);
                }
                else
                {
                    GammaFileCreator.CountGammaCurve(out tableinput, 2.8f, 18, 1.0, false, false, LowGrayQueryMode.Local, GrayRealizeType.Normal, 262143, 256);
                }

            }

            // One curve is turned into a main table and an extended table. The same two tables are
            // then written to the red, green and blue files, so all channels share one curve.
            byte[] gammaTable = GetGammaTable(tableinput);
            byte[] extendGamma = GetExtendGammaTable(tableinput);

            string temp_gamma_file = Nova.LCT.GigabitSystem.Common.ConstValue.TEMP_GAMMA_FILE;
            string temp_green_gamma_file = Nova.LCT.GigabitSystem.Common.ConstValue.TEMP_GREEN_GAMMA_FILE;
            string temp_blue_gamma_file = Nova.LCT.GigabitSystem.Common.ConstValue.TEMP_BLUE_GAMMA_FILE;
            string temp_extend_Gamma_File = Nova.LCT.GigabitSystem.Common.ConstValue.TEMP_EXTEND_GAMMA_FILE;
            string tempExtendGreenGammaFile = Nova.LCT.GigabitSystem.Common.ConstValue.TEMP_EXTEND_GREEN_GAMMA_FILE;
            string tempExtendBlueGammaFile = Nova.LCT.GigabitSystem.Common.ConstValue.TEMP_EXTEND_BLUE_GAMMA_FILE;

            GammaFileCreator.WriteGammaTable(temp_gamma_file, gammaTable, true);
            GammaFileCreator.WriteGammaTable(temp_green_gamma_file, gammaTable, true);
            GammaFileCreator.WriteGammaTable(temp_blue_gamma_file, gammaTable, true);
            GammaFileCreator.WriteGammaTable(temp_extend_Gamma_File, extendGamma, true);
            GammaFileCreator.WriteGammaTable(tempExtendGreenGammaFile, extendGamma, true);
            GammaFileCreator.WriteGammaTable(tempExtendBlueGammaFile, extendGamma, true);
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out List<ScreenPortAddrInfo> lisScreenPortAddrInfo1);
            // isTargetFirst becomes true only on the last port's iteration, so every earlier port
            // is sent false.
            bool isTargetFirst = false;
            for (int i = 0; i < lisScreenPortAddrInfo1.Count; i++)
            {
                if (i == lisScreenPortAddrInfo1.Count - 1)
                {
                    isTargetFirst = true;
                }
                // The argument array gives gamma value 28, then the files in the order red main,
                // red extended, green main, green extended, blue main, blue extended.
                commonMethod_SetGammaEvent(isTargetFirst,
                    _selectedPortName,
                    lisScreenPortAddrInfo1[i],
                    true,
                    new object[]
                             {
                                "SetGamma_GammaValue",
                                (Byte)28,
                                "SetGamma_GammaTableR",
                                temp_gamma_file, //gammafile
                                temp_extend_Gamma_File,//gammafile
                                temp_green_gamma_file,//gammafile
                                tempExtendGreenGammaFile,//gammafile
                                temp_blue_gamma_file,//gammafile
                                tempExtendBlueGammaFile,//gammafile
                             });
            }

            // The final gray bit is 18 for AM2053, for AM2055 and for modes 0 and 1. Mode 2 on
            // other chips uses the current GrayDepth and is skipped if no board properties are
            // known.
            if (_lastInfoList?.ScanBdProp?.StandardLedModuleProp?.DriverChipType == ChipType.AM2053)
            {
                SetGrayBit(18);
            }
            else
            {
                if (GammaMode == 2)
                {
                    if (_lastInfoList != null && _lastInfoList.ScanBdProp != null)
                    {
                        SetGrayBit(_lastInfoList.ScanBdProp.GrayDepth);
                    }
                }
                else
                {
                    SetGrayBit(18);
                }
            }
        }

        /// <summary>
        /// 上载精细灰度系数
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool UploadTwoCoef(string path)
        {
            // Only a .vglcx extension is handled, and the == comparison is case-sensitive; any
            // other path returns false at once.
            string temstr = "";
            bool result;
            if (Path.GetExtension(path) == ".vglcx")
            {
                string tmpF = Nova.LCT.GigabitSystem.Common.ConstValue.TEMP_FOLDER;
                // The old extraction folder is deleted so files from an earlier archive cannot be
                // picked up.
                if (Directory.Exists(tmpF + "tmpFile"))
                {
                    Directory.Delete(tmpF + "tmpFile", true);
                }
                UnZip(path, tmpF + "tmpFile");
                string[] files = Directory.GetFiles(tmpF + "tmpFile");
                string binFileLocation = "";
                string niccFileLocation = "";
                string grayFileLocation = "";
                string cfgFileLocation = "";
                // Files are chosen by extension, and the file with no extension is the bin data.
                // If two files share an extension, the last one in GetFiles order wins.
                foreach (string filename in files)
                {
                    if (Path.GetExtension(filename) == ".nicc")
                        niccFileLocation = filename;
                    else if (Path.GetExtension(filename) == ".gray")
                        grayFileLocation = filename;
                    else if (Path.GetExtension(filename) == ".cfg")
                        cfgFileLocation = filename;
                    else if (Path.GetExtension(filename) == "")
                        binFileLocation = filename;
                }

                // result is replaced later by the software-space read and by the gray upload, so
                // its final value comes from the last of those steps that ran.
                result = true;

                //读取bin文件数据
                if (File.Exists(binFileLocation))
                {
                    // One entry is built for each sender/port pair of the selected screen, each
                    // with ScanBdIndex −1, and the bin data goes to all of them in one
                    // SendConfigArray call.
                    LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out List<ScreenPortAddrInfo> ls);
                    List<ScanBoardPosition> scanBdIndexs = new List<ScanBoardPosition>();
                    foreach (ScreenPortAddrInfo d in ls)
                    {
                        ScanBoardPosition position = new ScanBoardPosition();
                        position.SenderIndex = d.SenderIndex;
                        position.PortIndex = d.PortIndex;
                        position.ScanBdIndex = -1;
                        scanBdIndexs.Add(position);
                    }
                    byte[] data = ReadBinFormFile(binFileLocation);
                    ScanBoradParamAccessor accessor = new ScanBoradParamAccessor(_serverProxy);
                    bool ret = accessor.SendConfigArray(_selectedPortName, scanBdIndexs, data, false);
                    if (ret)
                    {


                        // After a successful send, the scanner state is polled on a task, and this
                        // thread blocks for up to 100000 ms (100 s). A poll failure or a timeout
                        // is only logged, and the upload continues.
                        AutoResetEvent waitForMoudelInfo = new AutoResetEvent(false);
                        Task.Factory.StartNew(() =>
                        {
                            PollingScannerRegisterAccessor pollingAccessor = new PollingScannerRegisterAccessor(_serverProxy);
                            pollingAccessor.CheckOneScreenScannerState(_selectedPortName, 0x00, 200, 500, _ledDisplayInfoList[_curSelectScreenIndex])
                            .Then(result1 =>
                            {
                                if (result1 != CheckResult.Success)
                                {
                                    // log重算大表轮询失败！
                                    SystemLogCtrl.Error(string.Format("ImagequalityEditFunction >> SaveToHardware >> 画质引擎重算大表轮询失败！"));
                                }

                                waitForMoudelInfo.Set();
                            });
                        });

                        waitForMoudelInfo.WaitOne(100000, false);
                    }
                    // A failed send returns false before the cfg, gray and nicc steps. A missing
                    // bin file only logs, and the upload goes on.
                    if (ret)
                    {
                        // When the archive has a gray file, the switch is set to 101 and the
                        // 18-bit gamma is sent before SaveToHardware(0).
                        if ((Path.GetExtension(grayFileLocation) == ".gray"))
                        {
                            if (File.Exists(grayFileLocation))
                            {
                                SetXbitSwitchStatue(101);
                                Set18BitGamma();
                            }
                        }

                        SaveToHardware(0);

                        temstr = GetLanguageInfo("SendScanerFileSuccess", "接收卡参数下发成功");
                        UpdateRecv(string.Format(temstr));
                    }
                    else
                    {
                        SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEdit >> UploadToCoef  接收卡参数下发失败"));
                        temstr = GetLanguageInfo("SendScanerFileFild", "接收卡参数下发失败");
                        UpdateRecv(string.Format(temstr));
                        return false;
                    }

                }
                else
                {
                    SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEdit >> UploadToCoef  没有bin文件"));
                }


                byte[] colorData;
                // 256 bytes of software space are read and also copied into
                // _lastInfoList.softData. Marker 5 in byte 0 loads the colour coordinate source,
                // and 5 in byte 1 marks gray data as present.
                result = ReadColorManageCoefData(out colorData, 256, 1);//读软件空间
                if (result)
                {
                    byte[] data = new byte[256];
                    Array.Copy(colorData, 0, data, 0, 256);
                    Array.Copy(colorData, 0, _lastInfoList.softData, 0, 256);
                    if (data[0] == 5)
                    {
                        SetColorCoordinatesSource(data);
                    }
                    if (data[1] == 5)
                    {
                        _haveGary = true;
                    }
                }
                else
                {
                    // A failed read leaves colorData null, which later stops the gray step from
                    // rewriting software space.
                    colorData = null;
                }

                //读取软件空间文件
                if (Path.GetExtension(cfgFileLocation) == ".cfg" && File.Exists(cfgFileLocation))
                {
                    // The archive's cfg replaces the file at _colorPath. The gamut list is then
                    // reloaded on the UI thread through Invoke.
                    if (File.Exists(_colorPath))
                        File.Delete(_colorPath);
                    File.Copy(cfgFileLocation, _colorPath);

                    this.Invoke(new Action(() =>
                    {
                        LoadColorManageType2(GetColorGamutInfo());
                    }));

                }

                //读取精细灰度文件
                if (Path.GetExtension(grayFileLocation) == ".gray")
                {
                    // If GaryDataVaild rejects the gray file, this step is skipped with no
                    // message, and result keeps the value of the software-space read.
                    if (GaryDataVaild(grayFileLocation))
                    {
                        result = UploadGrayCoef(grayFileLocation);
                        if (result)
                        {
                            SaveToHardware(5);//下发画质引擎参数
                            temstr = GetLanguageInfo("GrayCoefSendSuccess", "精细灰度系数上传成功");
                            UpdateRecv(temstr);//更新
                            _haveGary = true;
                            SetGrayUIEnable(true);
                            // Marker 5 in byte 1 records that fine gray data is present, the same
                            // flag that ReadSoftSpace and the read above check. colorData is null
                            // if the earlier read failed, and then software space is not rewritten.
                            if (colorData != null)
                            {
                                colorData[1] = 5;
                                SetColorManageCoefData(colorData);//软件空间
                                SaveToHardware(13);//下发基本参数
                            }
                        }
                        else
                        {
                            temstr = GetLanguageInfo("GrayCoefSendFild", "精细灰度系数上传失败");
                            UpdateRecv(temstr);
                            return false;
                        }
                    }
                }

                //读取色彩管理系数文件
                if (Path.GetExtension(niccFileLocation) == ".nicc")
                {
                    // The nicc colour coefficients go last; a failure here returns false after
                    // every earlier step has already been sent.
                    result = UploadColorManageCoef2(niccFileLocation);
                    if (result)
                    {
                        temstr = GetLanguageInfo("ColorManageCoefSucess", "色彩管理系数上传成功");
                        UpdateRecv(temstr);
                    }
                    else
                    {
                        SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEdit >> UploadToCoef  色彩管理系数上传失败"));

                        temstr = GetLanguageInfo("ColorManageCoefFild", "色彩管理系数上传失败");
                        UpdateRecv(temstr);
                        return false;
                    }
                }
            }
            else
                return false;
            return result;
        }
        /// <summary>
        ///  色彩管理系数上传
        /// </summary>
        /// <param name="datastr">画质文件</param>
        /// <returns></returns>
        private bool UploadColorManageCoef2(string datastr)
        {
            // The JSON must have IsOpen, LEDColorGamnut and TargetColorGamnut. Each gamut child is
            // a property named redpoint, greenpoint, bluepoint or whitepoint (any case) with x, y
            // and lum, and other names are ignored. A missing key or a bad number throws out of
            // this method.
            string text = File.ReadAllText(datastr);
            JObject jsonData = (JObject)JsonConvert.DeserializeObject(text);
            string isOpenFlag = jsonData["IsOpen"].ToString();
            ColorGamut ori = new ColorGamut();
            ori.ColorGamutName = _originalName;
            ori.ColorItemList = new List<ColorItem>();
            foreach (JToken item in jsonData["LEDColorGamnut"].Children())
            {

                // Parse uses the current culture, so the decimal separator in the file must match
                // it.
                double lum = double.Parse(((JProperty)item).Value["lum"].ToString());
                float x = float.Parse(((JProperty)item).Value["x"].ToString());
                float y = float.Parse(((JProperty)item).Value["y"].ToString());

                string key = ((JProperty)item).Name.ToLower();
                switch (key)
                {
                    case "redpoint":
                        ori.ColorItemList.Add(new ColorItem()
                        {
                            ColLedType = LedType.RedLed,
                            LedCx = x,
                            LedCy = y,
                            LedLum = lum
                        });
                        break;
                    case "greenpoint":
                        ori.ColorItemList.Add(new ColorItem()
                        {
                            ColLedType = LedType.GreenLed,
                            LedCx = x,
                            LedCy = y,
                            LedLum = lum
                        });
                        break;
                    case "bluepoint":
                        ori.ColorItemList.Add(new ColorItem()
                        {
                            ColLedType = LedType.BlueLed,
                            LedCx = x,
                            LedCy = y,
                            LedLum = lum
                        });
                        break;
                    case "whitepoint":
                        ori.ColorItemList.Add(new ColorItem()
                        {
                            ColLedType = LedType.WhiteLed,
                            LedCx = x,
                            LedCy = y,
                            LedLum = lum
                        });
                        break;
                }
            }

            // The measured gamut under _originalName is copied into the existing entry in
            // _colorCoordinatesSource, or added if there is none.
            ColorGamut ori2 = _colorCoordinatesSource.Find(delegate (ColorGamut c)
            {
                return c.ColorGamutName == _originalName;
            });

            if (ori2 != null)
            {
                ori.CopyTo(ori2);
            }
            else
            {
                ori2 = new ColorGamut();
                ori.CopyTo(ori2);
                _colorCoordinatesSource.Add(ori);
            }
            _haveColorGamut = true;

            // Besides colour points, the target section can carry a "name" property, which becomes
            // the gamut name.
            ColorGamut target = new ColorGamut();
            target.ColorItemList = new List<ColorItem>();
            foreach (JToken item in jsonData["TargetColorGamnut"].Children())
            {


                string key = ((JProperty)item).Name.ToLower();
                switch (key)
                {
                    case "redpoint":
                        target.ColorItemList.Add(new ColorItem()
                        {
                            ColLedType = LedType.RedLed,
                            LedCx = float.Parse(((JProperty)item).Value["x"].ToString()),
                            LedCy = float.Parse(((JProperty)item).Value["y"].ToString()),
                            LedLum = double.Parse(((JProperty)item).Value["lum"].ToString())
                        });
                        break;
                    case "greenpoint":
                        target.ColorItemList.Add(new ColorItem()
                        {
                            ColLedType = LedType.GreenLed,
                            LedCx = float.Parse(((JProperty)item).Value["x"].ToString()),
                            LedCy = float.Parse(((JProperty)item).Value["y"].ToString()),
                            LedLum = double.Parse(((JProperty)item).Value["lum"].ToString())
                        });
                        break;
                    case "bluepoint":
                        target.ColorItemList.Add(new ColorItem()
                        {
                            ColLedType = LedType.BlueLed,
                            LedCx = float.Parse(((JProperty)item).Value["x"].ToString()),
                            LedCy = float.Parse(((JProperty)item).Value["y"].ToString()),
                            LedLum = double.Parse(((JProperty)item).Value["lum"].ToString())
                        });
                        break;
                    case "whitepoint":
                        target.ColorItemList.Add(new ColorItem()
                        {
                            ColLedType = LedType.WhiteLed,
                            LedCx = float.Parse(((JProperty)item).Value["x"].ToString()),
                            LedCy = float.Parse(((JProperty)item).Value["y"].ToString()),
                            LedLum = double.Parse(((JProperty)item).Value["lum"].ToString())
                        });
                        break;
                    case "name":
                        target.ColorGamutName = jsonData["TargetColorGamnut"]["name"].ToString();
                        break;
                }
            }
            // A target without a name is not merged into _colorGamuts but is still passed to
            // SetColourGamut.
            if (!string.IsNullOrEmpty(target.ColorGamutName))
            {
                UpdateColorGamuts(target);
            }

            // IsOpen "true" in any case passes false as the second argument, and every other value
            // passes true.
            if (isOpenFlag.ToLower() == "true")
            {
                SetColourGamut(target.ColorGamutName, false);
            }
            else
            {
                SetColourGamut(target.ColorGamutName, true);
            }

            // This always returns true when parsing succeeds; failures surface only as exceptions.
            return true;
        }

        /// <summary>
        /// 读取软件空间的色彩坐标，更新色彩三角模型
        /// </summary>
        /// <param name="colorIndex"></param>
        /// <param name="softData"></param>
        private void ReadSoftSpace(byte colorIndex, byte[] softData)
        {
            // 256 bytes are read with the second argument 0. A 1 in byte 194 converts the colour
            // coordinates and sets marker 5 in softData[0]. A 1 in byte 193 sets marker 5 in
            // softData[1] and enables the colour group. If either flag was found, softData is
            // written, group 13 is saved and software space is read again; otherwise nothing is
            // written.
            bool flag = false;
            byte[] recvData;
            int readLen = 256;
            bool success = ReadColorManageCoefData(out recvData, readLen, 0);
            if (success)
            {
                if (recvData[194] == 1)
                {
                    softData[0] = 5;
                    ConvertSoftData(colorIndex, recvData, ref softData);
                    flag = true;
                }
                if (recvData[193] == 1)
                {
                    softData[1] = 5;
                    flag = true;
                    groupBox_ColorMar.Enabled = true;
                }
                if (flag)
                {
                    SetColorManageCoefData(softData);
                    SaveToHardware(13);
                    ReadTwoSoftSpace(0, true);
                }
            }
        }
        /// <summary>
        /// 读取软件空间的色彩坐标，更新色彩三角模型
        /// 操作流程： 
        /// 1.从回读数据中取出红、绿、蓝、白的色彩坐标与亮度
        /// 2.查色彩模型里是否存在该色彩空间，如没有则用默认的P3色彩空间
        /// 3.GetDataByCoord--把色彩坐标转换成大表重算所需要的数据
        /// 4.GetCoefByColorGamut配置和下发大表重算所需要的数据
        /// </summary>
        /// <param name="colorIndex"></param>
        /// <param name="firstData"></param>
        /// <param name="secondData"></param>
        private void ConvertSoftData(byte colorIndex, byte[] firstData,ref byte[] secondData)
        {
            // The 24 bytes from offset 202 hold four 6-byte groups for red, green, blue and white,
            // in the order lum, x, y, each as a 16-bit little-endian value. Coordinates are in
            // thousandths, e.g. bytes 140, 2 give 2*256+140 = 652, which is x 0.652; lum is kept
            // raw.
            byte[] colorData = new byte[24];
            Array.Copy(firstData, 202, colorData, 0, 24);
            ColorGamut ori = new ColorGamut();
            ori.ColorItemList = new List<ColorItem>();
            ori.ColorItemList.Add(
                new ColorItem()
                {
                    ColLedType = LedType.RedLed,
                    LedCx = (float)(Convert.ToDouble(colorData[3] * 256 + colorData[2]) / 1000),
                    LedCy = (float)(Convert.ToDouble(colorData[5] * 256 + colorData[4]) / 1000),
                    LedLum = Convert.ToDouble(colorData[1] * 256 + colorData[0])
                });
            ori.ColorItemList.Add(new ColorItem()
            {
                ColLedType = LedType.GreenLed,
                LedCx = (float)(Convert.ToDouble(colorData[9] * 256 + colorData[8]) / 1000),
                LedCy = (float)(Convert.ToDouble(colorData[11] * 256 + colorData[10]) / 1000),
                LedLum = Convert.ToDouble(colorData[7] * 256 + colorData[6])
            });
            ori.ColorItemList.Add(new ColorItem()
            {
                ColLedType = LedType.BlueLed,
                LedCx = (float)(Convert.ToDouble(colorData[15] * 256 + colorData[14]) / 1000),
                LedCy = (float)(Convert.ToDouble(colorData[17] * 256 + colorData[16]) / 1000),
                LedLum = Convert.ToDouble(colorData[13] * 256 + colorData[12])
            });
            ori.ColorItemList.Add(new ColorItem()
            {
                ColLedType = LedType.WhiteLed,
                LedCx = (float)(Convert.ToDouble(colorData[21] * 256 + colorData[20]) / 1000),
                LedCy = (float)(Convert.ToDouble(colorData[23] * 256 + colorData[22]) / 1000),
                LedLum = Convert.ToDouble(colorData[19] * 256 + colorData[18])
            });

            // If no gamut in _colorGamuts has the name derived from colorIndex, DCI-P3 is used;
            // name itself is still passed on unchanged.
            string name = ConvertColorGamutStr(colorIndex);//转换色彩空间名称
            ColorGamut target = _colorGamuts.Find(delegate (ColorGamut c)
            {
                return c.ColorGamutName == name;
            });
            if (target == null)
            {
                target = _colorGamuts.Find(delegate (ColorGamut c)
                {
                    return c.ColorGamutName == "DCI-P3";
                });
            }

            // GetDataByCoord fills secondData from the measured and target gamuts. The same pair
            // of gamuts then gives the coefficients that SendCoef sends.
            GetDataByCoord(ref secondData, ori, target, name);

            short[] coef = GetCoefByColorGamut(ori, target);
            SendCoef(coef);
        }
        #endregion

      
    }
}
