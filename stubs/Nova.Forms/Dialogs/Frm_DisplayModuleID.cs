// Stand-in for the maker's module-ID display dialog (Nova.LCT.GigabitSystem.Control.Frm_DisplayModuleID): lists the server's ports and the displays it was given.
using System.Collections.Generic;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.Control
{
    public class Frm_DisplayModuleID : StandInForm
    {
        public ILCTServerBaseProxy ServerProxy { get; set; }
        public List<PhysicalDisplayInfo> PhyDisplayInfoList { get; set; }

        public Frm_DisplayModuleID()
            : base("Module IDs")
        {
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Server ports: " + PortsOf(ServerProxy);
            yield return "Physical displays: " + CountOf(PhyDisplayInfoList);
        }
    }
}
