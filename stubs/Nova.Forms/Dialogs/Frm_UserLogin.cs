// Stand-in for the maker's login dialog (Nova.LCT.GigabitSystem.UI.Frm_UserLogin): the user types the password of the mode being entered; OK closes with OK only when it matches the password the caller gave, otherwise the box is cleared and the dialog stays open.
using System;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Frm_UserLogin : Form
    {
        private readonly string _password;
        private readonly TextBox _passwordBox = new TextBox { Name = "textBox_password", Location = new Point(12, 12), Width = 236, UseSystemPasswordChar = true };
        private readonly Label _errorLabel = new Label { Name = "label_error", Location = new Point(12, 40), AutoSize = true, ForeColor = Color.Red, Text = "" };

        public Frm_UserLogin(string password)
        {
            _password = password;
            Name = "Frm_UserLogin";
            Text = "Login";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 100);
            var okButton = new Button { Name = "button_ok", Text = "OK", Location = new Point(92, 66) };
            var cancelButton = new Button { Name = "button_cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(173, 66) };
            okButton.Click += OnOk;
            Controls.AddRange(new System.Windows.Forms.Control[] { _passwordBox, _errorLabel, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public void UpdateLanguage(string langFile, string protocalLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        private void OnOk(object sender, EventArgs e)
        {
            if (_passwordBox.Text == _password)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            _errorLabel.Text = "Wrong password";
            _passwordBox.Clear();
            _passwordBox.Focus();
        }
    }
}
