// Stand-in for the maker's bit-error-rate detection window (Nova.LCT.GigabitSystem.UI.BitErrorRateDetection.Form_BitErrorRateMain): lists the ports and screens it was given, in the language file it was given.
using System.Collections.Generic;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Resource.Language;

namespace Nova.LCT.GigabitSystem.UI.BitErrorRateDetection
{
    public class Form_BitErrorRateMain : StandInForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic;
        private readonly string _langFile;

        public Form_BitErrorRateMain(ILCTServerBaseProxy proxy, Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic, string langFile)
            : base("Bit error rate detection")
        {
            _proxy = proxy;
            _allCommPortLedDisplayDic = allCommPortLedDisplayDic;
            _langFile = langFile;
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Server ports: " + PortsOf(_proxy);
            foreach (string line in ScreensPerPort(_allCommPortLedDisplayDic))
                yield return line;
            yield return "Language file: " + TextOf(_langFile);
        }
    }
}
