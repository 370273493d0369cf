// Stand-in for the maker's global settings window (Nova.LCT.GigabitSystem.UI.Frm_GlobalSetting): lists the port and screens it was given.
using System.Collections.Generic;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Frm_GlobalSetting : StandInForm
    {
        private readonly List<ILEDDisplayInfo> _ledDisplayInfoList;
        private readonly ILCTServerBaseProxy _proxy;
        private readonly string _selectedPortName;

        public bool IsDemoMode { get; set; }

        public Frm_GlobalSetting(List<ILEDDisplayInfo> ledDisplayInfoList, ILCTServerBaseProxy proxy, string selectedPortName)
            : base("Global settings")
        {
            _ledDisplayInfoList = ledDisplayInfoList;
            _proxy = proxy;
            _selectedPortName = selectedPortName;
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Port: " + TextOf(_selectedPortName) + " (server ports: " + PortsOf(_proxy) + ")";
            yield return "Screens: " + CountOf(_ledDisplayInfoList);
            yield return "Demo mode: " + YesNo(IsDemoMode);
        }
    }
}
