using System;
using System.Linq;
using System.Windows.Forms;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.MonitorClientManager;
using Nova.LCT.GigabitSystem.UI;

namespace Embedded.Tests
{
    /// <summary>
    /// The link to the monitor back end (MonitorClient), listening on the loopback port args[3]:
    /// the monitoring summary, open monitoring from it, iCare registration and demo mode (from the
    /// user and the system menus), each from the main window's own handlers; every message box is
    /// answered and shown as "message".
    /// </summary>
    public static partial class ControllerHost
    {
        private static void LinkTo(string port)
        {
            AnswerMessages();
            MonitorClient.Instance().MonitorAddress = "net.tcp://127.0.0.1:" + port + "/IDataService";
        }

        /// <summary>The back end runs: its data reaches the summary, whose alarm line opens monitoring.</summary>
        private static void MonitorLink(string[] args)
        {
            LinkTo(args[3]);
            // the heartbeat (every 5 s) asks for the monitoring data
            ListBox lines = ((UC_ErrInfo)Field("_uc_MonitorInfo")).Controls.Find("listBox_errInfo", true).OfType<ListBox>().Single();
            Pump(() => lines.Items.Cast<string>().Any(l => l.StartsWith("Alarm ")));
            Show("summary", string.Join("|", lines.Items.Cast<string>()));
            lines.SelectedItem = lines.Items.Cast<string>().FirstOrDefault(l => l.StartsWith("Alarm "));
            typeof(Control).GetMethod("OnDoubleClick", Members).Invoke(lines, new object[] { EventArgs.Empty });
            Show("monitoring opened", true);
            Call("toolStripButton_CareRegistration_Click", null, EventArgs.Empty);
            Show("registration opened", true);
            LoginWhenAsked("888");
            Call("ToolStripMenuItem_Demo_Click", null, EventArgs.Empty);
            Show("inDemo", (SystemType)Field("_curSystemType") == SystemType.Demo);
            Call("ToolStripMenuItem_Demo_Click", null, EventArgs.Empty);
            Show("inDemo", (SystemType)Field("_curSystemType") == SystemType.Demo);
            // the system menu's demo item, in and out
            for (int i = 0; i < 2; i++)
            {
                Call("ToolStripMenuItem_enterDemo_Click", null, EventArgs.Empty);
                Show("inDemo", (SystemType)Field("_curSystemType") == SystemType.Demo);
                Show("demoMenus", TextOf("ToolStripMenuItem_enterDemo") + "|" + TextOf("ToolStripMenuItem_Demo"));
            }
        }

        /// <summary>Nothing listens: opening monitoring (as the summary asks) and registration fail.</summary>
        private static void MonitorAbsent(string[] args)
        {
            LinkTo(args[3]);
            Call("OnOneErrInfoFrm_ClickErrInfoEvent", "1301-00", MonitorDisplayType.Alarm);
            Call("toolStripButton_CareRegistration_Click", null, EventArgs.Empty);
        }
    }
}
