// Stand-in for the maker's screen recovery window (Nova.LCT.GigabitSystem.UI.Form_Recovery): lists the ports and screens it was given.
using System.Collections.Generic;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Form_Recovery : StandInForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic;

        public Form_Recovery(ILCTServerBaseProxy proxy, Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic)
            : base("Recovery")
        {
            _proxy = proxy;
            _allCommPortLedDisplayDic = allCommPortLedDisplayDic;
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Server ports: " + PortsOf(_proxy);
            foreach (string line in ScreensPerPort(_allCommPortLedDisplayDic))
                yield return line;
        }
    }
}
