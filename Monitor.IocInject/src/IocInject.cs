/*
 * Builds the application's dependency container and fills it with the monitoring services, then
 * routes the static lookup delegates of Monitor.Ioc.Ioc to that container. IocStart is the public
 * entry point: its constructor creates the container, Initialize runs the registrations once,
 * SetDispatcher adds a UI dispatcher wrapper, and Dispose hands teardown to the resolver. Many
 * services are created once here and registered under several interfaces, so every lookup of those
 * interfaces returns the same shared object. Registration runs in a fixed order: logging,
 * messaging and database first, then the proxy, the base sender and screen services, the
 * configuration and engine services, and finally the spot-check file service.
 */
using Log4NetLibrary;
using Monitor.BLL.BaseService;
using Monitor.BLL.Communicate;
using Monitor.BLL.Communicate.Commands;
using Monitor.BLL.Service;
using Monitor.BLL.Service.Alarm;
using Monitor.BLL.Service.Bright;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.BLL.Service.Message;
using Monitor.BLL.Service.MonitorDB;
using Monitor.BLL.Service.Notify;
using Monitor.BLL.Service.ScreenMonitor;
using Monitor.BLL.Service.SpotCheak;
using Monitor.BLL.Service.Strategy;
using Monitor.BLL.Service.Smart;
using Monitor.BLL.SpotCheckConfigFileService;
using Monitor.Common;
using Monitor.Container;
using Monitor.Ioc;
using MonitorICare;
using ServerProxy;
using System;
using System.Threading;
using System.Windows.Threading;

namespace Monitor.IocInject
{
    public class IocStart : IDisposable
    {
        /// <summary>
        /// Created in the constructor, so the resolver and the static Ioc delegates are already
        /// wired before Initialize is called.
        /// </summary>
        IocInject ioc;
        private bool _isInitialize = false;

        public IocStart()
        {
            ioc = new IocInject();
        }

        public void Initialize()
        {
            // A second call returns here, so the registrations run only once for each IocStart.
            if (_isInitialize)
            {
                return;
            }
            ioc.RegisterType();
            _isInitialize = true;
        }

        /// <summary>
        /// Not guarded by the flag, so each call registers a new dispatcher invoker.
        /// </summary>
        public void SetDispatcher(Dispatcher disper)
        {
            ioc.RegisterDispatcher(disper);
        }

        public void Dispose()
        {
            ioc.Dispose();
        }
    }

    /// <summary>
    /// Owns the resolver and is the only code here that registers types in it.
    /// </summary>
    class IocInject:IDisposable
    {
        IDependencyResolver _resolver = null;

        public IocInject()
        {
            this._resolver = (new DependencyResolverFactory()).CreateInstance();
            //将IOC容器包装注入到IOC框架中
            Monitor.Ioc.Ioc.GetInstanceFun = (t, key) => 
            {
                return this._resolver.Resolve(t, key);
            };
            Monitor.Ioc.Ioc.GetAllInstancesFun = (t) => 
            {
                return this._resolver.ResolveAll(t);
            };
            Monitor.Ioc.Ioc.BuildUpFun = (o) => 
            {
                _resolver.BuildUp(o);
            };
        }

        public void RegisterType()
        {
            // The call order sets the order of registration and construction: shared
            // infrastructure first, the spot-check file service last.
            RegisterSystemBase();
            RegisterProxy();
            RegisterHWAccesser();

            RegisterBaseService();

            RegisterService();
            
            RegisterSpotCheckConfigFileService();
        }

        public void RegisterDispatcher(Dispatcher disper)
        {
            // Wraps the given dispatcher and registers the wrapper under its own type.
            GlobalDispatcherInvoker invoker = new GlobalDispatcherInvoker();
            invoker.SetDispatcher(disper);
            _resolver.Register(invoker);
        }

        /// <summary>
        /// Creates the "System" logger, the log factory, the message hub and the monitor database
        /// service, and registers each under its contract type.
        /// </summary>
        void RegisterSystemBase()
        {
            //Log4NetLibrary
            Log4netService system_log = new Log4netService("System");
            _resolver.Register<ILogService>(system_log);
            LogFactory mFac = new LogFactory();
            _resolver.Register<LogFactory>(mFac);
            //Message
            MessageHubService msghub = new MessageHubService();//系统消息中心
            _resolver.Register<IMessageHub>(msghub);
            //Monitor.BLL.Service
            MonitorDBService mondbser = new MonitorDBService();
            _resolver.Register<IMonitorDBService>(mondbser);
        }

        void RegisterProxy()
        {
            // Asks the proxy manager for the current proxy and registers that object, so
            // resolution returns it and does not create a new one.
            IServiceProxy proxy = ServiceProxyManager.ProxtManager.GetProxy();
            _resolver.Register<IServiceProxy>(proxy);
        }

        void RegisterHWAccesser()
        {
        }

