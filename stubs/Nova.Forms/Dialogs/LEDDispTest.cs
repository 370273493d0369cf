// Stand-in for the maker's Pluto display-test control (Nova.Pluto.UI.LEDDispTest): a user control that lists whether it holds a controller and a network server.
using System.Windows.Forms;
using Nova.LCT.Message.Client;

namespace Nova.Pluto.UI
{
    public class LEDDispTest : UserControl
    {
        private readonly ListBox _lines = new ListBox { Name = "listBox_state", Dock = DockStyle.Fill, IntegralHeight = false };

        /// <summary>The device controller (the maker's controller interface, not declared in the stubs).</summary>
        public object ICtrler { get; set; }
        public LCTServerNetProxy LCTNetServer { get; set; }

        public LEDDispTest()
        {
            Controls.Add(_lines);
        }

        /// <summary>Shows what the control holds.</summary>
        public void LoadConfigInfo()
        {
            _lines.Items.Clear();
            _lines.Items.Add("Controller: " + (ICtrler == null ? "none" : "given"));
            _lines.Items.Add("Network server: " + (LCTNetServer == null ? "none" : "given"));
        }

        /// <summary>The stand-in has no test settings of its own to save.</summary>
        public void SaveConfigInfo()
        {
        }

        /// <summary>Lets go of the controller and the server.</summary>
        public void Destroy()
        {
            ICtrler = null;
            LCTNetServer = null;
        }
    }
}
