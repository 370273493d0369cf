// Plays the program that calls the colour-message library (ColorMessageCommon): it connects to the
// simulated controller (SimulatedServer.xml beside it: COM3, one sending card, two receiving cards
// on each of ports 0 and 1), hands the library that screen, and sends three commands to the
// library's receive window as WM_COPYDATA messages (in-process; see
// stubs/Nova.Core/Native/User32.cs). The library answers each with JSON to this program's own
// window, which prints it.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ColorMessageCommon;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Windows.Native;

namespace ColorMessageExample
{
    /// <summary>The calling program's window: the library's replies arrive here.</summary>
    class CallerForm : Form
    {
        public int Replies;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == APIMessage.WM_COPYDATA)
            {
                var cds = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));
                Console.WriteLine("reply to command " + m.WParam + ": " + cds.lpData);
                Replies++;
                return;
            }
            base.WndProc(ref m);
        }
    }

    static class Program
    {
        const string ReceiveWindow = "ColorMessageExample.Receive";

        static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Sends one command (wParam) with its JSON and waits for the reply.</summary>
        static void Send(CallerForm caller, int command, string json)
        {
            Console.WriteLine("command " + command + ": " + json);
            var cds = new COPYDATASTRUCT { dwData = caller.Handle, lpData = json, cbData = Encoding.Default.GetByteCount(json) + 1 };
            int before = caller.Replies;
            User32.SendMessage(User32.FindWindow(null, ReceiveWindow), APIMessage.WM_COPYDATA, command, ref cds);
            Pump(() => caller.Replies > before);
        }

        [STAThread]
        static int Main()
        {
            var proxy = new LCTServerMessageProxy();
            proxy.Initalize();
            string version;
            if (!proxy.Register("ColorMessageExample", out version))
            {
                Console.WriteLine("the LCT server is not running");
                return 1;
            }
            Pump(() => proxy.EquipmentTable.ContainsKey("COM3"));

            var screen = new ComplexLEDDisplayInfo();
            for (byte port = 0; port < 2; port++)
            {
                for (ushort card = 0; card < 2; card++)
                {
                    screen.ScanBoardRegionInfoList.Add(new ScanBoardRegionInfo { SenderIndex = 0, PortIndex = port, ConnectIndex = card, X = (ushort)(card * 128), Y = (ushort)(port * 128), Width = 128, Height = 128 });
                }
            }
            var display = new PhysicalDisplayInfo { Name = "Screen 1" };
            display.LedInfoDic["COM3"] = new List<ILEDDisplayInfo> { screen };

            var library = new OperationMessageForm(proxy);
            library.SetPhysicalDisplay(display);
            library.Initalize(ReceiveWindow);
            var caller = new CallerForm { Text = "ColorMessageExample", ShowInTaskbar = false };
            caller.Show();

            Send(caller, 13, "{}");
            Send(caller, 10, "{\"Lum\":128}");
            Send(caller, 6, "{}");

            caller.Close();
            proxy.Terminate();
            return 0;
        }
    }
}
