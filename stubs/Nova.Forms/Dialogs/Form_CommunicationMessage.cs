// Stand-in for the maker's communication message window (Nova.LCT.GigabitSystem.UI.Form_CommunicationMessage): lists the ports of the server it was given; the main window keeps it for the whole run, so the user's close only hides it.
using System.Collections.Generic;
using System.Windows.Forms;
using Nova.Forms.Dialogs;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Form_CommunicationMessage : StandInForm
    {
        private readonly ILCTServerBaseProxy _proxy;

        public Form_CommunicationMessage(ILCTServerBaseProxy proxy)
            : base("Communication messages")
        {
            _proxy = proxy;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Server ports: " + PortsOf(_proxy);
        }
    }
}
