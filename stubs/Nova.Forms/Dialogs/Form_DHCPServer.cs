// Stand-in for the maker's DHCP server settings dialog (Nova.LCT.GigabitSystem.UI.Form_DHCPServer): a titled dialog; its caller gives it nothing to show.
using System.Drawing;
using Nova.Forms.Dialogs;
using Nova.Resource.Language;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Form_DHCPServer : StandInForm
    {
        public Form_DHCPServer()
            : base("DHCP server")
        {
        }

        public void UpdateLanguage(string langFile, string protocalLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        public void UpdateFont(Font font)
        {
            Font = font;
        }
    }
}
