// Stand-in for the maker's MCTRL660 sending-card settings dialog (Nova.LCT.GigabitSystem.UI.Frm_Sender660Setting): lists the server's ports and the demo flag it was given.
using System.Collections.Generic;
using Nova.Forms.Dialogs;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Frm_Sender660Setting : StandInForm
    {
        public ILCTServerBaseProxy ServerProxy { get; set; }
        public bool IsDemoMode { get; set; }

        public Frm_Sender660Setting()
            : base("Sending card 660 settings")
        {
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Server ports: " + PortsOf(ServerProxy);
            yield return "Demo mode: " + YesNo(IsDemoMode);
        }
    }
}
