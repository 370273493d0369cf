/*
 * Passes screen monitor data through a per-screen ScreenAlarmJudgeService that marks alarm levels,
 * and keeps those judges in step with the alarm config provider. A judge is created the first time
 * an address is looked up. After that it is updated, added or dropped whenever the provider raises
 * a config change. The judge map and _currentConfig are shared between the change handler and the
 * lookups, and the static Locker guards them; the singleton getter uses the same lock. Data for a
 * screen the provider has no config for comes back unchanged.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;
using Monitor.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.BLL.Service.Alarm
{
    public class AlarmConfigChangeEventArgs : ConfigChangeEventArgs
    {
        public List<AlarmConfig> Configs { get; set; }
    }
    public class AlarmScreenMonitorDataFilter : IAlarmScreenMonitorDataFilter
    {
        IAlarmConfigProvider _provider;
        /// <summary>
        /// One judge per screen address. A judge object is kept across config changes and gets the
        /// new config in place rather than being rebuilt.
        /// </summary>
        Dictionary<ScreenAddress, ScreenAlarmJudgeService> _judgeServiceMap = new Dictionary<ScreenAddress, ScreenAlarmJudgeService>();
        List<AlarmConfig> _currentConfig;

        /// <summary>
        /// Static, so the singleton getter and every instance's map access contend on this one
        /// lock.
        /// </summary>
        private static object Locker = new object();

        private static AlarmScreenMonitorDataFilter _service;
        public static AlarmScreenMonitorDataFilter Service
        {
            get
            {
                lock (Locker)
                {
                    if (_service == null)
                    {
                        _service = new AlarmScreenMonitorDataFilter();
                    }
                    return _service;
                }
            }
        }

        public AlarmScreenMonitorDataFilter()
        {
            // The provider registered under "AlarmConfig" must implement IAlarmConfigProvider,
            // because the result is used without a null check to subscribe to changes.
            _provider = SystemConfigProviderService.Service.GetProvider("AlarmConfig") as IAlarmConfigProvider;
            _provider.OnScreenMonitorConfigChanged += _provider_OnScreenMonitorConfigChanged; ;
        }

        public AlarmScreenMonitorDataFilter(IAlarmConfigProvider provider)
        {
            _provider = provider;
            _provider.OnScreenMonitorConfigChanged += _provider_OnScreenMonitorConfigChanged; ;
        }

        /// <summary>
        /// Syncs the map to the new list. For example, with judges for A and B and an event listing
        /// B and C, B's judge gets the new config, C gets a new judge and A is removed.
        /// </summary>
        private void _provider_OnScreenMonitorConfigChanged(object sender, AlarmConfigChangeEventArgs e)
        {
            lock (Locker)
            {
                _currentConfig = e.Configs;
                foreach (var item in _currentConfig)
                {
                    if (!_judgeServiceMap.ContainsKey(item.Address))
                    {
                        _judgeServiceMap.Add(item.Address, new ScreenAlarmJudgeService(item));
                    }
                    else
                    {
                        _judgeServiceMap[item.Address].UpDateAlarmConfig(item);
                    }
                }

                // The keys are copied to a list, and the lazy deladdress query runs over that
                // copy, so removing map entries inside the loop does not change the collection
                // being enumerated.
                var currentaddress = _judgeServiceMap.Keys.ToList();
                var configaddress = _currentConfig.Select((a) =>
                {
                    return a.Address;
                }).ToList();

                var deladdress = currentaddress.Where((a) =>
                {
                    return !configaddress.Contains(a);
                });

                if (deladdress != null)
                {
                    foreach (var item in deladdress)
                    {
                        _judgeServiceMap.Remove(item);
                    }
                }
            }
        }

        public ScreenScanBDMonitor FilterScanBDMonitorData(ScreenAddress screenAddress, ScreenScanBDMonitor sdata)
        {
            var service = GetScreenJudgeService(screenAddress);
            if (service != null)
            {
                return service.JudgeScanBDMonitorData(sdata);
            }

            return sdata;
        }
        public ScreenSenderMonitor FilterSenderMonitorData(ScreenAddress screenAddress, ScreenSenderMonitor sdata)
        {
            var service = GetScreenJudgeService(screenAddress);
            if (service != null)
            {
                return service.JudgeSenderMonitorData(sdata);
            }

            return sdata;
        }
        /// <summary>
        /// mdata must not be null, because its Screen is read before any null check.
        /// </summary>
        public ScreenMonitorData FilteScreenMonitorData(ScreenMonitorData mdata)
        {
            var service = GetScreenJudgeService(mdata.Screen);
            if (service != null)
            {
                return service.JudgeScreenMonitorData(mdata);
            }

            return mdata;
        }

        /// <summary>
        /// Only the lookup holds Locker; the judging runs outside it, and the judge guards its own
        /// config. On a miss the provider is asked about this address. A null result returns null
        /// and caches nothing, so the next call asks again.
        /// </summary>
        private ScreenAlarmJudgeService GetScreenJudgeService(ScreenAddress address)
        {
            lock (Locker)
            {
                if (_judgeServiceMap.ContainsKey(address))
                {
                    return _judgeServiceMap[address];
                }

                var config = _provider.GetAlarmConfig(address);
                ScreenAlarmJudgeService service = null;
                if (config != null)
                {
                    service = new ScreenAlarmJudgeService(config);
                    _judgeServiceMap.Add(config.Address, service);

                    // When no list is held yet, the full list is loaded first. The single config
                    // is then appended only if its address is absent, so a list that already
                    // contains it gets no duplicate.
                    if (_currentConfig == null || _currentConfig.Count == 0)
                    {
                        _currentConfig = _provider.GetConfigs();
                    }

                    if (_currentConfig != null && !_currentConfig.Any((a) => { return a.Address == config.Address; }))
                    {
                        _currentConfig.Add(config);
                    }
                }

                return service;
            }
        }
    }
}
