// Stand-in for the maker's picture-prestore window (Nova.LCT.GigabitSystem.UI.FrmStoreSetting): lists the screens and prestore settings it was given.
using System.Collections.Generic;
using System.Windows.Forms;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Xml.Serialization;

namespace Nova.LCT.GigabitSystem.UI
{
    public class FrmStoreSetting : StandInForm
    {
        public ILCTServerBaseProxy ServerProxy { get; set; }
        public SerializableDictionary<string, PicturePrestoreConfig> PicturePrestoreConfigDict { get; set; }
        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }
        public bool IsDemoMode { get; set; }
        /// <summary>Whether the last Close went through.</summary>
        public bool IsAllowCloseWin { get; private set; }

        public FrmStoreSetting()
            : base("Picture prestore")
        {
            IsAllowCloseWin = true;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            IsAllowCloseWin = !e.Cancel;
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Server ports: " + PortsOf(ServerProxy);
            foreach (string line in ScreensPerPort(AllCommPortLedDisplayDic))
                yield return line;
            yield return "Saved prestore settings: " + CountOf(PicturePrestoreConfigDict);
            yield return "Demo mode: " + YesNo(IsDemoMode);
        }
    }
}
