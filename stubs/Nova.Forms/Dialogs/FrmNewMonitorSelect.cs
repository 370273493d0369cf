// Stand-in for the maker's monitoring choice (Nova.LCT.GigabitSystem.UI.FrmNewMonitorSelect): names the monitoring programs the user can open; the main window's language table gives the texts.
using System.Collections;
using System.Collections.Generic;
using Nova.Forms.Dialogs;
using Nova.Resource.Language;

namespace Nova.LCT.GigabitSystem.UI
{
    public class FrmNewMonitorSelect : StandInForm
    {
        private readonly Hashtable _langTable;

        public FrmNewMonitorSelect(Hashtable langTable)
            : base("Monitoring")
        {
            _langTable = langTable;
        }

        public void UpdateLanguage(string langFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Monitoring programs: new monitoring, old monitoring";
            yield return "Language entries: " + CountOf(_langTable);
        }
    }
}
