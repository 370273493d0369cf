// Stand-in for the maker's multi-function batch control panel (Nova.LCT.GigabitSystem.UI.Frm_MultiBatchControl): lists the port and screens it was given.
using System.Collections.Generic;
using System.Windows.Forms;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Frm_MultiBatchControl : StandInForm
    {
        public ILCTServerBaseProxy ServerProxy { get; set; }
        public string SelectedPortName { get; set; }
        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }
        /// <summary>Whether the last Close went through.</summary>
        public bool IsMainFormOkClose { get; private set; }

        public Frm_MultiBatchControl()
            : base("Batch control")
        {
            IsMainFormOkClose = true;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            IsMainFormOkClose = !e.Cancel;
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Port: " + TextOf(SelectedPortName) + " (server ports: " + PortsOf(ServerProxy) + ")";
            foreach (string line in ScreensPerPort(AllCommPortLedDisplayDic))
                yield return line;
        }
    }
}
