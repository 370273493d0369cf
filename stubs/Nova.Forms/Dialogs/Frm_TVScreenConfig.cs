// Stand-in for the maker's TV card screen settings (Nova.LCT.GigabitSystem.UI.Frm_TVScreenConfig): lists the port, screen, chips and frame rate it was given.
using System.Collections.Generic;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Frm_TVScreenConfig : StandInForm
    {
        private readonly string _portName;
        private readonly ILCTServerBaseProxy _proxy;
        private readonly ComplexLEDDisplayInfo _display;
        private readonly Dictionary<ChipType, ChipInfo> _chipInherentPropertyDict;
        private readonly int _frameRate;

        public Frm_TVScreenConfig(string portName, ILCTServerBaseProxy proxy, ComplexLEDDisplayInfo display, Dictionary<ChipType, ChipInfo> chipInherentPropertyDict, int frameRate)
            : base("TV card screen")
        {
            _portName = portName;
            _proxy = proxy;
            _display = display;
            _chipInherentPropertyDict = chipInherentPropertyDict;
            _frameRate = frameRate;
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Port: " + TextOf(_portName) + " (server ports: " + PortsOf(_proxy) + ")";
            yield return "Receiving cards on the screen: " + (_display == null ? "none" : CountOf(_display.ScanBoardRegionInfoList));
            yield return "Known driver chips: " + CountOf(_chipInherentPropertyDict);
            yield return "Frame rate: " + _frameRate + " Hz";
        }
    }
}
