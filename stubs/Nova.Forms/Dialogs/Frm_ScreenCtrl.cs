// Stand-in for the maker's screen-control dialog (Nova.LCT.GigabitSystem.UI.Frm_ScreenCtrl): lists the card type, displays and redundancy data it was given; ReLoadUI lists them again.
using System.Collections.Generic;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Frm_ScreenCtrl : StandInForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly NSCardType _hwCardType;
        private readonly List<PhysicalDisplayInfo> _phyDisplayInfoList;
        private readonly Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic;

        public Frm_ScreenCtrl(ILCTServerBaseProxy proxy, NSCardType hwCardType, List<PhysicalDisplayInfo> phyDisplayInfoList,
            Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic)
            : base("Screen control")
        {
            _proxy = proxy;
            _hwCardType = hwCardType;
            _phyDisplayInfoList = phyDisplayInfoList;
            _senderRedundancyDic = senderRedundancyDic;
        }

        /// <summary>Shows the current state of what the window was given.</summary>
        public void ReLoadUI()
        {
            ShowDetails();
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Server ports: " + PortsOf(_proxy);
            yield return "Card type: " + _hwCardType;
            yield return "Physical displays: " + CountOf(_phyDisplayInfoList);
            yield return "Ports with redundancy data: " + CountOf(_senderRedundancyDic);
        }
    }
}
