// Stand-in for the maker's scan-line adjustment window (Nova.LCT.GigabitSystem.UI.Form_AdjustLines): lists the ports, screens and receiving-card timing it was given.
using System.Collections.Generic;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Form_AdjustLines : StandInForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic;
        private readonly Dictionary<string, SenderProperty> _sysCOMSenderDict;

        public int gclkUnitCycle;
        public int partNumPerRef;
        public int refNumPerVs;

        public ChipType DriverChipType { get; set; }
        public ScanType ScanType { get; set; }
        public int FieldRate { get; set; }

        public Form_AdjustLines(ILCTServerBaseProxy proxy, Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic,
            Dictionary<string, SenderProperty> sysCOMSenderDict)
            : base("Adjust lines")
        {
            _proxy = proxy;
            _allCommPortLedDisplayDic = allCommPortLedDisplayDic;
            _sysCOMSenderDict = sysCOMSenderDict;
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Server ports: " + PortsOf(_proxy);
            yield return "Ports with screens: " + CountOf(_allCommPortLedDisplayDic) + ", ports with sending card data: " + CountOf(_sysCOMSenderDict);
            yield return "Driver chip: " + DriverChipType + ", scan type: " + ScanType;
            yield return "GCLK unit cycle: " + gclkUnitCycle + ", parts per refresh: " + partNumPerRef + ", refreshes per frame: " + refNumPerVs;
            yield return "Frame rate: " + FieldRate + " Hz";
        }
    }
}
