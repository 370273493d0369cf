// Shared base of the stand-ins for the maker's dialogs in this folder: a plain form titled with the dialog's name that lists, in a read-only box, what its caller gave it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Resource.Language;

namespace Nova.Forms.Dialogs
{
    public class StandInForm : Form
    {
        private readonly TextBox _details = new TextBox
        {
            Name = "textBox_details",
            Dock = DockStyle.Fill,
            Multiline = true,
            ReadOnly = true,
            WordWrap = false,
            ScrollBars = ScrollBars.Both
        };

        /// <summary>Row of buttons under the list; empty unless the dialog adds some.</summary>
        protected readonly FlowLayoutPanel ButtonPanel = new FlowLayoutPanel
        {
            Name = "panel_buttons",
            Dock = DockStyle.Bottom,
            FlowDirection = FlowDirection.RightToLeft,
            AutoSize = true
        };

        protected StandInForm(string title)
        {
            Name = GetType().Name;
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 320);
            Controls.Add(_details);
            Controls.Add(ButtonPanel);
        }

        /// <summary>Sets the texts of the form and its controls from the language file.</summary>
        public void UpdateLanguage(string langFile, string protocalLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        public void UpdateFont(Font font)
        {
            Font = font;
        }

        /// <summary>The lines the form lists: what it was given, in plain words.</summary>
        protected virtual IEnumerable<string> Describe()
        {
            return Enumerable.Empty<string>();
        }

        /// <summary>Lists Describe() again, so the box shows the current values.</summary>
        protected void ShowDetails()
        {
            _details.Lines = Describe().ToArray();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
                ShowDetails();
            base.OnVisibleChanged(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            ShowDetails();
            base.OnActivated(e);
        }

        protected Button AddButton(string name, string text, DialogResult result)
        {
            var button = new Button { Name = name, Text = text, DialogResult = result, AutoSize = true };
            ButtonPanel.Controls.Add(button);
            return button;
        }

        protected static string YesNo(bool value)
        {
            return value ? "yes" : "no";
        }

        protected static string CountOf(ICollection items)
        {
            return items == null ? "none" : items.Count.ToString();
        }

        protected static string TextOf(string text)
        {
            return string.IsNullOrEmpty(text) ? "(none)" : text;
        }

        /// <summary>"given" or "none" for a value the stand-in only holds.</summary>
        protected static string GivenOrNone(object value)
        {
            return value == null ? "none" : "given";
        }

        /// <summary>The ports the server knows, comma separated.</summary>
        protected static string PortsOf(ILCTServerBaseProxy proxy)
        {
            if (proxy == null)
                return "no server";
            Dictionary<string, EquipmentInfo> table = proxy.EquipmentTable;
            if (table == null)
                return "(none)";
            lock (proxy.EquimentObject ?? table)
            {
                return table.Count == 0 ? "(none)" : string.Join(", ", table.Keys.ToArray());
            }
        }

        /// <summary>One line per port: its name and how many screens it drives.</summary>
        protected static IEnumerable<string> ScreensPerPort(Dictionary<string, List<ILEDDisplayInfo>> screens)
        {
            if (screens == null)
                return new[] { "Screens by port: none" };
            return screens.Select(port => port.Key + ": " + CountOf(port.Value) + " screen(s)");
        }
    }
}
