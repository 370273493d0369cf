// Stand-in for the maker's line-adjust choice (Nova.LCT.GigabitSystem.UI.Frm_AdjustLineSelect): "New" raises OnStartNew while the dialog is open, "Old" closes it with IsSelectOld set.
using System;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Frm_AdjustLineSelect : Form
    {
        public event Action OnStartNew;

        public bool IsSelectOld { get; private set; }

        public Frm_AdjustLineSelect()
        {
            Name = "Frm_AdjustLineSelect";
            Text = "Adjust lines";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(260, 60);
            var newButton = new Button { Name = "button_new", Text = "New", Location = new Point(12, 18) };
            var oldButton = new Button { Name = "button_old", Text = "Old", Location = new Point(93, 18) };
            var cancelButton = new Button { Name = "button_cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(174, 18) };
            newButton.Click += (s, e) => OnStartNew?.Invoke();
            oldButton.Click += (s, e) =>
            {
                IsSelectOld = true;
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new System.Windows.Forms.Control[] { newButton, oldButton, cancelButton });
            CancelButton = cancelButton;
        }

        public void UpdateLanguage(string langFile, string protocalLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }
    }
}
