using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Nova.GigabitController;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.UI;
using Nova.LCT.Message.Client;

namespace Embedded.Tests
{
    /// <summary>
    /// Starts the controller program's main window the way Program.Main does, runs one scenario of
    /// ControllerTests on it and prints what the window shows, one "name=value" line each.
    /// Arguments: scenario (a method of this class, or Start for the start alone), language,
    /// simulated server settings file, then the scenario's own.
    /// </summary>
    public static partial class ControllerHost
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        private static FormMain _form;

        private static object Field(string name)
        {
            return typeof(FormMain).GetField(name, Members).GetValue(_form);
        }

        private static string TextOf(string control)
        {
            object item = Field(control);
            return item is ToolStripItem ? ((ToolStripItem)item).Text : ((Control)item).Text;
        }

        private static void Call(string method, params object[] args)
        {
            typeof(FormMain).GetMethod(method, Members).Invoke(_form, args);
        }

        private static void Show(string name, object value)
        {
            Console.WriteLine(name + "=" + value);
        }

        /// <summary>Runs the message loop until the condition holds or 15 s have passed.</summary>
        private static void Pump(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Answers the next login dialog with each password in turn, noting whether it stayed open.</summary>
        private static void LoginWhenAsked(params string[] passwords)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Frm_UserLogin login = Application.OpenForms.OfType<Frm_UserLogin>().FirstOrDefault();
                if (login == null)
                    return;
                timer.Stop();
                foreach (string password in passwords)
                {
                    login.Controls["textBox_password"].Text = password;
                    ((Button)login.Controls["button_ok"]).PerformClick();
                    Show("login " + password, login.DialogResult);
                }
            };
            timer.Start();
        }

        [STAThread]
        public static int Main(string[] args)
        {
            string scenario = args[0];
            LCTServerMessageProxy.SettingsFile = args[2];
            Directory.CreateDirectory(Path.GetDirectoryName(ConstValue.APPLICATION_CONFIG_FILE));
            ProgramConfig.SaveConfigFile(ConstValue.APPLICATION_CONFIG_FILE, new ProgramConfig { LastLangExtern = args[1] });

            Type program = typeof(FormMain).Assembly.GetType("Nova.GigabitController.Program");
            Show("otherInstance", program.GetMethod("RunningInstance").Invoke(null, new object[] { System.Diagnostics.Process.GetCurrentProcess() }) != null);
            program.GetMethod("ReadConfigFile").Invoke(null, null);
            _form = new FormMain();
            _form.Show();
            Pump(() => TextOf("label_ControlSystemCount") != "未知" && TextOf("label_ControlSystemCount") != "Unknown");
            Show("controllers", TextOf("label_ControlSystemCount"));
            Show("status", TextOf("toolStripStatusLabel_ServerStatus"));
            Show("systemMenu", TextOf("toolStripMenuItem_system"));
            Show("ledTooltip", ((ToolStripItem)Field("toolStripButton_LED")).ToolTipText);
            Show("otherDevices", TextOf("label_OtherDeviceCount"));

            // Each scenario is a method of this class named after it (the other parts add theirs).
            MethodInfo run = typeof(ControllerHost).GetMethod(scenario, BindingFlags.Static | BindingFlags.NonPublic);
            try
            {
                run?.Invoke(null, new object[] { args });
            }
            catch (TargetInvocationException e)
            {
                // shown here, before the program's error window would wait for a user
                Show("exception", e.InnerException);
                return 1;
            }

            Call("FinallyClearResource");
            _form.Dispose();
            return 0;
        }

        private static void Reconnect(string[] args)
        {
            File.WriteAllText(args[2], File.ReadAllText(args[2]).Replace("<!--", "").Replace("-->", ""));
            Call("toolStripMenuItem_Reconnect_Click", null, EventArgs.Empty);
            Pump(() => TextOf("label_ControlSystemCount") == "2");
            Show("controllers", TextOf("label_ControlSystemCount"));
            Call("linkLabel_DetailInfo_LinkClicked", null, null);
            var details = (FrmConnectInfo)Field("_frmConnectInfo");
            DataGridView grid = details.Controls.Find("dataGridView_ConnectInfo", true).OfType<DataGridView>().Single();
            foreach (DataGridViewRow row in grid.Rows)
                Show("port " + row.Cells[0].Value, row.Cells[3].Value);
        }

        /// <summary>Once the screens read at start have reached the screen configuration window: its port and screens, and the "no screen" panel.</summary>
        private static void ScreenPanel(string[] args)
        {
            Pump(() => Field("_ledScreenConfig") != null);
            var screenConfig = (Form_LEDScreenConfig)Field("_ledScreenConfig");
            Show("screenConfig", screenConfig == null ? "none" : screenConfig.SelectedPortName + " " + (screenConfig.LEDDisplayInfo == null ? "none" : screenConfig.LEDDisplayInfo.Count.ToString()));
            Show("noScreenPanel", ((Control)Field("panel_noScreenInfo")).Visible);
        }

        /// <summary>Starts the program again as it is started (Program.Main) while the host runs it, and answers its message.</summary>
        private static void SecondCopy(string[] args)
        {
            UserAnswerMessage("message");
            typeof(FormMain).Assembly.GetType("Nova.GigabitController.Program").GetMethod("Main", Members).Invoke(null, null);
            Show("secondCopyEnded", true);
        }

        private static void Demo(string[] args)
        {
            LoginWhenAsked("wrong", "888");
            Call("ToolStripMenuItem_Demo_Click", null, EventArgs.Empty);
            Show("inDemo", (SystemType)Field("_curSystemType") == SystemType.Demo);
            Pump(() => TextOf("label_ControlSystemCount") == "1");
            Show("controllers", TextOf("label_ControlSystemCount"));
            Show("demoMenu", TextOf("ToolStripMenuItem_Demo"));
            Call("ToolStripMenuItem_Demo_Click", null, EventArgs.Empty);
            Show("inDemo", (SystemType)Field("_curSystemType") == SystemType.Demo);
            Pump(() => TextOf("label_ControlSystemCount") == "2");
            Show("controllers", TextOf("label_ControlSystemCount"));
        }
    }
}
