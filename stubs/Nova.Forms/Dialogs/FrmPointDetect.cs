// Stand-in for the maker's point-detection window (Nova.LCT.GigabitSystem.UI.FrmPointDetect): lists the screens and settings it was given; it runs no detection, so it never raises its detection events.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Xml.Serialization;

namespace Nova.LCT.GigabitSystem.UI
{
    public class FrmPointDetect : StandInForm
    {
        public static Dictionary<ChipType, ChipInfo> ChipInherentDict { get; set; }
        public static SerializableDictionary<string, PointDetectConfig> PointDetectConfigDict { get; set; }

        public ILCTServerBaseProxy ServerProxy { get; set; }
        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }
        public bool IsDemoMode { get; set; }
        public bool IsNoHardWare { get; set; }
        /// <summary>Set while the program shuts down.</summary>
        public bool IsCloseWindow { get; set; }
        /// <summary>Whether the last Close went through.</summary>
        public bool IsAllowCloseWin { get; private set; }

        public event EventHandler BeginDetectEvent;
        public event EventHandler CompletedDetectEvent;

        public FrmPointDetect()
            : base("Point detection")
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
            yield return "Chip types known: " + CountOf(ChipInherentDict) + ", saved detection settings: " + CountOf(PointDetectConfigDict);
            yield return "Demo mode: " + YesNo(IsDemoMode) + ", no hardware: " + YesNo(IsNoHardWare);
        }
    }
}
