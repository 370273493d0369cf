/*
 * These tests drive the view layer's converters over the Monitor services that ServiceTests.Start
 * composes, then check both what the converters return and what the services stored, scheduled or
 * judged. The class belongs to xunit's "simulated server" collection, so its tests never run at
 * the same time as other tests of that collection. Tests that change saved configuration for the
 * started screen restore the defaults in a finally block. Fresh gives a screen address with a
 * random serial, so nothing saved for it can meet other tests. Readings either come from the
 * simulated read cycle or are built with ServiceTests.Data and passed to the hub or the alarm
 * filter. Judged presets levels where a test skips the alarm judgement.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Monitor.BLL.Service.Message;
using Monitor.BLL.Common;
using Monitor.BLL.DefineConfig;
using Monitor.BLL.Service.Alarm;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.MonitorDB;
using Monitor.BLL.Service.ScreenMonitor;
using Monitor.BLL.Service.SpotCheak;
using Monitor.HWAccesser.Common;
using Monitor.View.Converter;
using Monitor.View.Converter.Config;
using Monitor.View.Models;
using Monitor.View.Models.Configure;
using Monitor.View.Utilities;
using Quartz;
using Quartz.Impl;
using Quartz.Impl.Matchers;
using Xunit;
using static Monitor.BLL.Common.AlarmConfig;
using static Monitor.BLL.Common.MonitorReadTypeConfig;

namespace Embedded.Tests
{
    /// <summary>
    /// The view layer's converters over the Monitor's services composed as in ServiceTests (simulated
    /// controller on COM12: two receiving cards at 25 °C and 90 °C, a function card on port 1).
    /// </summary>
    [Collection("simulated server")]
    public class ConverterTests
    {
        /// <summary>
        /// Each access asks the Ioc container again rather than keeping the service in a field.
        /// </summary>
        static SystemConfigService Config => global::Monitor.Ioc.Ioc.Get<SystemConfigService>();
        static IMonitorDBManagerService DBManager => global::Monitor.Ioc.Ioc.Get<IMonitorDBManagerService>();
        static IMessageHub Hub => global::Monitor.Ioc.Ioc.Get<IMessageHub>();

        /// <summary>
        /// The serial is a new GUID in "N" format: 32 hex digits without dashes. With index 0 on
        /// COM12, such an address has never had configuration saved, so reads for it return
        /// defaults.
        /// </summary>
        static ScreenAddress Fresh()
        {
            return new ScreenAddress(Guid.NewGuid().ToString("N"), 0) { Com = "COM12", Name = "fresh" };
        }

        [Fact]
        public void AddingACardStartsTheScreensMonitoringAndItsTilesAndTopologyShowTheReadings()
        {
            // The default alarm config is saved first, so the 25 °C and 90 °C boards are judged by
            // known thresholds. The cycle refresh of 5 minutes gives the reads their schedule once
            // the card is added.
            ScreenAddress address = ServiceTests.Start();
            Assert.True(Config.SaveAlarmConfig(DefineConfigFactory.GetDefineAlarmConfig(address)));
            Assert.True(new RefreshConfigConverter().SaveScreenConfig(new RefreshConfigModel { RefreshCategory = RefreshType.CYCLE, RefreshPeriodMin = 5, ErrorReadCount = 1 }));
            TabItemService tabs = TabItemService.GetInstance();
            var cards = new MonitorConfigConvert();
            var keyValues = new KeyValueDBService();
            // Both the tab id and the title embed a new GUID, so the existence checks cannot be
            // satisfied by pages or titles left behind by other tests.
            string tab = Guid.NewGuid().ToString(), title = "hall " + tab;
            ScreenMonitorData read = null;
            // The handler keeps only a reading of this screen that carries both receiving cards,
            // so an unrelated or partial reading cannot end the wait. It is unsubscribed in
            // finally so it does not outlive the test.
            EventHandler<MonitorDBReceiveScreenMonitorDataEventArgs> received = (s, e) => { if (e.Monitor.Screen == address && e.Monitor.ScanBDMonitors.Count == 2) read = e.Monitor; };
            DBManager.OnReceiveScreenMonitor += received;
            try
            {
                // the add dialog: a page, the card's settings, the card on the page
                tabs.Add(tab, "page");
                Assert.True(cards.SaveMonitorConfig(new MonitorConfig { ScreenAdr = address, ScreenTitle = title, MonitoredAlarmLevels = new List<AlarmLevel> { AlarmLevel.Warning, AlarmLevel.Error } }));
                tabs.AddScreenCard(tab, new ScreenCardInfo { CardType = MainCardType.Monitor, Screen = address });
                Assert.True(tabs.ScreenExist(address));
                Assert.True(tabs.ScreenNameExist(title));
                // The page list is also checked in the key-value store under the key TabItemDTOs,
                // where the new tab must hold exactly one card for this screen.
                Assert.Contains(keyValues.Get<List<TabItemDTO>>("TabItemDTOs"), t => t.Guid == tab && t.ScreenCardList.Single().Screen == address);
                Assert.Contains(new ScreenInfoConverter().GetConfigedScreenInfo(), s => s.ScreenAddress == address);
                MonitorConfig shown = cards.GetMonitorConfig(address);
                Assert.Equal(title, shown.ScreenTitle);
                Assert.Equal(new[] { AlarmLevel.Warning, AlarmLevel.Error }, shown.MonitoredAlarmLevels.ToArray());
                Assert.True(shown.HasBoxTempurature);
                Assert.False(shown.HasMonitorCard);

                // the screen is now read on its cycle
                SimulatedServer.WaitFor(() => read != null);
                // Tiles for the boards at 25 °C and 90 °C: two boards, one warning board (90 °C is
                // above the default threshold), no error board, and Warning as the worst
                // temperature level. The one sender is counted as the master.
                ScreenAlarmInfo tiles = new ScreenInfoConverter().ConvertToScreenAlarm(read);
                Assert.Equal(new object[] { 2, 1, 0, AlarmLevel.Warning }, new object[] { tiles.ScanBoardAlarmInfo.ScanBoardCount,
                    tiles.ScanBoardAlarmInfo.WarningScanBoardCount, tiles.ScanBoardAlarmInfo.ErrorScanBoardCount, tiles.ScanBoardAlarmInfo.TemperatureAlarmLevel });
                Assert.Equal(1, tiles.MasterSendCardAlarmInfo.SendCardCount);
                Assert.False(tiles.HaveRedundantCard());

                var topology = new TopologyDataConvert();
                // The two boards are placed side by side, at X 0 and 64.
                Assert.Equal(new[] { 0, 64 }, topology.GetTopologyRects(address).Select(r => r.X));
                TopologySdrCard sender = Assert.Single(topology.GetSendingCardList(address));
                Assert.Equal("COM12", sender.Com);
                Assert.False(sender.HasBackup);
                // The temperature text follows the scale stored at the time of each call, so the
                // list is fetched again after switching. In Fahrenheit, 25 × 9/5 + 32 = 77 and 90
                // × 9/5 + 32 = 194.
                Assert.True(keyValues.Save(TemperatureScaleHelper.TemperatureScaleKey, ScaleEnum.Centigrade));
                List<TopologyRcvCard> boards = topology.GetReceiveCardList(address);
                Assert.Equal(new[] { "25.0℃", "90.0℃" }, boards.Select(b => b.RcvTempurature));
                Assert.Equal(new[] { AlarmLevel.Normal, AlarmLevel.Warning }, boards.Select(b => b.RcvTempAlarm).ToArray());
                Assert.True(keyValues.Save(TemperatureScaleHelper.TemperatureScaleKey, ScaleEnum.Fahrenheit));
                Assert.Equal(new[] { "77.0℉", "194.0℉" }, topology.GetReceiveCardList(address).Select(b => b.RcvTempurature));
                // ConvertModel applied to the single reading with ConnectIndex 1 (the 90 °C board)
                // gives the same Fahrenheit text as the list.
                Assert.Equal("194.0℉", topology.ConvertModel(read.ScanBDMonitors.Single(m => m.Address.SrcRegionInfo.ConnectIndex == 1), address).RcvTempurature);
            }
            finally
            {
                DBManager.OnReceiveScreenMonitor -= received;
                // Restoring Centigrade, removing the card's config and the page, and saving the
                // default period undo everything this test stored. The checks after finally
                // confirm that monitoring is off and that the screen and the tab are gone.
                keyValues.Save(TemperatureScaleHelper.TemperatureScaleKey, ScaleEnum.Centigrade);
                cards.RemoveMonitorConfig(address);
                tabs.Remove(tab, "page");
                Config.SaveDefineScreenConfig(DefineConfigFactory.GetDefinePeriodConfig());
            }
            // The monitor config removal left the screen's monitoring disabled.
            Assert.False(Config.GetScreenConfig(address).IsMonitorEnable);
            Assert.DoesNotContain(new ScreenInfoConverter().GetConfigedScreenInfo(), s => s.ScreenAddress == address);
            Assert.DoesNotContain(keyValues.Get<List<TabItemDTO>>("TabItemDTOs"), t => t.Guid == tab);
        }

        /// <summary>
        /// Overwrites the item's alarm level and returns the same item, so test data can carry
        /// levels without passing through the alarm filter.
        /// </summary>
        static T Judged<T>(T item, AlarmLevel level) where T : MonitorItem
        {
            item.AlarmState.Level = level;
            return item;
        }

        [Fact]
        public void TilesAndBoardsShowEachItemsWorstLevelAsOneOfTheFourLevelsTheViewsDraw()
        {
            // Start is called only for the services it composes; this test works on a fresh
            // address, whose item config holds only what is saved on the next line.
            ServiceTests.Start();
            // the screen monitors its boxes' doors and smart modules, no smoke
            ScreenAddress screen = Fresh();
            Assert.True(new MonitorItemDataConvert().SetMonitorItemConfig(new MonitorItemConfigModel { HasBoxDoor = true, HasSamrtModule = true, HasWinding = true }, screen));
            ScreenMonitorData data = ServiceTests.Data(screen,
                new MonitorItem[] { Judged(ServiceTests.Temperature(95), AlarmLevel.Fatal) },
                new MonitorItem[] { Judged(new DoorStatus { IsOpen = true }, AlarmLevel.Warning), Judged(new MonitorExCardWorkStatus { WorkState = DeviceWorkStateType.Unknown }, AlarmLevel.Ignore),
                    Judged(new SmokeState { IsAlarm = true }, AlarmLevel.Error) },
                new MonitorItem[0]);
            data.ScanBDMonitors[2].SmartModelMonitorTables[SystemMonitorType.SmartModelFlatCableStatus] = new List<SmartModelMonitorItem>
            {
                Judged(new SmartModelFlatCableStatus { LocationInfo = new SmartModelMonitorItem.SmartModelLocationInfo { StartX = 32, PixelCols = 32, PixelRows = 16, SerialNumOfThisBus = 1 } }, AlarmLevel.Error)
            };
            var master = new ScreenSenderMonitor { Address = new SenderAddress("COM12", 0) };
            master.SenderMonitorTables[SystemMonitorType.SenderDVIState] = Judged(new DVIStateValue(), AlarmLevel.Fatal);
            var slave = new ScreenSenderMonitor { Address = new SenderAddress("COM12", 1) { SlaveModel = MasterSlaveModel.Slave } };
            slave.SenderMonitorTables[SystemMonitorType.SenderPortLinkState] = Judged(new SenderPortLink(), AlarmLevel.Warning);
            data.SenderMointors.AddRange(new[] { master, slave });

            ScreenAlarmInfo tiles = new ScreenInfoConverter().ConvertToScreenAlarm(data);
            ScanBoardAlarmInfo boards = tiles.ScanBoardAlarmInfo;
            // The Fatal temperature is drawn as Error, the door's Warning stays Warning, and the
            // extension card's Ignore appears as Default. Board counts give 3, 2, 1. Board 0
            // (Fatal temperature) and board 2 (flat cable Error) are error boards. Board 1 is only
            // a warning board, because its smoke Error is not counted while smoke is not
            // monitored.
            Assert.Equal(new[] { AlarmLevel.Error, AlarmLevel.Warning, AlarmLevel.Default, AlarmLevel.Error, AlarmLevel.Error },
                new[] { boards.TemperatureAlarmLevel, boards.BoxDoorLevel, boards.MonitorCardLevel, boards.LineLevel, boards.ModuleLevel });
            Assert.Equal(new[] { 3, 2, 1 }, new[] { boards.ScanBoardCount, boards.ErrorScanBoardCount, boards.WarningScanBoardCount });
            // The master's Fatal DVI state is also drawn as Error. The slave sender makes
            // HaveRedundantCard true and brings its port Warning into the redundant sender tile.
            Assert.Equal(AlarmLevel.Error, tiles.MasterSendCardAlarmInfo.DVILevel);
            Assert.True(tiles.HaveRedundantCard());
            Assert.Equal(AlarmLevel.Warning, tiles.ReduSendCardAlarmInfo.PortLevel);

            var topology = new TopologyDataConvert();
            TopologyRcvCard box = topology.ConvertModel(data.ScanBDMonitors[1], data.Screen);
            // Board 1 shows the open door at Warning and the extension card at Default. Because
            // board 1 has no temperature item, its temperature shows the same text as the card's
            // unknown work state.
            Assert.Equal(new object[] { "打开", AlarmLevel.Warning, "未知", AlarmLevel.Default, "未知" }, new object[] { box.BoxDoor, box.BoxDoorAlarm, box.MonitorWorkStatus, box.MonitorAlarm, box.RcvTempurature });
            // The smart module keeps the location it was read with (X 32, 32 columns, 16 rows, bus
            // 1) and shows the flat cable Error as its winding alarm.
            TopologySmartModel module = Assert.Single(topology.ConvertModel(data.ScanBDMonitors[2], data.Screen).SmartModels);
            Assert.Equal(new object[] { 32, 32, 16, 1, "异常", AlarmLevel.Error }, new object[] { module.ModelFixInfo.X, module.ModelFixInfo.Cols, module.ModelFixInfo.Rows,
                module.ModelFixInfo.SerialNumOfThisBus, module.ModWinding, module.ModWindingAlarm });
        }

        [Fact]
        public void SpotCheckResultsShowPerBoardAndModule()
        {
            ScreenAddress address = ServiceTests.Start();
            // The module error is created with 0 and 2, the same last two indices the module
            // lookup passes later, and carries one red point at (3, 4). Board 0 gets no modules
            // and a total of 0, board 1 the module and a total of 1, so the results can be told
            // apart per board.
            var module = SpotCheakCountFactofy.GetModelSpotCheakErrorData(SpotCheakColorType.RedA, 0, 2);
            module.AddErrorPoint(new Point(3, 4), SpotCheakColorType.RedA);
            Func<int, ScanBDSpotCheakData> board = connect => new ScanBDSpotCheakData
            {
                Address = new ScanBDReadAddressInfo { SrcRegionInfo = new ScanBDReadRegionAddress("COM12", 0, 0, (ushort)connect) },
                CheakData = new ScanBDSpotCheakErrorData { ScanSpotCheakCount = new SpotCheakCount { TotalErrorPointCount = connect }, ModelSpotCheakErrors = connect == 0 ? new List<ModelSpotCheakErrorData>() : new List<ModelSpotCheakErrorData> { module } }
            };
            // The results reach the topology converter only as a spot check completion message on
            // the hub; the controller is not read here.
            Hub.SendMessage(new SpotCheakComplateMessage { ScreenSpotCheakData = new ScreenSpotCheakData { ScreenAddress = address, CheakResults = new List<ScanBDSpotCheakData> { board(0), board(1) } } });

            var topology = new TopologyDataConvert();
            // The board lookup uses the same numbers as the region address (0, 0, connect). It
            // returns a summary with the board's total and the point's color. Adding module
            // indices 0 and 2 returns the very module that was sent; other module indices give
            // null, and (0, 1, 0) matches no board.
            ModelSpotCheakErrorData onBoard = topology.GetScanBDSpotCheak(address, 0, 0, 1);
            Assert.Equal(1, onBoard.ScanSpotCheakCount.TotalErrorPointCount);
            Assert.Equal(SpotCheakColorType.RedA, onBoard.ErrorPointLocationDIC[new Point(3, 4)]);
            Assert.Same(module, topology.GetScanBDSpotCheak(address, 0, 0, 1, 0, 2));
            Assert.Null(topology.GetScanBDSpotCheak(address, 0, 0, 1, 1, 2));
            Assert.Null(topology.GetScanBDSpotCheak(address, 0, 1, 0));
            List<TopologyRcvCard> boards = topology.GetReceiveCardList(address);
            // LampBead is each board's total error point count as text; here a total of 0 gives
            // Normal and a total of 1 gives Error.
            Assert.Equal(new[] { "0", "1" }, boards.Select(b => b.LampBead));
            Assert.Equal(new[] { AlarmLevel.Normal, AlarmLevel.Error }, boards.Select(b => b.LamptStatusAlarm).ToArray());
        }

        /// <summary>The schedules of the screen's reads, without the one-off triggers a read now adds.</summary>
        static string[] Schedules(ScreenAddress address)
        {
            // A factory with default settings looks up its scheduler by the default name, so it
            // returns a scheduler already created that way in this process rather than a separate
            // one.
            IScheduler scheduler = new StdSchedulerFactory().GetScheduler().Result;
            // The screen's jobs are found in the default group by a name that starts with its
            // serial. Simple triggers with RepeatCount 0 fire once and are skipped. A cron trigger
            // gives its expression, and a repeating simple trigger gives its interval as a
            // TimeSpan string such as 01:02:03.
            return scheduler.GetJobKeys(GroupMatcher<JobKey>.GroupEquals(JobKey.DefaultGroup)).Result.Where(k => k.Name.StartsWith(address.SN))
                .SelectMany(k => scheduler.GetTriggersOfJob(k).Result).Where(t => !(t is ISimpleTrigger) || ((ISimpleTrigger)t).RepeatCount != 0)
                .Select(t => t is ICronTrigger ? ((ICronTrigger)t).CronExpressionString : ((ISimpleTrigger)t).RepeatInterval.ToString()).ToArray();
        }

        [Fact]
        public void EachRefreshTypeIsStoredAndSchedulesTheScreensReads()
        {
            ScreenAddress address = ServiceTests.Start();
            ScreenMonitorReaderConfig reader = Config.GetScreenConfig(address);
            var converter = new RefreshConfigConverter();
            try
            {
                // Monitoring is enabled on the screen first, so that saving a refresh config has
                // reads to schedule for it.
                reader.IsMonitorEnable = true;
                Assert.True(Config.SaveScreenConfig(reader));
                Assert.True(converter.SaveScreenConfig(new RefreshConfigModel { RefreshCategory = RefreshType.CYCLE, RefreshPeriodHour = 1, RefreshPeriodMin = 2, RefreshPeriodSecond = 3, ErrorReadCount = 2 }));
                // 1 h 2 min 3 s is stored as seconds, 3600 + 120 + 3 = 3723, and scheduled as one
                // simple trigger repeating every 01:02:03.
                Assert.Equal(3723, Config.GetDefineScreenConfig().RefreshPeriod);
                Assert.Equal(new[] { "01:02:03" }, Schedules(address));
                // Reading back splits 3723 into 1, 2 and 3 again and keeps ErrorReadCount 2.
                RefreshConfigModel back = converter.GetScreenConfig();
                Assert.Equal(new object[] { RefreshType.CYCLE, 1, 2, 3, 2 }, new object[] { back.RefreshCategory, back.RefreshPeriodHour, back.RefreshPeriodMin, back.RefreshPeriodSecond, back.ErrorReadCount });

                back.RefreshCategory = RefreshType.TIMING;
                // A daily time of 07:05 becomes the cron expression "0 5 7 ? * *": second 0,
                // minute 5, hour 7, any day of the month, every month, any weekday.
                back.CycleConfigs = new List<CycleConfig> { new CycleConfig { Cycle = PeriodType.Day, Hour = 7, Minute = 5 } };
                Assert.True(converter.SaveScreenConfig(back));
                Assert.Equal(new[] { "0 5 7 ? * *" }, Schedules(address));
                Assert.Equal(RefreshType.TIMING, converter.GetScreenConfig().RefreshCategory);

                back.RefreshCategory = RefreshType.MANUAL;
                // Manual refresh removes every repeating schedule of the screen but leaves the
                // stored cycle period at 3723.
                Assert.True(converter.SaveScreenConfig(back));
                Assert.Empty(Schedules(address));
                Assert.Equal(3723, Config.GetDefineScreenConfig().RefreshPeriod);
            }
            finally
            {
                // Restores the default period config and switches the screen's monitoring off
                // again.
                Config.SaveDefineScreenConfig(DefineConfigFactory.GetDefinePeriodConfig());
                reader.IsMonitorEnable = false;
                Config.SaveScreenConfig(reader);
            }
        }

        [Fact]
        public void StrategiesGoToTheEngineAndComeBackAsTheModelsTheyWereSavedFrom()
        {
            ScreenAddress address = ServiceTests.Start();
            ScreenAddress fresh = Fresh();
            var converter = new StrategyConverter();
            // The outlet names function card 0 on port 1 of COM12 sender 0. PowerIndex 3 and
            // KeepState are expected back unchanged from the engine.
            var outlet = new FunctionCardLoction { Com = "COM12", SenderIndex = 0, PortIndex = 1, FunctionIndex = 0 };
            var models = new List<StrategyModel>
            {
                new StrategyModel { monitorStrategyType = StrategyRuleType.TemperatureAve, MinRuleCount = 50, MinRuleEnable = true, MaxRuleCount = 100, MaxRuleEnable = true, ScreenBrightPercent = 40, BrightEnable = true,
                    FunPowerInfoList = new List<FunPowerInfoModel> { new FunPowerInfoModel { Loction = outlet, PowerIndex = 3, FunPowerState = PowerManagerOperatorType.KeepState } }, PowerEnable = true },
                new StrategyModel { monitorStrategyType = StrategyRuleType.Smoke, MinRuleCount = 2, MinRuleEnable = true, ScreenBrightPercent = 10, BrightEnable = true },
                new StrategyModel { monitorStrategyType = StrategyRuleType.WetnessStrategyIncrease, MinRuleCount = 60, MinRuleEnable = true, ScreenBrightPercent = 20, BrightEnable = true }
            };
            try
            {
                Assert.True(converter.SaveStrategyModel(models, address));
                // 30 and 40 °C average 35, 60 and 70 °C average 65
                Assert.False(ServiceTests.Fires(address, ServiceTests.Data(address, new MonitorItem[] { ServiceTests.Temperature(30) }, new MonitorItem[] { ServiceTests.Temperature(40) })));
                // With 50 and 100 both enabled as bounds, an average of 35 °C falls outside and 65
                // °C inside, so only the second reading fires. Neither reading has smoke or
                // humidity, so the other two strategies do not fire.
                Assert.True(ServiceTests.Fires(address, ServiceTests.Data(address, new MonitorItem[] { ServiceTests.Temperature(60) }, new MonitorItem[] { ServiceTests.Temperature(70) })));

                List<StrategyModel> back = converter.GetStrategyModel(address);
                // The fields are compared as sequences, so the three models must come back in the
                // order they were saved.
                Func<StrategyModel, object[]> fields = m => new object[] { m.monitorStrategyType, m.MinRuleCount, m.MinRuleEnable, m.MaxRuleCount, m.MaxRuleEnable, m.ScreenBrightPercent, m.BrightEnable, m.PowerEnable };
                Assert.Equal(models.Select(fields), back.Select(fields));
                FunPowerInfoModel power = Assert.Single(back[0].FunPowerInfoList);
                // The power's name joins com, sender, port, function index and power index with
                // dashes, giving COM12-0-1-0-3.
                Assert.Equal(new object[] { "COM12-0-1-0-3", 3, PowerManagerOperatorType.KeepState, (ushort)0 }, new object[] { power.FunPowerName, power.PowerIndex, power.FunPowerState, power.Loction.FunctionIndex });

                // Saving to a list of screens copies the first model to both. Deleting with the
                // same list then leaves the fresh screen without strategies.
                Assert.True(converter.SaveStrategyModel(models.Take(1).ToList(), new List<ScreenAddress> { address, fresh }));
                Assert.Equal(StrategyRuleType.TemperatureAve, Assert.Single(converter.GetStrategyModel(fresh)).monitorStrategyType);
                Assert.True(converter.DeleteStrategy(new List<ScreenAddress> { address, fresh }));
                Assert.Empty(converter.GetStrategyModel(fresh));
            }
            finally
            {
                converter.DeleteStrategy(address);
                // the next reading ends the brightness range the strategy set
                Hub.SendMessage(new ScreenMonitorDataMessage { Monitor = ServiceTests.Data(address, new MonitorItem[] { ServiceTests.Temperature(20) }) });
            }
            Assert.Empty(converter.GetStrategyModel(address));
        }

        [Fact]
        public void ThePagesTemperatureAndHumidityKindsSetTheBrightnessWhileTheirReadingsMeetThem()
        {
            ScreenAddress address = ServiceTests.Start();
            var converter = new StrategyConverter();
            // Builds one board carrying a valid humidity item, so two calls give two boards whose
            // values are averaged.
            Func<float, MonitorItem[]> humidity = value => new MonitorItem[] { new ScanBDDumidity { Value = new HumidityValue { Value = value, IsValid = true } } };
            try
            {
                // as the page saves them: a temperature range of 50 to 80 °C, a humidity threshold of 60 %
                foreach (StrategyRuleType kind in new[] { StrategyRuleType.TemperatureStrategyIncrease, StrategyRuleType.TemperatureStrategyDescrease })
                {
                    // Both temperature kinds fire at the 65 °C average inside 50 to 80 and not at
                    // 85, so the direction in their names does not change this range test.
                    Assert.True(converter.SaveStrategyModel(new List<StrategyModel> { new StrategyModel { monitorStrategyType = kind,
                        MinRuleCount = 50, MinRuleEnable = true, MaxRuleCount = 80, MaxRuleEnable = true, ScreenBrightPercent = 40, BrightEnable = true } }, address));
                    // 60 and 70 °C average 65, 80 and 90 °C average 85
                    Assert.True(ServiceTests.Fires(address, ServiceTests.Data(address, new MonitorItem[] { ServiceTests.Temperature(60) }, new MonitorItem[] { ServiceTests.Temperature(70) })));
                    Assert.False(ServiceTests.Fires(address, ServiceTests.Data(address, new MonitorItem[] { ServiceTests.Temperature(80) }, new MonitorItem[] { ServiceTests.Temperature(90) })));
                }
                foreach (StrategyRuleType kind in new[] { StrategyRuleType.WetnessStrategyIncrease, StrategyRuleType.WetnessStrategyDecrease })
                {
                    // The humidity kinds have only a minimum of 60: the 55 % average stays below
                    // it and 65 % reaches it, in both directions.
                    Assert.True(converter.SaveStrategyModel(new List<StrategyModel> { new StrategyModel { monitorStrategyType = kind,
                        MinRuleCount = 60, MinRuleEnable = true, ScreenBrightPercent = 40, BrightEnable = true } }, address));
                    // 50 and 60 % average 55, 60 and 70 % average 65
                    Assert.False(ServiceTests.Fires(address, ServiceTests.Data(address, humidity(50), humidity(60))));
                    Assert.True(ServiceTests.Fires(address, ServiceTests.Data(address, humidity(60), humidity(70))));
                }
            }
            finally
            {
                // Removes the strategies and sends a 20 °C reading, as in the previous test, so
                // that no brightness range stays active.
                converter.DeleteStrategy(address);
                Hub.SendMessage(new ScreenMonitorDataMessage { Monitor = ServiceTests.Data(address, new MonitorItem[] { ServiceTests.Temperature(20) }) });
            }
        }

        /// <summary>
        /// A receiving card voltage item. Passing false marks the value as not valid, and the
        /// filter still judges it.
        /// </summary>
        static ScamBDWorkVoltage Voltage(float value, bool valid = true)
        {
            return new ScamBDWorkVoltage { Value = new VoltageValue { Value = value, IsValid = valid } };
        }

        [Fact]
        public void AlarmThresholdsFromThePageJudgeTheReadings()
        {
            ScreenAddress address = ServiceTests.Start();
            ScreenAddress fresh = Fresh();
            var converter = new AlarmConfigCoverter();
            ConfigAlarmModel defaults = converter.GetAlarmInfo(fresh);
            // Defaults for a screen with nothing saved: temperature 60, fan 1000, and voltage
            // thresholds 3.4 (low fault), 3.4 (low alarm), 3.8 (high alarm) and 5.5 (high fault).
            Assert.Equal(new[] { 60, 1000, 3.4, 3.4, 3.8, 5.5 }, new[] { defaults.Temperature, defaults.Fan, defaults.LowFaultPower, defaults.LowAlarmPower, defaults.HighAlarmPower, defaults.HighFaultPower });
            ScreenMonitorData byDefault = AlarmScreenMonitorDataFilter.Service.FilteScreenMonitorData(ServiceTests.Data(fresh,
                new MonitorItem[] { Voltage(2.5f) }, new MonitorItem[] { Voltage(6.5f) }, new MonitorItem[] { Voltage(0, false) }));
            // Under the defaults, 2.5 is below the low fault, 6.5 above the high fault, and the
            // invalid reading counts as Error as well.
            Assert.All(byDefault.ScanBDMonitors, b => Assert.Equal(AlarmLevel.Error, b.ScanBDMonitorTables[SystemMonitorType.ScanBDVoltage].AlarmState.Level));
            try
            {
                ConfigAlarmModel model = converter.GetAlarmInfo(address);
                model.Temperature = 50;
                model.Fan = 800;
                model.LowFaultPower = model.LowAlarmPower = 3;
                model.HighAlarmPower = 4;
                model.HighFaultPower = 6;
                Assert.True(converter.SaveConfigAlarm(model));

                ScreenMonitorData judged = AlarmScreenMonitorDataFilter.Service.FilteScreenMonitorData(ServiceTests.Data(address,
                    new MonitorItem[] { ServiceTests.Temperature(55), Voltage(3.5f) }, new MonitorItem[] { ServiceTests.Temperature(45), Voltage(4.5f) },
                    new MonitorItem[] { Voltage(2.5f) }, new MonitorItem[] { Voltage(6.5f) }, new MonitorItem[] { Voltage(0, false) }));
                // Collects the levels of one item type in board order, only from boards that carry
                // it, so the temperature list has two entries and the voltage list five.
                Func<SystemMonitorType, AlarmLevel[]> levels = type => judged.ScanBDMonitors.Where(b => b.ScanBDMonitorTables.ContainsKey(type)).Select(b => b.ScanBDMonitorTables[type].AlarmState.Level).ToArray();
                // 55 °C is above the new limit of 50 and gives Warning; 45 °C stays Normal.
                Assert.Equal(new[] { AlarmLevel.Warning, AlarmLevel.Normal }, levels(SystemMonitorType.ScanBDTemperature));
                // The last three boards carry only voltages: 2.5 is below the low fault of 3, 6.5
                // above the high fault of 6, and the third is invalid; each gives Error.
                Assert.Equal(new[] { AlarmLevel.Warning, AlarmLevel.Normal, AlarmLevel.Error, AlarmLevel.Error, AlarmLevel.Error }, levels(SystemMonitorType.ScanBDVoltage));

                ConfigAlarmModel back = converter.GetAlarmInfo(address);
                Assert.Equal(new[] { 50, 800, 3, 3, 4, 6.0 }, new[] { back.Temperature, back.Fan, back.LowFaultPower, back.LowAlarmPower, back.HighAlarmPower, back.HighFaultPower });
                // Saving to a list copies these thresholds to the fresh screen, which then reads
                // 50 instead of the default 60.
                Assert.True(converter.SaveConfigAlarm(model, new List<ScreenAddress> { fresh }));
                Assert.Equal(50, converter.GetAlarmInfo(fresh).Temperature);
            }
            finally
            {
                // Puts back the default alarm thresholds of the started screen; the fresh screen's
                // copy is left as saved.
                Config.SaveAlarmConfig(DefineConfigFactory.GetDefineAlarmConfig(address));
            }
        }

        /// <summary>
        /// One per-box entry: a receiving card id string and a single count.
        /// </summary>
        static ParameterAdvanceExtended PerBox(string box, int count)
        {
            return new ParameterAdvanceExtended { ReceiveCardId = box, ParameterValues = new List<int> { count } };
        }

        [Fact]
        public void HardwareItemsSetWhatTheScreenReadsAndShows()
        {
            ScreenAddress address = ServiceTests.Start();
            ScreenAddress fresh = Fresh();
            var converter = new MonitorItemDataConvert();
            var model = new MonitorItemConfigModel
            {
                HasMonitorCard = true, SepMCConfig = new List<ParameterAdvanceExtended> { PerBox("0-0-1", 0) },
                HasSmoke = true,
                HasFans = true, HasSepMonitorFans = true, SepFansConfig = new List<ParameterAdvanceExtended> { PerBox("0-0-0", 3) },
                HasBoxPower = true, BoxPowerCount = 2,
                HasWinding = true
            };
            try
            {
                Assert.True(converter.SetMonitorItemConfig(model, address));
                MonitorItemConfigModel back = converter.GetMonitorItemConfig(address);
                // Every flag set on the model reads back true; the flags left unset read back
                // false.
                Assert.Equal(new[] { true, true, true, true, true, true, false, false, false }, new[] { back.HasMonitorCard, back.HasSmoke, back.HasFans, back.HasSepMonitorFans,
                    back.HasBoxPower, back.HasWinding, back.HasSepMonitorPower, back.HasMonitorHub, back.HasSamrtModule });
                // The box power count of 2, the fan count of 3 for box 0-0-0, and the monitor card
                // count of 0 read back as saved.
                Assert.Equal(new[] { 2, 3, 0 }, new[] { back.BoxPowerCount, back.SepFansConfig.Single(b => b.ReceiveCardId == "0-0-0").ParameterValues.Single(), back.SepMCConfig.Single().ParameterValues.Single() });
                // The item choices also change which types the screen reads: FanSpeed and the
                // extension card flat cable status are added, and the smart module flat cable
                // stays out while HasSamrtModule is unset.
                List<SystemMonitorType> reads = Config.GetScreenConfig(address).ReadTypes;
                Assert.Contains(SystemMonitorType.FanSpeed, reads);
                Assert.Contains(SystemMonitorType.MonitorExCardFlatCableStatus, reads);
                Assert.DoesNotContain(SystemMonitorType.SmartModelFlatCableStatus, reads);
                MonitorConfig shown = new MonitorConfigConvert().GetMonitorConfig(address);
                // The card's view config reflects the same choices, with HasModule false since no
                // smart module was chosen.
                Assert.Equal(new[] { true, true, true, true, true, false }, new[] { shown.HasMonitorCard, shown.HasBoxFanSpeed, shown.HasBoxPower, shown.HasSmoke, shown.HasModWinding, shown.HasModule });

                // saved to all screens, the per-box counts stay each screen's own
                Assert.True(converter.SetMonitorItemConfig(new MonitorItemConfigModel { HasFans = true, HasSepMonitorFans = true, SepFansConfig = new List<ParameterAdvanceExtended> { PerBox("1-1-1", 7) } }, fresh));
                // Saved to both screens from address: flags such as HasSmoke reach fresh, while
                // fresh keeps 7 for box 1-1-1 instead of taking 3 for box 0-0-0.
                Assert.True(converter.SetMonitorItemConfig(model, new List<ScreenAddress> { address, fresh }, address));
                Assert.Equal(7, converter.GetMonitorItemConfig(fresh).SepFansConfig.Single().ParameterValues.Single());
                Assert.True(converter.GetMonitorItemConfig(fresh).HasSmoke);
            }
            finally
            {
                // An empty model clears every item, so afterwards FanSpeed is no longer among the
                // screen's reads.
                converter.SetMonitorItemConfig(new MonitorItemConfigModel(), address);
            }
            Assert.DoesNotContain(SystemMonitorType.FanSpeed, Config.GetScreenConfig(address).ReadTypes);
        }
    }
}
