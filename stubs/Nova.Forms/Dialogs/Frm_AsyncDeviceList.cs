// Stand-in for the maker's asynchronous device login list (Nova.LCT.GigabitSystem.UI.Frm_AsyncDeviceList): lists the controllers the device proxy knows; "Login" logs in to the chosen one with the password typed through the proxy and closes with OK, or stays open when the device refuses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Resource.Language;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Frm_AsyncDeviceList : Form
    {
        private readonly ListBox _deviceList = new ListBox { Name = "listBox_devices", Location = new Point(12, 12), Size = new Size(336, 130) };
        private readonly TextBox _passwordBox = new TextBox { Name = "textBox_password", Location = new Point(80, 150), Width = 268, UseSystemPasswordChar = true };
        private readonly Label _errorLabel = new Label { Name = "label_error", Location = new Point(12, 180), AutoSize = true, ForeColor = Color.Red, Text = "" };

        public ILCTServerMessageProxyAsyncDevice DeviceProxy { get; set; }
        public AsyncDeviceInfo SelectDeviceInfo { get; private set; }

        public Frm_AsyncDeviceList()
        {
            Name = "Frm_AsyncDeviceList";
            Text = "Asynchronous devices";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(360, 236);
            var loginButton = new Button { Name = "button_login", Text = "Login", Location = new Point(192, 202) };
            var cancelButton = new Button { Name = "button_cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 202) };
            loginButton.Click += OnLogin;
            var passwordLabel = new Label { Name = "label_password", Text = "Password", Location = new Point(12, 153), AutoSize = true };
            Controls.AddRange(new System.Windows.Forms.Control[] { _deviceList, passwordLabel, _passwordBox, _errorLabel, loginButton, cancelButton });
            AcceptButton = loginButton;
            CancelButton = cancelButton;
        }

        public void UpdateLanguage(string langFile, string protocalLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DeviceProxy == null)
                return;
            lock (DeviceProxy.EquimentObject)
            {
                foreach (KeyValuePair<string, EquipmentInfo> port in DeviceProxy.EquipmentTable.Where(p => !string.IsNullOrEmpty(p.Value.FirstSenderSN)))
                    _deviceList.Items.Add(new AsyncDeviceInfo { Sn = port.Value.FirstSenderSN, ModelID = port.Value.ModuleID, IP = port.Key });
            }
            _deviceList.DisplayMember = "Sn";
            if (_deviceList.Items.Count > 0)
                _deviceList.SelectedIndex = 0;
        }

        private void OnLogin(object sender, EventArgs e)
        {
            var device = _deviceList.SelectedItem as AsyncDeviceInfo;
            if (device != null)
                device.Password = _passwordBox.Text;
            if (device != null && DeviceProxy.Login(device))
            {
                SelectDeviceInfo = device;
                DialogResult = DialogResult.OK;
                return;
            }
            _errorLabel.Text = "Login failed";
        }
    }
}
