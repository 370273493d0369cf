/*
 * Produces the list of valid screen monitor configs and raises OnScreenMonitorConfigChanged with
 * that list whenever the screen-change provider or the monitor-period provider reports a change. A
 * screen change is first written back through IScreenMonitorConfigGet as valid and invalid
 * addresses. ConfigChange then reads the configs again and passes them to listeners. Both
 * constructors subscribe to the two providers and resolve the read-type getter from the container.
 * GetSystemMonitorPeriodConfig and GetMonitorReadTypeConfig only pass calls through to the
 * matching provider or getter.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.BLL.Service.Notify;
using Monitor.BLL.Service.Trigger;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Monitor.BLL.Service.ScreenMonitor
{
    /// <summary>
    /// 屏幕监控配置数据提供
    /// </summary>
    [ConfigProvider("ScreenMonitorConfig")]
    class ScreenMonitorConfigProvider
        : IScreenMonitorConfigProvider
    {
      
        #region 成员
        /// <summary>
        /// 调屏信息变化提供者
        /// </summary>
        ISystemScreenChangeProvider _screenChangeProvider;
        /// <summary>
        /// 扫描间隔配置提供者
        /// </summary>
        ISystemMonitorPeriodConfigProvider _periodConfigProvider;
        /// <summary>
        /// 屏幕信息获取对象，用于当屏幕信息发生变化时，重新构造配置信息
        /// </summary>
        IScreenInfoGet _screenGeter;

        /// <summary>
        /// 配置数据获取接口
        /// </summary>
        IScreenMonitorConfigGet _configGeter;
        /// <summary>
        /// 监控抽样类型配置数据获取接口
        /// </summary>
        IMonitorReadTypeConfigGet _readTypeGeter;

        /// <summary>
        /// 配置发生变化时激活
        /// </summary>
        public event EventHandler<ScreenMonitorConfigChangerEventArgs> OnScreenMonitorConfigChanged;
        #endregion
        #region 构造
        /// <summary>
        /// Looks up both providers by name and casts them with as. A provider that is not found, or
        /// is of another type, leaves its field null, and the calls further down then throw
        /// NullReferenceException.
        /// </summary>
        public ScreenMonitorConfigProvider(IScreenMonitorConfigGet configGet)
        {
            _screenChangeProvider = SystemConfigProviderService.Service.GetProvider("SystemScreenChanged") as ISystemScreenChangeProvider;
            _periodConfigProvider = SystemConfigProviderService.Service.GetProvider("SystemMonitorPeriodConfig") as ISystemMonitorPeriodConfigProvider;
          
            _configGeter = configGet;
           
            _screenGeter = _screenChangeProvider.GetScreenInfoGeter();
           // Removing the handler before adding it keeps it attached at most once per provider for
           // this instance. Removing a handler that is not attached has no effect.
           _screenChangeProvider.OnScreenMonitorConfigChanged-=_screenChangeProvider_OnScreenMonitorConfigChanged;
           _screenChangeProvider.OnScreenMonitorConfigChanged += _screenChangeProvider_OnScreenMonitorConfigChanged;

           _periodConfigProvider.OnScreenMonitorConfigChanged-= _periodConfigProvider_OnScreenMonitorConfigChanged;
           _periodConfigProvider.OnScreenMonitorConfigChanged += _periodConfigProvider_OnScreenMonitorConfigChanged;

           // The read-type getter always comes from the container, in both constructors, because
           // neither constructor takes one as a parameter.
           _readTypeGeter = Ioc.Ioc.Get<IMonitorReadTypeConfigGet>();
        }

      

        private void _periodConfigProvider_OnScreenMonitorConfigChanged(object sender, SystemMonitorPeriodConfigChangerEventArgs e)
        {
            // A period change ignores its event args and rebuilds the full config list.
            // ConfigChange never reads the empty token.
            ConfigChange("");
        }

        
        /// <summary>
        /// 构造含变化提供者的屏幕监控配置提供者
        /// </summary>
        /// <param name="changeProvider">变化提供者</param>
        /// <param name="configGet"> 配置数据获取接口</param>
        public ScreenMonitorConfigProvider(ISystemScreenChangeProvider changeProvider, ISystemMonitorPeriodConfigProvider periodProvider,IScreenMonitorConfigGet configGet)
        {
            _configGeter = configGet;
            _screenChangeProvider = changeProvider;
            _periodConfigProvider = periodProvider;
            _screenGeter = changeProvider.GetScreenInfoGeter();
            _screenChangeProvider.OnScreenMonitorConfigChanged -= _screenChangeProvider_OnScreenMonitorConfigChanged;
            _screenChangeProvider.OnScreenMonitorConfigChanged += _screenChangeProvider_OnScreenMonitorConfigChanged;
            _periodConfigProvider.OnScreenMonitorConfigChanged -= _periodConfigProvider_OnScreenMonitorConfigChanged;
            _periodConfigProvider.OnScreenMonitorConfigChanged += _periodConfigProvider_OnScreenMonitorConfigChanged;
            _readTypeGeter = Ioc.Ioc.Get<IMonitorReadTypeConfigGet>();
        }

        #endregion
        #region 处理屏幕信息变化事件

        /// <summary>
        /// 屏幕服务器信息发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _screenChangeProvider_OnScreenMonitorConfigChanged(object sender, SystemScreenChangeEventArgs e)
        {
            // A null or empty Changes list is ignored completely: nothing is saved and no event is
            // raised.
            if (e.Changes != null && e.Changes.Count > 0)
            {
                List<ScreenAddress> validAddress = new List<ScreenAddress>();
                List<ScreenAddress> disValidAddress = new List<ScreenAddress>();
                foreach (var item in e.Changes)
                {
                    switch (item.ChangeType)
                    {
                        // Add and Change both mark the address valid, Romove marks it invalid, and
                        // any other change type is dropped by the switch. Example: changes {Add A,
                        // Romove B, Change C} give valid [A, C] and invalid [B].
                        case ItemChangeType.Add:
                             validAddress.Add(item.Address);
                            break;
                        case ItemChangeType.Change:
                            validAddress.Add(item.Address);
                            break;
                        case ItemChangeType.Romove:
                            disValidAddress.Add(item.Address);
                            break;
                    }
                  
                }
                //保存配置信息
                _configGeter.SaveScreenConfigIsValid(validAddress, disValidAddress);
                // Runs after the save so that GetConfigs reads the updated IsValid flags.
                ConfigChange("");
            }
        }

        /// <summary>
        /// 配置已经发生变化
        /// </summary>
        /// <param name="tocken"></param>
        public void ConfigChange(object tocken)
        {
            // The configs are read before checking for listeners, so GetConfigs runs even when
            // nobody is subscribed.
            var configs = GetConfigs();
            if (OnScreenMonitorConfigChanged != null)
            {
                // Configs may be null when the getter returned nothing, or an empty list when
                // every stored config is invalid.
                OnScreenMonitorConfigChanged(this, new ScreenMonitorConfigChangerEventArgs() { Configs =configs });
            }
        }
        /// <summary>
        /// 获取配置
        /// </summary>
        /// <returns></returns>
        public List<ScreenMonitorReaderConfig> GetConfigs()
        {
            var rt =_configGeter.GetScreenConfigs();
            if (rt !=null && rt.Count > 0)
            {
                // Keeps only entries whose IsValid is true; the Select returns each item
                // unchanged. Example: three stored configs with one valid give a one-item list,
                // and three invalid ones give an empty list, not null.
                return rt.Where((a) => { return a.IsValid; }).Select((a) => { return a; }).ToList();
            }
            // Reached when the getter returns null or an empty list.
            return null;
        }

        /// <summary>
        /// 获取监控时间间隔配置
        /// </summary>
        /// <returns></returns>
        public SystemMonitorPeriodConfig GetSystemMonitorPeriodConfig()
        {
            // With SystemMonitorPeriodConfigProvider, GetConfigs builds a new one-element list on
            // each call, so index 0 is the current period config.
            return  _periodConfigProvider.GetConfigs()[0];
        }

        /// <summary>
        /// 获取监控读取类型配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public MonitorReadTypeConfig GetMonitorReadTypeConfig(ScreenAddress address)
        {
            return _readTypeGeter.GetMonitorReadTypeConfig(address);
        }
        #endregion
    }
}
