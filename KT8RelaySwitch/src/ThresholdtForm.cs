/*
 * Lets the user write three 16-bit values to one device on a chosen communication port, or read
 * them back, through the server proxy. The port list comes from the proxy's equipment table, and
 * the combo box selection keeps _selectedPortName current. For a write, GetPortAddr and GetData
 * load the shared address fields and the 6-byte byteData buffer, and a request is sent to address
 * 0x0200:0x00a5. For a read, the reply replaces byteData and UpdateUI unpacks it into the inputs
 * on the UI thread. Completion callbacks report the outcome through SetRes, whose text comes from
 * the table that UpdateLanguage loads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.LCT.Message.Client;
using Nova.LCT.GigabitSystem.Common;
using Nova.Message.Common;
using Nova.Resource.Language;
using Nova.Windows.Forms;

namespace KT8RelaySwitch
{
    public partial class ThresholdtForm : Form
    {
        /// <summary>
        /// The proxy is only stored here. Nothing is queried until Load runs InitiaData, and a null
        /// proxy leaves the port list empty.
        /// </summary>
        public ThresholdtForm(ILCTServerBaseProxy proxy)
        {
            InitializeComponent();
            this._serverProxy = proxy;
        }



        #region 初始化及退出
        /// <summary>
        /// A new adjuster is created on every call and stored in a static field, so the last form
        /// to call this replaces the shared instance.
        /// </summary>
        public bool UpdateFont(Font font)
        {
            CurrentFont = font;
            FontAdjuster = new Nova.Drawing.FontAdjuster();
            FontAdjuster.Attach(this);
            FontAdjuster.UpdateFont(font);
            return true;
        }

        /// <summary>
        /// Besides translating the controls, this fills _hsLangTable, which SetRes searches for its
        /// success and failure texts.
        /// </summary>
        public bool UpdateLanguage(string langFileName, string proxyLangName)
        {
            MultiLanguageUtils.UpdateLanguage(langFileName, this);
            MultiLanguageUtils.ReadLanguageResource(langFileName, "ThresholdtForm_String", ref _hsLangTable);
            return true;
        }
        /// <summary>
        /// 界面数据初始化
        /// </summary>
        private void InitiaData()
        {
            if (_serverProxy != null)
            {
                // The table's keys serve as the port names shown in the combo box and sent with
                // every request.
                string[] arySPortName = new string[_serverProxy.EquipmentTable.Keys.Count];
                _serverProxy.EquipmentTable.Keys.CopyTo(arySPortName, 0);
                comboBox_SerilPort.Items.Clear();
                for (int i = 0; i < arySPortName.Length; i++)
                {
                    comboBox_SerilPort.Items.Add(arySPortName[i]);
                }
                if (comboBox_SerilPort.Items.Count > 0)
                {
                    // Selecting the first entry raises SelectedIndexChanged, and that is what
                    // first sets _selectedPortName.
                    comboBox_SerilPort.SelectedIndex = 0;
                }
                else
                {
                    // With no equipment, the input panel is swapped for the "device not found"
                    // panel.
                    panel1.Visible = false;
                    panel3.Visible = true;
                }
            }
        }

        private void ThresholdtForm_Load(object sender, EventArgs e)
        {
            InitiaData();
        }
        #endregion
        private void ComboBox_SerilPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            _selectedPortName = comboBox_SerilPort.SelectedItem.ToString();
        }

        /// <summary>
        /// This runs from request completion callbacks, so the message box is marshalled to the UI
        /// thread with Invoke. Invoke blocks the callback thread until the box is closed.
        /// </summary>
        private void SetRes(bool isOK)
        {
            string language = "";
            MessageBoxIconType messageBoxIconType = MessageBoxIconType.CorrectIcon;
            if (isOK)
            {
                // If the key is not found in the loaded language table, fixed Chinese text is used
                // instead.
                if (!CustomTransform.GetLanguageString("setSuccess", _hsLangTable, out language))
                {
                    language = "操作成功";
                }

                this.Invoke(new MethodInvoker(() => CustomMessageBox.ShowCustomMessageBox(this, language, "", MessageBoxButtons.OK, messageBoxIconType)));
            }
            else
            {
                messageBoxIconType = MessageBoxIconType.ErrorIcon;
                if (!CustomTransform.GetLanguageString("setFail", _hsLangTable, out language))
                {
                    language = "操作失败";
                }
                this.Invoke(new MethodInvoker(() => CustomMessageBox.ShowCustomMessageBox(this, language, "", MessageBoxButtons.OK, messageBoxIconType)));
            }
        }

        private void SetData(uint address)
        {
            // The 32-bit address is split into two 16-bit halves. For example, 0x020000A5 gives HB
            // 0x0200 and LB 0x00A5.
            ushort dataAddrHB = 0, dataAddrLB = 0;
            dataAddrHB = (ushort)((address >> 16) & 0xffff);
            dataAddrLB = (ushort)(address & 0xffff);


            // The sender, port, scanboard and data come from the fields, so they reflect the last
            // GetPortAddr and GetData calls. Only the first 2 bytes of byteData are written.
            PackageRequestWriteData pkgRequestWriteTimingSetting = new PackageRequestWriteData(_selectedPortName, 0xfe,
                                              senderaddr, 0x01, port, scanboard,
                                                            dataAddrHB, dataAddrLB, 0x00, 1000, "", false, byteData, 2, null,
                                                            new CompletePackageRequestEventHandler((s, r) =>
                                                            {
                                                                PackageRequestWriteData write = (r.Request as PackageRequestWriteData);
                                                                if (write.PackResult == PackageResults.Successful &&
                                                                    write.CommResult == Nova.IO.Port.CommResults.Successful &&
                                                                    write.AckCode == 0)
                                                                {
                                                                    SetRes(true);
                                                                }
                                                                else
                                                                {
                                                                    SetRes(false);
                                                                }
                                                            }));

                        this._serverProxy.SendRequestWriteData(pkgRequestWriteTimingSetting);
        }
        private void CrystalButton_StartOne_Click_1(object sender, EventArgs e)
        {
        }

        private void crystalButton1_Click(object sender, EventArgs e)
        {
        }

        private void crystalButton2_Click(object sender, EventArgs e)
        {
        }

        private byte[] byteData = new byte[6];
        private byte senderaddr = 0;
        private byte port = 0;
        private ushort scanboard = 0;
        private void GetPortAddr()
        {
            // The numeric maxima are 255, 255 and 65535, which match the byte, byte and ushort
            // targets of these casts.
            senderaddr = (byte)numericUpDown_sender.Value;
            port = (byte)numericUpDown_port.Value;
            scanboard = (ushort)numericUpDown_connect.Value;
        }
        private void GetData()
        {
            // Each value is stored big-endian in two bytes. For example, 4660 (0x1234) gives
            // byteData[0]=0x12 and byteData[1]=0x34, and G and B fill bytes 2–3 and 4–5.
            ushort ushData = (ushort)numericUpDown1.Value;
            byteData[0] = (byte)(ushData >> 8);
            byteData[1] = (byte)(ushData);

            ushData = (ushort)numericUpDown2.Value;
            byteData[2] = (byte)(ushData >> 8);
            byteData[3] = (byte)(ushData);

            ushData = (ushort)numericUpDown3.Value;
            byteData[4] = (byte)(ushData >> 8);
            byteData[5] = (byte)(ushData);
        }

        /// <summary>
        /// Addresses and values are refreshed from the inputs first, so the request carries what is
        /// on screen. The target address 0x0200:0x00a5 is the same one the read button uses.
        /// </summary>
        private void crystalButton3_Click(object sender, EventArgs e)
        {
            GetPortAddr();
            GetData();
            ushort dataAddrHB = 0x200, dataAddrLB = 0xa5;
            {
                PackageRequestWriteData pkgRequestWriteTimingSetting = new PackageRequestWriteData(_selectedPortName, 0xfe,
                                                 senderaddr, 0x01, port, scanboard,
                                                               dataAddrHB, dataAddrLB, 0x00, 1000, "", false, byteData, byteData.Length, null,
                                                               new CompletePackageRequestEventHandler((s, r) =>
                                                               {
                                                                   // The write succeeds only when packing,
                                                                   // communication and the device ack code of 0 all
                                                                   // succeed. Any other result shows the failure box.
                                                                   PackageRequestWriteData write = (r.Request as PackageRequestWriteData);
                                                                   if (write.PackResult == PackageResults.Successful &&
                                                                       write.CommResult == Nova.IO.Port.CommResults.Successful &&
                                                                       write.AckCode == 0)
                                                                   {
                                                                       SetRes(true);
                                                                   }
                                                                   else
                                                                   {
                                                                       SetRes(false);
                                                                   }
                                                               }));

                            // The send does not wait for the result, which arrives later through
                            // the callback above.
                            _serverProxy.SendRequestWriteData(pkgRequestWriteTimingSetting);
            }
        }

        /// <summary>
        /// Only the addresses are refreshed here, not GetData. The request asks for byteData.Length
        /// bytes, which is 6.
        /// </summary>
        private void crystalButton4_Click(object sender, EventArgs e)
        {
            GetPortAddr();
            ushort dataAddrHB = 0x200, dataAddrLB = 0xa5;
            {
                PackageRequestReadData pkgRequestWriteTimingSetting = new PackageRequestReadData(_selectedPortName, 0xfe,
                                                 senderaddr, 0x01, port, scanboard,
                                                               dataAddrHB, dataAddrLB, 0x00, 1000, "", byteData.Length, null,
                                                               new CompletePackageRequestEventHandler((s, r) =>
                                                               {
                                                                   PackageRequestReadData read = (r.Request as PackageRequestReadData);
                                                                   // The length check guarantees that UpdateUI receives
                                                                   // exactly 6 bytes. A short or missing reply only
                                                                   // shows the failure box.
                                                                   if (read.PackResult == PackageResults.Successful &&
                                                                       read.CommResult == Nova.IO.Port.CommResults.Successful &&
                                                                       read.AckCode == 0 && read.Data?.Length == byteData.Length)
                                                                   {
                                                                       // The reply array replaces the buffer, so a later
                                                                       // GetData writes its values into this array.
                                                                       byteData = read.Data;
                                                                       UpdateUI();
                                                                   }
                                                                   else
                                                                   {
                                                                       SetRes(false);
                                                                   }
                                                               }));

                            _serverProxy.SendRequestReadData(pkgRequestWriteTimingSetting);
            }
        }

        private void UpdateUI()
        {
            // The read callback may arrive off the UI thread, so the method re-invokes itself
            // there before touching the controls.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(UpdateUI));
            }
            else
            {
                if (byteData?.Length == 6)
                {
                    // This reverses GetData: bytes 0x12 and 0x34 give 0x34 + (0x12 << 8) = 4660.
                    // Each result is between 0 and 65535, which stays within the controls' range.
                    numericUpDown1.Value = byteData[1] + (byteData[0] << 8);
                    numericUpDown2.Value = byteData[3] + (byteData[2] << 8);
                    numericUpDown3.Value = byteData[5] + (byteData[4] << 8);
                    // The success box appears only after all three values have been placed in the
                    // controls.
                    SetRes(true);
                }

            }
        }
    }
}
