/*
 * Runs the monitor's screen view models and converters against the service layer that
 * ServiceTests.Start composes over the simulated controller. The tests cover page and screen-card
 * edits, the add-window panels, a topology self test, the care-service settings page and
 * settings-page navigation. Each test begins with Start, which returns the one simulated screen's
 * address. Most tests undo what they stored in finally blocks, because every class in the
 * "simulated server" collection shares one process-wide composition and one database. Dispatch
 * resolves the command dispatch, or creates and registers one the first time it is missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using Monitor.BLL.Common;
using Monitor.BLL.Communicate.Commands;
using Monitor.BLL.DefineConfig;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.MonitorDB;
using Monitor.View.ComponentAdd;
using Monitor.View.Configure;
using Monitor.View.Configure.UC_Config;
using Monitor.View.Converter;
using Monitor.View.Converter.Config;
using Monitor.View.Models;
using Monitor.View.Models.Configure;
using Monitor.View.RealtimeMonitor.NewTopology;
using MonitorICare;
using Nova.LCT.GigabitSystem.Common;
using ServerProxy;
using Xunit;
using static Monitor.BLL.Common.AlarmConfig;

namespace Embedded.Tests
{
    /// <summary>
    /// The monitor screens' view models (Monitor.View.RealtimeMonitor, Monitor.View.Configure,
    /// Monitor.View.ComponentAdd) that Mono can load, and the back-end calls of those it cannot,
    /// over the Monitor composed as in ServiceTests (COM12, one screen of two receiving cards) with
    /// the command dispatch (Monitor.BLL.Communicate) the screens ask for.
    /// </summary>
    [Collection("simulated server")]
    public class ScreenTests
    {
        /// <summary>
        /// Resolved on every access instead of cached, so it is only usable after
        /// ServiceTests.Start has composed and registered the configuration service.
        /// </summary>
        static SystemConfigService Config => global::Monitor.Ioc.Ioc.Get<SystemConfigService>();
        static IMonitorDBManagerService DBManager => global::Monitor.Ioc.Ioc.Get<IMonitorDBManagerService>();

        static ICommandParamsDispatch Dispatch()
        {
            // Locking on the class type means two tests can't both miss the registration and each
            // create and register their own dispatch.
            lock (typeof(ScreenTests))
            {
                try
                {
                    // ServiceTests' resolver only builds unregistered non-abstract classes, so an
                    // unregistered interface such as this one surfaces here as
                    // InvalidOperationException.
                    return global::Monitor.Ioc.Ioc.Get<ICommandParamsDispatch>();
                }
                catch (InvalidOperationException)
                {
                    // Created directly and registered through BaseServiceTests.Register, so later
                    // calls take the try branch and get this same instance.
                    var dispatch = new CommandParamsDispatch();
                    BaseServiceTests.Register(dispatch, typeof(ICommandParamsDispatch));
                    return dispatch;
                }
            }
        }

        // W2: a page is named, its card added and read at once by the page's refresh, and the card's
        // close button takes it off the page, as the next start finds them.
        [Fact]
        public void APagesRefreshReadsItsScreensAndItsNameAndCardsAreKept()
        {
            ScreenAddress address = ServiceTests.Start();
            ICommandParamsDispatch dispatch = Dispatch();
            TabItemService tabs = TabItemService.GetInstance();
            var cards = new MonitorConfigConvert();
            var keyValues = new KeyValueDBService();
            string tab = Guid.NewGuid().ToString();
            var card = new ScreenCardInfo { CardType = MainCardType.Monitor, Screen = address };
            ScreenMonitorData read = null;
            // Keeps only a reading of this screen that carries both receiving cards, so partial
            // reads and other screens' data published meanwhile are ignored.
            EventHandler<MonitorDBReceiveScreenMonitorDataEventArgs> received = (s, e) => { if (e.Monitor.Screen == address && e.Monitor.ScanBDMonitors.Count == 2) read = e.Monitor; };
            try
            {
                // Stores a refresh configuration of category MANUAL with one error read; the
                // finally block puts back the default period configuration.
                Assert.True(new RefreshConfigConverter().SaveScreenConfig(new RefreshConfigModel { RefreshCategory = RefreshType.MANUAL, ErrorReadCount = 1 }));
                tabs.Add(tab, "page");
                // The page is renamed before any card is added; the stored title checked later
                // must therefore be "hall", and the cleanup removes the page under that name.
                tabs.UpdateName(tab, "hall");
                // The monitor configuration is saved before the card goes on the page, with Error
                // as its only monitored alarm level.
                Assert.True(cards.SaveMonitorConfig(new MonitorConfig { ScreenAdr = address, ScreenTitle = "card " + tab, MonitoredAlarmLevels = new List<AlarmLevel> { AlarmLevel.Error } }));
                tabs.AddScreenCard(tab, card);

                DBManager.OnReceiveScreenMonitor += received;
                // the card's screen is read once when it is added, then again on each refresh
                SimulatedServer.WaitFor(() => read != null);
                // Cleared so the following wait can only be satisfied by a reading that arrives
                // after this point, such as one caused by the manual refresh passed as the retry.
                read = null;
                SimulatedServer.WaitFor(() => read != null, retry: () => dispatch.ManualRefreshMonitors(new List<ScreenAddress> { address }));
                // Reads the page list straight from the key-value store under "TabItemDTOs", so
                // the name and card are checked as persisted, not as held in memory. Single by
                // Guid is used because pages of other tests may be stored under the same key.
                TabItemDTO saved = keyValues.Get<List<TabItemDTO>>("TabItemDTOs").Single(t => t.Guid == tab);
                Assert.Equal("hall", saved.TitleName);
                Assert.Equal(address, saved.ScreenCardList.Single().Screen);

                // The card comes off the page first and its monitor configuration second. After
                // both, the screen is on no page and monitoring is off in its reader
                // configuration.
                tabs.RemoveScreenCard(tab, card);
                Assert.True(cards.RemoveMonitorConfig(address));
                Assert.False(tabs.ScreenExist(address));
                Assert.Empty(keyValues.Get<List<TabItemDTO>>("TabItemDTOs").Single(t => t.Guid == tab).ScreenCardList);
                Assert.False(Config.GetScreenConfig(address).IsMonitorEnable);
            }
            finally
            {
                // The handler is detached before cleanup. The removals are repeated here, with
                // their results ignored, so a failed assertion still leaves no page, card or
                // monitoring enabled behind.
                DBManager.OnReceiveScreenMonitor -= received;
                cards.RemoveMonitorConfig(address);
                tabs.Remove(tab, "hall");
                Config.SaveDefineScreenConfig(DefineConfigFactory.GetDefinePeriodConfig());
            }
        }

        // W4: the add window's panels pick the main screen, keep it off the backup tab and give the
        // card its levels; once the card is on a page the screen is offered no more.
        [Fact]
        public void TheAddWindowsPanelsPickAScreenWithoutACardAndItsLevels()
        {
            ScreenAddress address = ServiceTests.Start();
            TabItemService tabs = TabItemService.GetInstance();
            var cards = new MonitorConfigConvert();
            string tab = Guid.NewGuid().ToString();
            try
            {
                // A fresh list view model lists the screens from the composed services; this
                // screen has no card yet, so its item must be enabled.
                var screens = new UC_TabScreenListViewModel();
                var titles = new List<string>();
                // Collects every title the panel reports; after the main screen is picked, the
                // list must hold exactly this screen's name once.
                screens.SelectScreenEvent += titles.Add;
                ListItem item = screens.ScreenList.Single(i => i.ScreenAddress == address);
                Assert.True(item.IsEnable);
                item.IsSelected = true;
                screens.ItemSelected.Execute(item);
                Assert.Equal(address, screens.MainScreenAddr);
                // Switching to the backup tab disables and deselects the screen already chosen as
                // main, and switching back selects it again.
                screens.BackupScreenClick.Execute(null);
                Assert.False(item.IsEnable);
                Assert.False(item.IsSelected);
                screens.MainScreenClick.Execute(null);
                Assert.True(item.IsSelected);

                // With alarm, normal and breakdown all turned off, only Error remains among the
                // levels the panel returns.
                var levels = new UC_WarningLevelViewModel { IsAlarm = false, IsNormal = false };
                levels.IsBreakDown = false;
                Assert.Equal(new[] { AlarmLevel.Error }, levels.GetAlarmLevels().ToArray());

                // BackupScreen is never chosen here, so it is stored as null, as the three-value
                // comparison below expects.
                Assert.True(cards.SaveMonitorConfig(new MonitorConfig { ScreenAdr = screens.MainScreenAddr, MainScreen = screens.MainScreen, BackupSceen = screens.BackupScreen, ScreenTitle = "added " + tab, MonitoredAlarmLevels = levels.GetAlarmLevels() }));
                tabs.Add(tab, "page");
                tabs.AddScreenCard(tab, new ScreenCardInfo { CardType = MainCardType.Monitor, Screen = screens.MainScreenAddr });
                Assert.Equal(new[] { address.Name }, titles);
                MonitorConfig shown = cards.GetMonitorConfig(address);
                Assert.Equal(new object[] { "added " + tab, address.Name, null }, new object[] { shown.ScreenTitle, shown.MainScreen, shown.BackupSceen });
                Assert.Equal(new[] { AlarmLevel.Error }, shown.MonitoredAlarmLevels.ToArray());

                // Both kinds of screen list are created only after the card is on a page; each
                // must then show the screen disabled.
                Assert.False(new UC_TabScreenListViewModel().ScreenList.Single(i => i.ScreenAddress == address).IsEnable);
                Assert.False(new UC_ScreenListViewModel().ScreenList.Single(i => i.ScreenAddress == address).IsEnable);
            }
            finally
            {
                cards.RemoveMonitorConfig(address);
                tabs.Remove(tab, "page");
            }
        }

        // W5: the self test of one receiving card in the topology reaches that card, and only it,
        // through the command dispatch, and is cancelled the same way.
        [Fact]
        public void TheTopologysSelfTestTurnsTheChosenCardRedAndBack()
        {
            ScreenAddress address = ServiceTests.Start();
            // Called only to make sure a command dispatch is registered before the topology view
            // model's commands run.
            Dispatch();
            IServiceProxy proxy = global::Monitor.Ioc.Ioc.Get<IServiceProxy>();
            // Reads one byte from the receiving card at the given connect index on sender 0, port
            // 0, and the result is compared with TestMode values.
            Func<int, byte> mode = board => proxy.ReadDataSynchronize(new SdkReadRequestData { COM = address.Com, Device = DeviceType.ScanBD, SenderIndex = 0, PortIndex = 0, ConnextIndex = board, Address = 0x02000250, ReadLength = 1, MaxWaitTime = 200 }).ReadData[0];
            // Takes the topology rectangle of the second receiving card (connect index 1); the
            // view model needs the screen address set before its commands are executed.
            RetangleViewModel card = new TopologyDataConvert().GetTopologyRects(address).Single(r => r.ConnectIndex == 1).ToRetangleViewModel();
            card.CurrentScreenAddress = address;

            card.LocalCommand.Execute(null);
            SimulatedServer.WaitFor(() => mode(1) == (byte)TestMode.TestMode_FullRed);
            // Card 0 must not be in full red while card 1 is, so the command addressed only the
            // chosen card.
            Assert.NotEqual((byte)TestMode.TestMode_FullRed, mode(0));
            card.CancelLocalCommand.Execute(null);
            SimulatedServer.WaitFor(() => mode(1) == (byte)TestMode.TestMode_NoTest);
        }

        // W7 (iCare): the page uses the node chosen before and lists each screen with its size and
        // what iCare holds for it.
        [Fact]
        public void TheICarePageKeepsItsNodeAndShowsEachScreensRegistration()
        {
            ScreenAddress address = ServiceTests.Start();
            var care = global::Monitor.Ioc.Ioc.Get<NovaCareProService>();
            // The node is stored under "CurrentNodeKey" before the page view model is created, so
            // the page can only have it from storage.
            Assert.True(new KeyValueDBService().Save("CurrentNodeKey", "127.0.0.3"));
            Assert.True(care.RegisterScreen(new List<ScreenAddress> { address }, "owner", new[] { Tuple.Create(address.Name, "lobby") }).Item1);

            var page = new UC_ICareSettingViewModel();
            Assert.Equal("127.0.0.3", page.CurCareNode);
            Assert.Equal("127.0.0.3", Config.GetNovaCareConfig().NovaICareAddress);
            ScreenRegisterModel shown = page.ScreenAddressUI.Single(s => s.Name == address.Name);
            // Width 128 is the sum of the two 64-pixel receiving cards Start lays out side by
            // side, the second at X 64.
            Assert.Equal(new object[] { "lobby", true, 128 }, new object[] { shown.NickName, shown.IsRegisted, shown.Width });
        }

        // W7: every page the settings window switches to is a page of the built assembly.
        [Fact]
        public void EverySettingsPageTheWindowShowsIsInItsAssembly()
        {
            ServiceTests.Start();
            var window = new ConfigureWindowViewModel();
            Assembly assembly = typeof(ConfigureWindowViewModel).Assembly;
            var pages = new HashSet<string>();
            // WPF compiles each page into the assembly's "<name>.g.resources" resource; its keys
            // are the lowercase paths of the compiled .baml pages.
            using (var resources = new ResourceReader(assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources")))
                foreach (DictionaryEntry entry in resources)
                    pages.Add((string)entry.Key);

            foreach (ConfigurePageType page in Enum.GetValues(typeof(ConfigurePageType)))
            {
                window.SwitchPageCommand.Execute(page);
                // Turns the page's pack URI into a resource key. For example,
                // "/Monitor.View.Configure;component/UC_Config/Page.xaml" becomes
                // "uc_config/page.baml", which must be one of the collected keys.
                Assert.Contains(window.ConfigControlUrl.Replace("/Monitor.View.Configure;component/", "").Replace(".xaml", ".baml").ToLowerInvariant(), pages);
            }
        }
    }
}
