// Stand-in for the maker's hardware information dialog (Nova.LCT.GigabitSystem.UI.Frm_HWInfo): lists the port, user and sender data it was given.
using System.Collections.Generic;
using System.Drawing;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Resource.Language;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Frm_HWInfo : StandInForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly string _selectedPortName;
        private readonly UserLoginInfo _userLoginInfo;

        public string HWInfoLangFile { get; set; }
        public Dictionary<string, List<SenderModulationInfo>> SenderModulationInfoDic { get; set; }
        public bool IsDemoMode { get; set; }
        public bool IsNoHardware { get; set; }

        public Frm_HWInfo(ILCTServerBaseProxy proxy, string selectedPortName, UserLoginInfo userLoginInfo)
            : base("Hardware information")
        {
            _proxy = proxy;
            _selectedPortName = selectedPortName;
            _userLoginInfo = userLoginInfo;
        }

        public void UpdateLanguage(string langFile, string protocalLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        public void UpdateFont(Font font)
        {
            Font = font;
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Port: " + TextOf(_selectedPortName) + " (server ports: " + PortsOf(_proxy) + ")";
            yield return "User: " + GivenOrNone(_userLoginInfo);
            yield return "Ports with sender modulation data: " + CountOf(SenderModulationInfoDic);
            yield return "Hardware information language file: " + TextOf(HWInfoLangFile);
            yield return "Demo mode: " + YesNo(IsDemoMode) + ", no hardware: " + YesNo(IsNoHardware);
        }
    }
}
