/*
 * Composes the monitor's service layer once over a simulated controller and tests it end to end:
 * scheduled reads, alarm judging and counting, strategies, smart brightness, spot checks,
 * configuration storage and the data cache. The static constructor chains the container's resolver
 * so that test registrations win, then the previous resolver, then a constructor-based build of
 * unregistered concrete classes. Start must run at the top of every test: it writes the screen
 * layout to the controller, composes the services on its first call only, re-registers the base
 * services and waits until the screen has been read. Helpers publish fabricated readings on the
 * shared message hub and read brightness and outlet bytes back from the simulated cards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Log4NetLibrary;
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Service;
using Monitor.BLL.Service.Alarm;
using Monitor.BLL.Service.Bright;
using Monitor.BLL.Service.Brightness;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.Cycle;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.BLL.Service.Message;
using Monitor.BLL.Service.MonitorDB;
using Monitor.BLL.Service.Notify;
using Monitor.BLL.Service.ScreenMonitor;
using Monitor.BLL.Service.Smart;
using Monitor.BLL.Service.SpotCheak;
using Monitor.BLL.Service.Strategy;
using Monitor.BLL.SpotCheckConfigFileService;
using Monitor.HWAccesser.Common;
using MonitorICare;
using Nova.LCT.GigabitSystem.Common;
using Quartz;
using Quartz.Impl;
using Quartz.Impl.Matchers;
using ServerProxy;
using Xunit;

namespace Embedded.Tests
{
    /// <summary>
    /// The Monitor's service layer (Monitor.BLL.Service, Monitor.BLL.SpotCheckConfigFileService)
    /// composed once as Monitor.IocInject's IocInject composes it, over the simulated controller on
    /// COM12 and the Monitor's SQLite folder of the test run.
    /// </summary>
    [Collection("simulated server")]
    public class ServiceTests : IClassFixture<ServiceTests.Closing>
    {
        /// <summary>
        /// Closes the composed Monitor after these tests: its screens are no longer read again
        /// whenever sending cards come and go, which would hold up the screen reads of other tests
        /// (one read at a time in the process).
        /// </summary>
        public sealed class Closing : IDisposable
        {
            /// <summary>
            /// Runs once after all tests of this class. Senders must already have been set by
            /// Start.
            /// </summary>
            public void Dispose()
            {
                // Setting the private backing fields of both events to null drops every subscriber
                // at once. The names must match the event fields exactly, or GetField returns null
                // and SetValue throws.
                foreach (string name in new[] { "OnSenderOnLine", "OnSenderOffLine" })
                    typeof(SenderInfoService).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(Senders, null);
            }
        }

        /// <summary>
        /// Also written literally in the Settings markup and in every register added to it, so all
        /// of them must name the same port.
        /// </summary>
        const string Com = "COM12";

        /// <summary>
        /// Sending card 1201: two receiving cards on port 0 (25.0 °C and 90.0 °C, chip 2053), a
        /// function card on port 1 whose sensor reads 500 lx; the sending card's sensor reads 300 lx.
        /// </summary>
        static readonly string Settings =
            "<Com Name='COM12'><Sender SN='1201' ModuleID='4355'><ScanBoards Port='0' Count='2'/><FunctionCards Port='1' Count='1'/></Sender></Com>" +
            ReadEngineTests.Register(Com, 1, 0, 0, 0, 0x0A000000, "80 32 B2 B2 0F") +
            ReadEngineTests.Register(Com, 1, 0, 0, 1, 0x0A000000, "80 B4 B2 B2 0F") +
            ReadEngineTests.Register(Com, 1, 0, 0, 0, 0x02000000, "00 C8 00 00 00 00 00 00 02 0F 06 00 00 01") +
            ReadEngineTests.Register(Com, 1, 0, 0, 1, 0x02000000, "00 C8 00 00 00 00 00 00 02 0F 06 00 00 01") +
            ReadEngineTests.Register(Com, 0, 0, 0, 0, 0x01000200, "2C 01 00 80") +
            ReadEngineTests.Register(Com, 2, 0, 1, 0, 0x08000200, "80 F4 01");

        /// <summary>The Monitor.BLL.Service services registered as IocInject registers them.</summary>
        static readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();
        /// <summary>
        /// Guards the one-time composition in Start, so tests calling Start at the same time
        /// compose the services only once.
        /// </summary>
        static readonly object Composing = new object();
        /// <summary>
        /// These are set together during the first composition and stay null until then; every
        /// helper that uses them depends on Start having run.
        /// </summary>
        static SenderInfoService Senders;
        static ScreenInfoService Screens;
        static ScreenFixInfoService Fix;
        static SystemConfigService Config;
        static MonitorDBManagerService DBManager;
        static IMessageHub Hub;

        static ServiceTests()
        {
            // UseLog is set up before the resolver is replaced.
            ReadEngineTests.UseLog();
            // previous is captured under the lock, so the new resolver chains to whichever
            // resolver was installed at that moment instead of replacing it.
            lock (typeof(ReadEngineTests))
            {
                var previous = global::Monitor.Ioc.Ioc.GetInstanceFun;
                // Resolution order: a test registration for the exact type, then the previous
                // resolver, then Create for classes that are neither abstract nor interfaces. Any
                // other failure is rethrown.
                global::Monitor.Ioc.Ioc.GetInstanceFun = (type, key) =>
                {
                    object service;
                    // Register can write the dictionary from other threads, so lookups take the
                    // same lock.
                    lock (Services)
                    {
                        if (Services.TryGetValue(type, out service))
                            return service;
                    }
                    try
                    {
                        return previous(type, key);
                    }
                    catch (InvalidOperationException) when (type.IsClass && !type.IsAbstract)
                    {
                        return Create(type);
                    }
                };
            }
        }

        /// <summary>
        /// What the Monitor's container does for a class nobody registered: the constructor with
        /// the most parameters it can resolve.
        /// </summary>
        static object Create(Type type)
        {
            // Tries constructors from most to fewest parameters. For example, with constructors
            // (A, B) and (), if B can't be resolved the loop stops early, 1 ≠ 2 arguments, and the
            // parameterless constructor is used. Each Ioc.Get may itself come back into Create.
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var args = new List<object>();
                foreach (var parameter in ctor.GetParameters())
                {
                    try
                    {
                        args.Add(global::Monitor.Ioc.Ioc.Get(parameter.ParameterType));
                    }
                    catch (InvalidOperationException)
                    {
                        // Stops at the first parameter that can't be resolved, leaving args
                        // shorter than the parameter list so this constructor is skipped.
                        break;
                    }
                }
                if (args.Count == ctor.GetParameters().Length)
                    return ctor.Invoke(args.ToArray());
            }
            // Thrown as InvalidOperationException so that, when Create runs for a parameter of an
            // outer Create, the outer catch treats it like any unresolvable parameter.
            throw new InvalidOperationException("cannot create " + type);
        }

        /// <summary>
        /// A later registration of the same type overwrites the earlier one, which
        /// RegisterBaseServices relies on each time Start runs.
        /// </summary>
        static void Register(object service, params Type[] types)
        {
            lock (Services)
            {
                foreach (Type type in types)
                    Services[type] = service;
            }
        }

        /// <summary>
        /// Connects the controller, saves its screen, composes the services once (as IocInject's
        /// RegisterType does) and reads the screens; returns the screen's address.
        /// </summary>
        internal static ScreenAddress Start()
        {
            // Connects the proxy under the name "services" to the simulated port built from
            // Settings, before the screen layout is written through it.
            IServiceProxy proxy = ReadEngineTests.Connect("services", Com, Settings);
            var screen = new StandardLEDDisplayInfo();
            // Two columns and one row of receiving cards, 64 by 32 each. The second is at X 64
            // with connect index 1, so the screen is 128 pixels wide.
            screen.SetScreenSbColsAndRows(2, 1);
            screen[0, 0] = new ScanBoardRegionInfo { Width = 64, Height = 32 };
            screen[1, 0] = new ScanBoardRegionInfo { ConnectIndex = 1, X = 64, Width = 64, Height = 32, ColIndexInScreen = 1 };
            var saved = new ManualResetEventSlim();
            // The accessor writes the layout to the controller asynchronously and signals
            // completion through the callback.
            new Nova.LCT.GigabitSystem.CommonInfoAccessor.ScreenInfoAccessor((Nova.LCT.Message.Client.ILCTServerBaseProxy)proxy.GetRealProxy(), NSCardType.MCTRL300, Com).SaveDviScreenInfoToHW(
                new GraphicsDVIPortInfo { GraphicsWidth = 1920, GraphicsHeight = 1080 }, new List<ILEDDisplayInfo> { screen }, (s, e) => saved.Set());
            // Fails the test if the controller does not confirm the write within five seconds.
            Assert.True(saved.Wait(5000));
            lock (Composing)
            {
                // A null Config means nothing has been composed yet; every later Start skips
                // straight to re-registering the base services.
                if (Config == null)
                {
                    // The monitor's data folder is created before any service that stores data
                    // there is constructed.
                    System.IO.Directory.CreateDirectory(global::Monitor.Common.PathHelper.MonitorPath);
                    // RegisterSystemBase, RegisterProxy
                    Register(new LogFactory(), typeof(LogFactory));
                    Hub = new MessageHubService();
                    Register(Hub, typeof(IMessageHub));
                    Register(new MonitorDBService(), typeof(IMonitorDBService));
                    Register(proxy, typeof(IServiceProxy));
                    // RegisterBaseService
                    Senders = new SenderInfoService();
                    // The screen service gets the sender service through its constructor and is
                    // registered at once through BaseServiceTests.Register; Senders and Fix are
                    // registered together through RegisterBaseServices.
                    Screens = new ScreenInfoService(Senders);
                    BaseServiceTests.Register(Screens, typeof(ScreenInfoService), typeof(IScreenInfoRead), typeof(IScreenInfoGet));
                    Fix = new ScreenFixInfoService();
                    RegisterBaseServices();
                    // RegisterService
                    Register(SystemConfigProviderService.Service, typeof(IConfigProviderService));
                    Config = new SystemConfigService();
                    // One configuration service instance is registered under all its interfaces,
                    // so each consumer of any of them sees the same cached configurations.
                    Register(Config, typeof(SystemConfigService), typeof(ISmartBrightConfigGet), typeof(IAlarmConfigGet), typeof(IMonitorReadTypeConfigGet),
                        typeof(INovaICareConfigGet), typeof(IScreenMonitorConfigGet), typeof(ISendEmailConfig), typeof(ISystenUIConfigGet),
                        typeof(IStrategyConfigGet), typeof(ISpotCheakConfigGet));
                    DBManager = new MonitorDBManagerService();
                    // RegisterService is called on the manager before the manager itself is put in
                    // the container.
                    DBManager.RegisterService();
                    Register(DBManager, typeof(IMonitorDBManagerService));
                    Register(MessageNotifyService.Service, typeof(IMessageNotifyService));
                    Register(new SystemScreenChangeNotifyer(), typeof(ISystemScreenChangeNotify));
                    var changed = new SystemScreenChangedProvider();
                    Register(changed, typeof(ISystemScreenChangeProvider), typeof(SystemScreenChangedProvider));
                    Register(new ScreenMonitorReadEngine(), typeof(ScreenMonitorReadEngine));
                    var strategy = new StrategyEngine();
                    Register(strategy, typeof(StrategyEngine));
                    // RegisterMonitor is called after the strategy engine is registered.
                    strategy.RegisterMonitor();
                    var bright = new ScreenBrightOperateService();
                    Register(bright, typeof(ScreenBrightOperateService), typeof(IScreenBrightOperate));
                    var smart = new SmartBrightEngine();
                    Register(smart, typeof(SmartBrightEngine), typeof(ISmartBrightHWOperate));
                    Register(AlarmScreenMonitorDataFilter.Service, typeof(IAlarmScreenMonitorDataFilter));
                    Register(new MonitorAlarmStatisticsService(), typeof(IMonitorAlarmStatisticsService));
                    Register(new SpotCheakEngine(), typeof(SpotCheakEngine));
                    Register(new NovaCareProService(), typeof(NovaCareProService));
                    // RegisterSpotCheckConfigFileService
                    Register(new SpotCheckConfigFileService(), typeof(ISpotCheckConfigFileService));
                }
            }
            // the base services' tests register their own: the Monitor has these
            RegisterBaseServices();
            // Clears cached screen fix information before the screens are read again.
            Fix.ClearALLScreenFixInfoCache();
            // a sending card coming online starts a read of its own, which this one then skips
            Screens.ReadALLScreen();
            // GetSystemScreens yields null until the port has been read, so the ?. keeps the
            // condition false instead of throwing. The wait ends only when exactly one screen is
            // on COM12.
            SimulatedServer.WaitFor(() => Screens.GetSystemScreens(Com)?.Count() == 1, retry: Screens.ReadALLScreen);
            return Screens.GetSystemScreens(Com).Single().Address;
        }

        static void RegisterBaseServices()
        {
            // Each base service is registered under its concrete type and its two interfaces,
            // replacing any instances other test classes put there.
            BaseServiceTests.Register(Senders, typeof(SenderInfoService), typeof(ISenderRead), typeof(ISenderInfoGet));
            BaseServiceTests.Register(Screens, typeof(ScreenInfoService), typeof(IScreenInfoRead), typeof(IScreenInfoGet));
            BaseServiceTests.Register(Fix, typeof(ScreenFixInfoService), typeof(IScreenFixInfoGet), typeof(IScreenFixInfoRead));
        }

        /// <summary>Waits for the first message of its kind that passes the filter, while the action runs.</summary>
        static T Receive<T>(Func<T, bool> filter, Action action, Action retry = null) where T : class
        {
            T received = null;
            // CompareExchange stores only the first message that passes the filter; later matches
            // are ignored.
            Action<T> handler = m => { if (filter(m)) Interlocked.CompareExchange(ref received, m, null); };
            // The handler is registered before the action runs, so a message published while the
            // action is running is not missed.
            Hub.RegisterMessage(handler);
            try
            {
                action();
                SimulatedServer.WaitFor(() => received != null, retry: retry);
            }
            finally
            {
                // Unregistered in finally, so a wait that ends in an exception does not leave the
                // handler on the shared hub.
                Hub.UnRegisterMessage(handler);
            }
            return received;
        }

        static AlarmConfig.AlarmLevel Level(ScreenMonitorData data, int board, SystemMonitorType type)
        {
            // Single throws unless exactly one receiving card in the reading has the given connect
            // index.
            return data.ScanBDMonitors.Single(m => m.Address.SrcRegionInfo.ConnectIndex == board).ScanBDMonitorTables[type].AlarmState.Level;
        }

        [Fact]
        public void TheReadEngineReadsAnEnabledScreenOnItsScheduleAndItsAlarmsAreJudgedAndCounted()
        {
            ScreenAddress address = Start();
            // The screen's alarm configuration is reset to its defaults, which judge card 0 at 25
            // °C as normal and card 1 at 90 °C as a warning.
            Assert.True(Config.SaveAlarmConfig(Monitor.BLL.DefineConfig.DefineConfigFactory.GetDefineAlarmConfig(address)));
            // Cycle period with a refresh period of 300 and one error read. The finally block does
            // not restore this one.
            Assert.True(Config.SaveDefineScreenConfig(new SystemMonitorPeriodConfig { PeriodType = MonitorPeriodType.Cycle, RefreshPeriod = 300, ErrorReadCount = 1, CycleConfigs = new List<CycleConfig>() }));
            ScreenMonitorReaderConfig reader = Config.GetScreenConfig(address);
            ScreenMonitorErrorTotalInfo totals = null;
            // Registered before monitoring is enabled, so the totals published for the first
            // judged reading are not missed.
            Action<ScreenMonitorErrorTotalInfoMessage> counted = m => { if (m.MonitorErrorTotal.Address == address) totals = m.MonitorErrorTotal; };
            Hub.RegisterMessage(counted);
            try
            {
                // Enabling monitoring is the action, so the awaited message must come from a
                // scheduled read. The filter requires both receiving cards in it.
                ScreenMonitorDataMessage read = Receive<ScreenMonitorDataMessage>(m => m.Monitor.Screen == address && m.Monitor.ScanBDMonitors.Count == 2, () =>
                {
                    reader.IsMonitorEnable = true;
                    Assert.True(Config.SaveScreenConfig(reader));
                });
                Assert.Equal(25f, ((ScanBDTemperature)read.Monitor.ScanBDMonitors.Single(m => m.Address.SrcRegionInfo.ConnectIndex == 0).ScanBDMonitorTables[SystemMonitorType.ScanBDTemperature]).Value.Value);
                Assert.Equal(AlarmConfig.AlarmLevel.Normal, Level(read.Monitor, 0, SystemMonitorType.ScanBDTemperature));
                Assert.Equal(AlarmConfig.AlarmLevel.Warning, Level(read.Monitor, 1, SystemMonitorType.ScanBDTemperature));
                SimulatedServer.WaitFor(() => totals != null);
                // Only card 1 is at warning level, so the warning counts across all totals add up
                // to 1.
                Assert.Equal(1, totals.ScanBDALLTotals.Where(t => t.Level == AlarmConfig.AlarmLevel.Warning).Sum(t => t.Count));
                // the reading is stored: a service started later over the same database reads it back
                SimulatedServer.WaitFor(() => new MonitorDBService().GetScreenMonitorData(address)?.ScanBDMonitors.Count == 2);
            }
            finally
            {
                Hub.UnRegisterMessage(counted);
                // Monitoring is disabled again so the screen's scheduled reads don't run into
                // later tests.
                reader.IsMonitorEnable = false;
                Config.SaveScreenConfig(reader);
            }
        }
        /// <summary>
        /// Builds a fabricated reading with no sending-card data. Board i gets connect index i on
        /// sender 0, port 0, so Data(a, [T(30)], [T(40)]) yields boards 0 and 1. Items are keyed by
        /// monitor type, so a later item of the same type on one board replaces an earlier one.
        /// </summary>
        internal static ScreenMonitorData Data(ScreenAddress address, params MonitorItem[][] boards)
        {
            var data = new ScreenMonitorData { Screen = address, SenderMointors = new List<ScreenSenderMonitor>(), ScanBDMonitors = new List<ScreenScanBDMonitor>() };
            for (int i = 0; i < boards.Length; i++)
            {
                var board = new ScreenScanBDMonitor { Address = new ScanBDReadAddressInfo { SrcRegionInfo = new ScanBDReadRegionAddress(Com, 0, 0, (ushort)i) } };
                foreach (MonitorItem item in boards[i])
                    board.ScanBDMonitorTables[item.MonitorType] = item;
                data.ScanBDMonitors.Add(board);
            }
            return data;
        }

        internal static ScanBDTemperature Temperature(float value, bool valid = true)
        {
            // Passing valid false marks the value as not read; the strategy and alarm tests rely
            // on this to exclude or flag it.
            return new ScanBDTemperature { Value = new TemperatureValue { Value = value, IsValid = valid } };
        }

        static IServiceProxy Proxy
        {
            // Taken from the proxy manager on each access, not from the instance registered in
            // Start.
            get { return ServiceProxyManager.ProxtManager.GetProxy(); }
        }

        /// <summary>Sets the screen's brightness on its receiving cards directly, past the Monitor's limits.</summary>
        static void SetBrightness(ScreenAddress address, byte value)
        {
            // A separate base service is initialised from the screen's sender and receiving-card
            // information, so the value is written without going through the registered brightness
            // service.
            var bright = new Monitor.BLL.BaseService.Bright.ScreenBrightOperateBaseService();
            bright.Init(address, Screens.GetSystemSenderInfo(address), Screens.GetSystemScanBDInfo(address));
            Assert.True(bright.SetScreenBrightValue(value));
        }

        static int Brightness(ScreenAddress address)
        {
            // Returns the raw brightness value read back from the screen, comparable with
            // BrightValueHelper.BrightPercentToValue.
            return new Monitor.BLL.BaseService.Brightness.ScreenBrightbessService(address).ReadScreenBrightValue();
        }

        static byte Outlet(int index)
        {
            // Reads one byte from the function card at index 0 on sender 0, port 1; the tests
            // compare it with PowerOperateType values.
            return Proxy.ReadDataSynchronize(new SdkReadRequestData { COM = Com, Device = DeviceType.FunctionCard, SenderIndex = 0, PortIndex = 1, ConnextIndex = 0,
                Address = 0x08000000 + (uint)index, ReadLength = 1, MaxWaitTime = 200 }).ReadData[0];
        }

        static StrategyAction Brighten(int percent)
        {
            // Sets the brightness equal to the given percent.
            return new StrategyAction { ActionType = StrategyActionType.AdjustBrightness,
                Parameters = new List<StrategyActionParameter> { new AdjustBrightnessParameter { Op = Monitor.Rule.Operator.Equal, BrightneeValue = percent } } };
        }

        /// <summary>Saves one strategy for the screen: the rule on the monitor type, then the actions.</summary>
        static void SaveStrategy(ScreenAddress address, SystemMonitorType type, StrategyRuleType ruleType, string property, object above, params StrategyAction[] actions)
        {
            // Replaces the screen's whole strategy table with one strategy that fires when the
            // named property is greater than the given value.
            Assert.True(Config.SaveStrategyConfig(new StrategyConfig(address) { StrategyTables = new List<Strategy> { new Strategy
            {
                Rules = new List<StrategyRule> { new StrategyRule { MonitorType = type, RuleType = ruleType,
                    Rules = new List<Monitor.Rule.Rule> { new Monitor.Rule.Rule(property, Monitor.Rule.Operator.GreaterThan, above) } } },
                Action = actions.ToList()
            } } }));
        }

        /// <summary>Publishes a reading as the read engine does, and whether the strategy set the brightness.</summary>
        internal static bool Fires(ScreenAddress address, ScreenMonitorData data)
        {
            // Brightness starts at the raw maximum 255, so a reading equal to the 40 % value can
            // only come from the strategy's action.
            SetBrightness(address, 255);
            Hub.SendMessage(new ScreenMonitorDataMessage { Monitor = data });
            // The brightness is read as soon as SendMessage returns, with no waiting.
            return Brightness(address) == BrightValueHelper.BrightPercentToValue(40);
        }

        /// <summary>Removes the strategy; the next reading ends the brightness range it set.</summary>
        static void EndStrategy(ScreenAddress address)
        {
            Assert.True(Config.DeleteStrategyConfig(address));
            // After the strategy is deleted, a valid 20 °C reading is published to end the range
            // the last strategy set.
            Hub.SendMessage(new ScreenMonitorDataMessage { Monitor = Data(address, new MonitorItem[] { Temperature(20) }) });
        }

        [Fact]
        public void AMatchingTemperatureStrategySetsTheBrightnessAndSwitchesTheOutlets()
        {
            ScreenAddress address = Start();
            // Outlet 2 is opened and outlet 3 is left as it is, both on the function card of port
            // 1.
            var power = new StrategyAction { ActionType = StrategyActionType.PowerManage, Parameters = new List<StrategyActionParameter> { new PowerManagerParameter { PowerItems = new List<PowerManagerItem>
            {
                new PowerManagerItem { Loction = new FunctionCardLoction { Com = Com, SenderIndex = 0, PortIndex = 1, FunctionIndex = 0 }, PowerIndex = 2, OperatorType = PowerManagerOperatorType.Open },
                new PowerManagerItem { Loction = new FunctionCardLoction { Com = Com, SenderIndex = 0, PortIndex = 1, FunctionIndex = 0 }, PowerIndex = 3, OperatorType = PowerManagerOperatorType.NotChanged }
            } } } };
            SaveStrategy(address, SystemMonitorType.ScanBDTemperature, StrategyRuleType.Temperature, "AveValue", 50f, Brighten(40), power);
            try
            {
                // 30 and 40 °C average 35: nothing happens
                Assert.False(Fires(address, Data(address, new MonitorItem[] { Temperature(30) }, new MonitorItem[] { Temperature(40) })));
                // Waits briefly, then checks that outlet 2 is still closed after the reading that
                // did not fire.
                Thread.Sleep(300);
                Assert.Equal((byte)PowerOperateType.Close, Outlet(2));
                // 60 and 70 °C average 65
                Assert.True(Fires(address, Data(address, new MonitorItem[] { Temperature(60) }, new MonitorItem[] { Temperature(70) })));
                SimulatedServer.WaitFor(() => Outlet(2) == (byte)PowerOperateType.Open);
                Thread.Sleep(1200);
                // After the wait, outlet 3 is still closed, so a NotChanged item leaves its outlet
                // untouched.
                Assert.Equal((byte)PowerOperateType.Close, Outlet(3));
            }
            finally
            {
                EndStrategy(address);
            }
        }

        [Fact]
        public void StrategyRulesReduceTheReadingsOfTheirKind()
        {
            ScreenAddress address = Start();
            try
            {
                // the highest of 60 and 10 °C, where their average would not fire
                SaveStrategy(address, SystemMonitorType.ScanBDTemperature, StrategyRuleType.TemperatureMax, "MaxValue", 50f, Brighten(40));
                // MaxValue of 60 and 10 is 60 > 50, so the rule fires.
                Assert.True(Fires(address, Data(address, new MonitorItem[] { Temperature(60) }, new MonitorItem[] { Temperature(10) })));
                EndStrategy(address);
                SaveStrategy(address, SystemMonitorType.ScanBDTemperature, StrategyRuleType.Temperature, "AveValue", 50f, Brighten(40));
                // AveValue of 60 and 10 is 35, not above 50, so the rule does not fire.
                Assert.False(Fires(address, Data(address, new MonitorItem[] { Temperature(60) }, new MonitorItem[] { Temperature(10) })));
                // readings that are not valid are left out; with none left the rule does not fire
                Assert.True(Fires(address, Data(address, new MonitorItem[] { Temperature(60) }, new MonitorItem[] { Temperature(0, false) })));
                Assert.False(Fires(address, Data(address, new MonitorItem[] { Temperature(90, false) })));
                // a reading without the rule's kind does not fire it
                Assert.False(Fires(address, Data(address, new MonitorItem[] { new SmokeState { IsAlarm = true } })));
                EndStrategy(address);
                // smoke alarms and back power supplies not connected are counted
                SaveStrategy(address, SystemMonitorType.Smoke, StrategyRuleType.SmokeAlarm, "AlarmCount", 1, Brighten(40));
                // AlarmCount must be greater than 1: one alarm out of two cards gives 1 and does
                // not fire, two alarms give 2 and fire.
                Assert.False(Fires(address, Data(address, new MonitorItem[] { new SmokeState { IsAlarm = true } }, new MonitorItem[] { new SmokeState() })));
                Assert.True(Fires(address, Data(address, new MonitorItem[] { new SmokeState { IsAlarm = true } }, new MonitorItem[] { new SmokeState { IsAlarm = true } })));
                EndStrategy(address);
                SaveStrategy(address, SystemMonitorType.ScanBDBackPower, StrategyRuleType.BackPower, "BackPowerErrorCount", 0, Brighten(40));
                Assert.False(Fires(address, Data(address, new MonitorItem[] { new ScanBDBackPowerState { PowerStates = new List<DeviceWorkStateType> { DeviceWorkStateType.OK } } })));
                // One NotConnected supply makes the error count 1 > 0, while a single OK supply
                // leaves it at 0.
                Assert.True(Fires(address, Data(address, new MonitorItem[] { new ScanBDBackPowerState { PowerStates = new List<DeviceWorkStateType> { DeviceWorkStateType.OK, DeviceWorkStateType.NotConnected } } })));
            }
            finally
            {
                EndStrategy(address);
            }
        }

        [Fact]
        public void SmartBrightnessSetsTheBrightnessTheLightSensorGivesForTheTimeSlot()
        {
            ScreenAddress address = Start();
            // Starting at raw 255 means only the smart brightness engine can bring the screen down
            // to the 60 % value.
            SetBrightness(address, 255);
            var config = new SmartBrightConfig
            {
                Address = address,
                BrightHWExecType = Monitor.HWAccesser.Common.SmartBright.BrightnessHWExecType.On,
                SmartBrightFeatures = new SmartBrightFeatures { AutoBrightReadLuxCnt = 1 },
                AutoBrightFeatures = new AutoBrightFeatures
                {
                    // the sending card's sensor reads 300 lx
                    UseLightSensorList = new List<Monitor.HWAccesser.Common.SmartBright.PeripheralsLocation> { new Monitor.HWAccesser.Common.SmartBright.PeripheralsLocation
                        { IsEable = true, FirstSenderSN = "1201", CommPort = Com, SensorType = Monitor.HWAccesser.Common.SmartBright.PeripheralsType.LightSensorOnSender } },
                    AutoBrightMappingList = new List<Monitor.HWAccesser.Common.SmartBright.DisplayAutoBrightMapping>
                    {
                        new Monitor.HWAccesser.Common.SmartBright.DisplayAutoBrightMapping { EnvironmentBright = 0, DisplayBright = 20 },
                        new Monitor.HWAccesser.Common.SmartBright.DisplayAutoBrightMapping { EnvironmentBright = 300, DisplayBright = 60 }
                    },
                    OpticalFailureInfo = new Monitor.HWAccesser.Common.SmartBright.OpticalProbeFailureInfo(),
                    SmartBrightNightMode = new SmartBrightNightMode()
                },
                // an automatic slot adjusts when it begins, and then at most every 90 s: the second
                // one begins in three seconds, once the sensor has been read
                OneSmartBrightConfigs = new List<OneSmartBrightConfig>
                {
                    new OneSmartBrightConfig { StartTime = DateTime.Now.AddHours(-1), IsConfigEnable = true, ScheduleType = Monitor.HWAccesser.Common.SmartBright.SmartBrightAdjustType.AutoBright },
                    new OneSmartBrightConfig { StartTime = DateTime.Now.AddSeconds(3), IsConfigEnable = true, ScheduleType = Monitor.HWAccesser.Common.SmartBright.SmartBrightAdjustType.AutoBright }
                }
            };
            try
            {
                Assert.True(Config.SaveSmartBrightConfig(config));
                // The mapping gives 60 % for the sensor's 300 lx. The retry fires every scheduled
                // job at once instead of waiting for the slot's time.
                SimulatedServer.WaitFor(() => Brightness(address) == BrightValueHelper.BrightPercentToValue(60), retry: QuartzHelper.TriggerJobAll);
            }
            finally
            {
                // Switching the hardware execution type back to software control and saving stops
                // further adjustments on the screen's cards.
                config.BrightHWExecType = Monitor.HWAccesser.Common.SmartBright.BrightnessHWExecType.SoftWareControl;
                Config.SaveSmartBrightConfig(config);
            }
        }

        static IReadOnlyCollection<ITrigger> SpotCheckTriggers(ScreenAddress address)
        {
            // The default scheduler from StdSchedulerFactory is the one the spot-check service
            // schedules into.
            IScheduler scheduler = new StdSchedulerFactory().GetScheduler().Result;
            // Spot-check jobs are named after the screen's serial number in this group.
            // SingleOrDefault yields null when none is scheduled, and the method then returns an
            // empty list.
            JobKey key = scheduler.GetJobKeys(GroupMatcher<JobKey>.GroupEquals("Monitor.BLL.Service.SpotCheak.CycleSpotCheak")).Result.SingleOrDefault(k => k.Name == address.SN);
            return key == null ? new List<ITrigger>() : scheduler.GetTriggersOfJob(key).Result;
        }

        [Fact]
        public void SavingTheSpotCheckSettingsStoresThemAndSchedulesACheckWhoseResultIsPublished()
        {
            ScreenAddress address = Start();
            // receiving card 0-0-1: one red error point at (3, 4)
            Proxy.WriteDataSynchronize(new SdkWriteRequestData { COM = Com, Device = DeviceType.ScanBD, SenderIndex = 0, PortIndex = 0, ConnextIndex = 1, Address = 0x04110000,
                WriteData = new byte[] { 1, 0, 0, 0, 0, 0, 0, 0, 3, 0, 4, 0 }, WriteLength = 12, MaxWaitTime = 200 });
            var files = global::Monitor.Ioc.Ioc.Get<ISpotCheckConfigFileService>();
            try
            {
                // The three gains are stored as bytes, as the comparison of the read-back values
                // shows.
                Assert.True(files.SaveSpotCheckConfig(address, new SpotCheckConfigModel { VoltageThresholdType = VoltageThresholdType.Grade3, IsUseCurrentGain = true, RedGain = 5, GreenGain = 6, BlueGain = 7 }));
                SpotCheckConfigModel back = files.GetSpotCheckConfig(address);
                Assert.Equal(new object[] { VoltageThresholdType.Grade3, true, (byte)5, (byte)6, (byte)7 }, new object[] { back.VoltageThresholdType, back.IsUseCurrentGain, back.RedGain, back.GreenGain, back.BlueGain });

                // a check a minute from now, which is fired at once here
                DateTime next = DateTime.Now.AddMinutes(1);
                // Saving the spot-check settings must leave exactly one cron trigger for the
                // screen.
                ICronTrigger cron = (ICronTrigger)SpotCheckTriggers(address).Single();
                // For example, saving at 14:37 gives next 14:38 and the expression "0 38 14 ? *
                // *".
                Assert.Equal(string.Format("0 {0} {1} ? * *", next.Minute, next.Hour), cron.CronExpressionString);
                SpotCheakComplateMessage result = Receive<SpotCheakComplateMessage>(m => m.ScreenSpotCheakData.ScreenAddress == address,
                    () => new StdSchedulerFactory().GetScheduler().Result.TriggerJob(cron.JobKey).Wait());
                // Only card 1 has the written error point, so exactly one result has a non-zero
                // error count.
                ScanBDSpotCheakData bad = result.ScreenSpotCheakData.CheakResults.Single(r => r.CheakData.ScanSpotCheakCount.TotalErrorPointCount > 0);
                Assert.Equal(1, bad.Address.SrcRegionInfo.ConnectIndex);
                // The manager caches the very result object that was published, not a copy.
                Assert.Same(result.ScreenSpotCheakData, DBManager.GetScreenSpotCheakResultInfo(address));
            }
            finally
            {
                // Saving an empty cycle list clears the settings, which must remove the screen's
                // trigger.
                Config.SaveSportCheakConfig(new SpotCheckConfig(address, new List<CycleConfig>()));
            }
            Assert.Empty(SpotCheckTriggers(address));
        }
        static AlarmConfig.AlarmLevel[] Levels(ScreenMonitorData data, SystemMonitorType type)
        {
            // Returns the alarm levels of one monitor type in board order, so the expected arrays
            // follow the connect indexes 0, 1 and 2.
            return data.ScanBDMonitors.Select(b => b.ScanBDMonitorTables[type].AlarmState.Level).ToArray();
        }

        [Fact]
        public void ReadingsAreJudgedByTheScreensThresholdsAndAnIgnoredItemIsLeftAlone()
        {
            ScreenAddress address = Start();
            AlarmConfig config = Monitor.BLL.DefineConfig.DefineConfigFactory.GetDefineAlarmConfig(address);
            Assert.True(Config.SaveAlarmConfig(config));
            // 25 °C, 90 °C and a receiving card that did not answer; the first card's humidity not read
            Func<ScreenMonitorData> reading = () => Data(address,
                new MonitorItem[] { Temperature(25), new ScanBDDumidity { Value = new HumidityValue { IsValid = false } } },
                new MonitorItem[] { Temperature(90), new ScanBDDumidity { Value = new HumidityValue { Value = 40, IsValid = true } } },
                new MonitorItem[] { Temperature(0, false), new ScanBDDumidity { Value = new HumidityValue { IsValid = false } } });
            ScreenMonitorData judged = AlarmScreenMonitorDataFilter.Service.FilteScreenMonitorData(reading());
            var normal = AlarmConfig.AlarmLevel.Normal;
            // Under the defaults, 25 °C is normal, 90 °C is a warning, and a temperature that was
            // not read is judged as Error.
            Assert.Equal(new[] { normal, AlarmConfig.AlarmLevel.Warning, AlarmConfig.AlarmLevel.Error }, Levels(judged, SystemMonitorType.ScanBDTemperature));
            // Humidity that was not read is judged as Error, while a valid 40 is normal.
            Assert.Equal(new[] { AlarmConfig.AlarmLevel.Error, normal, AlarmConfig.AlarmLevel.Error }, Levels(judged, SystemMonitorType.ScanBDHumidity));

            // saved thresholds reach the filter: a fatal level above 85 °C; humidity ignored
            config.AlarmParameters.Single(p => p.ReadType == SystemMonitorType.ScanBDTemperature).ThresholdTable[AlarmConfig.AlarmLevel.Fatal] =
                new AlarmConfig.RuleThresholdParameter { Rules = new List<Monitor.Rule.Rule> { new Monitor.Rule.Rule("Value", Monitor.Rule.Operator.Default_GreaterThan, 85f) } };
            // With humidity alarms disabled, every card's humidity is judged normal, including the
            // unread ones.
            config.AlarmParameters.Single(p => p.ReadType == SystemMonitorType.ScanBDHumidity).AlarmEnable = false;
            try
            {
                Assert.True(Config.SaveAlarmConfig(config));
                judged = AlarmScreenMonitorDataFilter.Service.FilteScreenMonitorData(reading());
                Assert.Equal(new[] { normal, AlarmConfig.AlarmLevel.Fatal, AlarmConfig.AlarmLevel.Error }, Levels(judged, SystemMonitorType.ScanBDTemperature));
                Assert.Equal(new[] { normal, normal, normal }, Levels(judged, SystemMonitorType.ScanBDHumidity));
            }
            finally
            {
                // The default alarm configuration is restored whether or not the assertions
                // passed.
                Config.SaveAlarmConfig(Monitor.BLL.DefineConfig.DefineConfigFactory.GetDefineAlarmConfig(address));
            }
        }

        [Fact]
        public void ConfigsComeFromStorageOrTheirDefaultsAndSavingOneRaisesItsProvidersChange()
        {
            ScreenAddress address = Start();
            // a screen with nothing stored gets the defaults
            var fresh = new ScreenAddress(Guid.NewGuid().ToString("N"), 0) { Com = Com, Name = "fresh" };
            AlarmConfig alarm = Config.GetAlarmConfig(fresh);
            Assert.True(alarm.AlarmEnable);
            Assert.Contains(AlarmConfig.AlarmLevel.Warning, alarm.AlarmParameters.Single(p => p.ReadType == SystemMonitorType.ScanBDTemperature).ThresholdTable.Keys);
            ScreenMonitorReaderConfig reader = Config.GetScreenConfig(fresh);
            Assert.False(reader.IsMonitorEnable);
            Assert.Equal(SystemMonitorType.ScanBDTemperature, reader.ReadTypes.Single());
            Assert.Equal(SystemMonitorType.ScanBDTemperature, Config.GetMonitorReadTypeConfig(fresh).ConfigTable.Single(p => p.ReadEnable).ReadType);
            Assert.Empty(Config.GetStrategyConfig(fresh).StrategyTables);
            Assert.Null(Config.GetSmartBrightConfig(fresh).OneSmartBrightConfigs);
            Assert.Empty(Config.GetSpotCheakConfig(fresh).CycleConfigs);

            // a stored one is read back by a service with nothing cached; each save reaches its provider
            var changes = new List<object>();
            EventHandler<AlarmConfigChangeEventArgs> alarms = (s, e) => changes.Add(e);
            EventHandler<SystemMonitorPeriodConfigChangerEventArgs> periods = (s, e) => changes.Add(e.Config.RefreshPeriod);
            EventHandler<Monitor.BLL.Service.AlarmNotify.EmailConfigChangeArgs> emails = (s, e) => changes.Add(e.Config.EmailTitle);
            EventHandler<NovaICareConfigChangeEventArgs> icare = (s, e) => changes.Add(e.NovaConfig.NovaICareAddress);
            // Each provider is looked up by its configuration name and cast to its interface to
            // reach its change event.
            var alarmProvider = (IAlarmConfigProvider)SystemConfigProviderService.Service.GetProvider("AlarmConfig");
            var periodProvider = (Monitor.BLL.Service.Trigger.ISystemMonitorPeriodConfigProvider)SystemConfigProviderService.Service.GetProvider("SystemMonitorPeriodConfig");
            var emailProvider = (Monitor.BLL.Service.AlarmNotify.IEmailConfigProvider)SystemConfigProviderService.Service.GetProvider("EmailConfig");
            var icareProvider = (INovaICareConfigProvider)SystemConfigProviderService.Service.GetProvider("NovaICareConfig");
            alarmProvider.OnScreenMonitorConfigChanged += alarms;
            periodProvider.OnScreenMonitorConfigChanged += periods;
            emailProvider.OnScreenMonitorConfigChanged += emails;
            icareProvider.OnScreenMonitorConfigChanged += icare;
            try
            {
                alarm.AlarmEnable = false;
                Assert.True(Config.SaveAlarmConfig(alarm));
                // A new configuration service has nothing cached, so this value can only come from
                // storage.
                Assert.False(new SystemConfigService().GetAlarmConfig(fresh).AlarmEnable);
                Assert.True(Config.SaveDefineScreenConfig(new SystemMonitorPeriodConfig { PeriodType = MonitorPeriodType.Cycle, RefreshPeriod = 120, ErrorReadCount = 2, CycleConfigs = new List<CycleConfig>() }));
                Assert.Equal(2, new SystemConfigService().GetDefineScreenConfig().ErrorReadCount);
                EmailConfig email = Config.GetSystemEmailConfig();
                email.EmailTitle = "screens " + fresh.SN;
                Assert.True(Config.SaveSystemEmailConfig(email));

                // the iCare pages keep the chosen node in the iCare configuration, the screens registered beside it
                var care = global::Monitor.Ioc.Ioc.Get<NovaCareProService>();
                care.UsedNovaNode(new ServerInfo { label = "", node = "127.0.0.2" });
                // The node chosen is the only one reported for "zh-cn".
                Assert.Equal("127.0.0.2", care.GetNovaCareNodes("zh-cn").Single().node);
                // Item1 of the returned tuple is the success flag.
                Assert.True(care.RegisterScreen(new List<ScreenAddress> { address }, "user", new[] { Tuple.Create(address.Name, "hall") }).Item1);
                RegistedScreen registed = care.GetRegistedScreen().Single(r => r.SN == address.SN);
                Assert.Equal(new object[] { "user", "hall", true }, new object[] { registed.User, registed.Name, registed.IsRegisted });
                Assert.True(Config.GetNovaCareConfig().EnableICare);

                Assert.IsType<AlarmConfigChangeEventArgs>(changes[0]);
                // After the alarm change come the period's refresh period 120, the new email title
                // and two care-configuration changes, both carrying the chosen node.
                Assert.Equal(new object[] { 120, email.EmailTitle, "127.0.0.2", "127.0.0.2" }, changes.Skip(1));

                // a UI config removed by a service that has not loaded it is gone from storage too
                Assert.True(Config.SaveSystemUIRealTimeConfig(new SystemUIRealTimeConfig { Address = fresh, ShowAlarmLevels = new List<AlarmConfig.AlarmLevel>() }));
                // The removing service has never loaded this UI configuration, and a third service
                // still finds nothing for the screen.
                Assert.True(new SystemConfigService().RemoveSystemUIRealTimeConfig(fresh));
                Assert.Null(new SystemConfigService().GetSystemUIRealTimeConfig(fresh));
            }
            finally
            {
                alarmProvider.OnScreenMonitorConfigChanged -= alarms;
                periodProvider.OnScreenMonitorConfigChanged -= periods;
                emailProvider.OnScreenMonitorConfigChanged -= emails;
                icareProvider.OnScreenMonitorConfigChanged -= icare;
                // The default period configuration is restored; the alarm, email and care changes
                // made above are left as saved.
                Config.SaveDefineScreenConfig(Monitor.BLL.DefineConfig.DefineConfigFactory.GetDefinePeriodConfig());
            }
        }

        [Fact]
        public void TheDataCacheKeepsWhatTheHubPublishesForEachScreen()
        {
            ScreenAddress address = Start();
            Assert.Contains(DBManager.GetSystemScreenInfos(), s => s.Address == address);
            ScreenMonitorData data = Data(address, new MonitorItem[] { Temperature(33) });
            data.SenderMointors.Add(new ScreenSenderMonitor { Address = new SenderAddress(Com, 0) });
            MonitorDBReceiveScreenMonitorDataEventArgs received = null;
            EventHandler<MonitorDBReceiveScreenMonitorDataEventArgs> handler = (s, e) => received = e;
            DBManager.OnReceiveScreenMonitor += handler;
            // A two-board reading is published first and then the one-board reading; the checks
            // below show that the cache keeps only the later one.
            Hub.SendMessage(new ScreenMonitorDataMessage { Monitor = Data(address, new MonitorItem[] { Temperature(20) }, new MonitorItem[] { Temperature(21) }) });
            Hub.SendMessage(new ScreenMonitorDataMessage { Monitor = data });
            Hub.SendMessage(new ScreenBrightMessage { Address = address, BrightValue = new ScanBDBrightness { BrightnessValue = 128 } });
            Hub.SendMessage(new ScreenEnvironmentBrightMessage { Address = address, Brightness = new EnvironmentBrightness { Brightness = 300 } });
            // The handler is detached only after all four messages are sent, so received holds the
            // last reading event raised.
            DBManager.OnReceiveScreenMonitor -= handler;

            Assert.Same(data, received.Monitor);
            // The cached reading shares the published reading's board list instead of holding a
            // copy of it.
            Assert.Same(data.ScanBDMonitors, DBManager.GetScreenMonitorData(address).ScanBDMonitors);
            Assert.Equal(33f, ((ScanBDTemperature)DBManager.GetScreenScanBDMonitors(address).Single().ScanBDMonitorTables[SystemMonitorType.ScanBDTemperature]).Value.Value);
            Assert.Equal(128, DBManager.GetSystemScreenBrightness(address).BrightnessValue);
            Assert.Equal(300, DBManager.GetSystemScreenEnvironmentBrightness(address).Brightness);
            // A screen with no reading gives null, not an empty reading.
            Assert.Null(DBManager.GetScreenMonitorData(new ScreenAddress("none", 0)));
            // what is stored for the screen is the latest reading, also for a service started later
            ScreenMonitorData stored = new MonitorDBService().GetScreenMonitorData(address);
            Assert.Equal(33f, ((ScanBDTemperature)stored.ScanBDMonitors.Single().ScanBDMonitorTables[SystemMonitorType.ScanBDTemperature]).Value.Value);
            Assert.Equal(Com, stored.SenderMointors.Single().Address.Com);
            Assert.True(DBManager.IsSupportSpotCheak(address));
        }

        /// <summary>The schedules' cron expressions, without the one-off triggers a manual read adds.</summary>
        static string[] Crons(IEnumerable<ITrigger> triggers)
        {
            // Keeps only cron triggers, dropping one-off triggers, and sorts the expressions so
            // the comparison does not depend on trigger order.
            return triggers.OfType<ICronTrigger>().Select(t => t.CronExpressionString).OrderBy(c => c).ToArray();
        }

        [Fact]
        public void SchedulesAreBuiltFromTheCycleSettings()
        {
            ScreenAddress address = Start();
            IScheduler scheduler = new StdSchedulerFactory().GetScheduler().Result;
            ScreenMonitorReaderConfig reader = Config.GetScreenConfig(address);
            try
            {
                // spot checks daily, weekly (days 0 to 6 only, each once), monthly and every 15 s
                Assert.True(Config.SaveSportCheakConfig(new SpotCheckConfig(address, new List<CycleConfig>
                {
                    new CycleConfig { Cycle = PeriodType.Daily, Hour = 8, Minute = 30 },
                    new CycleConfig { Cycle = PeriodType.Weekly, Sign = new List<int> { 1, 1, 9 }, Hour = 9, Minute = 15 },
                    new CycleConfig { Cycle = PeriodType.Monthly, Sign = new List<int> { 1, 15 }, Hour = 10, Minute = 45 },
                    new CycleConfig { Cycle = PeriodType.Repeat, RepeatSecond = 15, Hour = 11 }
                })));
                // Daily 8:30 gives "0 30 8 ? * *". Weekly signs 1, 1 and 9 give day 2 only: 1
                // becomes Quartz day 2, the duplicate is dropped and 9 is outside 0 to 6. Monthly
                // days 1 and 15 share one expression. Repeat gives "0/15 …" and ignores Hour 11.
                Assert.Equal(new[] { "0 15 9 ? * 2", "0 30 8 ? * *", "0 45 10 1,15 * ?", "0/15 * * * * ? *" }, Crons(SpotCheckTriggers(address)));

                // monitoring reads at set times of the day, week and month
                Assert.True(Config.SaveDefineScreenConfig(new SystemMonitorPeriodConfig { PeriodType = MonitorPeriodType.Timing, ErrorReadCount = 1, CycleConfigs = new List<CycleConfig>
                {
                    new CycleConfig { Cycle = PeriodType.Day, Hour = 7, Minute = 5 },
                    new CycleConfig { Cycle = PeriodType.Week, Sign = new List<int> { 3 }, Hour = 8, Minute = 0 },
                    new CycleConfig { Cycle = PeriodType.Month, Sign = new List<int> { 10, 20 }, Hour = 9, Minute = 0 }
                } }));
                // Monitoring has to be enabled for the timed read jobs to be scheduled.
                reader.IsMonitorEnable = true;
                Assert.True(Config.SaveScreenConfig(reader));
                // Read jobs sit in Quartz's default group under names that begin with the screen's
                // serial number.
                var jobs = scheduler.GetJobKeys(GroupMatcher<JobKey>.GroupEquals(JobKey.DefaultGroup)).Result.Where(k => k.Name.StartsWith(address.SN));
                // Week sign 3 becomes Quartz day 4, month days 10 and 20 get a trigger each, and
                // Day 7:05 gives "0 5 7 ? * *".
                Assert.Equal(new[] { "0 0 8 ? * 4", "0 0 9 10 * ?", "0 0 9 20 * ?", "0 5 7 ? * *" }, Crons(jobs.SelectMany(k => scheduler.GetTriggersOfJob(k).Result)));
            }
            finally
            {
                // Clears the spot checks, restores the default period and disables monitoring, so
                // the screen is left with no read or check schedule of its own.
                Config.SaveSportCheakConfig(new SpotCheckConfig(address, new List<CycleConfig>()));
                Config.SaveDefineScreenConfig(Monitor.BLL.DefineConfig.DefineConfigFactory.GetDefinePeriodConfig());
                reader.IsMonitorEnable = false;
                Config.SaveScreenConfig(reader);
            }
        }
    }
}
