/*
 * A settings form that lists the server proxy's equipment whose module ID matches the relay-switch
 * card type, reads a one-byte state from the selected device, and writes 1 or 0 to it from the two
 * buttons. On Load, InitiaData fills the port list; selecting the first entry raises
 * SelectedIndexChanged, which triggers the first read. Each read or write blocks the calling
 * thread until the proxy's callback signals an AutoResetEvent. The callback stores the byte in the
 * shared byteInfo field, and SetUi shows it with localized text from the table loaded by
 * UpdateLanguage.
 */
using Nova.LCT.Message.Client;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Nova.Message;
using Nova.Message.Common;
using Nova.Drawing;
using System.Threading;
using Nova.LCT.GigabitSystem.Common;
using Nova.IO.Port;

namespace KT8RelaySwitch {
    public partial class LightForm : Form {
        #region Attributes
        private Font CurrentFont;
        private ILCTServerBaseProxy _serverProxy;
        private string _selectedPortName;
        /// <summary>
        /// Last state byte confirmed by a successful read or write; the callbacks set it and SetUi
        /// then displays it.
        /// </summary>
        private byte byteInfo;
        /// <summary>
        /// Stays null until UpdateLanguage runs; until a key is found in it, each lookup falls back
        /// to the built-in Chinese text.
        /// </summary>
        private Hashtable _hsLangTable = null;
        /// <summary>
        /// Static, so every LightForm shares it and each UpdateFont call replaces it with a new
        /// adjuster attached to the calling form.
        /// </summary>
        public static FontAdjuster FontAdjuster = null;
        #endregion
        #region Constructor
        /// <summary>
        /// The proxy may be null; InitiaData then leaves the port list empty.
        /// </summary>
        public LightForm(ILCTServerBaseProxy proxy) {
            this.InitializeComponent();
            this._serverProxy = proxy;
        }


        #endregion

        #region Language Methods
        public bool UpdateFont(Font font) {
            CurrentFont = font;
            FontAdjuster = new FontAdjuster();
            FontAdjuster.Attach(this);
            FontAdjuster.UpdateFont(font);
            return true;
        }

        /// <summary>
        /// Applies the language file to the form's controls and loads the "LightForm_String"
        /// section used by SetUi and SetFail; proxyLangName is not used.
        /// </summary>
        public bool UpdateLanguage(string langFileName, string proxyLangName) {
            Nova.Resource.Language.MultiLanguageUtils.UpdateLanguage(langFileName, this);
            Nova.Resource.Language.MultiLanguageUtils.ReadLanguageResource(langFileName, "LightForm_String", ref _hsLangTable);
            return true;
        }
        #endregion

        #region Events
        private void LightForm_Load(object sender, EventArgs e) {
            InitiaData();
        }

        private void ComboBox_SerilPort_SelectedIndexChanged(object sender, EventArgs e) {
            // Port names are the only items added, so the selected item's text is the key sent
            // with later requests.
            this._selectedPortName = this.comboBox_SerilPort.SelectedItem.ToString();
            readRelayState();

        }

        /// <summary>
        /// 读取当前继电器状态
        /// </summary> 
        /// <param name="sender">第几路-1-0；第二路-2-1</param> 
        private void readRelayState(byte sender = 0) {

            bool isOk = false;
            // Lets this thread wait until the callback has set isOk and byteInfo.
            AutoResetEvent locker = new AutoResetEvent(false);


            ushort deviceCardId = 0x0220;
            ushort address = 0x013A; //配对模式地址

            PackageRequestReadData command = new PackageRequestReadData(
              _selectedPortName,
              0xFE,
              sender,
              0x00,
              0x00,
              0x0000,
              deviceCardId,
              address,
              0x00,
              1000,
              "",
              1,
               null,
               (s, r) => {
                   // Success needs all three checks to pass: package result, communication result
                   // and an ack code of zero.
                   PackageRequestReadData response = (r.Request as PackageRequestReadData);
                   // is acked and eveything is ok
                   if ((response.PackResult == PackageResults.SUCCESS) && (response.CommResult == CommResults.SUCCESS) && (response.AckCode == 0x00)) {
                       isOk = true;
                       byteInfo = response.Data[0];
                   }
                   locker.Set();

               }
            );

            // The wait happens only if the proxy accepts the request; if it returns false, isOk
            // stays false and the label is left unchanged.
            if (_serverProxy.SendRequestReadData(command)) {
                locker.WaitOne();

            }

            // A failed read shows no message, unlike the write handlers, which call SetFail.
            if (isOk) {
                if (this.InvokeRequired) {
                    this.Invoke(new MethodInvoker(() => {
                        SetUi(byteInfo);
                    }));
                } else {
                    SetUi(byteInfo);
                }
            }
        }


        /// <summary>
        /// Only the value 1 counts as open; 0 and every other value show the closed text.
        /// </summary>
        private void SetUi(byte data) {
            string info = "";
            if (data == 1) {//开启

                if (!CustomTransform.GetLanguageString("open", _hsLangTable, out info)) {
                    info = "开启";
                }

                label_stateinfo.Text = info;

            } else {

                if (!CustomTransform.GetLanguageString("close", _hsLangTable, out info)) {
                    info = "关闭";
                }

                label_stateinfo.Text = info;

            }

        }

