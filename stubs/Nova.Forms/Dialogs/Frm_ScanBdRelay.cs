// Stand-in for the maker's receiving-card relay switch dialog (Nova.LCT.GigabitSystem.UI.Frm_ScanBdRelay): lists the ports and screens it was given.
using System.Collections.Generic;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Frm_ScanBdRelay : StandInForm
    {
        public ILCTServerBaseProxy ServerProxy { get; set; }
        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

        public Frm_ScanBdRelay()
            : base("Receiving card relay")
        {
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Server ports: " + PortsOf(ServerProxy);
            foreach (string line in ScreensPerPort(AllCommPortLedDisplayDic))
                yield return line;
        }
    }
}
