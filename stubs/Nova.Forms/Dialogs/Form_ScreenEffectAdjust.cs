// Stand-in for the maker's screen effect window (Nova.LCT.GigabitSystem.UI.Form_ScreenEffectAdjust): lists the ports, physical screens and sending cards it was given.
using System.Collections.Generic;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Form_ScreenEffectAdjust : StandInForm
    {
        private ILCTServerBaseProxy _proxy;
        private List<PhysicalDisplayInfo> _physicalDisplays;
        private Dictionary<string, SenderProperty> _senders;
        private string _professorFile;

        public Form_ScreenEffectAdjust()
            : base("Screen effect")
        {
        }

        public void SetReLoadFileStr(string professorFile, string protocalLangFile, string testToolsLangFlag)
        {
            _professorFile = professorFile;
        }

        public void Initialize(ILCTServerBaseProxy proxy, List<PhysicalDisplayInfo> physicalDisplays, Dictionary<string, SenderProperty> senders)
        {
            _proxy = proxy;
            _physicalDisplays = physicalDisplays;
            _senders = senders;
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Server ports: " + PortsOf(_proxy);
            yield return "Physical screens: " + CountOf(_physicalDisplays) + ", ports with sending card data: " + CountOf(_senders);
            yield return "Language file: " + TextOf(_professorFile);
        }
    }
}
