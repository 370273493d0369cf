// Stand-in for the maker's external-program container (Nova.LCT.GigabitSystem.UI.Form_ExternalContaner): one page of program paths read from and saved to an XML file; "Run" starts the chosen program and reports the outcome through ClickRunExternalProgramEvent.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Nova.Resource.Language;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Form_ExternalContaner : Form
    {
        private readonly Label _pageLabel = new Label { Name = "label_page", Location = new Point(12, 12), AutoSize = true };
        private readonly ListBox _programList = new ListBox { Name = "listBox_programs", Location = new Point(12, 36), Size = new Size(336, 150) };

        public event UC_ExternalProgram.ClickRunExternalProgramHandler ClickRunExternalProgramEvent;

        public string DefaultPageName { get; set; }
        public bool IsUsedDefaultName { get; set; }

        public Form_ExternalContaner()
        {
            Name = "Form_ExternalContaner";
            Text = "External programs";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(360, 260);
            var addButton = new Button { Name = "button_add", Text = "Add", Location = new Point(12, 194) };
            var removeButton = new Button { Name = "button_remove", Text = "Remove", Location = new Point(93, 194) };
            var runButton = new Button { Name = "button_run", Text = "Run", Location = new Point(174, 194) };
            var okButton = new Button { Name = "button_ok", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 226) };
            var cancelButton = new Button { Name = "button_cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 226) };
            addButton.Click += OnAdd;
            removeButton.Click += (s, e) => _programList.Items.Remove(_programList.SelectedItem);
            runButton.Click += OnRun;
            Controls.AddRange(new System.Windows.Forms.Control[] { _pageLabel, _programList, addButton, removeButton, runButton, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>Loads the page name and program paths from the file; a missing file gives an empty page.</summary>
        public void InitializeForm(string configFile)
        {
            string pageName = null;
            if (File.Exists(configFile))
            {
                XElement root = XDocument.Load(configFile).Root;
                pageName = (string)root.Attribute("Name");
                _programList.Items.AddRange(root.Elements("Program").Select(p => (object)(string)p.Attribute("Path")).ToArray());
            }
            _pageLabel.Text = IsUsedDefaultName || string.IsNullOrEmpty(pageName) ? DefaultPageName : pageName;
        }

        public void SaveAsConfigurationFile(string configFile)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(configFile)));
            new XElement("ExternalProgram", new XAttribute("Name", _pageLabel.Text ?? ""),
                _programList.Items.Cast<string>().Select(p => new XElement("Program", new XAttribute("Path", p)))).Save(configFile);
        }

        public void UpdateLanguage(string langFile, string protocalLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        public void UpdateFont(Font font)
        {
            Font = font;
        }

        private void OnAdd(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    _programList.Items.Add(dialog.FileName);
            }
        }

        private void OnRun(object sender, EventArgs e)
        {
            var path = _programList.SelectedItem as string;
            if (path == null)
                return;
            try
            {
                Process.Start(path);
                ClickRunExternalProgramEvent?.Invoke(this, new UC_ExternalProgram.RunExternalEventArgs(true, null));
            }
            catch (Exception ex)
            {
                ClickRunExternalProgramEvent?.Invoke(this, new UC_ExternalProgram.RunExternalEventArgs(false, ex));
            }
        }
    }
}
