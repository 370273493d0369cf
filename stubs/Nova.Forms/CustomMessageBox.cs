// Stand-in for the maker's message box (Nova.Windows.Forms.CustomMessageBox): a plain dialog with
// the message, an icon kind and the requested buttons; its button texts come from the language
// file named by LangFileName.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;

namespace Nova.Windows.Forms
{
    public enum MessageBoxIconType
    {
        Information,
        Warning,
        Error,
        Question,
        Alert,
        Success,
        Correct = Success,
        CorrectIcon = Success,
        OK = Success,
        ErrorIcon = Error
    }

    public class CustomMessageBox : Form
    {
        public static bool IsShowTopMost { get; set; }
        /// <summary>Language file whose "CustomMessageBox" section names the buttons.</summary>
        public static string LangFileName { get; set; }
        public static Font WindowFont { get; set; }

        private readonly Label _label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40 };
        private MessageBoxButtons _buttonKind = MessageBoxButtons.OK;

        public string Message
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public MessageBoxIconType MessageType { get; set; }

        public MessageBoxButtons Buttons
        {
            get { return _buttonKind; }
            set { _buttonKind = value; CreateButtons(); }
        }

        public CustomMessageBox()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 150);
            TopMost = IsShowTopMost;
            if (WindowFont != null)
                Font = WindowFont;
            Controls.Add(_label);
            Controls.Add(_buttons);
            CreateButtons();
        }

        private void CreateButtons()
        {
            _buttons.Controls.Clear();
            Hashtable texts = null;
            if (LangFileName != null)
                MultiLanguageUtils.ReadLanguageResource(LangFileName, "CustomMessageBox", out texts);
            foreach (DialogResult result in ButtonResults(_buttonKind))
            {
                string text = texts != null && texts.ContainsKey(result.ToString()) ? (string)texts[result.ToString()] : result.ToString();
                var button = new Button { Text = text, DialogResult = result };
                _buttons.Controls.Add(button);
                if (result == DialogResult.Cancel || result == DialogResult.No || _buttonKind == MessageBoxButtons.OK)
                    CancelButton = button;
            }
        }

        private static DialogResult[] ButtonResults(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.Cancel, DialogResult.OK };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.No, DialogResult.Yes };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Cancel, DialogResult.Retry };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Ignore, DialogResult.Retry, DialogResult.Abort };
                default: return new[] { DialogResult.OK };
            }
        }

        public static DialogResult ShowCustomMessageBox(IWin32Window owner, string message)
        {
            return ShowCustomMessageBox(owner, message, string.Empty);
        }

        public static DialogResult ShowCustomMessageBox(IWin32Window owner, string message, string title)
        {
            return ShowCustomMessageBox(owner, message, title, MessageBoxButtons.OK, MessageBoxIconType.Information);
        }

        public static DialogResult ShowCustomMessageBox(IWin32Window owner, string message, string title, MessageBoxButtons buttons)
        {
            return ShowCustomMessageBox(owner, message, title, buttons, MessageBoxIconType.Information);
        }

        public static DialogResult ShowCustomMessageBox(IWin32Window owner, string message, string title, MessageBoxButtons buttons, MessageBoxIconType iconType)
        {
            using (var box = new CustomMessageBox { Message = message, Text = title, Buttons = buttons, MessageType = iconType })
            {
                return box.ShowDialog(owner);
            }
        }

        public static DialogResult ShowTopMostCustomMessageBox(IWin32Window owner, string message, string title)
        {
            return ShowTopMostCustomMessageBox(owner, message, title, MessageBoxButtons.OK, MessageBoxIconType.Information);
        }

        public static DialogResult ShowTopMostCustomMessageBox(IWin32Window owner, string message, string title, MessageBoxButtons buttons, MessageBoxIconType iconType)
        {
            using (var box = new CustomMessageBox { Message = message, Text = title, Buttons = buttons, MessageType = iconType, TopMost = true })
            {
                return box.ShowDialog(owner);
            }
        }
    }
}
