// Stand-in for the maker's combined-display manager (Nova.LCT.GigabitSystem.UI.Frm_ConfigCombineDisplay): lists the screens, combined displays and port serial numbers it was given.
using System.Collections.Generic;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Frm_ConfigCombineDisplay : StandInForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic;
        private readonly List<SupperDisplayInfo> _supperDisplayList;
        private readonly Dictionary<string, string> _commPortSNDic;

        public Frm_ConfigCombineDisplay(ILCTServerBaseProxy proxy, Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic,
            List<SupperDisplayInfo> supperDisplayList, Dictionary<string, string> commPortSNDic)
            : base("Combined displays")
        {
            _proxy = proxy;
            _allCommPortLedDisplayDic = allCommPortLedDisplayDic;
            _supperDisplayList = supperDisplayList;
            _commPortSNDic = commPortSNDic;
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Server ports: " + PortsOf(_proxy);
            foreach (string line in ScreensPerPort(_allCommPortLedDisplayDic))
                yield return line;
            yield return "Combined displays: " + CountOf(_supperDisplayList);
            if (_commPortSNDic != null)
            {
                foreach (KeyValuePair<string, string> port in _commPortSNDic)
                    yield return port.Key + " first sending card: " + TextOf(port.Value);
            }
        }
    }
}
