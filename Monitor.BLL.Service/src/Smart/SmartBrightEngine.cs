/*
 * Keeps one SmartBrightService per screen whose smart-brightness config is enabled, and passes
 * each periodic tick on to all of them. Config events from the provider named SmartBrightConfig
 * add, update or remove services and are rebroadcast. After each event the CycleSmartBright job is
 * started or stopped, so ticks arrive only while at least one service exists. Each service gets
 * delegates that send heartbeats and brightness values through IScreenBrightOperate, and its read
 * and set results come back as events that are turned into messages for SmartBrightNotify.
 * Dictionary changes and the tick loop both take _serviceDicLocker, so a config change cannot
 * alter the dictionary while a tick walks it.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.BaseService.SmartBright;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Bright;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.Cycle;
using Monitor.BLL.Service.SmartBright;
using Monitor.BLL.Service.Strategy;
using Monitor.Ioc;
using System.Collections.Generic;



namespace Monitor.BLL.Service.Smart
{
    public class SmartBrightEngine : ISmartBrightHWOperate
    {
        private ISmartBrightConfigProvider _provider;
        private IScreenBrightOperate _screenBrightOperate;
        private ISmartBrightNotify _notify;
        private object _serviceDicLocker = new object();
        /// <summary>
        /// Keyed by screen address; an entry exists only while that screen's config is enabled.
        /// </summary>
        private Dictionary<ScreenAddress, SmartBrightService> _smartBrightServiceDic = new Dictionary<ScreenAddress, SmartBrightService>();


        public SmartBrightEngine() 
        {
            _screenBrightOperate = Ioc.Ioc.Get<IScreenBrightOperate>();
            _notify = Ioc.Ioc.Get<SmartBrightNotify>();
            // The name must match the ConfigProvider attribute on the provider class. If the
            // lookup returns something that is not an ISmartBrightConfigProvider, the cast gives
            // null and the next line throws.
            _provider = SystemConfigProviderService.Service.GetProvider("SmartBrightConfig") as ISmartBrightConfigProvider;
            _provider.OnScreenMonitorConfigChanged -= _provider_OnScreenMonitorConfigChanged;
            _provider.OnScreenMonitorConfigChanged += _provider_OnScreenMonitorConfigChanged;
        }


        /// <summary>
        /// Called through CycleSmartBrightTimer on each job run. The empty check is made without
        /// the lock as a quick exit. The loop holds the lock so that adding or removing a service
        /// cannot change the dictionary mid-enumeration, which would throw; as a result, a slow
        /// service tick also delays config changes.
        /// </summary>
        public void ElapsedHandler()
        {
            if (_smartBrightServiceDic == null || _smartBrightServiceDic.Count == 0)
            {
                return;
            }

            lock (_serviceDicLocker)
            {
                foreach (KeyValuePair<ScreenAddress, SmartBrightService> item in _smartBrightServiceDic)
                {
                    item.Value.ElapsedHandler();
                }
            }
        }

        /// <summary>
        /// Does nothing for a screen without a service, that is, one whose config is disabled or
        /// was never received.
        /// </summary>
        public void SetSmartBrightEnable(ScreenAddress screenAddress, bool isEnable)
        {
            if (_smartBrightServiceDic.ContainsKey(screenAddress))
            {
                _smartBrightServiceDic[screenAddress].SetEnable(isEnable);
            }
        }



        private void _provider_OnScreenMonitorConfigChanged(object sender, SmartBrightConfigChangeEventArgs e)
        {
            if (!e.VertifyOK())
            {
                return;
            }
            ItemChangeType changeType = e.ChangeType;
            // The services are added and removed under _serviceDicLocker, the lock the tick uses.
            for (int i = 0; i < e.SmartBrightConfigs.Count; i++)
            {
                SmartBrightConfigChangeInfo config = e.SmartBrightConfigs[i];
                // Romove drops the service. Add, Change and any other type create or update the
                // service when the config is enabled and drop it otherwise, so disabling a screen
                // removes its service.
                switch (changeType)
                {
                    case ItemChangeType.Romove:
                        RomoveSmartBrightService(config.Address);
                        break;
                    case ItemChangeType.Add:
                    case ItemChangeType.Change:
                    default:
                        if (SmartBrightExpansion.IsEnable(config.SmartBrightConfig))
                        {
                            AddOrChangeSmartBrightService(config);
                        }
                        else
                        {
                            RomoveSmartBrightService(config.Address);
                        }
                        break;
                }
                // Each config is broadcast with the event's change type, even when a disabled
                // config turned an Add or Change into a removal.
                _notify.NotifySmartBrightConfigMessage(new SmartBrightConfigMessage
                {
                    ChangeType = changeType,
                    SmartBrightConfigs = config
                });

            }
            // Runs after all configs are applied, so the job is deleted only once the last service
            // is gone and is configured while any service exists.
            if (_smartBrightServiceDic.Count == 0)
            {
                JobConfigService.Service.DeleteMonitorJob<CycleSmartBright>(SmartBrightSetting.TIMER_TINTERVAL);
            }
            else
            {
                JobConfigService.Service.ConfigMonitorJob<CycleSmartBright>(SmartBrightSetting.TIMER_TINTERVAL);
            }
        }
        /// <summary>
        /// Only the dictionary lookup is locked; wiring and configuring the service happen outside
        /// the lock.
        /// </summary>
        private void AddOrChangeSmartBrightService(SmartBrightConfigChangeInfo config)
        {
            Dictionary<ScreenAddress, SmartBrightService> serdic = _smartBrightServiceDic;
            ScreenAddress addr = config.Address;
            SmartBrightService sbs;
            lock (_serviceDicLocker)
            {
                if (!serdic.ContainsKey(addr))
                {
                    SmartBrightService ss = new SmartBrightService();
                    serdic.Add(addr, ss);
                }
                sbs = serdic[addr];
            }

            // Removing the handlers before adding them keeps exactly one handler per event when
            // the same screen is updated more than once.
            sbs.OnReadBrightComplate -= SmartBrightService_OnReadBrightComplate;
            sbs.OnSetBrightComplate -= SmartBrightService_OnSetBrightComplate;
            sbs.OnException -= SmartBrightService_OnException;

            sbs.OnReadBrightComplate += SmartBrightService_OnReadBrightComplate;
            sbs.OnSetBrightComplate += SmartBrightService_OnSetBrightComplate;
            sbs.OnException += SmartBrightService_OnException;

            sbs.UpdateSmartBrightConfig(config.SmartBrightConfig);
            // The set delegate picks between a gradual change, using the
            // ScreenBrightOperateService default step and interval, and an immediate set.
            sbs.InitFunction(address => _screenBrightOperate.SetScreenBrightHeartbeat(address),
                (address, isGradual, brightValue) => (isGradual ? _screenBrightOperate.GraduallySetScreenBrightValue(address, brightValue, ScreenBrightOperateService.Default_BrightnessValueInterval, ScreenBrightOperateService.Default_TimeInterval) :
                _screenBrightOperate.SetScreenBrightValue(address, brightValue)));

            
        }

        /// <summary>
        /// Runs entirely under the lock, so a service is never disposed while a tick is iterating
        /// over it. Unknown addresses are ignored.
        /// </summary>
        private void RomoveSmartBrightService(ScreenAddress address)
        {
            Dictionary<ScreenAddress, SmartBrightService> serdic = _smartBrightServiceDic;
            ScreenAddress addr = address;
            lock (_serviceDicLocker)
            {
                if (serdic.ContainsKey(addr))
                {
                    SmartBrightService sbs = serdic[addr];
                    sbs.RemoveSmartBrightConfig();
                    sbs.OnReadBrightComplate -= SmartBrightService_OnReadBrightComplate;
                    sbs.OnSetBrightComplate -= SmartBrightService_OnSetBrightComplate;
                    sbs.OnException -= SmartBrightService_OnException;

                    sbs.Dispose();

                    serdic.Remove(addr);
                }
            }
        }

        /// <summary>
        /// Copies the set result into a message for the notifier; null event data is dropped.
        /// </summary>
        private void SmartBrightService_OnSetBrightComplate(object sender, SetBrightEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            SetBrightResultMessage message = new SetBrightResultMessage
            {
                IsSuccessed = e.IsSuccessed,
                SType = e.SType,
                Address = e.Address,
                BrightValue = e.BrightValue
            };
            _notify.NotifySmartBrightResultMessage(message);
        }

        /// <summary>
        /// Same conversion for read results: null event data is dropped, and the rest goes to the
        /// notifier as a ReadBrightResultMessage.
        /// </summary>
        private void SmartBrightService_OnReadBrightComplate(object sender, ReadBrightEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            ReadBrightResultMessage message = new ReadBrightResultMessage
            {
                Address = e.Address,
                BrightValue = e.BrightValue,
                IsSuccessed = e.IsSuccessed,
            };
            _notify.NotifyReadBrightResultMessage(message);
        }

        private void SmartBrightService_OnException(object sender, BrightException e)
        {
        }


    }
}
