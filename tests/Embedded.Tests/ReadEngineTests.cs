/*
 * Reads simulated screens through the scan-board read engine and checks what it reports. Each test
 * connects the service proxy to a simulated server built from a port description and register
 * bytes, and waits until that port is listed. It then builds an engine over a list of board
 * addresses and read types, hooks its events and calls ReadMonitor. The results are checked right
 * after that call returns, so the events must have fired by then. The static constructor routes
 * the engine's logging to a Log4net service before any test runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Log4NetLibrary;
using Monitor.HWAccesser.Common;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Monitor;
using ServerProxy;
using Xunit;

namespace Embedded.Tests
{
    /// <summary>The scan-board read engine (Nova.LCT.GigabitSystem.Monitor) reading a simulated screen's monitoring registers.</summary>
    [Collection("simulated server")]
    public class ReadEngineTests
    {
        /// <summary>A port whose sending card 0 has two receiving cards on port 0 and one on port 1, sending card 1 one on port 0.</summary>
        static string Screen(string com)
        {
            // Sending card 2101 has receiving cards 0-0-0, 0-0-1 and 0-1-0, and 2102 has 1-0-0;
            // any other sender-port-index, such as 0-1-5 below, has no card behind it.
            return "<Com Name='" + com + "'><Sender SN='2101' ModuleID='4355'><ScanBoards Port='0' Count='2'/><ScanBoards Port='1' Count='1'/></Sender>" +
                "<Sender SN='2102' ModuleID='4355'><ScanBoards Port='0' Count='1'/></Sender></Com>";
        }

        /// <summary>Initial bytes of a receiving card's register.</summary>
        internal static string Register(string com, int device, int sender, int port, int index, uint address, string data)
        {
            // The address is padded to eight hex digits, so 0x200A100 is written as 0x0200A100;
            // data is passed through as a space-separated hex string.
            return string.Format("<Register Com='{0}' Device='{1}' Sender='{2}' Port='{3}' Index='{4}' Address='0x{5:X8}' Data='{6}'/>", com, device, sender, port, index, address, data);
        }

        /// <summary>The engine and the accessers log through the Monitor's Ioc, which the Monitor app composes.</summary>
        internal static void UseLog()
        {
            // Locking on the type serialises the read-and-replace of the shared resolver, so
            // concurrent callers each wrap the one set before them.
            lock (typeof(ReadEngineTests))
            {
                var previous = global::Monitor.Ioc.Ioc.GetInstanceFun;
                ILogService log = new Log4netService("Tests");
                // Only ILogService is answered here; every other type and key goes to the previous
                // resolver. Each call adds one more wrapper in front.
                global::Monitor.Ioc.Ioc.GetInstanceFun = (type, key) => type == typeof(ILogService) ? log : previous(type, key);
            }
        }

        static ReadEngineTests()
        {
            // Runs once per type load, before the first test of this class builds an engine.
            UseLog();
        }

        internal static IServiceProxy Connect(string name, string com, string content)
        {
            SimulatedServer.Connect(name, content);
            IServiceProxy proxy = ServiceProxyManager.ProxtManager.GetProxy();
            proxy.ClearDomeModel();
            proxy.ConnectEquipment(null);
            // The port can appear after ConnectEquipment returns, so the wait polls the equipment
            // table and reconnects between tries. Each test uses its own port name (COM21, COM23,
            // COM24), so an entry from another test cannot satisfy the wait.
            SimulatedServer.WaitFor(() => proxy.EquipmentTable.ContainsKey(com), retry: () => proxy.ConnectEquipment(null));
            return proxy;
        }

        static ScanBDReadAddressInfo Board(string com, int sender, int port, int index, ScanBDReadRegionAddress redu = null)
        {
            // IsHasRedundancy is true exactly when a backup region is given, which keeps the flag
            // and ReduRegionInfo in step.
            return new ScanBDReadAddressInfo { SrcRegionInfo = new ScanBDReadRegionAddress(com, (byte)sender, (byte)port, (ushort)index), ReduRegionInfo = redu, IsHasRedundancy = redu != null };
        }

        static HWScanBDReadAccesser Engine(List<ScanBDReadAddressInfo> boards, params ScanBDReadTypes[] reads)
        {
            // Every test gets FailReadCount 2 and an empty PortLinks map. The last test shows that
            // an empty map holds no port back.
            return new HWScanBDReadAccesser(new HWStatusMonitorConfiguration
            {
                ScanBDRegions = boards,
                FailReadCount = 2,
                ScanBDReads = reads.ToList(),
                PortLinks = new Dictionary<string, Dictionary<byte, Dictionary<byte, byte>>>()
            });
        }

        [Fact]
        public void EveryBoardIsReadThroughTheChainAndItsValuesAreDecoded()
        {
            // Where the asserts check them, multi-byte values are little-endian. For example, 10
            // 27 00 00 gives 10000 bit errors, 34 12 gives FPGA 0x1234, 01 02 03 04 gives MCU
            // 0x04030201, and 56 31 2E 32 is the text "V1.2".
            Connect("readengine", "COM21", Screen("COM21") +
                // card 0-0-0: 25.0 °C, 50 %, 5.0 V, lines good, on the master line, 10000 bit errors; monitoring card: -5.0 °C, smoke, fan 1200 rpm, 12.0 V, door open
                Register("COM21", 1, 0, 0, 0, 0x0A000000, "80 32 B2 B2 07 10 27 00 00 00 00 01 81 0A A8 01 B0 84 00 00 00 00 00 00 F8 00 00 00 00 00 00 00 00 00 00 00 01") +
                // two smart modules of two groups each; the first at 30.0 °C, 0.5 W, 3600 s, flat-cable bytes AA BB CC DD
                Register("COM21", 1, 0, 0, 0, 0x0A100000, "02 05 01 02 00 00 00 00 00 00 00 00 00 00 00 00 00 00 02 01 00 00 00 00 40 00 20 00 02 00 00 00 00 01 02 01 40 00 00 00 40 00 20 00 02") +
                Register("COM21", 1, 0, 0, 0, 0x0A001000, "01 80 3C 85 10 0E 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 AA BB CC DD") +
                Register("COM21", 1, 0, 0, 0, 0x0A000200, "01 02") +
                Register("COM21", 1, 0, 0, 0, 0x0200A100, "34 12") +
                Register("COM21", 1, 0, 0, 0, 0x0200A300, "00 00 00 00 01 02 03 04 56 31 2E 32") +
                // card 0-0-1: -10.0 °C; monitoring hub at 30.0 °C with a fan at 2000 rpm
                Register("COM21", 1, 0, 0, 1, 0x0A000000, "81 14") +
                Register("COM21", 1, 0, 0, 1, 0x0A000100, "01 80 3C 00 00 D0 87"));
            // The four existing boards come first, then 0-1-5, which is expected to end as Timeout
            // without stopping the others.
            var boards = new List<ScanBDReadAddressInfo> { Board("COM21", 0, 0, 0), Board("COM21", 0, 0, 1), Board("COM21", 0, 1, 0), Board("COM21", 1, 0, 0), Board("COM21", 0, 1, 5) };
            // The asserts also look up keys that are not requested here, such as BaseMonitorState,
            // FPGAVersion and MCUVersion.
            var engine = Engine(boards, ScanBDReadTypes.MonitorExCard_Monitor, ScanBDReadTypes.MonitorExHub_Monitor, ScanBDReadTypes.SmartModuel_Monitor, ScanBDReadTypes.ScannerBackPowerWork);
            var started = new List<ScanBDReadAddressInfo>();
            var done = new List<OneScanBDComplateEventArgs>();
            List<ScanBDMonitorInfo> all = null;
            int allStarted = 0;
            engine.OnALLScanBDStartRead += (s, e) => allStarted++;
            engine.OnOneScanBDStartRead += (s, e) => started.Add(e.Address);
            engine.OnOneScanBdMonitorComplate += (s, e) => done.Add(e);
            engine.OnALLScanBDMonitorComplate += (s, e) => all = e.ScanBDMonitors;

            engine.ReadMonitor();

            Assert.Equal(1, allStarted);
            // Start events, per-board completions and the final list each hold one entry per
            // board, in list order, including the board that times out.
            Assert.Equal(boards, started);
            Assert.Equal(boards, done.Select(d => d.Address));
            Assert.Equal(boards, all.Select(m => m.RegionInfo));
            Assert.Equal(new[] { MonitorReadResult.Success, MonitorReadResult.Success, MonitorReadResult.Success, MonitorReadResult.Success, MonitorReadResult.Timeout }.Cast<int>(),
                done.Select(d => (int)d.ScanBDMonitor.ReadResult));

            // Card 0-0-0 has the most registers set, so the monitoring-card, smart-module, power,
            // FPGA and MCU results are all taken from it.
            var first = all[0].Monitors;
            var state = (ScanBDMonitorState)first[ScanBDReadTypes.BaseMonitorState];
            Assert.Equal(WorkStatusType.OK, state.WorkStatus);
            Assert.Equal(25f, state.ScanBDTemperature.Value);
            Assert.Equal(50f, state.ScanBDHumidity.Value);
            Assert.Equal(5f, state.ScanBDVoltage.Value, 3);
            Assert.True(state.ScanBDVoltage.IsValid && state.IsMasterCard);
            Assert.Equal(10000u, state.BitErrorValue);
            var card = (ScanBDMonitorExCardState)first[ScanBDReadTypes.MonitorExCard];
            Assert.True(card.IsConnectMonitorCardEx && card.IsDoorOpen && card.SmokeWarn.IsSmokeAlarm);
            Assert.Equal(-5f, card.TemperatureOfMonitorCard.Value);
            Assert.Equal(1200f, card.FanSpeedOfMonitorCardEx[0].Value);
            Assert.Equal(12f, card.VoltageOfMonitorCardEx[0].Value, 3);
            var smart = (ScanBDSmartModelState)first[ScanBDReadTypes.SmartModelState];
            Assert.Equal(2, smart.ModuleInfoList.Count);
            // Two modules are reported, and only the first counts as connected.
            Assert.True(smart.ModuleInfoList[0].IsConnectModule && !smart.ModuleInfoList[1].IsConnectModule);
            Assert.Equal(30f, smart.ModuleInfoList[0].TemperInfo.Value);
            Assert.Equal(60, smart.ModuleInfoList[0].WorkTime);
            Assert.Equal(new byte[] { 0xAA, 0xBB, 0xCC, 0xDD }, smart.ModuleInfoList[0].ModuleStatusBytes);
            Assert.Equal(new byte[] { 1, 2 }, ((PowerWarkState)first[ScanBDReadTypes.ScannerPowerState]).PowerState.Take(2));
            Assert.Equal(0x1234, ((ScanBDFPGAVersion)first[ScanBDReadTypes.FPGAVersion]).FPGAVersion);
            var mcu = (ScanBDMCUVersion)first[ScanBDReadTypes.MCUVersion];
            Assert.Equal(0x04030201, mcu.McuVersion);
            Assert.Equal("V1.2", mcu.Mark);

            // Card 0-0-1 has only its temperature and hub registers set, yet both decode.
            Assert.Equal(-10f, ((ScanBDMonitorState)all[1].Monitors[ScanBDReadTypes.BaseMonitorState]).ScanBDTemperature.Value);
            var hub = (ScanBDMonitorHUBState)all[1].Monitors[ScanBDReadTypes.HUBInformation];
            Assert.Equal(30f, hub.MonitorHUBTemperature.Value);
            Assert.Equal(2000f, hub.FanSpeedOfMonitorCardEx[0].Value);
            // The missing board's per-type entry carries the Timeout as well as the board's
            // overall result.
            Assert.Equal(MonitorReadResult.Timeout, all[4].Monitors[ScanBDReadTypes.BaseMonitorState].Result);
        }

        [Fact]
        public void ABoardThatFailsIsReadAgainFromItsBackupRegion()
        {
            // Only the backup card 1-0-0 has a register; neither primary, 0-1-5 nor 0-1-6, has a
            // card behind it.
            Connect("readengine-backup", "COM23", Screen("COM23") + Register("COM23", 1, 1, 0, 0, 0x0A000000, "80 28"));
            var backup = new ScanBDReadRegionAddress("COM23", 1, 0, 0);
            var boards = new List<ScanBDReadAddressInfo> { Board("COM23", 0, 1, 5, backup), Board("COM23", 0, 1, 6) };
            var engine = Engine(boards, ScanBDReadTypes.Scanner_Monitor);
            List<ScanBDMonitorInfo> all = null;
            engine.OnALLScanBDMonitorComplate += (s, e) => all = e.ScanBDMonitors;

            engine.ReadMonitor();

            Assert.Equal(MonitorReadResult.Success, all[0].ReadResult);
            // Assert.Same shows that the result keeps the very backup object that was passed in,
            // which tells which region answered.
            Assert.Same(backup, all[0].ReadRegionInfo);
            Assert.Equal(20f, ((ScanBDMonitorState)all[0].Monitors[ScanBDReadTypes.BaseMonitorState]).ScanBDTemperature.Value);
            // With no backup, 0-1-6 ends as Timeout and still names its own source region.
            Assert.Equal(MonitorReadResult.Timeout, all[1].ReadResult);
            Assert.Same(boards[1].SrcRegionInfo, all[1].ReadRegionInfo);
        }

        [Fact]
        public void BoardsBehindAnUnlinkedPortAreNotRead()
        {
            Connect("readengine-links", "COM24", Screen("COM24"));
            var boards = new List<ScanBDReadAddressInfo> { Board("COM24", 0, 0, 0), Board("COM24", 0, 1, 0) };
            var engine = Engine(boards, ScanBDReadTypes.Scanner_Monitor);
            List<ScanBDMonitorInfo> all = null;
            engine.OnALLScanBDMonitorComplate += (s, e) => all = e.ScanBDMonitors;

            // The map is keyed by port name, then sending card, then port, giving a link byte.
            // Here, on COM24 sending card 0, port 0 maps to 1 and port 1 to 0.
            engine.SetPortLinks(new Dictionary<string, Dictionary<byte, Dictionary<byte, byte>>> { { "COM24", new Dictionary<byte, Dictionary<byte, byte>> { { 0, new Dictionary<byte, byte> { { 0, 1 }, { 1, 0 } } } } } });
            engine.ReadMonitor();
            Assert.Equal(MonitorReadResult.Success, all[0].ReadResult);
            // The board behind port 1, whose link value is 0, ends as Fail rather than Timeout,
            // with no monitor entries, although its card exists.
            Assert.Equal(MonitorReadResult.Fail, all[1].ReadResult);
            Assert.Empty(all[1].Monitors);

            // An empty map puts port 1 back into the read. The same handler then overwrites all
            // with the second read's list.
            engine.SetPortLinks(new Dictionary<string, Dictionary<byte, Dictionary<byte, byte>>>());
            engine.ReadMonitor();
            Assert.Equal(MonitorReadResult.Success, all[1].ReadResult);
        }
    }
}
