// Stand-in for the maker's library selection dialog (Nova.LCT.GigabitSystem.UI.Frm_SelectDataBase): the user types a library file and chooses to create or open it; OK/Cancel return that choice.
using System.Drawing;
using System.Windows.Forms;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Frm_SelectDataBase : Form
    {
        public enum CreateType
        {
            HwLib
        }

        private readonly TextBox _fileBox = new TextBox { Name = "textBox_fileName", Location = new Point(12, 12), Width = 336 };
        private readonly RadioButton _openButton = new RadioButton { Name = "radioButton_open", Text = "Open an existing library", Location = new Point(12, 42), AutoSize = true, Checked = true };
        private readonly RadioButton _createButton = new RadioButton { Name = "radioButton_create", Text = "Create a new library", Location = new Point(12, 66), AutoSize = true };

        public string FileName
        {
            get { return _fileBox.Text; }
        }
        public bool IsCreateDataBase
        {
            get { return _createButton.Checked; }
        }

        public Frm_SelectDataBase(CreateType createType)
        {
            Name = "Frm_SelectDataBase";
            Text = "Select library (" + createType + ")";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(360, 130);
            var okButton = new Button { Name = "button_ok", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 96) };
            var cancelButton = new Button { Name = "button_cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 96) };
            Controls.AddRange(new System.Windows.Forms.Control[] { _fileBox, _openButton, _createButton, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }
    }
}
