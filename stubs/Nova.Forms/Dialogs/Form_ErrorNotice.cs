// Stand-in for the maker's error report dialog (Nova.LCT.GigabitSystem.UI.Form_ErrorNotice): shows the error text and software details it was given; "Exit program" returns Abort, "Continue" returns Ignore.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Nova.Forms.Dialogs;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Form_ErrorNotice : StandInForm
    {
        private readonly Button _exitButton;
        private readonly Button _continueButton;

        /// <summary>True when the error came from the UI thread.</summary>
        public bool bAlert;

        public string ExceptionMsg { get; set; }
        public string SoftwareName { get; set; }
        public string SoftVersion { get; set; }
        public List<string> RecipientEmailList { get; private set; }

        public Form_ErrorNotice()
            : base("Error")
        {
            RecipientEmailList = new List<string>();
            _exitButton = AddButton("button_exit", "Exit program", DialogResult.Abort);
            _continueButton = AddButton("button_continue", "Continue", DialogResult.Ignore);
            CancelButton = _continueButton;
        }

        /// <summary>Takes the dialog's texts from the "Form_ErrorNotice" language section, keyed by control name.</summary>
        public void LoadLanguageResource(Hashtable langTable)
        {
            if (langTable == null)
                return;
            foreach (Button button in new[] { _exitButton, _continueButton })
            {
                if (langTable.ContainsKey(button.Name))
                    button.Text = (string)langTable[button.Name];
            }
        }

        protected override IEnumerable<string> Describe()
        {
            yield return TextOf(SoftwareName) + " " + TextOf(SoftVersion) + (bAlert ? " (user interface error)" : "");
            yield return "Report to: " + string.Join(", ", RecipientEmailList.ToArray());
            yield return "";
            foreach (string line in (ExceptionMsg ?? "").Split('\n'))
                yield return line.TrimEnd('\r');
        }
    }
}
