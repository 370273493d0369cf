// Stand-in for the maker's communication message window (Nova.LCT.GigabitSystem.UI.Form_CommunicationMessage): lists the ports of the server it was given.
using System.Collections.Generic;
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

        protected override IEnumerable<string> Describe()
        {
            yield return "Server ports: " + PortsOf(_proxy);
        }
    }
}
