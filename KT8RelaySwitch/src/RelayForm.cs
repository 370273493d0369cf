/*
 * Lets the user pick a KT8 device's serial port and one of its sending cards, then read or switch
 * that card's relay through the server proxy. Loading the form fills the port combo box, whose
 * selection fills the card list, whose selection triggers a relay read, so each step cascades into
 * the next. Reads and writes use one callback pattern: each builds a request, sends it, blocks on
 * an AutoResetEvent until the callback signals, and then updates the state label from the shared
 * byteInfo field.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Nova.Control;
using Nova.Drawing;
using Nova.IO.Port;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Message.Common;
using Nova.Resource.Language;
using Nova.Windows.Forms;

namespace KT8RelaySwitch
{
    public partial class RelayForm : Form
    {
        /// <summary>
        /// Supplies EquipmentTable and sends every read and write request; InitiaData skips filling
        /// the combo box when it is null.
        /// </summary>
        ILCTServerBaseProxy _serverProxy;
        private Font CurrentFont;

        /// <summary>
        /// Static, so each UpdateFont call replaces the adjuster for all instances of the form.
        /// </summary>
        public static FontAdjuster FontAdjuster = null;
        /// <summary>
        /// 多国语言哈希表
        /// </summary>
        private Hashtable _hsLangTable = null;

        /// <summary>
        /// Relay byte from the last successful read or write; the request callbacks set it and
        /// SetUi displays it.
        /// </summary>
        private byte byteInfo = 0;
        /// <summary>
        /// EquipmentTable key chosen in the combo box, used as the port name in every request.
        /// </summary>
        string _selectedPortName;
        public RelayForm(ILCTServerBaseProxy proxy)
        {
            InitializeComponent();
            _serverProxy = proxy;
        }

        /// <summary>
        /// Attaches a new adjuster to this form and applies the font to it; always returns true.
        /// </summary>
        public bool UpdateFont(Font font)
        {
            this.CurrentFont = font;
            FontAdjuster = new FontAdjuster();
            FontAdjuster.Attach(this);
            FontAdjuster.UpdateFont(font);
            return true;
        }

        /// <summary>
        /// 更新多国语言
        /// </summary>
        /// <param name="langFileName"></param>
        /// <param name="proxyLangName"></param>
        /// <returns></returns>
        public bool UpdateLanguage(string langFileName, string proxyLangName)
        {
            // Applies translated texts to the controls, then loads the string table that the
            // sendCard, open, close and setFail lookups use; any key not found falls back to the
            // built-in Chinese text.
            MultiLanguageUtils.UpdateLanguage(langFileName, this);
            //从语言文件中获取键值对（键：对应控件或窗体的Name，值：按不同语言显示的内容）
            MultiLanguageUtils.ReadLanguageResource(langFileName, "RelayForm_String", ref _hsLangTable);


            return true;
        }
        /// <summary>
        /// Lists only equipment whose ModuleID equals the KT8Card type. Selecting index 0 raises
        /// SelectedIndexChanged, which fills the card list and reads the first card's relay. With
        /// no match, the form shows the not-found panel instead of the controls.
        /// </summary>
        void InitiaData()
        {
            if (_serverProxy != null)
            {
                string[] arry = new string[_serverProxy.EquipmentTable.Keys.Count];
                _serverProxy.EquipmentTable.Keys.CopyTo(arry, 0);
                comboBox_SerilPort.Items.Clear();
                for (int i = 0; i < arry.Length; i++)
                {
                    if (_serverProxy.EquipmentTable[arry[i]].ModuleID == Convert.ToUInt16(NSCardType.KT8Card))
                    {
                        comboBox_SerilPort.Items.Add(arry[i]);
                    }
                }
                if (comboBox_SerilPort.Items.Count > 0)
                {
                    comboBox_SerilPort.SelectedIndex = 0;
                }
                else
                {
                    panel1.Visible = false;
                    panel3.Visible = true;
                }
            }
        }
        private void RelayForm_Load(object sender, EventArgs e)
        {
            InitiaData();
        }

        private void ComboBox_SerilPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            listBox_screenlist.Items.Clear();
            // The list is cleared first so that an empty selection leaves no cards from the
            // previous port.
            if (string.IsNullOrEmpty(comboBox_SerilPort.Text)) return;

            _selectedPortName = comboBox_SerilPort.Text;
            string sendCardStr = "";
            if (!CustomTransform.GetLanguageString("sendCard", _hsLangTable, out sendCardStr))
            {
                sendCardStr = "发送卡";
            }
            // One entry per EquipTypeCount, numbered from 1: a count of 2 gives "发送卡1" and "发送卡2"
            // under the fallback text. The zero-based list index is what the requests send as the
            // card byte.
            if (_serverProxy.EquipmentTable.Keys.Contains(_selectedPortName))
            {
                for (int i = 0; i < _serverProxy.EquipmentTable[_selectedPortName].EquipTypeCount; i++)
                {
                    string name = sendCardStr + (i + 1);
                    listBox_screenlist.Items.Add(name);
                }

                if (listBox_screenlist.Items.Count > 0)
                {
                    // Raises the list's SelectedIndexChanged, which starts a relay read for the
                    // first card.
                    listBox_screenlist.SelectedIndex = 0;

                }
            }
        }

        private void ListBox_screenlist_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the list can leave no selection; without this guard a request would go out
            // with index -1.
            if (listBox_screenlist.SelectedIndex == -1) return;
            readRelayState();
        }

        /// <summary>
        /// Reads the relay byte of the selected card at the same address and length that the write
        /// handlers use. The callback marks success only when the send, the transmission and the
        /// acknowledgement all succeed, keeps the first data byte, and always signals the event. If
        /// the proxy rejects the send, there is no wait, isOk stays false and the label keeps its
        /// old text, with no message shown.
        /// </summary>
        private void readRelayState()
        {
            bool isOk = false;
            AutoResetEvent locker = new AutoResetEvent(false);
            ushort ddrAddr = 544;//读取继电器状态
            ushort ddrLen = 314;
            byte deviceType = 0;
            PackageRequestReadData readData = new PackageRequestReadData(_selectedPortName, (byte)254, (Byte)listBox_screenlist.SelectedIndex, (byte)0, (byte)0, (ushort)0, ddrAddr, ddrLen, deviceType, 1000, "", 1, null, (s, r) =>
            {
                PackageRequestReadData request = (r as RecvedPackageRequestEventArgs).Request as PackageRequestReadData;
                if (request.PackResult == PackageResults.SENDCMD_SUCC && request.CommResult == CommResults.TRANS_SUCC && request.AckCode == 0)
                {
                    isOk = true;
                    byteInfo = request.Data[0];
                }

                locker.Set();
            });

            if (_serverProxy.SendRequestReadData(readData))
            {
                locker.WaitOne();
            }

            if (isOk)
            {
                // Marshals to the UI thread when running off it, since SetUi writes to a label.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        SetUi(byteInfo);
                    }));
                }
                else
                {
                    SetUi(byteInfo);
                }
            }
        }
        /// <summary>
        /// A value of 1 shows the "open" text (fallback "闭合"); every other value, such as 0, shows
        /// the "close" text (fallback "断开").
        /// </summary>
        void SetUi(byte data)
        {
            string tipStr = "";
            if (data == 1)
            {
                if (!CustomTransform.GetLanguageString("open", _hsLangTable, out tipStr))
                {
                    tipStr = "闭合";
                }
                label3.Text = tipStr;
            }
            else
            {
                if (!CustomTransform.GetLanguageString("close", _hsLangTable, out tipStr))
                {
                    tipStr = "断开";
                }
                label3.Text = tipStr;
            }
        }

        /// <summary>
        /// The message box is always shown through Invoke, on the form's UI thread.
        /// </summary>
        void SetFail()
        {
            string msg = "";
            if (!CustomTransform.GetLanguageString("setFail", _hsLangTable, out msg))
            {
                msg = "设置失败";
            }
            this.Invoke(new MethodInvoker(() =>
            {
                CustomMessageBox.ShowCustomMessageBox(this, msg, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
            }));
        }
        /// <summary>
        /// Writes the single byte 1 for the selected card. On success byteInfo becomes 1 and the
        /// label updates; on any failure, including a send the proxy rejects, an error box appears.
        /// </summary>
        private void CrystalButton_StartOne_Click_1(object sender, EventArgs e)
        {
            bool isok = false;

            byte[] data = new byte[1];
            data[0] = 1;
            AutoResetEvent locker = new AutoResetEvent(false);
            ushort ddrAddr = 544;
            ushort ddrLen = 314;
            PackageRequestWriteData readData = new PackageRequestWriteData(_selectedPortName, (byte)254, (Byte)listBox_screenlist.SelectedIndex, (byte)0, (byte)0, (ushort)0, ddrAddr, ddrLen, 0, 1000, "", false, data, 1, null, (s, r) =>
            {
                PackageRequestWriteData request = (r as RecvedPackageRequestEventArgs).Request as PackageRequestWriteData;
                if (request.PackResult == PackageResults.SENDCMD_SUCC && request.CommResult == CommResults.TRANS_SUCC && request.AckCode == 0)
                {
                    isok = true;
                    byteInfo = data[0];
                }

                locker.Set();
            });

            if (_serverProxy.SendRequestWriteData(readData))
            {
                locker.WaitOne();
            }

            if (isok)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        SetUi(byteInfo);
                    }));
                }
                else
                {
                    SetUi(byteInfo);
                }
            }
            else
            {
                SetFail();
            }
        }

        /// <summary>
        /// Same sequence as the start button, but writes 0, so on success the label shows the
        /// "close" text.
        /// </summary>
        private void CrystalButton_StopOne_Click_1(object sender, EventArgs e)
        {
            bool isok = false;

            byte[] data = new byte[1];
            data[0] = 0;
            AutoResetEvent locker = new AutoResetEvent(false);
            ushort ddrAddr = 544;
            ushort ddrLen = 314;
            PackageRequestWriteData readData = new PackageRequestWriteData(_selectedPortName, (byte)254, (Byte)listBox_screenlist.SelectedIndex, (byte)0, (byte)0, (ushort)0, ddrAddr, ddrLen, 0, 1000, "", false, data, 1, null, (s, r) =>
            {
                PackageRequestWriteData request = (r as RecvedPackageRequestEventArgs).Request as PackageRequestWriteData;
                if (request.PackResult == PackageResults.SENDCMD_SUCC && request.CommResult == CommResults.TRANS_SUCC && request.AckCode == 0)
                {
                    isok = true;
                    byteInfo = data[0];
                }

                locker.Set();
            });

            if (_serverProxy.SendRequestWriteData(readData))
            {
                locker.WaitOne();
            }

            if (isok)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        SetUi(byteInfo);
                    }));
                }
                else
                {
                    SetUi(byteInfo);
                }
            }
            else
            {
                SetFail();
            }
        }
    }
}
