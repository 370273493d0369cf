// Stand-in for the maker's DHCP server settings dialog (Nova.LCT.GigabitSystem.UI.Form_DHCPServer): a titled dialog; its caller gives it nothing to show.
using Nova.Forms.Dialogs;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Form_DHCPServer : StandInForm
    {
        public Form_DHCPServer()
            : base("DHCP server")
        {
        }
    }
}
