using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.MonitorDB;
using Monitor.IocInject;
using Monitor.RPC.MonitorOldWCF;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using Nova.LCT.GigabitSystem.MonitorClientManager;
using Nova.LCT.Message.Client;
using Nova.LCT.GigabitSystem.Test;
using ServerProxy;

namespace Embedded.Tests
{
    /// <summary>
    /// Starts the monitor back end as the Monitor app does (IocStart) over the simulated controller,
    /// with its WCF host on the given port, runs one scenario of MonitorTests and prints what it
    /// sees, one "name=value" line each. Arguments: scenario, simulated server settings file, port,
    /// the port name of the controller's screen (two 64 x 32 receiving cards, saved to the cards
    /// before the start).
    /// </summary>
    public static class MonitorHost
    {
        private static IocStart _start;
        private static IMonitorDBManagerService _db;
        private static ScreenAddress _screen;
        private static int _reads;

        private static void Show(string name, object value)
        {
            Console.WriteLine(name + "=" + value);
        }

        private static bool WaitFor(Func<bool> condition, int ms = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!condition() && DateTime.Now < end)
            {
                Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>Saves one screen of two receiving cards on the port's first sending card, through a proxy of its own.</summary>
        private static void SaveScreen(string com)
        {
            var proxy = new LCTServerMessageProxy();
            proxy.Initalize();
            string version;
            proxy.Register("MonitorHost", out version);
            proxy.ConnectController();
            WaitFor(() => proxy.EquipmentTable.ContainsKey(com));
            var screen = new StandardLEDDisplayInfo();
            screen.SetScreenSbColsAndRows(2, 1);
            screen[0, 0] = new ScanBoardRegionInfo { Width = 64, Height = 32 };
            screen[1, 0] = new ScanBoardRegionInfo { ConnectIndex = 1, X = 64, Width = 64, Height = 32, ColIndexInScreen = 1 };
            var saved = new ManualResetEventSlim();
            new ScreenInfoAccessor(proxy, NSCardType.MCTRL300, com).SaveDviScreenInfoToHW(
                new GraphicsDVIPortInfo { GraphicsWidth = 1920, GraphicsHeight = 1080 }, new List<ILEDDisplayInfo> { screen }, (s, e) => saved.Set());
            saved.Wait(5000);
            proxy.UnRegister();
            proxy.Terminate();
        }

        public static int Main(string[] args)
        {
            LCTServerMessageProxy.SettingsFile = args[1];
            MonitorGlobalConfig.PipePort = int.Parse(args[2]);
            SaveScreen(args[3]);
            // the Monitor app's folder, where the back end keeps its database
            System.IO.Directory.CreateDirectory(global::Monitor.Common.PathHelper.MonitorPath);

            _start = new IocStart();
            _start.Initialize();
            _db = global::Monitor.Ioc.Ioc.Get<IMonitorDBManagerService>();
            _db.OnReceiveScreenMonitor += (s, e) => Interlocked.Increment(ref _reads);
            Show("screens found", WaitFor(() => _db.GetSystemScreenInfos()?.Count > 0));
            _screen = _db.GetSystemScreenInfos().First().Address;
            Show("screen", _screen.Com + " " + _screen.ScreenIndex);
            // The read engine takes the new screen on a worker thread; a configuration saved
            // meanwhile would be taken at the same time (the engine takes one change at a time).
            var engine = global::Monitor.Ioc.Ioc.Get<global::Monitor.BLL.Service.ScreenMonitor.ScreenMonitorReadEngine>();
            var readers = (System.Collections.IDictionary)engine.GetType().GetField("_cycleReadMap", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(engine);
            WaitFor(() => readers.Count > 0);
            Thread.Sleep(1000);

            typeof(MonitorHost).GetMethod(args[0], System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, new object[] { args });
            // the WCF host and the simulated server keep threads of their own
            Environment.Exit(0);
            return 0;
        }

        /// <summary>Enables monitoring of the screen every second, as the Monitor's settings pages save it.</summary>
        private static void EnableMonitoring()
        {
            var config = global::Monitor.Ioc.Ioc.Get<SystemConfigService>();
            config.SaveAlarmConfig(global::Monitor.BLL.DefineConfig.DefineConfigFactory.GetDefineAlarmConfig(_screen));
            config.SaveDefineScreenConfig(new SystemMonitorPeriodConfig { PeriodType = MonitorPeriodType.Cycle, RefreshPeriod = 1, ErrorReadCount = 1, CycleConfigs = new List<CycleConfig>() });
            ScreenMonitorReaderConfig reader = config.GetScreenConfig(_screen);
            reader.IsMonitorEnable = true;
            config.SaveScreenConfig(reader);
        }

        /// <summary>M1: the cyclic read fills the data cache with the cards' values and their alarms; Dispose stops it.</summary>
        private static void Read(string[] args)
        {
            EnableMonitoring();
            Show("read three times", WaitFor(() => _reads >= 3));
            ScreenMonitorData data = _db.GetScreenMonitorData(_screen);
            foreach (var board in data.ScanBDMonitors.OrderBy(b => b.Address.SrcRegionInfo.ConnectIndex))
            {
                var temperature = (ScanBDTemperature)board.ScanBDMonitorTables[SystemMonitorType.ScanBDTemperature];
                Show("card " + board.Address.SrcRegionInfo.ConnectIndex, temperature.Value.Value + " " + temperature.AlarmState.Level);
            }
            Show("spot-check configuration file", global::Monitor.Ioc.Ioc.Get<global::Monitor.BLL.SpotCheckConfigFileService.ISpotCheckConfigFileService>().GetType().Name);
            _start.Dispose();
            // a read under way when the container ends may still finish
            Thread.Sleep(500);
            int reads = _reads;
            Thread.Sleep(3000);
            Show("reads after dispose", _reads - reads);
        }
    
        /// <summary>Whether the monitor's proxy keeps its requests back (the cache proxy's own flag).</summary>
        private static bool Paused(IServiceProxy proxy)
        {
            object real = proxy.GetRealProxy();
            return (bool)real.GetType().GetField("_isCache", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(real);
        }

        /// <summary>
        /// M15: the controller program's client (MonitorClient) sends its commands over the WCF host
        /// on the loopback port; what the dispatch did is shown.
        /// </summary>
        private static void Link(string[] args)
        {
            EnableMonitoring();
            WaitFor(() => _reads >= 2);
            IServiceProxy proxy = ServiceProxyManager.ProxtManager.GetProxy();
            MonitorClient client = MonitorClient.Instance();
            client.MonitorAddress = "net.tcp://127.0.0.1:" + args[2] + "/IDataService";
            string data = null;
            client.GetErrorMonitorDataEvent += d => data = d;

            var opened = new ManualResetEventSlim();
            client.OpenMonitorFunc(false, 41, "OpenMonitoring|COM13-0,1", (code, result, msg) => { Show("open monitoring", code + " " + result); opened.Set(); }, 10000);
            opened.Wait(15000);

            client.SendCommand(0x1f, SystemType.Demo.ToString(), null);
            Show("demo", WaitFor(() => proxy.GetRealProxy() is LCTServerProxyTest, 5000));
            client.SendCommand(0x1f, SystemType.Classic.ToString(), null);
            Show("demo after classic", !WaitFor(() => !(proxy.GetRealProxy() is LCTServerProxyTest), 5000));

            client.StopMonitorDataSend("a");
            client.StopMonitorDataSend("b");
            Show("paused", WaitFor(() => Paused(proxy), 5000));
            client.ResumeMonitorDataSend("a");
            Thread.Sleep(500);
            Show("paused while b", Paused(proxy));
            client.ResumeMonitorDataSend("b");
            Show("resumed", WaitFor(() => !Paused(proxy), 5000));

            int read = 0;
            _db.OnSystemScreenReadComplate += (s, e) => read++;
            client.SendCommand(2, "Update", null);
            Show("screens read again", WaitFor(() => read > 0, 10000));

            // the heartbeat's answer makes the client ask for the monitoring data
            client.SendCommand(44, "", null);
            Show("monitoring data", WaitFor(() => data != null, 10000));
            var monitorData = Newtonsoft.Json.JsonConvert.DeserializeObject<Nova.Monitoring.Common.LCTMainMonitorData>(data ?? "{}");
            Show("faults of", string.Join(",", monitorData.FaultMonitorInfos?.Keys.ToArray() ?? new string[0]));
            client.Dispose();
        }
    
        /// <summary>
        /// Serves the controller program until standard input ends: shows each command the WCF host
        /// receives and each change of the monitor's proxy to and from demo mode.
        /// </summary>
        private static void Serve(string[] args)
        {
            EnableMonitoring();
            WaitFor(() => _reads >= 1);
            DataEngine.Current.OnReceiveLCTCommand += command => Show("command", command.Code + " " + command.CommandText);
            IServiceProxy proxy = ServiceProxyManager.ProxtManager.GetProxy();
            bool demo = false;
            var watch = new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(50);
                    if (demo != proxy.GetRealProxy() is LCTServerProxyTest)
                    {
                        demo = !demo;
                        Show("demo", demo);
                    }
                }
            }) { IsBackground = true };
            watch.Start();
            Show("listening", true);
            Console.In.ReadToEnd();
            _start.Dispose();
        }
        }
}
