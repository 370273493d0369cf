// Stand-in for the maker's "processing, please wait" dialog (Nova.LCT.GigabitSystem.UI.Form_ProcessingEx): shows the message and a running bar; its optional cancel button raises ExitEvent and ends the dialog with Cancel.
// Its owner closes it when the work is done, often from a worker through Invoke. Work that is done at once (as the simulated
// cards answer) closes it before it is shown: a window without a handle is disposed by Close, and Mono's ShowDialog runs the
// owner's messages before it creates the window. Such a close makes the following ShowDialog return at once, with the result set.
// One disposed inside its own message loop (a result reported there) is disposed once its ShowDialog has returned: under Mono
// a window disposed there never returns from ShowDialog once another modal window has run in that loop.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Form_ProcessingEx : Form
    {
        private readonly Label _message = new Label { Name = "label_processText", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private readonly ProgressBar _bar = new ProgressBar { Name = "progressBar_processing", Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee };
        private readonly Button _cancelButton = new Button { Name = "button_cancel", Text = "Cancel", Dock = DockStyle.Bottom };
        private bool _isShowCancelButton;
        private bool _isShowingDialog;
        private bool _isClosedBeforeShown;
        private bool _isDisposeDeferred;

        /// <summary>Message shown; may be changed while the dialog is open (from its own thread).</summary>
        public string ProcessText
        {
            get { return _message.Text; }
            set { _message.Text = value; }
        }

        public bool IsShowCancelButton
        {
            get { return _isShowCancelButton; }
            set
            {
                _isShowCancelButton = value;
                _cancelButton.Visible = value;
            }
        }

        /// <summary>Raised when the user presses the cancel button.</summary>
        public event EventHandler ExitEvent;

        public Form_ProcessingEx()
        {
            Name = "Form_ProcessingEx";
            Text = "Processing";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 110);
            Controls.Add(_message);
            Controls.Add(_bar);
            Controls.Add(_cancelButton);
            IsShowCancelButton = false;
            _cancelButton.Click += OnCancelClick;
        }

        public new DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        public new DialogResult ShowDialog(IWin32Window owner)
        {
            if (_isClosedBeforeShown)
                return DialogResult;
            _isShowingDialog = true;
            try
            {
                return base.ShowDialog(owner);
            }
            finally
            {
                _isShowingDialog = false;
                if (_isClosedBeforeShown || _isDisposeDeferred)
                    Dispose();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // closed while ShowDialog was on its way to show it
            if (_isClosedBeforeShown)
                Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (!IsHandleCreated || _isShowingDialog))
            {
                // closed before it was shown, or disposed inside its own message loop (under Mono
                // ShowDialog never returns then): ShowDialog, under way, disposes it once it has returned
                _isClosedBeforeShown |= !IsHandleCreated;
                _isDisposeDeferred = _isShowingDialog;
                if (_isShowingDialog)
                    return;
            }
            base.Dispose(disposing);
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            ExitEvent?.Invoke(this, EventArgs.Empty);
            // A handler may already have closed the dialog.
            if (!IsDisposed && Visible)
                DialogResult = DialogResult.Cancel;
        }
    }
}
