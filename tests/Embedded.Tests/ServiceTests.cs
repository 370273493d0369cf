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
using Monitor.BLL.Service.Config;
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
    /// The Monitor's service layer (005, 014) composed once as 029's IocInject composes it, over the
    /// simulated controller on COM12 and the Monitor's SQLite folder of the test run.
    /// </summary>
    [Collection("simulated server")]
    public class ServiceTests
    {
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

        /// <summary>The 005 services registered as IocInject registers them.</summary>
        static readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();
        static readonly object Composing = new object();
        static SenderInfoService Senders;
        static ScreenInfoService Screens;
        static ScreenFixInfoService Fix;
        static SystemConfigService Config;
        static MonitorDBManagerService DBManager;
        static IMessageHub Hub;

        static ServiceTests()
        {
            ReadEngineTests.UseLog();
            lock (typeof(ReadEngineTests))
            {
                var previous = global::Monitor.Ioc.Ioc.GetInstanceFun;
                global::Monitor.Ioc.Ioc.GetInstanceFun = (type, key) =>
                {
                    object service;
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
                        break;
                    }
                }
                if (args.Count == ctor.GetParameters().Length)
                    return ctor.Invoke(args.ToArray());
            }
            throw new InvalidOperationException("cannot create " + type);
        }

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
        static ScreenAddress Start()
        {
            IServiceProxy proxy = ReadEngineTests.Connect("services", Com, Settings);
            var screen = new StandardLEDDisplayInfo();
            screen.SetScreenSbColsAndRows(2, 1);
            screen[0, 0] = new ScanBoardRegionInfo { Width = 64, Height = 32 };
            screen[1, 0] = new ScanBoardRegionInfo { ConnectIndex = 1, X = 64, Width = 64, Height = 32, ColIndexInScreen = 1 };
            var saved = new ManualResetEventSlim();
            new Nova.LCT.GigabitSystem.CommonInfoAccessor.ScreenInfoAccessor((Nova.LCT.Message.Client.ILCTServerBaseProxy)proxy.GetRealProxy(), NSCardType.MCTRL300, Com).SaveDviScreenInfoToHW(
                new GraphicsDVIPortInfo { GraphicsWidth = 1920, GraphicsHeight = 1080 }, new List<ILEDDisplayInfo> { screen }, (s, e) => saved.Set());
            Assert.True(saved.Wait(5000));
            lock (Composing)
            {
                if (Config == null)
                {
                    System.IO.Directory.CreateDirectory(global::Monitor.Common.PathHelper.MonitorPath);
                    // RegisterSystemBase, RegisterProxy
                    Register(new LogFactory(), typeof(LogFactory));
                    Hub = new MessageHubService();
                    Register(Hub, typeof(IMessageHub));
                    Register(new MonitorDBService(), typeof(IMonitorDBService));
                    Register(proxy, typeof(IServiceProxy));
                    // RegisterBaseService
                    Senders = new SenderInfoService();
                    Screens = new ScreenInfoService(Senders);
                    BaseServiceTests.Register(Screens, typeof(ScreenInfoService), typeof(IScreenInfoRead), typeof(IScreenInfoGet));
                    Fix = new ScreenFixInfoService();
                    RegisterBaseServices();
                    // RegisterService
                    Register(SystemConfigProviderService.Service, typeof(IConfigProviderService));
                    Config = new SystemConfigService();
                    Register(Config, typeof(SystemConfigService), typeof(ISmartBrightConfigGet), typeof(IAlarmConfigGet), typeof(IMonitorReadTypeConfigGet),
                        typeof(INovaICareConfigGet), typeof(IScreenMonitorConfigGet), typeof(ISendEmailConfig), typeof(ISystenUIConfigGet),
                        typeof(IStrategyConfigGet), typeof(ISpotCheakConfigGet));
                    DBManager = new MonitorDBManagerService();
                    DBManager.RegisterService();
                    Register(DBManager, typeof(IMonitorDBManagerService));
                    Register(MessageNotifyService.Service, typeof(IMessageNotifyService));
                    Register(new SystemScreenChangeNotifyer(), typeof(ISystemScreenChangeNotify));
                    var changed = new SystemScreenChangedProvider();
                    Register(changed, typeof(ISystemScreenChangeProvider), typeof(SystemScreenChangedProvider));
                    Register(new ScreenMonitorReadEngine(), typeof(ScreenMonitorReadEngine));
                    var strategy = new StrategyEngine();
                    Register(strategy, typeof(StrategyEngine));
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
            Fix.ClearALLScreenFixInfoCache();
            // a sending card coming online starts a read of its own, which this one then skips
            Screens.ReadALLScreen();
            SimulatedServer.WaitFor(() => Screens.GetSystemScreens(Com)?.Count() == 1, retry: Screens.ReadALLScreen);
            return Screens.GetSystemScreens(Com).Single().Address;
        }

        static void RegisterBaseServices()
        {
            BaseServiceTests.Register(Senders, typeof(SenderInfoService), typeof(ISenderRead), typeof(ISenderInfoGet));
            BaseServiceTests.Register(Screens, typeof(ScreenInfoService), typeof(IScreenInfoRead), typeof(IScreenInfoGet));
            BaseServiceTests.Register(Fix, typeof(ScreenFixInfoService), typeof(IScreenFixInfoGet), typeof(IScreenFixInfoRead));
        }

        /// <summary>Waits for the first message of its kind that passes the filter, while the action runs.</summary>
        static T Receive<T>(Func<T, bool> filter, Action action, Action retry = null) where T : class
        {
            T received = null;
            Action<T> handler = m => { if (filter(m)) Interlocked.CompareExchange(ref received, m, null); };
            Hub.RegisterMessage(handler);
            try
            {
                action();
                SimulatedServer.WaitFor(() => received != null, retry: retry);
            }
            finally
            {
                Hub.UnRegisterMessage(handler);
            }
            return received;
        }

        static AlarmConfig.AlarmLevel Level(ScreenMonitorData data, int board, SystemMonitorType type)
        {
            return data.ScanBDMonitors.Single(m => m.Address.SrcRegionInfo.ConnectIndex == board).ScanBDMonitorTables[type].AlarmState.Level;
        }

        [Fact]
        public void TheReadEngineReadsAnEnabledScreenOnItsScheduleAndItsAlarmsAreJudgedAndCounted()
        {
            ScreenAddress address = Start();
            Assert.True(Config.SaveAlarmConfig(Monitor.BLL.DefineConfig.DefineConfigFactory.GetDefineAlarmConfig(address)));
            Assert.True(Config.SaveDefineScreenConfig(new SystemMonitorPeriodConfig { PeriodType = MonitorPeriodType.Cycle, RefreshPeriod = 300, ErrorReadCount = 1, CycleConfigs = new List<CycleConfig>() }));
            ScreenMonitorReaderConfig reader = Config.GetScreenConfig(address);
            ScreenMonitorErrorTotalInfo totals = null;
            Action<ScreenMonitorErrorTotalInfoMessage> counted = m => { if (m.MonitorErrorTotal.Address == address) totals = m.MonitorErrorTotal; };
            Hub.RegisterMessage(counted);
            try
            {
                ScreenMonitorDataMessage read = Receive<ScreenMonitorDataMessage>(m => m.Monitor.Screen == address && m.Monitor.ScanBDMonitors.Count == 2, () =>
                {
                    reader.IsMonitorEnable = true;
                    Assert.True(Config.SaveScreenConfig(reader));
                });
                Assert.Equal(25f, ((ScanBDTemperature)read.Monitor.ScanBDMonitors.Single(m => m.Address.SrcRegionInfo.ConnectIndex == 0).ScanBDMonitorTables[SystemMonitorType.ScanBDTemperature]).Value.Value);
                Assert.Equal(AlarmConfig.AlarmLevel.Normal, Level(read.Monitor, 0, SystemMonitorType.ScanBDTemperature));
                Assert.Equal(AlarmConfig.AlarmLevel.Warning, Level(read.Monitor, 1, SystemMonitorType.ScanBDTemperature));
                SimulatedServer.WaitFor(() => totals != null);
                Assert.Equal(1, totals.ScanBDALLTotals.Where(t => t.Level == AlarmConfig.AlarmLevel.Warning).Sum(t => t.Count));
            }
            finally
            {
                Hub.UnRegisterMessage(counted);
                reader.IsMonitorEnable = false;
                Config.SaveScreenConfig(reader);
            }
        }
    }
}
