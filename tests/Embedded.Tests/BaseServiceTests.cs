/*
 * Tests the Monitor's base services against one simulated controller. Compose connects, writes a
 * two-board screen to sending card 0, then creates the sender, screen and fixed-info services. It
 * registers them in Services, which the static constructor has made the first place the Monitor's
 * Ioc looks. Most tests then take the screen's address from ReadScreen and drive one service
 * against the registers in Settings: monitoring reads, spot check, brightness, light sensors,
 * smart brightness. The timed-brightness and gamma tests stand apart. Services and the Ioc hook
 * are shared by every test in the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Log4NetLibrary;
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.HWAccesser;
using Monitor.HWAccesser.Common;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using Nova.LCT.Message.Client;
using ServerProxy;
using Xunit;

namespace Embedded.Tests
{
    /// <summary>The Monitor's base services (Monitor.BLL.BaseService) through the accessers (Monitor.HWAccesser) and the read engine (Nova.LCT.GigabitSystem.Monitor) against a simulated controller on COM25.</summary>
    [Collection("simulated server")]
    public class BaseServiceTests
    {
        /// <summary>
        /// The one port name shared by Settings, Compose, the sensor mapping and the direct writes.
        /// The services' addresses are checked against it.
        /// </summary>
        const string Com = "COM25";

        /// <summary>
        /// Sending card 0: two receiving cards on port 0, a function card on port 1; sending card 1:
        /// nothing behind it. Sending card 0 reads 300 lx, the function card's sensor 0 500 lx.
        /// Receiving card 0-0-0: 25.0 °C, 50 %, 5.0 V, 10000 bit errors, a monitoring card at 30.0 °C
        /// with a fan at 1200 rpm, the door open, and its module states: 1/8 scan, 138 decoding, two
        /// groups, one module, the first group's red line and the clock line broken. It also has a
        /// monitoring hub (fan 2000 rpm, smoke) and two smart modules. Receiving card 0-0-1: 20.0 °C,
        /// no monitoring card. Both: chip 2053, 1/8 scan, 138 decoding, one data group a module.
        /// </summary>
        static readonly string Settings =
            "<Com Name='COM25'><Sender SN='2501' ModuleID='4355'><ScanBoards Port='0' Count='2'/><FunctionCards Port='1' Count='1'/></Sender>" +
            "<Sender SN='2502' ModuleID='4355'/></Com>" +
            ReadEngineTests.Register(Com, 1, 0, 0, 0, 0x0A000000, "80 32 B2 B2 0F 10 27 00 00 00 00 01 80 3C 80 00 B0 84 00 00 00 00 00 00 F8 00 00 00 00 00 00 00 00 00 00 00 01 " +
                "0F 06 02 01 01 02 00 00 00 00 00 00 00 00 E4 00 21 00 00 00 00 00 00 00 00 00 00 00 00 00 01 00") +
            ReadEngineTests.Register(Com, 1, 0, 0, 0, 0x0A000100, "01 80 3C 00 01 D0 87") +
            ReadEngineTests.Register(Com, 1, 0, 0, 0, 0x0A100000, "02 05 01 02 00 00 00 00 00 00 00 00 00 00 00 00 00 00 02 01 00 00 00 00 40 00 20 00 02 00 00 00 00 01 02 01 40 00 00 00 40 00 20 00 02") +
            ReadEngineTests.Register(Com, 1, 0, 0, 0, 0x0A001000, "01 80 3C 85 10 0E 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 AA BB CC DD") +
            ReadEngineTests.Register(Com, 1, 0, 0, 1, 0x0A000000, "80 28 B2 B2 0F") +
            ReadEngineTests.Register(Com, 1, 0, 0, 0, 0x02000000, "00 C8 00 00 00 00 00 00 02 0F 06 00 00 01") +
            ReadEngineTests.Register(Com, 1, 0, 0, 1, 0x02000000, "00 C8 00 00 00 00 00 00 02 0F 06 00 00 01") +
            ReadEngineTests.Register(Com, 0, 0, 0, 0, 0x01000200, "2C 01 00 80") +
            ReadEngineTests.Register(Com, 2, 0, 1, 0, 0x08000200, "80 F4 01");

        /// <summary>The services as the Monitor's IocInject registers them, over the test log.</summary>
        static readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();

        /// <summary>
        /// Runs once, before the class is first used. The test log has to be in place before any
        /// service is resolved.
        /// </summary>
        static BaseServiceTests()
        {
            ReadEngineTests.UseLog();
            // The lock on typeof(ReadEngineTests) keeps another piece of code that takes the same
            // lock from swapping GetInstanceFun between this read and this write.
            lock (typeof(ReadEngineTests))
            {
                // The resolver that was installed before is kept, so every type missing from
                // Services still resolves as it did.
                var previous = global::Monitor.Ioc.Ioc.GetInstanceFun;
                // Registered once here, so every service built in these tests resolves this
                // factory from Services.
                Services[typeof(LogFactory)] = new LogFactory();
                global::Monitor.Ioc.Ioc.GetInstanceFun = (type, key) =>
                {
                    object service;
                    // Register changes the dictionary under the same lock, so a lookup never sees
                    // it part-way through a change.
                    lock (Services)
                    {
                        if (Services.TryGetValue(type, out service))
                            return service;
                    }
                    // A miss passes both the type and the key on. A hit ignores the key, so each
                    // registered type has exactly one instance whatever key is asked for.
                    return previous(type, key);
                };
            }
        }

        /// <summary>
        /// Maps every given type to the same instance. A later registration of a type replaces the
        /// earlier one, so the services that the most recent Compose built are the ones resolved.
        /// </summary>
        internal static void Register(object service, params Type[] types)
        {
            lock (Services)
            {
                foreach (Type type in types)
                    Services[type] = service;
            }
        }

        /// <summary>Connects, saves one screen of the two receiving cards (and of more, when given) and composes the services.</summary>
        static ScreenInfoService Compose(out SenderInfoService senders, params ScanBoardRegionInfo[] more)
        {
            // Connects to the simulated controller built from Settings and returns the proxy the
            // screen is written through.
            IServiceProxy proxy = ReadEngineTests.Connect("baseservice", Com, Settings);
            // Two 64×32 boards side by side: ConnectIndex 0 at X 0 and ConnectIndex 1 at X 64. Any
            // extra boards are appended as further columns. For example, one at X 128 makes the
            // row three boards long.
            SaveScreen(proxy, new[] { new ScanBoardRegionInfo { Width = 64, Height = 32 },
                new ScanBoardRegionInfo { ConnectIndex = 1, X = 64, Width = 64, Height = 32, ColIndexInScreen = 1 } }.Concat(more).ToArray());

            // The sender service comes first, because the screen service takes it in its
            // constructor.
            senders = new SenderInfoService();
            // Registering under the interfaces as well lets the other services reach this instance
            // through Ioc.
            Register(senders, typeof(SenderInfoService), typeof(ISenderRead), typeof(ISenderInfoGet));
            var screens = new ScreenInfoService(senders);
            Register(screens, typeof(ScreenInfoService), typeof(IScreenInfoRead), typeof(IScreenInfoGet));
            // Registered last, after the screen service it reads through is in place.
            var fix = new ScreenFixInfoService();
            // the fixed info lives in the process-wide cache: start as a new Monitor would
            fix.ClearALLScreenFixInfoCache();
            Register(fix, typeof(ScreenFixInfoService), typeof(IScreenFixInfoGet), typeof(IScreenFixInfoRead));
            return screens;
        }

        /// <summary>Saves one screen of the boards (one row) on the port's sending card.</summary>
        static void SaveScreen(IServiceProxy proxy, ScanBoardRegionInfo[] boards)
        {
            // The grid is sized before it is filled: boards.Length columns and one row.
            var screen = new StandardLEDDisplayInfo();
            screen.SetScreenSbColsAndRows((ushort)boards.Length, 1);
            for (int i = 0; i < boards.Length; i++)
                screen[i, 0] = boards[i];
            var saved = new ManualResetEventSlim();
            // The save finishes through its callback, which sets the event. The graphics size and
            // the MCTRL300 card type are fixed for every saved screen.
            new ScreenInfoAccessor((ILCTServerBaseProxy)proxy.GetRealProxy(), NSCardType.MCTRL300, Com).SaveDviScreenInfoToHW(
                new GraphicsDVIPortInfo { GraphicsWidth = 1920, GraphicsHeight = 1080 }, new List<ILEDDisplayInfo> { screen }, (s, e) => saved.Set());
            // Fails the test if the save's callback has not come within five seconds.
            Assert.True(saved.Wait(5000));
        }

        static ScreenAddress ReadScreen(ScreenInfoService screens)
        {
            // Reads every screen again first. Single then requires exactly one screen in the
            // system and throws otherwise.
            screens.ReadALLScreen();
            return screens.GetSystemScreens().Single().Address;
        }

        /// <summary>
        /// With the default general value of -1 the type is only turned on, with mode None. Any
        /// value of 0 or more uses mode General with that value. For example, Param(FanSpeed, 2)
        /// gives General with 2, and Param(OpenDoor) gives None.
        /// </summary>
        static MonitorReadTypeConfig.ParameterConfig Param(SystemMonitorType type, int general = -1)
        {
            return new MonitorReadTypeConfig.ParameterConfig { ReadType = type, ReadEnable = true, GeneralExtendedValue = general,
                ParameterModel = general < 0 ? MonitorReadTypeConfig.ParameterConfigMode.None : MonitorReadTypeConfig.ParameterConfigMode.General };
        }

        /// <summary>One monitoring read of the screen, as the cycle reader starts it.</summary>
        static ScreenMonitorData ReadMonitor(ScreenAddress address, List<SystemMonitorType> readTypes, params MonitorReadTypeConfig.ParameterConfig[] config)
        {
            // The address given here is given again in the full reader configuration below.
            var service = new ScreenMonitorService(new ScreenMonitorServiceConfig { Address = address });
            var done = new ManualResetEventSlim();
            // The handler is attached before the read starts, so a quick completion is not missed.
            service.OnScreenMonitorComplate += (s, e) => done.Set();
            // FailCount 1 and the given read types and parameters make up the whole configuration
            // of this one read.
            service.InitReader(new ScreenMonitorServiceConfig
            {
                Address = address,
                FailCount = 1,
                ReadTypes = readTypes,
                ReadConfig = new MonitorReadTypeConfig(address) { ConfigTable = config.ToList() }
            });
            // ReadMonitor only starts the read. The data is taken once the completion event has
            // come, within ten seconds.
            Assert.True(service.ReadMonitor());
            Assert.True(done.Wait(10000));
            ScreenMonitorData data = service.GetMonitor();
            // Disposed only after GetMonitor has returned the data.
            service.Dispose();
            return data;
        }

        static Dictionary<SystemMonitorType, MonitorItem> Board(ScreenMonitorData data, int index)
        {
            // Picks one receiving card's table by its ConnectIndex. It throws when no card, or
            // more than one card, has that index.
            return data.ScanBDMonitors.Single(m => m.Address.SrcRegionInfo.ConnectIndex == index).ScanBDMonitorTables;
        }

        [Fact]
        public void SendersAreReadAndGoOfflineWithTheirPort()
        {
            SenderInfoService senders;
            Compose(out senders);
            // Both sending cards of the port are expected, each online and OK, and each reporting
            // the first sender's serial 2501.
            senders.ReadSenderInfos();
            List<SenderMonitor> read = senders.GetSenderMonitors().OrderBy(m => m.Address.SenderIndex).ToList();
            Assert.Equal(new byte[] { 0, 1 }, read.Select(m => m.Address.SenderIndex));
            Assert.All(read, m => Assert.True(m.OnLineState == OnLineState.Online && m.WorkState == WorkStatusType.OK && m.FirstSenderSN == "2501"));
            // Link 0 is port 0. Sending card 0 has boards there and sending card 1 has nothing,
            // which gives Linked and UnLinked.
            Assert.Equal(LinkState.Linked, read[0].Links[0]);
            Assert.Equal(LinkState.UnLinked, read[1].Links[0]);

            SenderOnLineEventArgs offline = null;
            senders.OnSenderOffLine += (s, e) => offline = e;
            // Connecting to another simulated controller on COM26 is expected to take both COM25
            // senders offline.
            ReadEngineTests.Connect("baseservice-gone", "COM26", "<Com Name='COM26'><Sender SN='2601' ModuleID='4355'/></Com>");
            // Polls until an offline event has named COM25.
            SimulatedServer.WaitFor(() => offline != null && offline.Addresss.Any(a => a.Com == Com));
            Assert.Equal(new byte[] { 0, 1 }, offline.Addresss.Where(a => a.Com == Com).Select(a => a.SenderIndex).OrderBy(i => i));
            Assert.All(new byte[] { 0, 1 }, i => Assert.Equal(OnLineState.Offline, senders.GetSenderMonitor(new SenderAddress(Com, i)).OnLineState));
        }

        [Fact]
        public void ScreensAreFoundFromTheSendersAndTheirChangesAnnounced()
        {
            SenderInfoService senders;
            ScreenInfoService screens = Compose(out senders);
            var changes = new List<ScreenChangeEventArgs>();
            // Attached before the first read, so the screen's appearance is the first and only
            // change recorded.
            screens.OnScreenChange += (s, e) => changes.Add(e);
            ScreenAddress address = ReadScreen(screens);
            Assert.Equal(address, changes.Single().AddAddress.Single());
            Assert.Equal("2501", address.FirstSenderSN);
            // The two boards are read in ConnectIndex order, both behind sending card 0.
            Assert.Equal(new ushort[] { 0, 1 }, screens.GetSystemScanBDInfo(address).ScanBDReadAddress.Select(b => b.SrcRegionInfo.ConnectIndex));
            Assert.Equal(new byte[] { 0 }, screens.GetSystemSenderInfo(address).SenderAddresses.Select(a => a.SenderIndex));
            // The model 4355 is the ModuleID given in Settings.
            Assert.Equal(4355, screens.GetStstemScreen(address).Senders.Single().ModelID);

            // Saving a single board over the screen gives the second read a change of the same
            // address, not a new screen, and leaves it one board.
            SaveScreen(ServiceProxyManager.ProxtManager.GetProxy(), new[] { new ScanBoardRegionInfo { Width = 64, Height = 32 } });
            screens.ReadALLScreen();
            Assert.Equal(address, changes[1].ChangeAddress.Single());
            Assert.Empty(changes[1].AddAddress);
            Assert.Single(screens.GetSystemScanBDInfo(address).ScanBDReadAddress);
        }

        [Fact]
        public void FixedInfoIsReadFromTheScreensBoardsAndKeptUntilCleared()
        {
            SenderInfoService senders;
            ScreenAddress address = ReadScreen(Compose(out senders));
            // Both services are taken from Services, where Compose registered them.
            var fix = (ScreenFixInfoService)Services[typeof(ScreenFixInfoService)];
            var boards = ((ScreenInfoService)Services[typeof(ScreenInfoService)]).GetSystemScanBDInfo(address).ScanBDReadAddress;
            var accesser = new SmartBrightAccesser();
            // Brightness 150 is written to every board. The fixed info then reports 150 for the
            // screen, together with the boards' chip type.
            Assert.All(boards, b => Assert.True(accesser.SetBrightValue(b.SrcRegionInfo, new Monitor.HWAccesser.Common.SmartBright.GlobalBrightHW(150))));
            Assert.Equal(150, fix.GetScreenDefineFixInfo(address).Property.Brightness);
            ChipType chip;
            Assert.True(fix.GetScreenChipType(address, out chip));
            Assert.Equal(ChipType.CHIP_2053, chip);

            // Only board 1 is set to 90. The cached fixed info still answers 150 until
            // ClearScreenFixInfoCache makes the next call read the board again.
            Assert.True(accesser.SetBrightValue(boards[1].SrcRegionInfo, new Monitor.HWAccesser.Common.SmartBright.GlobalBrightHW(90)));
            Assert.Equal(150, fix.GetScreenScanBDFixInfo(address, boards[1]).Property.Brightness);
            fix.ClearScreenFixInfoCache(address);
            Assert.Equal(90, fix.GetScreenScanBDFixInfo(address, boards[1]).Property.Brightness);
        }

        [Fact]
        public void OneMonitoringReadOfAScreenGivesItsSendersAndReceivingCards()
        {
            SenderInfoService senders;
            ScreenAddress address = ReadScreen(Compose(out senders));
            // Only the current temperature is asked for as a read type. The other values come from
            // the parameter table: fans with general value 1, door, temperature and bit errors.
            ScreenMonitorData data = ReadMonitor(address, new List<SystemMonitorType> { SystemMonitorType.TemperatureCurrent },
                Param(SystemMonitorType.FanSpeed, 1), Param(SystemMonitorType.OpenDoor), Param(SystemMonitorType.Temperature), Param(SystemMonitorType.OutDoorScanBDBitErrorState));

            ScreenSenderMonitor sender = data.SenderMointors.Single();
            Assert.Equal(DeviceWorkStateType.OK, ((SenderWorkState)sender.SenderMonitorTables[SystemMonitorType.SenderWorkStatus]).WorkState);
            // Only the first two ports are compared: port 0 with boards is Linked, and port 1 is
            // Unlinked.
            Assert.Equal(new[] { PortLinkState.Linked, PortLinkState.Unlinked }, ((SenderPortLink)sender.SenderMonitorTables[SystemMonitorType.SenderPortLinkState]).PortLinks.Take(2).ToArray());

            var first = Board(data, 0);
            Assert.Equal(25f, ((ScanBDTemperature)first[SystemMonitorType.ScanBDTemperature]).Value.Value);
            Assert.Equal(10000u, ((ScanBDBitErrorState)first[SystemMonitorType.ScanBDErrorCode]).Value.BitCount);
            Assert.Equal(30f, ((MonitorExCardTemperature)first[SystemMonitorType.MonitorExCardTemperature]).Value.Value);
            // A fan general value of 1 gives one fan value here. A value of 2 in the next test
            // gives two.
            Assert.Equal(new[] { 1200 }, ((FanSpeedStatus)first[SystemMonitorType.FanSpeed]).FanSpeed.FanSpeeds);
            Assert.True(((DoorStatus)first[SystemMonitorType.DoorStatus]).IsOpen);
            var second = Board(data, 1);
            Assert.Equal(20f, ((ScanBDTemperature)second[SystemMonitorType.ScanBDTemperature]).Value.Value);
            // The second board has no monitoring card, so its monitoring card is reported NoFind.
            Assert.Equal(DeviceWorkStateType.NoFind, ((MonitorExCardWorkStatus)second[SystemMonitorType.MonitorExCardWorkStatus]).WorkState);
        }

        [Fact]
        public void MonitoringCardValuesFollowTheirSettingsAndItsFlatCablesAreDecoded()
        {
            SenderInfoService senders;
            ScreenAddress address = ReadScreen(Compose(out senders));
            // An advanced per-card setting: value 0 for receiving card 0-0-1 only. The first card
            // has no entry here, yet the assertions expect it read as OK.
            var off = Param(SystemMonitorType.MonitorCardEx);
            off.ParameterModel = MonitorReadTypeConfig.ParameterConfigMode.AdvanceExtendedMode;
            off.AdvanceExtendedConfigs = new List<MonitorReadTypeConfig.ParameterAdvanceExtended> { new MonitorReadTypeConfig.ParameterAdvanceExtended
                { ReceiveCardId = MonitorReadTypeConfig.ParameterAdvanceExtended.CreateReceiveCardID(0, 0, 1), ParameterValues = new List<int> { 0 } } };
            // No plain read types are given, so everything read comes from the parameter table.
            // The fan general value 2 gives two fan values and the voltage value 3 gives three
            // voltages.
            ScreenMonitorData data = ReadMonitor(address, new List<SystemMonitorType>(), off, Param(SystemMonitorType.FanSpeed, 2), Param(SystemMonitorType.FlatCable),
                Param(SystemMonitorType.MonitorVoltage, 3));

            var first = Board(data, 0);
            Assert.Equal(DeviceWorkStateType.OK, ((MonitorExCardWorkStatus)first[SystemMonitorType.MonitorCardEx]).WorkState);
            Assert.Equal(new[] { 1200, 0 }, ((FanSpeedStatus)first[SystemMonitorType.FanSpeed]).FanSpeed.FanSpeeds);
            // Three voltage values for general value 3: 12 V on the first, and 0 on the other two.
            Assert.Equal(new[] { 12f, 0f, 0f }, ((MonitorExCardMonitorVoltage)first[SystemMonitorType.MonitorVoltage]).Values.VoltageValues.Select(v => v.Value));
            SoketRowLineInfo socket = ((MonitorExCardFlatCableState)first[SystemMonitorType.FlatCable]).SoketRowLineStatusList.Single();
            Assert.Equal(new[] { false, true }, socket.RGBStatusList.Select(g => g.IsRedOk));
            Assert.Equal(new[] { true, false }, socket.RGBStatusList.Select(g => g.IsGreenOk));
            Assert.True(socket.IsABCDOk && socket.IsLatchOk && socket.IsOEOk);
            // The clock line is the one reported broken, while the address, latch and OE lines are
            // fine.
            Assert.False(socket.IsDCLKOk);
            // switched off for the second card: unknown, and nothing of the card is reported
            var second = Board(data, 1);
            Assert.Equal(DeviceWorkStateType.Unknown, ((MonitorExCardWorkStatus)second[SystemMonitorType.MonitorCardEx]).WorkState);
            // The switched-off card's table has no fan entry at all, rather than a zero.
            Assert.False(second.ContainsKey(SystemMonitorType.FanSpeed));
        }

        [Fact]
        public void HubAndSmartModuleValuesAreReadWhenTheScreenHasThem()
        {
            SenderInfoService senders;
            ScreenAddress address = ReadScreen(Compose(out senders));
            // The Smart and SmartModel read types turn on the hub and smart-module reads. The
            // parameters choose the hub fan, smoke and the module values.
            ScreenMonitorData data = ReadMonitor(address, new List<SystemMonitorType> { SystemMonitorType.Smart, SystemMonitorType.SmartModel },
                Param(SystemMonitorType.MonitorHUBFanSpeed, 2), Param(SystemMonitorType.MonitorHUBSmoke), Param(SystemMonitorType.OutDoorSmartModuleORWorkStatus),
                Param(SystemMonitorType.OutDoorSmartModuleORTemperature), Param(SystemMonitorType.OutDoorSmartModuleORlFlatCableStatus));

            var first = data.ScanBDMonitors.Single(m => m.Address.SrcRegionInfo.ConnectIndex == 0);
            Assert.Equal(DeviceWorkStateType.Work, ((MonitorHUBWorkStatus)first.ScanBDMonitorTables[SystemMonitorType.MonitorHUBWorkStatus]).WorkState);
            Assert.Equal(new[] { 1000, 0, 0, 0 }, ((FanSpeedStatus)first.ScanBDMonitorTables[SystemMonitorType.MonitorHUBFanSpeed]).FanSpeed.FanSpeeds);
            Assert.True(((SmokeState)first.ScanBDMonitorTables[SystemMonitorType.MonitorHUBSmoke]).IsAlarm);
            Assert.Equal(25f, ((ScanBDTemperature)first.ScanBDMonitorTables[SystemMonitorType.ScanBDTemperature]).Value.Value);

            var modules = first.SmartModelMonitorTables;
            // One value per smart module, in module order: the first works and the second does
            // not.
            Assert.Equal(new[] { DeviceWorkStateType.Work, DeviceWorkStateType.NotWork }, modules[SystemMonitorType.SmartModelWorkState].Select(m => ((SmartModelWorkStatus)m).WorkState).ToArray());
            Assert.Equal(30f, ((SmartModelTemperature)modules[SystemMonitorType.SmartModelTemperature][0]).Value.Value);
            Assert.Equal(64, modules[SystemMonitorType.SmartModelTemperature][1].LocationInfo.StartX);
            var lines = ((SmartModelFlatCableStatus)modules[SystemMonitorType.SmartModelFlatCableStatus][0]).MuduleRowLineStatus.RGBStatus;
            // the first module's group bytes AA BB and CC DD: green broken in the first group, blue in the second
            Assert.Equal(new[] { true, true }, lines.Select(g => g.IsRedOk));
            Assert.Equal(new[] { false, true }, lines.Select(g => g.IsGreenOk));
            Assert.Equal(new[] { true, false }, lines.Select(g => g.IsBlueOk));
            // Board 1 has no smart modules, so its module tables are empty, not missing.
            Assert.Empty(data.ScanBDMonitors.Single(m => m.Address.SrcRegionInfo.ConnectIndex == 1).SmartModelMonitorTables);
        }

        [Fact]
        public void ASenderWithoutReadingIsReportedOffline()
        {
            SenderInfoService senders;
            // a board the screen puts behind sending card 2, which the port does not have
            ScreenAddress address = ReadScreen(Compose(out senders, new ScanBoardRegionInfo { SenderIndex = 2, X = 128, Width = 64, Height = 32, ColIndexInScreen = 2 }));
            // No read types and no parameters: only the sending cards' own state is looked at.
            ScreenMonitorData data = ReadMonitor(address, new List<SystemMonitorType>());

            // The extra board puts sending card 2 into the screen. With nothing to read there, it
            // gets Error with a failed read, no port links and an invalid DVI state.
            ScreenSenderMonitor missing = data.SenderMointors.Single(m => m.Address.SenderIndex == 2);
            var work = (SenderWorkState)missing.SenderMonitorTables[SystemMonitorType.SenderWorkStatus];
            Assert.Equal(DeviceWorkStateType.Error, work.WorkState);
            Assert.Equal(ReadResultStateType.Fail, work.ReadResultState);
            Assert.Empty(((SenderPortLink)missing.SenderMonitorTables[SystemMonitorType.SenderPortLinkState]).PortLinks);
            Assert.False(((DVIStateValue)missing.SenderMonitorTables[SystemMonitorType.SenderDVIState]).IsValid);
            // Sending card 0 is still OK beside the failed one.
            Assert.Equal(DeviceWorkStateType.OK, ((SenderWorkState)data.SenderMointors.Single(m => m.Address.SenderIndex == 0).SenderMonitorTables[SystemMonitorType.SenderWorkStatus]).WorkState);
        }

        [Fact]
        public void SpotCheckReportsEachBoardsErrorPoints()
        {
            SenderInfoService senders;
            ScreenAddress address = ReadScreen(Compose(out senders));
            // The detection configuration is written to the path the accesser reads from. The
            // folder is created first so that the save has somewhere to write.
            var accesser = new SpotCheckAccesser();
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(accesser.PointDetectConfigFileName));
            var program = new Nova.GigabitController.ProgramConfig { PointDetectConfigDict = new Nova.Xml.Serialization.SerializableDictionary<string, PointDetectConfig>() };
            // One detection setting, keyed by port, sending card 0 and chip 2053: BLightRGLight
            // with threshold 10.
            program.PointDetectConfigDict.Add(PointDetectConfig.GetKey(Com, 0, ChipType.CHIP_2053), new PointDetectConfig { DetectType = DetectPointType.BLightRGLight, DetectThreshold = 10 });
            Assert.True(Nova.GigabitController.ProgramConfig.SaveConfigFile(accesser.PointDetectConfigFileName, program));
            // board 0-0-1: one red error point at (3, 4)
            IServiceProxy proxy = ServiceProxyManager.ProxtManager.GetProxy();
            // Written straight to board 0-0-1 through the shared proxy before the check, so that
            // the check finds its error point.
            proxy.WriteDataSynchronize(new SdkWriteRequestData { COM = Com, Device = DeviceType.ScanBD, SenderIndex = 0, PortIndex = 0, ConnextIndex = 1, Address = 0x04110000,
                WriteData = new byte[] { 1, 0, 0, 0, 0, 0, 0, 0, 3, 0, 4, 0 }, WriteLength = 12, MaxWaitTime = 200 });

            var service = new ScreenSpotCheakService();
            // The screen has to be initialised and supported before a check is started.
            Assert.True(service.InitCheak(address));
            Assert.True(service.IsSupportSpotCheak());
            var boards = new List<ScanBDSpotCheakResult>();
            ScreenSpotCheakData screen = null;
            // Both handlers are attached before CheakScreen. The assertions right after it returns
            // rely on both events having fired by then.
            service.OnScreenScanBDCheakComplate += (s, e) => boards.Add(e.CheakResult);
            service.OnScreenCheakComplate += (s, e) => screen = e.ScreenSpotCheak;
            Assert.True(service.CheakScreen());

            // One result per board: two boards in the screen.
            Assert.Equal(2, boards.Count);
            Assert.Equal(SpotCheakDataType.HumMonitor, screen.SpotCheakDataType);
            // Single requires that only one board reports error points, and that board is
            // ConnectIndex 1.
            ScanBDSpotCheakData bad = screen.CheakResults.Single(r => r.CheakData.ScanSpotCheakCount.TotalErrorPointCount > 0);
            Assert.Equal(1, bad.Address.SrcRegionInfo.ConnectIndex);
            Assert.Equal(1, bad.CheakData.ScanSpotCheakCount.RedErrorCount);
            Assert.Equal(new System.Drawing.Point(3, 4), bad.CheakData.ModelSpotCheakErrors.Single().ErrorPointLocationDIC.Keys.Single());
        }

        [Fact]
        public void BrightnessIsSetOnEveryBoardAndReadBackWithTheAmbientLight()
        {
            SenderInfoService senders;
            ScreenInfoService screens = Compose(out senders);
            ScreenAddress address = ReadScreen(screens);
            var bright = new Monitor.BLL.BaseService.Bright.ScreenBrightOperateBaseService();
            // Initialised with the screen's sending cards and boards, which it writes the
            // brightness to.
            bright.Init(address, screens.GetSystemSenderInfo(address), screens.GetSystemScanBDInfo(address));
            // Sets 90 on the boards, followed by the brightness heartbeat.
            Assert.True(bright.SetScreenBrightValue(90));
            Assert.True(bright.SetScreenBrightHeartbeat());

            // A separate reader for the same address has to find the 90 that was written.
            var reader = new Monitor.BLL.BaseService.Brightness.ScreenBrightbessService(address);
            Assert.Equal(90, reader.ReadScreenBrightValue());
            // Three sensors: one on sending card 0, one on port 1's function card, and one with
            // SensorIndex 1, which is expected to give no valid value.
            var light = reader.ReadEnvironmentBrightValue(new List<SensorLocation>
            {
                new SensorLocation { IsEnable = true, LocationType = SensorLocationType.LightSensorOnSender, COM = Com },
                new SensorLocation { IsEnable = true, LocationType = SensorLocationType.LightSensorOnFuncCardInPort, COM = Com, PortIndex = 1 },
                new SensorLocation { IsEnable = true, LocationType = SensorLocationType.LightSensorOnSender, COM = Com, SensorIndex = 1 },
            });
            Assert.Equal(new[] { true, true, false }, light.Select(l => l.EnvironmentValue.IsValid));
            // Only the two valid readings count: (300 + 500) / 2 = 400 lx.
            Assert.Equal(400f, reader.CalcEnvironmentBrightValueInfos(light));
        }

        static Monitor.BLL.BaseService.SmartBright.LightSensorServiceContext SensorContext(params Monitor.HWAccesser.Common.SmartBright.PeripheralsLocation[] sensors)
        {
            // The serial 2501 maps to this port, so sensors named by first-sender serial are read
            // here.
            return new Monitor.BLL.BaseService.SmartBright.LightSensorServiceContext
            {
                SnAndComMappingDict = new Dictionary<string, string> { { "2501", Com } },
                AutoBrightMappingList = new List<Monitor.HWAccesser.Common.SmartBright.DisplayAutoBrightMapping>
                {
                    new Monitor.HWAccesser.Common.SmartBright.DisplayAutoBrightMapping { EnvironmentBright = 0, DisplayBright = 20 },
                    new Monitor.HWAccesser.Common.SmartBright.DisplayAutoBrightMapping { EnvironmentBright = 400, DisplayBright = 80 }
                },
                OpticalFailureInfo = new Monitor.HWAccesser.Common.SmartBright.OpticalProbeFailureInfo { IsEnable = true, BrightnessValue = 35 },
                UseLightSensorList = sensors.ToList(),
                SmartBrightFeatures = new SmartBrightFeatures { AutoBrightReadLuxCnt = 2 }
            };
        }

        [Fact]
        public void LightSensorsGiveTheBrightnessOfTheirMappingOnceTheirWindowIsFull()
        {
            SenderInfoService senders;
            Compose(out senders);
            var onSender = new Monitor.HWAccesser.Common.SmartBright.PeripheralsLocation { IsEable = true, FirstSenderSN = "2501",
                SensorType = Monitor.HWAccesser.Common.SmartBright.PeripheralsType.LightSensorOnSender };
            var onCard = new Monitor.HWAccesser.Common.SmartBright.PeripheralsLocation { IsEable = true, FirstSenderSN = "2501", PortIndex = 1,
                SensorType = Monitor.HWAccesser.Common.SmartBright.PeripheralsType.LightSensorOnFuncCardInPort };
            var service = new Monitor.BLL.BaseService.SmartBright.LightSensorService();
            service.Init(SensorContext(onSender, onCard), new Log4netService("Tests"));
            double percent;
            bool failed;
            service.UpdatelightSensor();
            // After one update the window is not yet full, so no percentage is given.
            Assert.False(service.GetAutoBrihtPercent(out percent, out failed));
            service.UpdatelightSensor();
            Assert.True(service.GetAutoBrihtPercent(out percent, out failed));
            // 300 lx and 500 lx average 400 lx, which the table maps to 80 %
            Assert.Equal(80, percent);
            Assert.False(failed);

            // no sensor answers: the configured failure brightness
            var dark = new Monitor.BLL.BaseService.SmartBright.LightSensorService();
            // A sensor on sending card 1 is expected to give no reading.
            dark.Init(SensorContext(new Monitor.HWAccesser.Common.SmartBright.PeripheralsLocation { IsEable = true, FirstSenderSN = "2501", SenderIndex = 1 }), new Log4netService("Tests"));
            dark.UpdatelightSensor();
            // Two updates fill the window of two, so a result is given, marked as failed.
            dark.UpdatelightSensor();
            Assert.True(dark.GetAutoBrihtPercent(out percent, out failed));
            // 35 is the OpticalFailureInfo brightness from SensorContext.
            Assert.Equal(35, percent);
            Assert.True(failed);
        }

        static SmartBrightConfig SmartConfig(ScreenAddress address, params OneSmartBrightConfig[] slots)
        {
            // Brightness switched on, adjusting every 60, three lux reads per window, and smart
            // brightness enabled. There is no mapping and one enabled sensor location with nothing
            // else set. The given slots follow.
            return new SmartBrightConfig
            {
                Address = address,
                BrightHWExecType = Monitor.HWAccesser.Common.SmartBright.BrightnessHWExecType.On,
                SmartBrightFeatures = new SmartBrightFeatures { AutoAdjustPeriod = 60, AutoBrightReadLuxCnt = 3, IsSmartEnable = true },
                AutoBrightFeatures = new AutoBrightFeatures
                {
                    AutoBrightMappingList = new List<Monitor.HWAccesser.Common.SmartBright.DisplayAutoBrightMapping>(),
                    UseLightSensorList = new List<Monitor.HWAccesser.Common.SmartBright.PeripheralsLocation> { new Monitor.HWAccesser.Common.SmartBright.PeripheralsLocation { IsEable = true } },
                    OpticalFailureInfo = new Monitor.HWAccesser.Common.SmartBright.OpticalProbeFailureInfo(),
                    SmartBrightNightMode = new SmartBrightNightMode()
                },
                OneSmartBrightConfigs = slots.ToList()
            };
        }

        static OneSmartBrightConfig Slot(DateTime start, float percent)
        {
            // A fixed-brightness slot that is enabled and starts at the given time.
            return new OneSmartBrightConfig { StartTime = start, IsConfigEnable = true, BrightPercent = percent,
                ScheduleType = Monitor.HWAccesser.Common.SmartBright.SmartBrightAdjustType.FixBright };
        }

        [Fact]
        public void SmartBrightnessSettingsAreSavedToTheSendingCardsAndReadBack()
        {
            SenderInfoService senders;
            ScreenInfoService screens = Compose(out senders);
            ScreenAddress address = ReadScreen(screens);
            var operate = new Monitor.BLL.BaseService.SmartBright.SmartBrightConfigOperate();
            SmartBrightConfig config = SmartConfig(address, Slot(DateTime.Today.AddHours(8), 60));
            // These features replace SmartConfig's 60 and 3 before the save. Reading back 120 and
            // 5 shows they were written, not taken from defaults.
            config.SmartBrightFeatures = new SmartBrightFeatures { AutoAdjustPeriod = 120, AutoBrightReadLuxCnt = 5, IsBrightGradualEnable = true };
            Assert.True(operate.SaveConfigToHW(screens.GetSystemSenderInfo(address), config));

            SmartBrightConfig back = operate.ReadConfigFromHW(address, screens.GetSystemSenderInfo(address));
            Assert.Equal(Monitor.HWAccesser.Common.SmartBright.BrightnessHWExecType.On, back.BrightHWExecType);
            OneSmartBrightConfig slot = back.OneSmartBrightConfigs.Single();
            Assert.Equal(8, slot.StartTime.Hour);
            Assert.Equal(60f, slot.BrightPercent);
            // The saved sensor location had no serial or port. The read-back one is expected to
            // name 2501 and the port.
            Assert.Equal("2501", back.AutoBrightFeatures.UseLightSensorList.Single().FirstSenderSN);
            Assert.Equal(Com, back.AutoBrightFeatures.UseLightSensorList.Single().CommPort);
            Assert.Equal(new[] { 120, 5 }, new[] { back.SmartBrightFeatures.AutoAdjustPeriod, back.SmartBrightFeatures.AutoBrightReadLuxCnt });
            Assert.True(back.SmartBrightFeatures.IsBrightGradualEnable);
        }

        [Fact]
        public void TheTimeOfDaySlotSetsItsBrightnessOnce()
        {
            // No hardware is involved here: the service works only through the two functions given
            // to InitFunction.
            var address = new ScreenAddress("2501", 0);
            int beats = 0;
            var values = new List<byte>();
            var service = new SmartBrightService();
            // The first function counts heartbeats. The second records each brightness value under
            // a lock, since the two may run on other threads.
            service.InitFunction(a => { Interlocked.Increment(ref beats); return true; }, (a, gradual, value) => { lock (values) values.Add(value); return true; });
            // the slot that began an hour ago lasts until the next one, in an hour
            service.UpdateSmartBrightConfig(SmartConfig(address, Slot(DateTime.Now.AddHours(1), 80), Slot(DateTime.Now.AddHours(-1), 40)));
            // The first elapsed pass is run by hand. WaitFor then keeps calling the handler until
            // three heartbeats have been counted.
            service.ElapsedHandler();
            SimulatedServer.WaitFor(() => beats >= 3, retry: service.ElapsedHandler);
            // Exactly one value: the 40 % slot's brightness, set once although the handler ran at
            // least three times.
            Assert.Equal(new[] { BrightValueHelper.BrightPercentToValue(40) }, values);
        }

        [Fact]
        public void GammaCurvesBecomeTablesForTheCards()
        {
            // Argument 22 gives gamma 2.2 over 256 entries from 0 to 65535. For example, entry 128
            // is 65535 × (128/255)^2.2, about 14386, rounded.
            int[] curve = new Monitor.BLL.BaseService.SmartBright.GammaService().GetGamma(22);
            Assert.Equal(256, curve.Length);
            Assert.Equal(new[] { 0, (int)Math.Round(65535 * Math.Pow(128 / 255.0, 2.2)), 65535 }, new[] { curve[0], curve[128], curve[255] });
            byte[] table = Monitor.BLL.BaseService.SmartBright.GammaServiceHelper.GetGammaTable(curve);
            // Two bytes per entry make the table 512 bytes long, so Skip(510) leaves the last
            // entry, 65535, as FF FF.
            Assert.Equal(new byte[] { 0xFF, 0xFF }, table.Skip(510));
            string file = System.IO.Path.Combine(SimulatedServer.Folder, "gamma", "gamma22.bin");
            // The saved file has to hold exactly the table's bytes.
            Assert.True(Monitor.BLL.BaseService.SmartBright.GammaServiceHelper.SaveGammaTableToFile(table, file));
            Assert.Equal(table, System.IO.File.ReadAllBytes(file));
        }
    }
}
