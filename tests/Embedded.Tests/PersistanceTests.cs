/*
 * Exercises the monitor's persistence repositories against their real storage; a
 * PersistanceContext hands out each repository interface through GetService. Each test writes
 * records, reads them back, changes or replaces them, then deletes them and expects null on the
 * next read. Screen records are keyed by a ScreenAddress built from new GUIDs, so records from
 * other tests or runs are not read back. The system-wide settings have no address, so they are
 * deleted first, given a fresh key, or overwritten before they are checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Monitor.BLL.Common;
using Monitor.Common;
using Monitor.DB.Sqlite;
using Monitor.DB.Shared;
using Monitor.HWAccesser.Common;
using Monitor.Persistance.Core;
using Monitor.Persistance.Shared;
using Monitor.Persistance.Shared.Contracts;
using Xunit;

namespace Embedded.Tests
{
    public class PersistanceTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets a context of its own.
        /// </summary>
        readonly PersistanceContext _context;

        public PersistanceTests()
        {
            // The folder is created before the context is built. CreateDirectory does nothing when
            // the folder already exists, so this holds on every run.
            Directory.CreateDirectory(PathHelper.MonitorPath);
            _context = new PersistanceContext();
        }

        static ScreenAddress NewAddress()
        {
            // The first argument is a fresh GUID in "N" form, 32 hex digits without hyphens, and
            // ScreenGuid is another GUID, so each call gives a distinct address. The 2 is checked
            // back later as ScreenIndex.
            return new ScreenAddress(Guid.NewGuid().ToString("N"), 2) { Name = "Screen", Com = "COM3", ScreenGuid = Guid.NewGuid().ToString() };
        }

        [Fact]
        public void ScreenInfoKeepsItsAddressAndTopologyThroughUpdateAndDelete()
        {
            var repository = _context.GetService<IScreenInfoRepository>();
            var address = NewAddress();
            var topology = new SystemScreenTopology { Com = "COM3", SenderIndex = 0, PortIndex = 1, ConnectIndex = 2, Width = 128, Height = 64, Row = 0, Column = 1 };
            Assert.True(repository.InsertScreenInfo(new SystemScreenInfo { Address = address, IsValid = true, Topologys = new List<SystemScreenTopology> { topology } }));

            var stored = repository.GetScreenInfo(address);
            Assert.Equal(address.SN, stored.Address.SN);
            Assert.Equal(address.FirstSenderSN, stored.Address.FirstSenderSN);
            Assert.Equal(2, stored.Address.ScreenIndex);
            Assert.Equal("COM3", stored.Address.Com);
            Assert.Equal(topology, Assert.Single(stored.Topologys));
            // Listing all screens must include this one with its screen index intact, among any
            // screens other tests have stored.
            Assert.Contains(repository.GetALLScreenInfo(), s => s.Address == address && s.Address.ScreenIndex == 2);

            stored.Address.Name = "Renamed";
            // Update replaces the topology list as a whole. A second card at X 128 is added, so
            // the count read back is 2.
            stored.Topologys = new List<SystemScreenTopology> { topology, new SystemScreenTopology { Com = "COM3", PortIndex = 1, ConnectIndex = 3, X = 128, Width = 128, Height = 64 } };
            Assert.True(repository.UpdateScreenInfo(stored));
            var updated = repository.GetScreenInfo(address);
            Assert.Equal("Renamed", updated.Address.Name);
            Assert.Equal(2, updated.Topologys.Count);

            Assert.True(repository.DeleteScreenInfo(address));
            Assert.Null(repository.GetScreenInfo(address));
        }

        [Fact]
        public void ScreenConfigurationsRoundTripAndAreReplaced()
        {
            var address = NewAddress();

            var monitorConfigs = _context.GetService<IScreenMonitorConfigRepository>();
            var monitorConfig = new ScreenMonitorReaderConfig(address) { IsMonitorEnable = true, ReadTypes = new List<SystemMonitorType> { SystemMonitorType.ScanBDTemperature, SystemMonitorType.SenderDVIState } };
            Assert.True(monitorConfigs.InsertMonitorConfig(monitorConfig));
            // The read types are changed on the object already inserted. Only UpdateMonitorConfig
            // can make the stored copy match: three types, with monitoring off.
            monitorConfig.ReadTypes.Add(SystemMonitorType.Smoke);
            monitorConfig.IsMonitorEnable = false;
            Assert.True(monitorConfigs.UpdateMonitorConfig(monitorConfig));
            var loadedMonitor = monitorConfigs.GetMonitorConfig(address);
            Assert.False(loadedMonitor.IsMonitorEnable);
            Assert.Equal(monitorConfig.ReadTypes, loadedMonitor.ReadTypes);
            // An emptied list must also come back empty, not as the earlier three types.
            monitorConfig.ReadTypes.Clear();
            Assert.True(monitorConfigs.UpdateMonitorConfig(monitorConfig));
            Assert.Empty(monitorConfigs.GetMonitorConfig(address).ReadTypes);
            Assert.True(monitorConfigs.DeleteMonitorConfig(address));
            Assert.Null(monitorConfigs.GetMonitorConfig(address));

            var readTypes = _context.GetService<IMonitorReadTypeConfigRepository>();
            // Two rows cover the two parameter modes. The fan row carries reserved values and an
            // extended value keyed by the card id string, and the smoke row carries a single
            // general value.
            Assert.True(readTypes.InsertMonitorReadTypeConfig(new MonitorReadTypeConfig(address)
            {
                ConfigTable = new List<MonitorReadTypeConfig.ParameterConfig>
                {
                    new MonitorReadTypeConfig.ParameterConfig { ReadType = SystemMonitorType.FanSpeed, ReadEnable = true, ParameterModel = MonitorReadTypeConfig.ParameterConfigMode.AdvanceExtendedMode, ReservedConfigValue = new List<int> { 1, 2 },
                        AdvanceExtendedConfigs = new List<MonitorReadTypeConfig.ParameterAdvanceExtended> { new MonitorReadTypeConfig.ParameterAdvanceExtended { ReceiveCardId = "0-1-2", ParameterValues = new List<int> { 4 } } } },
                    new MonitorReadTypeConfig.ParameterConfig { ReadType = SystemMonitorType.Smoke, GeneralExtendedValue = 3, ParameterModel = MonitorReadTypeConfig.ParameterConfigMode.GeneralExtendedMode }
                }
            }));
            // Each row is found by its read type, so the checks do not depend on the stored order.
            var table = readTypes.GetMonitorReadTypeConfig(address).ConfigTable;
            var fan = table.Single(p => p.ReadType == SystemMonitorType.FanSpeed);
            Assert.Equal(new[] { 1, 2 }, fan.ReservedConfigValue);
            Assert.Equal(MonitorReadTypeConfig.ParameterConfigMode.AdvanceExtendedMode, fan.ParameterModel);
            Assert.Equal(4, fan.AdvanceExtendedConfigs.Single(e => e.ReceiveCardId == "0-1-2").ParameterValues.Single());
            Assert.Equal(3, table.Single(p => p.ReadType == SystemMonitorType.Smoke).GeneralExtendedValue);
            Assert.True(readTypes.DeleteMonitorReadTypeConfig(address));
            Assert.Null(readTypes.GetMonitorReadTypeConfig(address));

            var smartBright = _context.GetService<ISmartBrightConfigRepository>();
            // Of the smart-brightness config, only the period, the one entry's percent and the
            // address are checked after reading.
            Assert.True(smartBright.InsertSmartBrightConfig(new SmartBrightConfig
            {
                Address = address,
                SmartBrightFeatures = new SmartBrightFeatures { AutoAdjustPeriod = 90 },
                OneSmartBrightConfigs = new List<OneSmartBrightConfig> { new OneSmartBrightConfig { StartTime = new DateTime(2020, 1, 1, 8, 30, 0), BrightPercent = 40f, IsConfigEnable = true } }
            }));
            var bright = smartBright.GetSmartBrightConfig(address);
            Assert.Equal(90, bright.SmartBrightFeatures.AutoAdjustPeriod);
            Assert.Equal(40f, bright.OneSmartBrightConfigs.Single().BrightPercent);
            Assert.Equal(address, bright.Address);
            Assert.True(smartBright.DeleteSmartBrightConfig(address));
            Assert.Null(smartBright.GetSmartBrightConfig(address));

            var strategies = _context.GetService<IStrategyConfigRepository>();
            // The action's parameter sits in a list of the base StrategyActionParameter type; the
            // rule is built from its type by CreateStrategyRule.
            var strategy = new Strategy
            {
                StrategyType = StrategyType.TemperatureStrategy,
                Rules = new List<StrategyRule> { StrategyRule.CreateStrategyRule(StrategyRuleType.TemperatureMax) },
                Action = new List<StrategyAction> { new StrategyAction { ActionType = StrategyActionType.AdjustBrightness, Parameters = new List<StrategyActionParameter> { new AdjustBrightnessParameter { BrightneeValue = 60, Op = Monitor.Rule.Operator.LessEq } } } }
            };
            Assert.True(strategies.InsertStrategyConfig(new StrategyConfig(address) { StrategyTables = new List<Strategy> { strategy } }));
            var loadedStrategy = strategies.GetStrategyConfig(address).StrategyTables.Single();
            Assert.Equal(StrategyRuleType.TemperatureMax, loadedStrategy.Rules.Single().RuleType);
            // IsType fails unless the stored parameter comes back as AdjustBrightnessParameter, so
            // the concrete class must survive storage. Its operator, written as LessEq, must read
            // back equal to LessThanOrEqual.
            var parameter = Assert.IsType<AdjustBrightnessParameter>(loadedStrategy.Action.Single().Parameters.Single());
            Assert.Equal(Monitor.Rule.Operator.LessThanOrEqual, parameter.Op);
            Assert.True(strategies.DeleteStrategyConfig(address));
            Assert.Null(strategies.GetStrategyConfig(address));

            var spotChecks = _context.GetService<ISpotCheckConfigRepository>();
            // The assertions expect the Week written to compare equal to PeriodType.Weekly when
            // read, with Sign's two values unchanged.
            Assert.True(spotChecks.InsertSpotCheckConfig(new SpotCheckConfig(address, new List<CycleConfig> { new CycleConfig { Cycle = PeriodType.Week, Sign = new List<int> { 1, 3 }, Hour = 6 } })));
            var cycle = spotChecks.GetSpotCheckConfig(address).CycleConfigs.Single();
            Assert.Equal(PeriodType.Weekly, cycle.Cycle);
            Assert.Equal(new[] { 1, 3 }, cycle.Sign);
            Assert.True(spotChecks.DeleteSpotCheckConfig(address));
            Assert.Null(spotChecks.GetSpotCheckConfig(address));

            var uiConfigs = _context.GetService<IUIRealTimeConfigRepository>();
            // The same object is inserted, then changed and updated. The stored title and the two
            // alarm levels must follow the update.
            var ui = new SystemUIRealTimeConfig { Address = address, ScreenTitle = "Hall", ShowAlarmLevels = new List<AlarmConfig.AlarmLevel> { AlarmConfig.AlarmLevel.Error } };
            Assert.True(uiConfigs.InsertMonitorConfig(ui));
            ui.ScreenTitle = "Lobby";
            ui.ShowAlarmLevels.Add(AlarmConfig.AlarmLevel.Warning);
            Assert.True(uiConfigs.UpdateMonitorConfig(ui));
            var loadedUi = uiConfigs.GetMonitorConfig(address);
            Assert.Equal("Lobby", loadedUi.ScreenTitle);
            Assert.Equal(ui.ShowAlarmLevels, loadedUi.ShowAlarmLevels);
            Assert.True(uiConfigs.DeleteMonitorConfig(address));
            Assert.Null(uiConfigs.GetMonitorConfig(address));
        }

        [Fact]
        public void StoredAlarmThresholdsJudgeReadings()
        {
            var address = NewAddress();
            var repository = _context.GetService<IAlarmConfigRepository>();
            // The default rules for sender temperature, keyed by alarm level, become one threshold
            // parameter per level.
            var table = MonitorRuleFactory.GetDefineRules(SystemMonitorType.SenderTemperature)
                .ToDictionary(kv => kv.Key, kv => new AlarmConfig.RuleThresholdParameter { Rules = kv.Value });
            Assert.True(repository.InsertAlarmConfig(new AlarmConfig(address)
            {
                AlarmEnable = true,
                AlarmParameters = new List<AlarmConfig.AlarmParameter> { new AlarmConfig.AlarmParameter { AlarmEnable = true, ReadType = SystemMonitorType.SenderTemperature, ThresholdTable = table } }
            }));

            var stored = repository.GetAlarmConfig(address);
            Assert.True(stored.AlarmEnable);
            var thresholds = stored.AlarmParameters.Single(p => p.ReadType == SystemMonitorType.SenderTemperature).ThresholdTable;
            // judged builds a sender temperature reading and checks it against one level's rules
            // as they came back from storage.
            Func<float, bool, AlarmConfig.AlarmLevel, bool> judged = (value, valid, level) =>
                new SenderTemperature { Value = new TemperatureValue { Value = value, IsValid = valid } }.MonitorItemVerifyRule(thresholds[level].Rules);
            // A reading of 35 fits the Normal rules but not Error, and 85 falls outside Normal. An
            // invalid reading of 0 matches the Error rules.
            Assert.True(judged(35f, true, AlarmConfig.AlarmLevel.Normal));
            Assert.False(judged(35f, true, AlarmConfig.AlarmLevel.Error));
            Assert.False(judged(85f, true, AlarmConfig.AlarmLevel.Normal));
            Assert.True(judged(0f, false, AlarmConfig.AlarmLevel.Error));

            // saving again is delete then insert, as the service does
            Assert.True(repository.DeleteAlarmConfig(address));
            Assert.Null(repository.GetAlarmConfig(address));
            // An empty parameter list is also accepted and reads back empty.
            Assert.True(repository.InsertAlarmConfig(new AlarmConfig(address) { AlarmParameters = new List<AlarmConfig.AlarmParameter>() }));
            Assert.Empty(repository.GetAlarmConfig(address).AlarmParameters);
            Assert.True(repository.DeleteAlarmConfig(address));
        }

        [Fact]
        public void MonitorDataGoesToItsOwnFile()
        {
            var address = NewAddress();
            var repository = _context.GetService<IScreenMonitorDataRepository>();
            // One sender reading and one card reading are stored. The 5 in the card's region
            // address is the connect index checked below.
            var sender = new ScreenSenderMonitor { Address = new SenderAddress("COM3", 1) };
            sender.SenderMonitorTables.Add(SystemMonitorType.SenderTemperature, new SenderTemperature { Value = new TemperatureValue { Value = 41.5f, IsValid = true } });
            var scanBoard = new ScreenScanBDMonitor { Address = new ScanBDReadAddressInfo { SrcRegionInfo = new ScanBDReadRegionAddress("COM3", 1, 0, 5) } };
            // A reading whose read failed is stored too, and its failure state must come back with
            // it.
            scanBoard.ScanBDMonitorTables.Add(SystemMonitorType.DoorStatus, new DoorStatus { IsOpen = true, ReadResultState = ReadResultStateType.ReadFail });
            Assert.True(repository.InsertScreenMonitorData(new ScreenMonitorData { Screen = address, SenderMointors = { sender }, ScanBDMonitors = { scanBoard } }));
            // The sender monitor table has a database file of its own, located by SqliteDBConfig's
            // default file for that table type, and it must exist after the insert.
            Assert.True(File.Exists(SqliteDBConfig.GetDefaultDBFile<T_ScreenSenderMonitor>()));

            var stored = repository.GetScreenMonitorData(address);
            var storedSender = stored.SenderMointors.Single();
            Assert.Equal(1, storedSender.Address.SenderIndex);
            // Readings come back keyed by monitor type, so each is checked as its concrete class.
            Assert.Equal(41.5f, Assert.IsType<SenderTemperature>(storedSender.SenderMonitorTables[SystemMonitorType.SenderTemperature]).Value.Value);
            var storedBoard = stored.ScanBDMonitors.Single();
            Assert.Equal(5, storedBoard.Address.SrcRegionInfo.ConnectIndex);
            var door = Assert.IsType<DoorStatus>(storedBoard.ScanBDMonitorTables[SystemMonitorType.DoorStatus]);
            Assert.True(door.IsOpen);
            Assert.Equal(ReadResultStateType.ReadFail, door.ReadResultState);

            Assert.True(repository.DeleteScreenMonitorData(address));
            Assert.Null(repository.GetScreenMonitorData(address));
        }

        [Fact]
        public void SystemSettingsKeepOneCurrentCopy()
        {
            var periods = _context.GetService<ISystemMonitorPeriodConfigRepository>();
            var period = new SystemMonitorPeriodConfig { PeriodType = MonitorPeriodType.Timing, RefreshPeriod = 45, ErrorReadCount = 3, CycleConfigs = new List<CycleConfig> { new CycleConfig { Cycle = PeriodType.Day, Hour = 7, Minute = 15 } } };
            // A period config left by an earlier run is deleted first, so the insert below is the
            // only one stored.
            if (periods.GetSystemMonitorPeriodConfig() != null)
            {
                periods.DeleteSystemMonitorPeriodConfig(period);
            }
            Assert.True(periods.InsertSystemMonitorPeriodConfig(period));
            var storedPeriod = periods.GetSystemMonitorPeriodConfig();
            Assert.Equal(MonitorPeriodType.Timing, storedPeriod.PeriodType);
            Assert.Equal(45, storedPeriod.RefreshPeriod);
            Assert.Equal(15, storedPeriod.CycleConfigs.Single().Minute);
            Assert.True(periods.DeleteSystemMonitorPeriodConfig(storedPeriod));
            // After the delete, no period config is left at all.
            Assert.Null(periods.GetSystemMonitorPeriodConfig());

            var keyValues = _context.GetService<IKeyValueRepository>();
            // A new GUID key is absent before it is set.
            string key = Guid.NewGuid().ToString("N");
            Assert.Null(keyValues.Get(key));
            Assert.True(keyValues.Set(new KeyValueDTO(key) { Value = "1" }));
            // Set on an existing key overwrites its value. Delete returns true only while the key
            // exists, so the second Delete returns false.
            Assert.True(keyValues.Set(new KeyValueDTO(key) { Value = "2" }));
            Assert.Equal("2", keyValues.Get(key).Value);
            Assert.True(keyValues.Delete(key));
            Assert.False(keyValues.Delete(key));

            var emails = _context.GetService<IEmailConfigRepository>();
            Assert.True(emails.Insert(new EmailConfig { EnableNotify = true, EmailTitle = "First", Receivers = new List<ReceiverAddress> { new ReceiverAddress { Name = "Ops", EmailAddress = "ops@example.com" } } }));
            // The second Insert replaces the first rather than adding to it. Only one config is
            // then listed, with the second's title and settings and none of the first's receivers.
            Assert.True(emails.Insert(new EmailConfig
            {
                EmailTitle = "Second",
                MaxErrorCount = 4,
                SendSystemTime = new CycleConfig { Cycle = PeriodType.Day, Hour = 9 },
                SmtpServers = new List<SmtpServerConfig> { new SmtpServerConfig { SmtpAddress = "127.0.0.1", Port = 25, EmailFrom = "led@example.com" } }
            }));
            // GetFrist with a predicate that always holds returns the one stored copy.
            var email = emails.GetFrist(a => true);
            Assert.Equal("Second", email.EmailTitle);
            Assert.Equal(4, email.MaxErrorCount);
            Assert.Equal(9, email.SendSystemTime.Hour);
            Assert.Equal(25, email.SmtpServers.Single().Port);
            Assert.Empty(email.Receivers);
            Assert.Single(emails.GetALL(a => true));

            var icare = _context.GetService<INovaICareConfigRepository>();
            // Two Updates with the same key leave one config, which is the second as a whole.
            // EnableICare was not set the second time, so it reads back false.
            Assert.True(icare.Update(new NovaICareConfig { Key = SystemConfigToken.NovaICareConfigToken, EnableICare = true, NovaICareAddress = "127.0.0.1", SynchronizePeriod = 30 }));
            Assert.True(icare.Update(new NovaICareConfig { Key = SystemConfigToken.NovaICareConfigToken, NovaICareAddress = "localhost", IsEnableHttps = true, SynchronizePeriod = 60 }));
            var stored = Assert.Single(icare.GetALL(a => true));
            Assert.Equal("localhost", stored.NovaICareAddress);
            Assert.True(stored.IsEnableHttps);
            Assert.False(stored.EnableICare);
            // The stored copy is found by the second's period and keeps the token as its key.
            Assert.Equal(SystemConfigToken.NovaICareConfigToken, icare.GetFrist(c => c.SynchronizePeriod == 60).Key);
            // Deleting it leaves no such config, so GetFrist returns null.
            Assert.True(icare.Delete(stored));
            Assert.Null(icare.GetFrist(a => true));
        }
    }
}