        /// <summary>
        /// Unlike SetUi, it always goes through Invoke, even when already on the UI thread.
        /// </summary>
        private void SetFail() {
            string info = "";

            if (!CustomTransform.GetLanguageString("setFail", _hsLangTable, out info)) {
                info = "设置失败";
            }

            this.Invoke(new MethodInvoker(() => {


                Nova.Windows.Forms.CustomMessageBox.ShowCustomMessageBox(this, info, "", MessageBoxButtons.OK, Nova.Windows.Forms.MessageBoxIconType.Warning);

            }));
        }


        /// <summary>
        /// Writes 0x01 to the same card and address that readRelayState reads, then waits for the
        /// callback as the read does.
        /// </summary>
        private void CrystalButton_StartOne_Click_1(object sender, EventArgs e) {
            bool isok = false;
            byte[] data = new byte[1];
            data[0] = 0x01;
            AutoResetEvent locker = new AutoResetEvent(false);

            ushort deviceCardId = 0x0220;
            ushort address = 0x013A; //配对模式地址

            PackageRequestWriteData command = new PackageRequestWriteData(
              _selectedPortName,
              0xFE,
              0x00,
              0x00,
              0x00,
              0x0000,
              deviceCardId,
              address,
              0x00,
              1000,
              "",
                false,
                data,
              1,
               null,
               (s, r) => {
                   PackageRequestWriteData response = (r.Request as PackageRequestWriteData);
                   // is acked and eveything is ok
                   if ((response.PackResult == PackageResults.SUCCESS) && (response.CommResult == CommResults.SUCCESS) && (response.AckCode == 0x00)) {
                       isok = true;
                       // The label shows the value that was written, not a value read back from
                       // the device.
                       byteInfo = data[0];
                   }

                   locker.Set();

               }
            );

            // If the proxy rejects the request there is no wait, isok stays false and SetFail
            // shows the warning.
            if (_serverProxy.SendRequestWriteData(command)) {
                locker.WaitOne();

            }

            if (isok) {
                if (this.InvokeRequired) {
                    this.Invoke(new MethodInvoker(() => {
                        SetUi(byteInfo);
                    }));
                } else {
                    SetUi(byteInfo);
                }
            } else {
                SetFail();
            }
        }


        /// <summary>
        /// Same as the start handler but writes 0x00, so on success SetUi shows the closed text.
        /// </summary>
        private void CrystalButton_StopOne_Click_1(object sender, EventArgs e) {
            bool isok = false;
            byte[] data = new byte[1];
            data[0] = 0x00;
            AutoResetEvent locker = new AutoResetEvent(false);

            ushort deviceCardId = 0x0220;
            ushort address = 0x013A; //配对模式地址

            PackageRequestWriteData command = new PackageRequestWriteData(
              _selectedPortName,
              0xFE,
              0x00,
              0x00,
              0x00,
              0x0000,
              deviceCardId,
              address,
              0x00,
              1000,
              "",
                false,
                data,
              1,
               null,
               (s, r) => {
                   PackageRequestWriteData response = (r.Request as PackageRequestWriteData);
                   // is acked and eveything is ok
                   if ((response.PackResult == PackageResults.SUCCESS) && (response.CommResult == CommResults.SUCCESS) && (response.AckCode == 0x00)) {
                       isok = true;
                       byteInfo = data[0];
                   }

                   locker.Set();

               }
            );

            if (_serverProxy.SendRequestWriteData(command)) {
                locker.WaitOne();
            }

            if (isok) {
                if (this.InvokeRequired) {
                    this.Invoke(new MethodInvoker(() => {
                        SetUi(byteInfo);
                    }));
                } else {
                    SetUi(byteInfo);
                }
            } else {
                SetFail();
            }
        }




        #endregion

        #region Private Functions
        /// <summary>
        /// Does nothing when the proxy is null, so both panels keep their designer visibility.
        /// </summary>
        private void InitiaData() {
            if (_serverProxy != null) {
                // The keys are copied into an array before the loop, which then indexes the table
                // by each key.
                string[] keyAry = new string[this._serverProxy.EquipmentTable.Keys.Count];
                _serverProxy.EquipmentTable.Keys.CopyTo(keyAry, 0);
                this.comboBox_SerilPort.Items.Clear();
                for (int i = 0; i < keyAry.Length; i++) {
                    // Only entries whose ModuleID equals the relay-switch card type are offered;
                    // keys of any other module are skipped.
                    if (_serverProxy.EquipmentTable[keyAry[i]].ModuleID == Convert.ToUInt16(NSCardType.RELAY_SWITCH)) {
                        comboBox_SerilPort.Items.Add(keyAry[i]);
                    }
                }

                if (comboBox_SerilPort.Items.Count > 0) {
                    // Setting the index raises SelectedIndexChanged, so the first matching port is
                    // read as soon as the form loads.
                    this.comboBox_SerilPort.SelectedIndex = 0;
                } else {
                    // With no matching device, the control panel is hidden and the panel showing
                    // the "device not found" label takes its place.
                    this.panel1.Visible = false;
                    this.panel3.Visible = true;
                }
            }

        }

        #endregion



    }
}
