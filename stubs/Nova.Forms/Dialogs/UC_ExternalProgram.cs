// Stand-in for the maker's external-program page (Nova.LCT.GigabitSystem.UI.UC_ExternalProgram): a user control with the event its container forwards when a listed program is run.
using System;
using System.Windows.Forms;

namespace Nova.LCT.GigabitSystem.UI
{
    public class UC_ExternalProgram : UserControl
    {
        public delegate void ClickRunExternalProgramHandler(object sender, RunExternalEventArgs e);

        /// <summary>Outcome of running an external program: whether it started and, if not, why.</summary>
        public class RunExternalEventArgs : EventArgs
        {
            public bool IsResult { get; private set; }
            public Exception RunException { get; private set; }

            public RunExternalEventArgs(bool isResult, Exception runException)
            {
                IsResult = isResult;
                RunException = runException;
            }
        }

        private readonly Label _title = new Label { Name = "label_title", Dock = DockStyle.Top, Text = "External programs" };

        /// <summary>Raised by the maker's page after it tried to run a program.</summary>
        public event ClickRunExternalProgramHandler ClickRunExternalProgramEvent;

        public UC_ExternalProgram()
        {
            Controls.Add(_title);
        }
    }
}
