/*
 * Exercises the Monitor.HWAccesser accessers against the simulated server, using one port, COM22,
 * and the registers preset in Settings. Each test first calls Connect, which loads Settings
 * through ReadEngineTests.Connect. It then drives an accesser and checks the result, either
 * through the accesser's own read or by reading registers directly with Read. Most accessers here
 * are built without a proxy argument, while Read and ScreenInfoAccessor are given the connected
 * proxy. Missing cards or sensors are used on purpose to check the failure results: false, null or
 * invalid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Monitor.HWAccesser;
using Monitor.HWAccesser.Common;
using Monitor.HWAccesser.Common.SmartBright;
using Nova.GigabitController;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using Nova.LCT.Message.Client;
using Nova.Xml.Serialization;
using ServerProxy;
using Xunit;
using DisplaySmartBrightEasyConfigBase = Monitor.HWAccesser.Common.SmartBright.DisplaySmartBrightEasyConfigBase;
using OneSmartBrightEasyConfig = Monitor.HWAccesser.Common.SmartBright.OneSmartBrightEasyConfig;

namespace Embedded.Tests
{
    /// <summary>The monitoring hardware accessers (Monitor.HWAccesser) against a simulated controller on COM22.</summary>
    [Collection("simulated server")]
    public class HWAccesserTests
    {
        /// <summary>
        /// Used both in the settings XML and in every address below, so the two must stay the same.
        /// </summary>
        const string Com = "COM22";

        /// <summary>
        /// Sending card 0: two receiving cards on port 0, two function cards on port 1; sending
        /// card 1: one receiving card. Sending card 0 reports 60 Hz, DVI, PCB 3, MCU 1.0.2.5, 300 lx;
        /// function card 0 of port 1 has 500 lx at sensor 0; the function card 1 on the serial port
        /// 600 lx at sensor 1; receiving card 0-0-0 brightness 200 and one red error point at (3, 4).
        /// </summary>
        static readonly string Settings =
            "<Com Name='COM22'><Sender SN='2201' ModuleID='4355'><ScanBoards Port='0' Count='2'/><FunctionCards Port='1' Count='2'/></Sender>" +
            "<Sender SN='2202' ModuleID='4355'><ScanBoards Port='0' Count='1'/></Sender></Com>" +
            ReadEngineTests.Register(Com, 0, 0, 0, 0, 0x01000210, "3C 80") +
            ReadEngineTests.Register(Com, 0, 0, 0, 0, 0x01000220, "44 56 49") +
            ReadEngineTests.Register(Com, 0, 0, 0, 0, 0x01000230, "03") +
            ReadEngineTests.Register(Com, 0, 0, 0, 0, 0x0100A000, "01 00 02 05") +
            ReadEngineTests.Register(Com, 0, 0, 0, 0, 0x01000200, "2C 01 00 80") +
            ReadEngineTests.Register(Com, 2, 0, 1, 0, 0x08000200, "80 F4 01") +
            ReadEngineTests.Register(Com, 0, 0, 0, 0, 0x08101204, "80 58 02") +
            ReadEngineTests.Register(Com, 1, 0, 0, 0, 0x02000001, "C8") +
            ReadEngineTests.Register(Com, 1, 0, 0, 0, 0x04110000, "01 00 00 00 00 00 00 00 03 00 04 00");

        /// <summary>
        /// The static constructor runs once, before the first test of the class uses it.
        /// </summary>
        static HWAccesserTests()
        {
            ReadEngineTests.UseLog();
        }

        static IServiceProxy Connect()
        {
            // "hwaccesser" names this class's settings file, separate from the other test classes.
            return ReadEngineTests.Connect("hwaccesser", Com, Settings);
        }

        static ScanBDReadRegionAddress Region(int sender, int port, int index)
        {
            return new ScanBDReadRegionAddress(Com, (byte)sender, (byte)port, (ushort)index);
        }

        static ScanBDReadAddressInfo Board(int sender, int port, int index)
        {
            return new ScanBDReadAddressInfo { SrcRegionInfo = Region(sender, port, index) };
        }

        static byte[] Read(IServiceProxy proxy, DeviceType device, int sender, int port, int index, uint address, int length)
        {
            // Goes around the accessers to read raw register bytes; each read waits at most 200
            // for its answer.
            return proxy.ReadDataSynchronize(new SdkReadRequestData { COM = Com, Device = device, SenderIndex = sender, PortIndex = port, ConnextIndex = index, Address = address, ReadLength = length, MaxWaitTime = 200 }).ReadData;
        }

        [Fact]
        public void ScreensAreReadFromTheSendingCardOfEachPort()
        {
            IServiceProxy proxy = Connect();
            var screen = new StandardLEDDisplayInfo();
            // Two columns by one row: the second 64 x 32 board starts at X = 64 and uses connect
            // index 1.
            screen.SetScreenSbColsAndRows(2, 1);
            screen[0, 0] = new ScanBoardRegionInfo { Width = 64, Height = 32 };
            screen[1, 0] = new ScanBoardRegionInfo { ConnectIndex = 1, X = 64, Width = 64, Height = 32, ColIndexInScreen = 1 };
            var saved = new ManualResetEventSlim();
            new ScreenInfoAccessor((ILCTServerBaseProxy)proxy.GetRealProxy(), NSCardType.MCTRL300, Com).SaveDviScreenInfoToHW(
                new GraphicsDVIPortInfo { GraphicsWidth = 1920, GraphicsHeight = 1080 }, new List<ILEDDisplayInfo> { screen }, (s, e) => saved.Set());
            // The save reports completion through the callback; the test fails if that does not
            // happen within 5000 ms.
            Assert.True(saved.Wait(5000));

            bool ok;
            // Single also asserts that exactly one screen is found on the server.
            OriginalScreenInfo read = new ScreenInfoAccesser().ReadScreens(out ok).Single();
            Assert.True(ok);
            Assert.Equal(Com, read.Com);
            Assert.Equal("2201", read.FirstSenderSN);
            Assert.Equal(1920, read.GraphicsDviInfo.GraphicsWidth);
            // Sorted before comparing, so the order in which boards are read back does not matter.
            Assert.Equal(new ushort[] { 0, 1 }, read.LEDDisplayInfoList.Single().GetAllScanBoards().Select(b => b.ConnectIndex).OrderBy(i => i));
            Assert.NotNull(new ScreenInfoAccesser().ReadScreen(Com, out ok));
            // A port with no equipment gives null rather than an empty screen.
            Assert.Null(new ScreenInfoAccesser().ReadScreen("COM9", out ok));
        }

        [Fact]
        public void SenderStateAndPortLinksAreRead()
        {
            Connect();
            var accesser = new SenderInfoAccesser();
            var info = accesser.ReadSenderInfo(new SenderAddress(Com, 0));
            // Two work states, but only the first refresh rate is valid, because registers were
            // preset only for the first.
            Assert.Equal(new[] { WorkStatusType.OK, WorkStatusType.OK }.Cast<int>(), info.WorkStates.Cast<int>());
            Assert.True(info.RefreshRate[0].IsValid);
            Assert.Equal(60f, info.RefreshRate[0].Value);
            Assert.False(info.RefreshRate[1].IsValid);
            Assert.Equal("1.0.2.5", info.Versions[0].VersionName);
            Assert.Equal("DVI", info.InputSource[0]);
            Assert.Equal(3, info.PCBVersion[0]);

            List<LinkState> links = accesser.ReadPortLinked(new SenderAddress(Com, 0));
            // Sixteen link entries come back, although the settings populate only ports 0 and 1.
            Assert.Equal(16, links.Count);
            Assert.Equal(new[] { LinkState.Linked, LinkState.UnLinked }.Cast<int>(), links.Take(2).Cast<int>());
        }

        [Fact]
        public void ScanBoardPropertiesAndBrightnessAreRead()
        {
            Connect();
            var accesser = new ScreenFixInfoAccesser();
            bool ok;
            Assert.Equal(200, accesser.ReadScreenScanBDProperty(Board(0, 0, 0), out ok).Brightness);
            Assert.True(ok);
            Assert.Equal(200, accesser.ReadBrightValue(Board(0, 0, 0), out ok));
            Assert.True(ok);

            // Port 0 has two receiving cards, so index 5 does not exist. The property read gives
            // null and ok is false.
            Assert.Null(accesser.ReadScreenScanBDProperty(Board(0, 0, 5), out ok));
            Assert.False(ok);
            accesser.ReadBrightValue(Board(0, 0, 5), out ok);
            Assert.False(ok);
        }

        [Fact]
        public void LightSensorsAreReadOnTheSenderTheSerialPortAndFunctionCards()
        {
            Connect();
            var sensors = new List<SensorLocation>
            {
                new SensorLocation { IsEnable = true, LocationType = SensorLocationType.LightSensorOnSender, COM = Com, SensorIndex = 0 },
                new SensorLocation { IsEnable = true, LocationType = SensorLocationType.LightSensorOnComm, COM = Com, FuncCardIndex = 1, SensorIndex = 1 },
                // nothing behind sending card 1 port 1: the backup path through sending card 0 answers
                new SensorLocation { IsEnable = true, LocationType = SensorLocationType.LightSensorOnFuncCardInPort, COM = Com, SenderIndex = 1, PortIndex = 1,
                    IsHasRedu = true, SlaveSenderIndex = 0, SlavePortIndex = 1 },
                new SensorLocation { IsEnable = false, LocationType = SensorLocationType.LightSensorOnSender, COM = Com },
            };
            var accesser = new ScreenLightSensorAccessor();
            // The disabled fourth sensor gives no value, so three values come back in the order of
            // the enabled sensors. The third (500) comes from function card 0 of port 1 behind
            // sending card 0.
            Assert.Equal(new[] { 300f, 600f, 500f }, accesser.ReadReadLightSensor(sensors).Select(v => v.Value));
            // Sensor 1 on the sending card has no preset register, so its reading is invalid.
            Assert.False(accesser.ReadReadLightSensor(new SensorLocation { LocationType = SensorLocationType.LightSensorOnSender, COM = Com, SensorIndex = 1 }).IsValid);
        }

        [Fact]
        public void FunctionCardsAreFoundAndTheirPowerSwitched()
        {
            IServiceProxy proxy = Connect();
            var accesser = new FunctionCardAccesser();
            List<FunctionCardLoction> cards = accesser.GetFuntionCardInfo();
            // Both function cards are found on port 1 of sending card 0, with indexes 0 and 1.
            Assert.Equal(new ushort[] { 0, 1 }, cards.Select(c => c.FunctionIndex));
            Assert.All(cards, c => Assert.True(c.Com == Com && c.SenderIndex == 0 && c.PortIndex == 1));

            Assert.True(accesser.SetFuntionCardOperate(cards[1], 2, PowerOperate.Start));
            // The power write is checked by polling register 0x08000002 of function card 1 until
            // it holds the open value.
            SimulatedServer.WaitFor(() => Read(proxy, DeviceType.FunctionCard, 0, 1, 1, 0x08000002, 1)[0] == (byte)PowerOperateType.Open);
            Assert.True(accesser.SetFuntionCardOperate(cards[1], 2, PowerOperate.Stop));
            SimulatedServer.WaitFor(() => Read(proxy, DeviceType.FunctionCard, 0, 1, 1, 0x08000002, 1)[0] == (byte)PowerOperateType.Close);
        }

        [Fact]
        public void SelfTestReachesTheBoardAndItsBackup()
        {
            IServiceProxy proxy = Connect();
            // The primary board is 0-0-1 and its backup is sending card 1, port 0, card 0. The
            // modes delegate reads the test-mode register of both.
            var address = new ScanBDReadAddressInfo { SrcRegionInfo = Region(0, 0, 1), ReduRegionInfo = Region(1, 0, 0), IsHasRedundancy = true };
            Func<byte[]> modes = () => new[] { Read(proxy, DeviceType.ScanBD, 0, 0, 1, 0x02000250, 1)[0], Read(proxy, DeviceType.ScanBD, 1, 0, 0, 0x02000250, 1)[0] };
            var accesser = new ScanBDScreenTestAccesser();

            Assert.True(accesser.SendSelfTestModeRed(address));
            // Both the board and its backup must show full red before the cancel is sent.
            SimulatedServer.WaitFor(() => modes().All(m => m == (byte)TestMode.TestMode_FullRed));
            Assert.True(accesser.CancelSelfTestMode(address));
            SimulatedServer.WaitFor(() => modes().All(m => m == (byte)TestMode.TestMode_NoTest));
        }

        [Fact]
        public void SpotCheckUsesTheSavedSettingsAndReportsTheErrorPoints()
        {
            Connect();
            var accesser = new SpotCheckAccesser();
            // The config folder under ApplicationData is created first, so that SaveConfigFile has
            // somewhere to write.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NovaLCT 2012", "Config"));
            var config = new ProgramConfig { PointDetectConfigDict = new SerializableDictionary<string, PointDetectConfig>() };
            config.PointDetectConfigDict.Add(PointDetectConfig.GetKey(Com, 0, ChipType.CHIP_2053), new PointDetectConfig
            {
                DetectType = DetectPointType.BLightRGLight, DetectThreshold = 10, IsUseGain = true, DetectRedGainStep = 3, DetectGreenGainStep = 4, DetectBlueGainStep = 5
            });
            Assert.True(ProgramConfig.SaveConfigFile(accesser.PointDetectConfigFileName, config));

            var settings = accesser.GetSpotCheckConfig(Com, 0, VirtualModeType.VirtualLargeSingleReal, ChipType.CHIP_2053);
            Assert.Equal(HWDetectPointType.BLightRGLight, settings.DetectType);
            Assert.True(settings.IsVirtual);
            // Each start gain is its step times four (3 → 12, 4 → 16, 5 → 20), and VR repeats the
            // red value.
            Assert.Equal(new byte[] { 12, 16, 20, 12 }, new[] { settings.BeginGainR, settings.BeginGainG, settings.BeginGainB, settings.BeginGainVR });
            // Only sending card 0 has a saved setting, so sending card 1 gets null.
            Assert.Null(accesser.GetSpotCheckConfig(Com, 1, VirtualModeType.VirtualLargeSingleReal, ChipType.CHIP_2053));

            ScanBDCheckComplateEventArgs one = null;
            ALLSpotCheckComplateEventArgs all = null;
            // Handlers are attached before StartCheck, so completion events raised during the
            // check are caught.
            accesser.OnOneScanBDCheckComplate += (s, e) => one = e;
            accesser.OnALLSpotCheckComplate += (s, e) => all = e;
            accesser.InitAccesser(Com);
            accesser.StartCheck(settings, new ScanBoardRegionInfo { Width = 64, Height = 32 });
            // The check completes asynchronously; the test waits for the all-complete event before
            // reading the results.
            SimulatedServer.WaitFor(() => all != null);
            Assert.True(all.IsSucess);
            Assert.Equal(1, all.ComplateCount);
            // The one red error point comes from the result preset at 0x04110000 on receiving card
            // 0-0-0.
            Assert.Equal(new Point(3, 4), one.ErrorPointInfo.ErrorRedAPointList.Single());
        }

        [Fact]
        public void SmartBrightnessGammaAndHeartbeatAreWrittenAndRead()
        {
            IServiceProxy proxy = Connect();
            var accesser = new SmartBrightAccesser();
            var sender = new SenderAddress(Com, 1);
            Assert.True(accesser.SetSmartConfig(sender, new SmartBrightConfigHW(new DisplaySmartBrightEasyConfigBase { IsSmartEnable = true, AutoAdjustPeriod = 120, OneDayConfigList = new List<OneSmartBrightEasyConfig>() })));
            // the smallest block the cards keep, no sensors and no schedule, is read back whole
            DisplaySmartBrightEasyConfigBase read = accesser.ReadSmartConfig(sender).DisplaySmartBrightEasyConfigBase;
            Assert.Equal(120, read.AutoAdjustPeriod);
            Assert.Empty(read.OneDayConfigList);
            Assert.True(accesser.SetHWHeartbeat(sender));
            // The heartbeat is checked as the value 60 in register 0x0200003F of sending card 1.
            Assert.Equal(60, Read(proxy, DeviceType.Sender, 1, 0, 0, 0x0200003F, 1)[0]);

            var board = Region(0, 0, 1);
            Assert.True(accesser.SetBrightValue(board, new GlobalBrightHW(90)));
            Assert.Equal(90, accesser.ReadBrightValue(board).GlobalValue);
            var gamma = new GammaHW(GammaMode.Gamma8Bit, GammaPart.R);
            gamma.GammaValueHW.GammaValue = 22;
            gamma.R_GammaTableHW.GammeTable = Enumerable.Range(0, 256).Select(i => i * 3).ToArray();
            Assert.True(accesser.SetGamme(board, gamma));
            var back = new GammaHW(GammaMode.Gamma8Bit, GammaPart.R);
            // The table is read back through the board region's own request addressing, not
            // through the accesser.
            Assert.True(back.FromArray(back.GetReadData().Select(r => proxy.ReadDataSynchronize(board.GetSdkReadRequestData(r)).ReadData).ToList()));
            Assert.Equal(gamma.R_GammaTableHW.GammeTable, back.R_GammaTableHW.GammeTable);

            // Port 0 has no board 7, so the write fails and the read gives null.
            Assert.False(accesser.SetBrightValue(Region(0, 0, 7), new GlobalBrightHW(90)));
            Assert.Null(accesser.ReadBrightValue(Region(0, 0, 7)));
        }
    }
}
