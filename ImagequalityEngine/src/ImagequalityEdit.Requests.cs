/*
 * Reads and writes image-quality settings for the selected screen through _serverProxy, and
 * updates this window's color-management controls from what the receiver cards report. The write
 * helpers walk the sender/port pairs that GetScreenPortAddrInfo returns for the screen at
 * _curSelectScreenIndex. They address each request to the scan-board broadcast address and block
 * on an AutoResetEvent that a completion callback sets, waiting at most 2 seconds.
 * readHardwareData starts a worker task but runs its whole body on the UI thread through Invoke:
 * it reads the hardware parameters and the 256-byte software space, then rebuilds the gamut combo
 * box and the toggle buttons. The progress-form and message-box helpers call themselves again
 * through Invoke when used off the UI thread, so any thread may call them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Threading.Tasks;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.MonitorClientManager;
using Nova.LCT.GigabitSystem.UI;
using Nova.LCT.GigabitSystem.PollingScannerRegister;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.Correct.ComputeCommon;
using Nova.Message.Common;
using Nova.IO.Port;
using Nova.LCT.GigabitSystem.Log;
using System.Diagnostics;

namespace ImagequalityEngine
{
    /// <summary>
    /// 图像质量设置窗口
    /// </summary>
    public partial class ImagequalityEdit : Form
    {
        #region 颜色管理设置

        /// <summary>
        /// A set of public fields with no initializers: one gamma value, an overall brightness and
        /// one brightness per channel, plus a base and an extended gamma table for each of red,
        /// green and blue; the arrays stay null until assigned.
        /// </summary>
        private class ScanBoardGammaBackUpInfo
        {
            public byte GammaValue;
            public byte Brightness;
            public byte RBrightness;
            public byte GBrightness;
            public byte BBrightness;
            public byte[] RedGamma;
            public byte[] ExtendRedGamma;
            public byte[] GreenGamma;
            public byte[] ExtendGreenGamma;
            public byte[] BlueGamma;
            public byte[] ExtendBlueGamma;
        }

        /// <summary>
        /// Per-screen state kept between reads: a scan-board property object, the last base and
        /// extended gamma tables for each channel (null until assigned), gray-coefficient settings
        /// with fixed starting values, and the 256-byte software-space copy that readHardwareData
        /// refreshes.
        /// </summary>
        public class LastStatusdata
        {
            public ScanBoardProperty ScanBdProp = new ScanBoardProperty();

            public byte[] LastRedGammaTable = null;
            public byte[] LastRedExtendGammaTable = null;
            public byte[] LastGreenGammaTable = null;
            public byte[] LastGreenExtendGammaTable = null;
            public byte[] LastBlueGammaTable = null;
            public byte[] LastBlueExtendGammaTable = null;

            public bool IsEnterCorrenct = false;

            public byte GrayCoefficientEN = 187;
            public int Graybit = 16;
            public byte HighLowEnable = 0;

            /// <summary>
            /// Sized to the 256-byte software-space block; readHardwareData copies exactly 256
            /// bytes into it after a successful read.
            /// </summary>
            public byte[] softData = new byte[256];

            public byte[] lastInfoListcolorCoefBuffer;
            public byte[] lastInfolistgraycolorcoefBuffer;
        }

        /// <summary>
        /// Writes data to every sender/port pair of the selected screen through PackGraySoftadrr.
        /// Only the last request carries a completion handler, so the returned value reflects the
        /// final port's acknowledgment, or false if that acknowledgment does not arrive within 2 s.
        /// Earlier requests are sent without waiting for them. With no port entries the method
        /// reports an empty screen list through UpdateRecv and returns false without sending
        /// anything.
        /// </summary>
        private bool SetGraySoftadrr(byte[] data)
        {
            string rest = string.Empty;
            bool result = true;
            List<ScreenPortAddrInfo> scanBrdAdrrInfo;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out scanBrdAdrrInfo);
            if (scanBrdAdrrInfo.Count < 1)
            {
                rest = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                UpdateRecv(rest);
                System.Diagnostics.Debug.WriteLine("获取屏体信息失败！");
                return false;
            }

            // A single event serves the whole loop; only the handler attached on the last
            // iteration sets it.
            AutoResetEvent _waitForMoudelInfo = new AutoResetEvent(false);
            for (int i = 0; i < scanBrdAdrrInfo.Count; i++)
            {
                CompletePackageRequestEventHandler xEvent = null;
                // For every iteration except the last, xEvent stays null, so those requests are
                // sent without any completion callback.
                if (i == scanBrdAdrrInfo.Count - 1)
                {
                    xEvent = delegate(object sender, CompletePackageRequestEventArgs e)
                    {
                        // The write counts as successful only when the package result, the
                        // communication result and the acknowledgment code all report success; any
                        // one failing sets result to false and logs all three.
                        if (e.Request.PackResult != PackageResults.Success || e.Request.CommResult != CommResults.CommSuccess ||
                            e.Request.AckCode != (byte)AckResults.RES_CMD_EXECUTE_SUCCESS)
                        {
                            result = false;
                            SystemLogCtrl.Error(string.Format("ImagequalityEditFunction >> SetXbitSwitchStatue >> 设置精细灰度软件空间标志位失败 Faild!!!!!e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}", e.Request.PackResult, e.Request.CommResult, e.Request.AckCode));
                        }
                        else
                        {
                            result = true;
                        }
                        _waitForMoudelInfo.Set();
                    };
                }

                // Each request goes to one sender and port from the list, with the broadcast
                // address as the scan-board target.
                PackageRequestWriteData packInfo = PackGraySoftadrr(_selectedPortName, scanBrdAdrrInfo[i].SenderIndex, scanBrdAdrrInfo[i].PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", data, false, null, xEvent);
                _serverProxy.SendRequestWriteData(packInfo);
                if (i == scanBrdAdrrInfo.Count - 1)
                {
                    // The wait is bounded at 2 s. On a timeout, result is set to false.
                    if (!_waitForMoudelInfo.WaitOne(2000, false))
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Creates the progress form on first use or after it has been disposed, sets its text and
        /// cancel-button visibility, and shows it with ShowDialog. ShowDialog is modal, so the
        /// calling UI code does not continue until the form closes, for example through
        /// CloseProcessForm called from another thread. Called off the UI thread, it re-enters
        /// itself through Invoke, which also blocks the caller until the dialog closes.
        /// </summary>
        private void ShowProcessForm(string msg, bool isShowCancel)
        {
            if (!InvokeRequired)
            {
                if (_processForm == null || _processForm.IsDisposed)
                {
                    _processForm = new Nova.LCT.GigabitSystem.UI.Form_ProcessingEx();
                }
                _processForm.IsShowCancelButton = isShowCancel;
                _processForm.ProcessText = msg;
                _processForm.ShowDialog();
            }
            else
            {
                ShowProcessFormDele c = ShowProcessForm;
                this.Invoke(c, new object[] { msg, isShowCancel });
            }
        }

        /// <summary>
        /// Closes the progress form if one exists and has not been disposed; when there is none,
        /// the call does nothing. From a worker thread it marshals itself onto the UI thread first.
        /// </summary>
        private void CloseProcessForm()
        {
            if (!InvokeRequired)
            {
                if (_processForm != null && !_processForm.IsDisposed)
                { _processForm.Close(); }
            }
            else
            {
                CloseProcessFormDele c = CloseProcessForm;
                this.Invoke(c);
            }
        }

        /// <summary>
        /// Shows a CustomMessageBox with the given parent, text, title, buttons and icon type,
        /// moving to the UI thread through Invoke when called from another thread.
        /// </summary>
        private void ShowCustomMessage(Form parent, string sMsg, string sTitle, MessageBoxButtons Button, Nova.Windows.Forms.MessageBoxIconType messageType)
        {
            if (!InvokeRequired)
            {
                Nova.Windows.Forms.CustomMessageBox.ShowCustomMessageBox(parent, sMsg, sTitle,
                      Button, messageType);
            }
            else
            {
                ShowCustomMessageDele c = ShowCustomMessage;
                this.Invoke(c, new object[] { parent, sMsg, sTitle, Button, messageType });
            }

        }

        /// <summary>
        /// Writes nine 16-bit coefficients to each sender/port pair of the selected screen, first
        /// as a low-byte request and then as a high-byte request. Only the high-byte request has a
        /// completion handler, and the method waits up to 2 s for it on each port. An acknowledged
        /// failure returns false at once and skips the remaining ports. A timeout is logged and the
        /// loop moves on without changing result. An empty port list returns false without logging
        /// or sending.
        /// </summary>
        private bool SendCoef(short[] data)
        {
            string rest = string.Empty;
            bool result = true;
            List<ScreenPortAddrInfo> scanBrdAdrrInfo;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out scanBrdAdrrInfo);
            if (scanBrdAdrrInfo.Count < 1)
            {

                return false;
            }

            AutoResetEvent _waitForMoudelInfo = new AutoResetEvent(false);
            for (int i = 0; i < scanBrdAdrrInfo.Count; i++)
            {
                CompletePackageRequestEventHandler xEvent = null;
                // A new handler is built for each port, but it writes to the same result variable
                // and sets the same event as every other iteration.
                xEvent = delegate(object sender, CompletePackageRequestEventArgs e)
                {
                    if (e.Request.PackResult != PackageResults.Success || e.Request.CommResult != CommResults.CommSuccess ||
                        e.Request.AckCode != (byte)AckResults.RES_CMD_EXECUTE_SUCCESS)
                    {
                        result = false;
                        SystemLogCtrl.Error(string.Format("ImagequalityEditFunction >> ReadAdjustMatrixAndEnable >> 设置颜色管理开关状态失败 Faild!!!!!e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}", e.Request.PackResult, e.Request.CommResult, e.Request.AckCode));
                    }
                    else
                    {
                        result = true;
                    }
                    _waitForMoudelInfo.Set();
                };

                // Splits each of the first nine values into bytes; data must hold at least nine
                // entries. Example: 0x0123 gives low 0x23 and high 0x01. A negative value such as
                // -2 (0xFFFE) gives low 0xFE and high 0xFF, because the shift works on the
                // sign-extended int and the cast keeps only the lowest byte.
                byte[] low = new byte[9];
                byte[] high = new byte[9];
                for (int j = 0; j < 9; j++)
                {
                    low[j] = (byte)data[j];
                    high[j] = (byte)(data[j] >> 8);
                }

                // The low-byte write has no completion handler, so nothing waits on it before the
                // high-byte write is sent.
                PackageRequestWriteData packInfo = TGProtocolParser.WriteLowCoef(_selectedPortName, scanBrdAdrrInfo[i].SenderIndex, scanBrdAdrrInfo[i].PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", false, low, null, null);
                _serverProxy.SendRequestWriteData(packInfo);

                packInfo = TGProtocolParser.WriteHighCoef(_selectedPortName, scanBrdAdrrInfo[i].SenderIndex, scanBrdAdrrInfo[i].PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", false, high, null, xEvent);
                _serverProxy.SendRequestWriteData(packInfo);
                // This wait covers only the high-byte request of the current port.
                if (!_waitForMoudelInfo.WaitOne(2000, false))
                {
                    SystemLogCtrl.Error(string.Format("#yx >> ImagequlityEngineFunction >>SendCoef >> 设置系数！"));
                }
                else
                {
                    if (!result)
                    {
                        return false;
                    }

                }
            }
            return result;
        }

        /// <summary>
        /// Builds a length-prefixed message: a 4-byte little-endian length followed by the UTF-8
        /// bytes of str. Null or empty input gives an empty array with no prefix. Example: "ab"
        /// gives {2, 0, 0, 0, 0x61, 0x62}.
        /// </summary>
        private byte[] GetReComMessage(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return new byte[0];
            }
            var ss = Encoding.UTF8.GetBytes(str);//设置编码
            // The prefix holds str.Length, which counts UTF-16 characters, not the UTF-8 bytes
            // that follow; the two match only when every character encodes to one byte.
            int lenth = str.Length;
            byte[] a = new byte[ss.Length + 4];
            a[0] = (byte)lenth;
            a[1] = (byte)(lenth >> 8);
            a[2] = (byte)(lenth >> 16);
            a[3] = (byte)(lenth >> 24);
            for (int i = 4; i < a.Length; i++)
            {
                a[i] = ss[i - 4];
            }
            return a;
        }

        /// <summary>
        /// Reads lenth bytes of color-management coefficient data from one active scan board. It
        /// first sends SetReadColorCoef with dataByte and pauses, then issues a read whose callback
        /// stores the returned bytes. It returns false when GetAliveScan finds no board, when the
        /// read is acknowledged as failed, or when no reply comes within 2 s.
        /// </summary>
        private bool ReadColorManageCoefData(out byte[] da, int lenth = 256, byte dataByte = 0)
        {
            string rest = string.Empty;
            bool result = true;
            // da is allocated before any early return, so the caller receives lenth zero bytes
            // whenever the read does not succeed.
            da = new byte[lenth];
            byte[] data = new byte[lenth];
            var scanboardAddr = GetAliveScan(_ledDisplayInfoList[_curSelectScreenIndex]);
            if (scanboardAddr == null)
            {
                SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> ImagequalityEdit_Load  获取活动状态接收卡失败"));
                return false;
            }
            // The select command has no completion handler; the order is select, then pause, then
            // read, so the read follows the select rather than racing it.
            PackageRequestWriteData packInfo = TGProtocolParser.SetReadColorCoef(_selectedPortName, scanboardAddr.Sender, scanboardAddr.Port, SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                   CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", false, dataByte, null, null);
            _serverProxy.SendRequestWriteData(packInfo);
            CustomTransform.Delay(20, 1);
            AutoResetEvent _waitForMoudelInfo = new AutoResetEvent(false);


            // The read targets the scanner index reported by GetAliveScan, while the select above
            // uses the broadcast address.
            var packData = TGProtocolParser.ReadColorManageCoefData(_selectedPortName, scanboardAddr.Sender, scanboardAddr.Port, scanboardAddr.Scanner,
               CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", null, delegate(object sender, CompletePackageRequestEventArgs e)
               {
                   if (e.Request.PackResult != PackageResults.Success || e.Request.CommResult != CommResults.CommSuccess ||
                       e.Request.AckCode != (byte)AckResults.RES_CMD_EXECUTE_SUCCESS)
                   {
                       SystemLogCtrl.Error(string.Format("ImagequalityEditFunction >> ReadAdjustMatrixAndEnable >> 读取颜色管理系数失败 Faild!!!!!e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}", e.Request.PackResult, e.Request.CommResult, e.Request.AckCode));
                       result = false;
                   }
                   else
                   {
                       // On success, data is replaced by the reply's own array; the Array.Copy
                       // below copies only its first lenth bytes into da.
                       data = (e.Request as PackageRequestReadData).Data;
                   }
                   _waitForMoudelInfo.Set();
               });
            _serverProxy.SendRequestReadData(packData);
            // On a timeout or an acknowledged failure, data stays the zero-filled buffer and the
            // method returns false.
            if (!_waitForMoudelInfo.WaitOne(2000, false))
            {
                result = false;
            }
            Array.Copy(data, 0, da, 0, lenth);
            return result;
        }

        /// <summary>
        /// Loads the hardware state into the window. The task body immediately calls Invoke, so
        /// GetHardMessage, every register read and every control update run on the UI thread. The
        /// worker thread only waits and then closes the progress form. If GetHardMessage fails, the
        /// buttons are disabled and an error box shows its message. Otherwise the software space,
        /// the gray-coefficient switch, the xbit switch and the gamut selection are read and
        /// applied in that order.
        /// </summary>
        private void readHardwareData()
        {
            Task.Factory.StartNew(() =>
            {
                byte[] RecvCardParam = null;
                string msg = "";

                // Invoke blocks the worker until this whole lambda finishes, so the
                // CloseProcessForm call after it runs only once the UI has been updated.
                this.Invoke(new Action(() =>
                {

                    if (!GetHardMessage(out RecvCardParam, ref msg))
                    {
                        CloseProcessForm();
                        ChangeButtonStatue(false);
                        Nova.Windows.Forms.CustomMessageBox.ShowCustomMessageBox(this, msg, "",
                            MessageBoxButtons.OK, Nova.Windows.Forms.MessageBoxIconType.Error);
                    }
                    else
                    {
                        crystalButton_start.Enabled = true;

                        SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> ImagequalityEdit_Load  开始回读软件空间……"));
                        // This allocation is replaced by the out parameter;
                        // ReadColorManageCoefData always assigns a new lenth-byte array, which
                        // here is 256 bytes.
                        byte[] temp = new byte[256];
                        bool result = ReadColorManageCoefData(out temp);
                        if (result)
                        {
                            SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> ImagequalityEdit_Load  开始解析软件空间……"));
                            byte[] recSoftData = new byte[256];
                            Array.Copy(temp, 0, recSoftData, 0, 256);
                            // The same 256 bytes are also kept in _lastInfoList.softData so that
                            // later code can use the last readback.
                            Array.Copy(temp, 0, _lastInfoList.softData, 0, 256);

                            SetCoefLog(recSoftData, "软件空间数据：");
                            // Byte 192 is taken as the number of gamut tags stored in the software
                            // space. Bytes 193 and 194 are flags: a value of 1 enables the
                            // gray-coefficient controls and the color-management controls
                            // respectively.
                            int gammaTier = recSoftData[192];
                            if (recSoftData[193] == 1)
                            {
                                this.label_GrayCoefficient.Enabled = true;
                                this.button_SGrayCoefficient.Enabled = true;
                                // The switch reads as open only when ReadGrayCoeffSwitchStatue
                                // returns 3; any other value shows the closed image.
                                var status = ReadGrayCoeffSwitchStatue();
                                if (status == 3)
                                {
                                    _isopenSGrayCoefficient = true;
                                    this.button_SGrayCoefficient.Image = Properties.Resources.btnopen;
                                }
                                else
                                {
                                    _isopenSGrayCoefficient = false;
                                    this.button_SGrayCoefficient.Image = Properties.Resources.btnclose;
                                }
                            }
                            else
                            {
                                this.label_GrayCoefficient.Enabled = false;
                                _isopenSGrayCoefficient = false;
                                this.button_SGrayCoefficient.Enabled = false;
                                this.button_SGrayCoefficient.Image = Properties.Resources.btnclose;
                            }
                            if (recSoftData[194] == 1)
                            {
                                this.label_Color.Enabled = true;
                                this.comboBox_colorManageType.Enabled = true;
                                // Tags are read starting at offset 226 (10 + 24 + 192). For
                                // example, gammaTier 3 reads bytes 226, 227 and 228. The list is
                                // rebuilt only when gammaTier is below 20, which keeps the highest
                                // index at 245, inside the 256-byte block; otherwise the combo box
                                // keeps its current items.
                                int[] graycon = new int[gammaTier];
                                if (gammaTier < 20)
                                {
                                    byte[] temsoft = new byte[gammaTier];
                                    for (int i = 0; i < gammaTier; i++)
                                    {
                                        graycon[i] = recSoftData[i + 10 + 24 + 192];
                                        temsoft[i] = recSoftData[i + 10 + 24 + 192];
                                    }

                                    this.comboBox_colorManageType.Items.Clear();
                                    List<ColorGamutModel> colorGamut = new List<ColorGamutModel>();
                                    SetCoefLog(temsoft, "软件空间记录的所有颜色标签：");
                                    // Each tag byte is matched against the known gamut indices. A
                                    // value with no case becomes a "CLOSE" entry with index -1, so
                                    // unknown bytes still add an item.
                                    foreach (var c in graycon)
                                    {
                                        switch (c)
                                        {
                                            case 8:
                                                ColorGamutModel x = new ColorGamutModel();
                                                x.index = 8;
                                                x.name = "NSTC";
                                                x.datatag = "NSTC";
                                                colorGamut.Add(x);
                                                break;
                                            case 1:
                                                ColorGamutModel y = new ColorGamutModel();
                                                y.index = 1;
                                                y.name = "BT.709";
                                                y.datatag = "BT.709";
                                                colorGamut.Add(y);
                                                break;
                                            case 3:
                                                ColorGamutModel z = new ColorGamutModel();
                                                z.index = 3;
                                                z.name = "DCI-P3";
                                                z.datatag = "DCI-P3";
                                                colorGamut.Add(z);
                                                break;
                                            case 9:
                                                ColorGamutModel w = new ColorGamutModel();
                                                w.index = 9;
                                                w.name = "PAL";
                                                w.datatag = "PAL";
                                                colorGamut.Add(w);
                                                break;
                                            case 2:
                                                ColorGamutModel a = new ColorGamutModel();
                                                a.index = 2;
                                                a.name = "BT.2020";
                                                a.datatag = "BT.2020";
                                                colorGamut.Add(a);
                                                break;
                                            case 4:
                                                ColorGamutModel b = new ColorGamutModel();
                                                b.index = 4;
                                                b.name = "LED.709";
                                                b.datatag = "LED.709";
                                                break;
                                            case 5:
                                                ColorGamutModel h = new ColorGamutModel();
                                                h.index = 5;
                                                h.name = "LED.2020";
                                                h.datatag = "LED.2020";
                                                colorGamut.Add(h);
                                                break;
                                            case 6:
                                                ColorGamutModel n = new ColorGamutModel();
                                                n.index = 6;
                                                // The custom gamut gets a localized display name but
                                                // the fixed datatag "CUSTOM", so code comparing
                                                // datatag does not depend on the UI language.
                                                string t1 = GetLanguageInfo("custom", "自定义色域");
                                                n.name = t1;
                                                n.datatag = "CUSTOM";
                                                colorGamut.Add(n);
                                                break;
                                            case 7:
                                                ColorGamutModel t = new ColorGamutModel();
                                                t.index = 7;
                                                t.name = "sRGB";
                                                t.datatag = "sRGB";
                                                colorGamut.Add(t);
                                                break;
                                            case 10:
                                                ColorGamutModel c1 = new ColorGamutModel();
                                                c1.index = 10;
                                                c1.name = "AdobeRGB";
                                                c1.datatag = "AdobeRGB";
                                                colorGamut.Add(c1);
                                                break;
                                            case 11:
                                                ColorGamutModel s = new ColorGamutModel();
                                                s.index = 11;
                                                s.name = "LEDCIE";
                                                s.datatag = "LEDCIE";
                                                colorGamut.Add(s);
                                                break;
                                            default:
                                                ColorGamutModel colorGamut1 = new ColorGamutModel();
                                                colorGamut1.index = -1;
                                                colorGamut1.name = "CLOSE";
                                                colorGamut1.datatag = "CLOSE";
                                                colorGamut.Add(colorGamut1);
                                                break;

                                        }
                                    }
                                    // The first item is an "original gamut" entry with index -1
                                    // and no datatag, so the combo box always has an item 0 for
                                    // the SelectedIndex = 0 below.
                                    ColorGamutModel colorGamuta = new ColorGamutModel();
                                    colorGamuta.index = -1;
                                    colorGamuta.name = GetLanguageInfo("OriginalColor", "原始色域");
                                    this.comboBox_colorManageType.Items.Add(colorGamuta);
                                    // NSTC, BT.709, DCI-P3 and PAL are added in this fixed order
                                    // when present. RemoveAll drops every copy, so a repeated tag
                                    // among these four yields one item. The remaining models
                                    // follow in tag order, and a repeated tag there appears once
                                    // per occurrence.
                                    if (colorGamut.Find(a => a.name == "NSTC") != null)
                                    {
                                        this.comboBox_colorManageType.Items.Add(colorGamut.Find(a => a.name == "NSTC"));
                                        colorGamut.RemoveAll(a => a.name == "NSTC");
                                    }
                                    if (colorGamut.Find(a => a.name == "BT.709") != null)
                                    {
                                        this.comboBox_colorManageType.Items.Add(colorGamut.Find(a => a.name == "BT.709"));
                                        colorGamut.RemoveAll(a => a.name == "BT.709");
                                    }
                                    if (colorGamut.Find(a => a.name == "DCI-P3") != null)
                                    {
                                        this.comboBox_colorManageType.Items.Add(colorGamut.Find(a => a.name == "DCI-P3"));
                                        colorGamut.RemoveAll(a => a.name == "DCI-P3");
                                    }
                                    if (colorGamut.Find(a => a.name == "PAL") != null)
                                    {
                                        this.comboBox_colorManageType.Items.Add(colorGamut.Find(a => a.name == "PAL"));
                                        colorGamut.RemoveAll(a => a.name == "PAL");
                                    }
                                    foreach (var b in colorGamut)
                                    {
                                        this.comboBox_colorManageType.Items.Add(b);
                                    }
                                    this.comboBox_colorManageType.DisplayMember = "name";
                                    this.comboBox_colorManageType.ValueMember = "index";
                                    // The handler is detached before selecting item 0 and
                                    // reattached after PanelDraw. Without this, setting
                                    // SelectedIndex would run
                                    // comboBox_colorManageType_SelectedIndexChanged while the list
                                    // is being rebuilt.
                                    comboBox_colorManageType.SelectedIndexChanged -= comboBox_colorManageType_SelectedIndexChanged;
                                    this.comboBox_colorManageType.SelectedIndex = 0;
                                    PanelDraw(null, null, false);

                                    comboBox_colorManageType.SelectedIndexChanged += comboBox_colorManageType_SelectedIndexChanged;
                                }
                            }
                            else
                            {
                                this.comboBox_colorManageType.Enabled = false;
                                this.label_Color.Enabled = false;
                            }
                        }
                        else
                        {
                            SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> ImagequalityEdit_Load  回读软件空间256字节失败……"));
                        }
                        SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> ImagequalityEdit_Load  开始解析xbit开关状态……"));
                        // The value read is stored in the xbitdata field and logged. Only 0x65
                        // marks the 22-bit switch as open.
                        xbitdata = ReadXbitSwitchStatue();
                        SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> 22bit回读数据为：{0}", xbitdata));
                        if (xbitdata == 0x65)
                        {
                            _isopen22bit = true;

                            this.button_22bit.Image = Properties.Resources.btnopen;
                        }
                        else
                        {
                            _isopen22bit = false;
                            this.button_22bit.Image = Properties.Resources.btnclose;
                        }

                        SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> ImagequalityEdit_Load  开始刷新上位机内存中的硬件信息"));
                        // RecvCardParam must hold at least 488 bytes. When byte 487 is nonzero and
                        // byte 304 equals 4, the item whose index equals byte 487 is selected;
                        // with the handler attached, that selection fires SelectedIndexChanged,
                        // and if no item matches, the selection stays unchanged. Otherwise the
                        // handler is called directly with null arguments so the current selection
                        // is applied.
                        if (RecvCardParam[487] != 0 && RecvCardParam[304] == 4)
                        {
                            try
                            {
                                int colorTags = RecvCardParam[487];
                                for (int i = 0; i < comboBox_colorManageType.Items.Count; i++)
                                {
                                    ColorGamutModel m = (ColorGamutModel)comboBox_colorManageType.Items[i];
                                    if (m.index == colorTags)
                                    {
                                        this.comboBox_colorManageType.SelectedItem = m;
                                        break;
                                    }
                                }

                            }
                            catch (Exception x)
                            {
                                SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEditFunction >> GetHardMessage  Error:{0}", x.Message));
                            }
                        }
                        else
                        {
                            comboBox_colorManageType_SelectedIndexChanged(null, null);
                        }
                    }
                }));
                // This runs on the worker thread after Invoke returns, and marshals itself back to
                // the UI thread to close the progress form. On the failure path the form was
                // already closed inside the lambda.
                CloseProcessForm();
            });
        }
        /// <summary>
        /// Passes the smart-brightness flag for screenIndex to the MonitorClient singleton, scoped
        /// to the currently selected port name.
        /// </summary>
        private void SetIsEnableSmartBright(int screenIndex, bool isEnable)
        {
            Nova.LCT.GigabitSystem.MonitorClientManager.MonitorClient.Instance().SetIsEnableSmartBright(_selectedPortName, screenIndex, isEnable);
        }

        /// <summary>
        /// Holds a luminance value and a two-dimensional point for each of red, green, blue and
        /// white, all starting at zero.
        /// </summary>
        public class ColorGamutMode
        {
            public double Rlum = 0.0;
            public double Glum = 0.0;
            public double Blum = 0.0;
            public double Wlum = 0.0;
            public PointF rp = new PointF();
            public PointF gp = new PointF();
            public PointF bp = new PointF();
            public PointF wp = new PointF();
        }
        #endregion
    }
}
