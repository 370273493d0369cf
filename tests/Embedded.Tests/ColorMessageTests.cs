/*
 * Drives the colour-message library end to end: each test gets a new instance, whose constructor
 * connects the simulated server, registers the proxy and waits for COM9 before building a
 * four-card screen and opening the library's receive window. Send posts a command synchronously,
 * then pumps messages until the hidden Caller form has collected the wanted number of replies.
 * Read bypasses the library and reads a card's memory through the proxy, so tests can check what a
 * command wrote. Dispose closes both windows and terminates the proxy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ColorMessageCommon;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Message.Common;
using Nova.Windows.Native;
using Xunit;

namespace Embedded.Tests
{
    /// <summary>
    /// The colour-message library (ColorMessageCommon): commands reach its receive window as
    /// WM_COPYDATA messages and its JSON replies come back to the caller's window, against a
    /// simulated controller on COM9 (one sending card, two receiving cards on each of ports 0 and
    /// 1).
    /// </summary>
    [Collection("simulated server")]
    public class ColorMessageTests : IDisposable
    {
        /// <summary>
        /// Title of the library's receive window: Send finds it by this title, and Dispose closes
        /// the open form whose Text matches it.
        /// </summary>
        private const string ReceiveWindow = "ColorMessageTests.Receive";

        /// <summary>The calling program's window; the library's replies arrive here.</summary>
        private class Caller : Form
        {
            /// <summary>
            /// Each entry is the reply's WParam, a space and its JSON text, for example "10 {...}";
            /// Send slices off only the entries added since it was called.
            /// </summary>
            public readonly List<string> Replies = new List<string>();

            protected override void WndProc(ref Message m)
            {
                if (m.Msg == APIMessage.WM_COPYDATA)
                {
                    Replies.Add(m.WParam + " " + ((COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT))).lpData);
                    // Returning here keeps a handled WM_COPYDATA from reaching the base handler.
                    return;
                }
                base.WndProc(ref m);
            }
        }

        private readonly LCTServerMessageProxy _proxy = new LCTServerMessageProxy();
        private readonly PhysicalDisplayInfo _display = new PhysicalDisplayInfo();
        private readonly OperationMessageForm _library;
        private readonly Caller _caller = new Caller { Text = "ColorMessageTests", ShowInTaskbar = false };

        public ColorMessageTests()
        {
            SimulatedServer.Connect("colormessage", "<Com Name='COM9'><Sender SN='9001' ModuleID='4355'><ScanBoards Port='0' Count='2'/><ScanBoards Port='1' Count='2'/></Sender></Com>");
            _proxy.Initalize();
            string version;
            Assert.True(_proxy.Register("ColorMessageTests", out version));
            // The display below is keyed by "COM9", so it must not be built until the proxy's
            // equipment table knows that port.
            SimulatedServer.WaitFor(() => _proxy.EquipmentTable.ContainsKey("COM9"));
            var screen = new ComplexLEDDisplayInfo();
            // Two ports times two cards gives four 64 by 64 regions, matching the Count='2'
            // entries for each port in the server description.
            for (byte port = 0; port < 2; port++)
                for (ushort card = 0; card < 2; card++)
                    screen.ScanBoardRegionInfoList.Add(new ScanBoardRegionInfo { PortIndex = port, ConnectIndex = card, Width = 64, Height = 64 });
            _display.LedInfoDic["COM9"] = new List<ILEDDisplayInfo> { screen };
            _library = new OperationMessageForm(_proxy);
            _library.Initalize(ReceiveWindow);
            _caller.Show();
        }

        public void Dispose()
        {
            _caller.Close();
            Application.OpenForms.Cast<Form>().Single(f => f.Text == ReceiveWindow).Close();
            _proxy.Terminate();
        }

        /// <summary>Sends the command as the calling program does and returns the replies it got within the time.</summary>
        private string[] Send(int command, string json, int replies = 1, int ms = 10000)
        {
            int before = _caller.Replies.Count;
            // cbData counts the terminating zero, so a 10-character JSON gives 11; dwData carries
            // the handle of the window the replies should reach.
            var cds = new COPYDATASTRUCT { dwData = _caller.Handle, lpData = json, cbData = json.Length + 1 };
            Assert.Equal(1, User32.SendMessage(User32.FindWindow(null, ReceiveWindow), APIMessage.WM_COPYDATA, command, ref cds));
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            // With replies = 0 and ms = 0 the loop never runs, and only replies that arrived
            // during SendMessage are returned; with replies = 2 it waits for two new entries or
            // the timeout.
            while (_caller.Replies.Count < before + replies && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return _caller.Replies.Skip(before).ToArray();
        }

        private byte[] Read(byte port, ushort card, uint address, int length)
        {
            byte[] data = null;
            // The 32-bit address is split into its high and low 16 bits, for example 0x01020304
            // into 0x0102 and 0x0304.
            _proxy.SendRequestReadData(new PackageRequestReadData("COM9", 0xFE, 0, 1, port, card, address >> 16, (ushort)address, 0, 1000, "", length, null,
                (s, e) => data = ((PackageRequestReadData)e.Request).Data));
            // Blocks until the completion callback has stored the data.
            SimulatedServer.WaitFor(() => data != null);
            return data;
        }

        [Fact]
        public void BrightnessSetByOneCommandReachesEveryCardAndIsReadBackByAnother()
        {
            _library.SetPhysicalDisplay(_display);

            // the same command twice in a row: each runs and is answered, the last one stays
            Assert.Empty(Send(10, "{\"Lum\":50}", 0, 0));
            // Sending again while the first command's reply is outstanding shows that both are
            // answered, and the read-back below shows that the later value, 77, is the one kept.
            Assert.Equal(Enumerable.Repeat("10 {\"Res\":\"0\",\"ReplyData\":null}", 2), Send(10, "{\"Lum\":77}", 2));
            Assert.Equal(new[] { "6 {\"Res\":\"0\",\"ReplyData\":{\"Lum\":77,\"RLum\":0,\"GLum\":0,\"BLum\":0,\"RedGain\":255,\"GreenGain\":255,\"BlueGain\":255}}" }, Send(6, "{}"));
            // Port 1, card 1 is the last of the four cards, so reaching it implies the command
            // reached every card.
            Assert.Equal(new byte[] { 77 }, Read(1, 1, AddressMapping.GlobalBrightnessAddr, 1));
        }

        [Fact]
        public void ACommandBeforeTheScreenIsSetGetsNoReplyButTheNextOnesDo()
        {
            // A short timeout is used because no reply is expected here.
            Assert.Empty(Send(13, "{}", ms: 500));

            _library.SetPhysicalDisplay(_display);
            Assert.Equal(new[] { "13 {\"Res\":\"0\",\"ReplyData\":[0,1]}" }, Send(13, "{}"));
        }

        [Fact]
        public void UploadedColourFileIsReadBackAsTheGamutsItOffers()
        {
            _library.SetPhysicalDisplay(_display);
            string file = Path.Combine(SimulatedServer.Folder, "colormessage.nicc");
            File.WriteAllText(file, "<ColorManageConfig><TargetLEDColorGamnut>"
                + "<BT709Config><Standard><Coef><double>1</double><double>-0.5</double></Coef></Standard><SourceGamutCover>0.5</SourceGamutCover></BT709Config>"
                + "<DPIP3Config><Standard><Coef><double>0.25</double></Coef></Standard></DPIP3Config>"
                + "</TargetLEDColorGamnut></ColorManageConfig>");

            // Backslashes are doubled so the path stays valid inside the JSON string; a missing
            // file is answered with Res "1".
            Assert.Equal(new[] { "1 {\"Res\":\"1\",\"ReplyData\":null}" }, Send(1, "{\"NICCPATH\":\"" + file.Replace("\\", "\\\\") + ".missing\"}"));
            Assert.Equal(new[] { "1 {\"Res\":\"0\",\"ReplyData\":null}" }, Send(1, "{\"NICCPATH\":\"" + file.Replace("\\", "\\\\") + "\"}"));
            Assert.Equal(new[] { "3 {\"Res\":\"0\",\"ReplyData\":{\"isHavebt709\":0,\"isHavebt2020\":1,\"isHaveDCI\":0,\"isHavebtCustom\":1,\"CustomRed\":null,\"CustomGreen\":null,\"CustomBlue\":null,\"CustomWhite\":null}}" }, Send(3, "{}"));
            // 1.0 and -0.5 in 1/10000, low byte first; the DCI-P3 slot starts at 64
            byte[] block = Read(1, 1, AddressMapping.ColorManageCoefAddr, 172);
            // 1.0 becomes 10000 = 0x2710, and -0.5 becomes -5000, which is 0xEC78 as a 16-bit
            // two's complement value.
            Assert.Equal(new byte[] { 0x10, 0x27, 0x78, 0xEC }, block.Take(4));
            // 0.25 becomes 2500 = 0x09C4.
            Assert.Equal(new byte[] { 0xC4, 0x09 }, block.Skip(64).Take(2));
        }
    }
}