        /// <summary>
        /// One sender instance is used for the concrete type and both sender interfaces, and is
        /// also passed to ScreenInfoService, so it must be built first.
        /// </summary>
        void RegisterBaseService()
        {
            //Sender
            SenderInfoService senderInfoService = new SenderInfoService();
            this._resolver.Register<SenderInfoService>(senderInfoService);
            this._resolver.Register<ISenderRead>(senderInfoService);
            this._resolver.Register<ISenderInfoGet>(senderInfoService);
            //Screen
            ScreenInfoService screenInfoService = new ScreenInfoService(senderInfoService);
            this._resolver.Register<ScreenInfoService>(screenInfoService);
            this._resolver.Register<IScreenInfoRead>(screenInfoService);
            this._resolver.Register<IScreenInfoGet>(screenInfoService);
            //ScreenFix
            ScreenFixInfoService screenFixInfoService = new ScreenFixInfoService();
            this._resolver.Register<IScreenFixInfoGet>(screenFixInfoService);
            this._resolver.Register<IScreenFixInfoRead>(screenFixInfoService);
            //ScanBDService
            this._resolver.Register(typeof(ScanBDInfoService), typeof(IScanBDRead));
            //monitor
            this._resolver.Register<ScreenMonitorService>();
            // The reader and getter interfaces are both tied to ScreenMonitorService through type
            // registrations.
            this._resolver.Register(typeof(ScreenMonitorService), typeof(IScreenMonitorReader));
            this._resolver.Register(typeof(ScreenMonitorService), typeof(IScreenMonitorGet));
        }

        void RegisterService()
        {
            //config
            SystemConfigProviderService configprovider = SystemConfigProviderService.Service;
            this._resolver.Register<IConfigProviderService>(configprovider);
            // One SystemConfigService answers all the config-get interfaces below, so every
            // consumer reads the same configuration object.
            SystemConfigService configser = new SystemConfigService();
            this._resolver.Register<SystemConfigService>(configser);
            this._resolver.Register<ISmartBrightConfigGet>(configser);
            this._resolver.Register<IAlarmConfigGet>(configser);
            this._resolver.Register<IMonitorReadTypeConfigGet>(configser);
            this._resolver.Register<INovaICareConfigGet>(configser);
            this._resolver.Register<IScreenMonitorConfigGet>(configser);
            this._resolver.Register<ISendEmailConfig>(configser);
            this._resolver.Register<ISystenUIConfigGet>(configser);
            this._resolver.Register<IStrategyConfigGet>(configser);
            this._resolver.Register<ISpotCheakConfigGet>(configser);
            //monitordb
            MonitorDBManagerService mondbmanser = new MonitorDBManagerService();
            // The manager's own RegisterService runs before the manager is added to the container.
            mondbmanser.RegisterService();
            this._resolver.Register<IMonitorDBManagerService>(mondbmanser);
            //notify
            this._resolver.Register<IMessageNotifyService>(MessageNotifyService.Service);
            this._resolver.Register<ISystemScreenChangeNotify>(new SystemScreenChangeNotifyer());
            // The resolved value is discarded; the call only triggers whatever the resolver does
            // while resolving a registered instance.
            this._resolver.Resolve<ISystemScreenChangeNotify>();
            //system screen change
            SystemScreenChangedProvider systemscreenchangepro = new SystemScreenChangedProvider();
            this._resolver.Register<ISystemScreenChangeProvider>(systemscreenchangepro);
            this._resolver.Register<SystemScreenChangedProvider>(systemscreenchangepro);
            // Same pattern as the notifier: the provider is resolved right after registration and
            // the result is ignored.
            this._resolver.Resolve<ISystemScreenChangeProvider>();
            //screen monitor
            ScreenMonitorReadEngine screenmonitorengineread = new ScreenMonitorReadEngine();
            this._resolver.Register<ScreenMonitorReadEngine>(screenmonitorengineread);
            //communicate
            CommandParamsDispatch cmddispatch = new CommandParamsDispatch();
            // Registered under both the interface and the concrete type, so the two names share
            // one dispatcher.
            this._resolver.Register<ICommandParamsDispatch>(cmddispatch);
            this._resolver.Register<CommandParamsDispatch>(cmddispatch);
            CommandService commandser = new CommandService();
            this._resolver.Register<CommandService>(commandser);
            //strategy
            StrategyEngine strategyengine = new StrategyEngine();
            this._resolver.Register<StrategyEngine>(strategyengine);
            // RegisterMonitor is called only after the engine is in the container.
            strategyengine.RegisterMonitor();
            //screen bright
            ScreenBrightOperateService screenbrightser = new ScreenBrightOperateService();
            this._resolver.Register<ScreenBrightOperateService>(screenbrightser);
            this._resolver.Register<IScreenBrightOperate>(screenbrightser);
            //smart bright
            SmartBrightEngine smartbrightengine = new SmartBrightEngine();
            this._resolver.Register<SmartBrightEngine>(smartbrightengine);
            // The smart brightness engine doubles as the hardware-operation interface.
            this._resolver.Register<ISmartBrightHWOperate>(smartbrightengine);
            //alarm filter
            AlarmScreenMonitorDataFilter alamfilter = AlarmScreenMonitorDataFilter.Service;
            this._resolver.Register<IAlarmScreenMonitorDataFilter>(alamfilter);
            //alarm statistics
            MonitorAlarmStatisticsService alarmse = new MonitorAlarmStatisticsService();
            this._resolver.Register<IMonitorAlarmStatisticsService>(alarmse);
            //spot cheak
            SpotCheakEngine spotcheakengine = new SpotCheakEngine();
            this._resolver.Register<SpotCheakEngine>(spotcheakengine);
            //nova icare
            NovaCareProService int2firconfigser = new NovaCareProService();
            this._resolver.Register<NovaCareProService>(int2firconfigser);
        }

        private void RegisterSpotCheckConfigFileService()
        {
            //SpotCheckConfig CheckConfigXml
            this._resolver.Register(typeof(SpotCheckConfigFileService), typeof(ISpotCheckConfigFileService));
        }


        public void Dispose()
        {
            ((IDisposable)_resolver).Dispose();
        }
    }
}
