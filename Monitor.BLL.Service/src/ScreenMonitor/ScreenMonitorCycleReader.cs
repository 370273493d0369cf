/*
 * Reads monitoring data from each configured screen on a schedule and forwards the reader's
 * progress events to a message notifier. ScreenMonitorReadEngine reacts to configuration changes.
 * It keeps one ScreenMonitorCycleReader and one ScreenMonitorService per config Key, drops any
 * whose key disappeared, and rebuilds the data sender over the current services. It then starts
 * either one-time reads or all cycles. Each reader hands a ScreenMonitorCycleConfig to
 * ScreenMonitorCycleJobService. The job instances that run the cycle get that config in
 * InitExecutionContext. Through its ShadowInstance they check and reset the completion flag on the
 * reader that registered it.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Alarm;
using Monitor.BLL.Service.Notify;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.BLL.Service.Cycle;
using Monitor.Common;
using Monitor.HWAccesser.Common;
using Monitor.Persistance.Shared;
using Monitor.Rule;
using Quartz;
using System;
using System.Collections.Generic;
using System.Linq;
using Monitor.Ioc;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.Brightness;

namespace Monitor.BLL.Service.ScreenMonitor
{
    /// <summary>
    /// Event payload of the screen monitor config provider, carrying the reader configs.
    /// </summary>
    public class ScreenMonitorConfigChangerEventArgs : ConfigChangeEventArgs
    {
        public List<ScreenMonitorReaderConfig> Configs { get; set; }
    }

    /// <summary>
    /// Plays two roles: the engine's per-screen instance, which owns the reader and its event
    /// handlers, and the scheduled job instances, which get their state from the job data map.
    /// </summary>
    internal class ScreenMonitorCycleReader : CycleJob, IScreenMonitorCycleReader
    {
        /// <summary>
        /// Last config applied by InitReader, used to skip a re-init with an equal config;
        /// StopReader sets it back to null.
        /// </summary>
        private ScreenMonitorReaderConfig _config;
        private IScreenMonitorReader _reader;
        private IScreenMonitorMessageNotify _notify;
        /// <summary>
        /// Shared with the scheduled job, and its ShadowInstance points back at the instance that
        /// built it.
        /// </summary>
        private ScreenMonitorCycleConfig _cycleConfig;
        private IMonitorReadTypeConfigGet _configGet;

        /// <summary>
        /// The engine reads Key and ScreenAddress from here, so only instances built with the
        /// config constructor are usable by it.
        /// </summary>
        public ScreenMonitorReaderConfig ReaderConfig { get; set; }

        /// <summary>
        /// Job instances created this way get _cycleConfig, _reader and _config later from
        /// InitExecutionContext.
        /// </summary>
        public ScreenMonitorCycleReader()
        {
            _configGet = Ioc.Ioc.Get<IMonitorReadTypeConfigGet>();
        }

        public ScreenMonitorCycleReader(ScreenMonitorReaderConfig config)
        {
            _configGet = Ioc.Ioc.Get<IMonitorReadTypeConfigGet>();
            ReaderConfig = config;
        }

        /// <summary>
        /// The notifier is stored before the equality check, so even a skipped re-init picks up the
        /// new notifier. When the engine calls this, StopReader has already cleared _config, so the
        /// re-init always runs there.
        /// </summary>
        public void InitReader(IScreenMonitorReader read, IScreenMonitorMessageNotify notify, ScreenMonitorReaderConfig config, SystemMonitorPeriodConfig periodConfig)
        {
            _notify = notify;

            if (_config != null && config != null && _config.Equals(config))
            {
                return;
            }

            _config = config;

            // Handlers are detached from the previous reader so its events stop reaching this
            // instance; delegates built from the same target and method compare equal, so the
            // removal matches the earlier additions.
            if (_reader != null)
            {
                _reader.OnReadComplate -= new EventHandler<ScreenMonitorReadComplateEventArgs>(_reader_OnReadComplate);
                _reader.OnReadItemComplate -= new EventHandler<ScreenMonitorReadItemEventArgs>(_reader_OnReadItemComplate);
                _reader.OnReadItemStart -= new EventHandler<ScreenMonitorReadItemEventArgs>(_reader_OnStartItem);
                _reader.OnStartRead -= new EventHandler<ScreenMonitorStartReadEventArgs>(_reader_OnStartRead);
                _reader = null;
            }

            _reader = read;
            _reader.OnReadComplate += new EventHandler<ScreenMonitorReadComplateEventArgs>(_reader_OnReadComplate);
            _reader.OnReadItemComplate += new EventHandler<ScreenMonitorReadItemEventArgs>(_reader_OnReadItemComplate);
            _reader.OnReadItemStart += new EventHandler<ScreenMonitorReadItemEventArgs>(_reader_OnStartItem);
            _reader.OnStartRead += new EventHandler<ScreenMonitorStartReadEventArgs>(_reader_OnStartRead);

            // The read type config is looked up by screen address, and the fail count comes from
            // the period config's ErrorReadCount.
            _reader.InitReader(new ScreenMonitorServiceConfig()
            {
                Address = _config.ScreenAddress,
                FailCount = periodConfig.ErrorReadCount,
                ReadConfig = _configGet.GetMonitorReadTypeConfig(_config.ScreenAddress),
                ReadTypes = _config.ReadTypes
            });

            // ShadowInstance = this is what lets job instances read and set this object's
            // _isExecuteComplate.
            _cycleConfig = new ScreenMonitorCycleConfig()
            {
                Address = config.ScreenAddress,
                Config = config,
                MonitorReader = read,
                PeriodConfig = periodConfig,
                ShadowInstance = this
            };

            ScreenMonitorCycleJobService.Service.ConfigCycle(_cycleConfig);
        }

        /// <summary>
        /// Needs InitReader to have run first, because _cycleConfig is null until then; screens
        /// with IsMonitorEnable false are skipped.
        /// </summary>
        public void InitReadOnce()
        {
            if (_cycleConfig.Config.IsMonitorEnable)
            {
                ScreenMonitorCycleJobService.Service.ConfigOnceCycle(_cycleConfig);
            }
        }

        private void _reader_OnStartRead(object sender, EventArgs e)
        {
            if (_notify != null)
            {
                _notify.NotifyMonitorStartMessage(new StartReadMessage()
                {
                    Address = _config.ScreenAddress
                });
            }
        }

        /// <summary>
        /// An item start is reported as an item message with IsSucess false, so receivers see the
        /// item as not yet read successfully until the completion message for the same indexes
        /// arrives.
        /// </summary>
        private void _reader_OnStartItem(object sender, ScreenMonitorReadItemEventArgs e)
        {
            if (_notify != null)
            {
                _notify.NotifyMonitorReadItemComplateMessage(new ReadItemComplateMessage()
                {
                    Address = _config.ScreenAddress,
                    SenderIndex = e.SenderIndex,
                    PortIndex = e.PortIndex,
                    ContentIndex = e.ConnectIndex,
                    IsSucess = false

                });
            }
        }

        private void _reader_OnReadItemComplate(object sender, ScreenMonitorReadItemEventArgs e)
        {
            if (_notify != null)
            {
                _notify.NotifyMonitorReadItemComplateMessage(new ReadItemComplateMessage()
                {
                    Address = _config.ScreenAddress,
                    SenderIndex = e.SenderIndex,
                    PortIndex = e.PortIndex,
                    ContentIndex = e.ConnectIndex,
                    IsSucess = e.IsSucess

                });
            }
        }

        /// <summary>
        /// Marking the shadow instance complete is what allows the next DoExecute to read again.
        /// </summary>
        private void _reader_OnReadComplate(object sender, EventArgs e)
        {
            if (_notify != null)
            {
                _notify.NotifyMonitorReadComplateMessage(new ReadComplateMessage()
                {
                    Address = _config.ScreenAddress
                });
            }

            if (_cycleConfig.ShadowInstance != null)
            {
                (_cycleConfig.ShadowInstance as ScreenMonitorCycleReader)._isExecuteComplate = true;
            }
        }

        /// <summary>
        /// After this call the job instance uses the same reader object as the registering
        /// instance, so reader events still reach the handlers attached there.
        /// </summary>
        public override void InitExecutionContext(IJobExecutionContext context)
        {
            base.InitExecutionContext(context);

            var config = context.JobDetail.JobDataMap[ScreenMonitorCycleConfig.ScreenCycleConfigTag] as ScreenMonitorCycleConfig;

            _cycleConfig = config;

            _reader = _cycleConfig.MonitorReader;

            _config = _cycleConfig.Config;
        }

        public override void AfterExecute(ref object token)
        {
            base.AfterExecute(ref token);
        }

        public override void BeforeExecute(ref object token)
        {
            base.BeforeExecute(ref token);
        }

        /// <summary>
        /// Setting the flag here too keeps a failed run from blocking all later runs of this cycle.
        /// </summary>
        public override void DoException(Exception ex, ref object token)
        {
            base.DoException(ex, ref token);

            if (_cycleConfig.ShadowInstance != null)
            {
                (_cycleConfig.ShadowInstance as ScreenMonitorCycleReader)._isExecuteComplate = true;
            }
        }
        /// <summary>
        /// Starts true so the first run reads; DoExecute checks it on the shadow instance, not on
        /// the job instance itself.
        /// </summary>
        private bool _isExecuteComplate = true;
        /// <summary>
        /// Reads only when the previous run finished. It reads the monitor data first, then
        /// brightness, then the scan board properties. If the previous run has not finished, it
        /// logs an error and skips this run. If ShadowInstance is null, nothing happens at all.
        /// </summary>
        public override void DoExecute(ref object token)
        {
            base.DoExecute(ref token);

            if (_cycleConfig.ShadowInstance != null)
            {
                if ((_cycleConfig.ShadowInstance as ScreenMonitorCycleReader)._isExecuteComplate==true)
                {
                    LogDebugMessage(_cycleConfig.Address.SN + "-" + "此次读取");
                    _reader.ReadMonitor();

                    LogDebugMessage(_cycleConfig.Address.SN + "-" + "读取亮度信息");
                    // New brightness and scan board readers are created on every run for the
                    // current screen address.
                    SystemBrightnessReader bright = new SystemBrightnessReader(_config.ScreenAddress);
                    bright.ReadBrightness();
                    ScanBDPropReader scanBDPropReader = new ScanBDPropReader(_config.ScreenAddress);
                    scanBDPropReader.ReadScanBDProp();
                }
                else
                {
                    LogErrorMessage(_cycleConfig.Address.SN + "-"+"此次不读取" );
                }
            }
        }

        /// <summary>
        /// Only detaches handlers; _reader keeps its value.
        /// </summary>
        private void Uninit()
        {
            if (_reader != null)
            {
                _reader.OnReadComplate -= new EventHandler<ScreenMonitorReadComplateEventArgs>(_reader_OnReadComplate);
                _reader.OnReadItemComplate -= new EventHandler<ScreenMonitorReadItemEventArgs>(_reader_OnReadItemComplate);
                _reader.OnReadItemStart -= new EventHandler<ScreenMonitorReadItemEventArgs>(_reader_OnStartItem);
                _reader.OnStartRead -= new EventHandler<ScreenMonitorStartReadEventArgs>(_reader_OnStartRead);
            }
        }

        /// <summary>
        /// Removes the scheduled cycle by the screen's SN, stops the reader and detaches handlers.
        /// Any exception in these steps is swallowed, and _config is cleared regardless, so a
        /// following InitReader never takes the early return.
        /// </summary>
        public void StopReader()
        {
            try
            {
                if (_config != null)
                {
                    ScreenMonitorCycleJobService.Service.DeleteCycle(_config.ScreenAddress.SN);
                }

                if (_reader != null)
                {
                    _reader.StopRead();
                }

                Uninit();
            }
            catch
            {

            }

            _config = null;
        }
    }

    /// <summary>
    /// Owns the set of per-screen readers and services and rebuilds them whenever the screen
    /// monitor configuration changes.
    /// </summary>
    public class ScreenMonitorReadEngine
    {
        private IScreenMonitorConfigProvider _provider;
        private IScreenMonitorMessageNotify _notifyer;
        private IScreenMonitorDataNotify _datanotifyer;
        private IAlarmScreenMonitorDataFilter _dataFilter;

        private ScreenMonitorDataSender _dataSender;

        private SystemMonitorPeriodConfig _periodConfig;

        /// <summary>
        /// Readers keyed by config Key, reused across config changes as long as the key stays.
        /// </summary>
        private Dictionary<string, ScreenMonitorCycleReader> _cycleReadMap = new Dictionary<string, ScreenMonitorCycleReader>();
        /// <summary>
        /// Configs of the latest change only; cleared and refilled by LoadCycleReaders.
        /// </summary>
        private Dictionary<string, ScreenMonitorReaderConfig> _readConfigs = new Dictionary<string, ScreenMonitorReaderConfig>();
        /// <summary>
        /// One service per key, created once and disposed when its key leaves the config.
        /// </summary>
        private Dictionary<string, ScreenMonitorService> _sMServiceMap = new Dictionary<string, ScreenMonitorService>();


        /// <summary>
        /// Removing the handler before adding it keeps it attached only once.
        /// </summary>
        public ScreenMonitorReadEngine()
        {
            _provider = SystemConfigProviderService.Service.GetProvider("ScreenMonitorConfig") as IScreenMonitorConfigProvider;
            _provider.OnScreenMonitorConfigChanged -= _provider_OnScreenMonitorConfigChanged;
            _provider.OnScreenMonitorConfigChanged += _provider_OnScreenMonitorConfigChanged;
            _notifyer = new ScreenMonitorMessageNotifyer();
            _datanotifyer = new ScreenMonitorDataNotifyer();
            _dataFilter = AlarmScreenMonitorDataFilter.Service;
        }

        public ScreenMonitorReadEngine(IScreenMonitorConfigProvider provider, IScreenMonitorMessageNotify notifyer, IScreenMonitorDataNotify datanotify, IAlarmScreenMonitorDataFilter datafilter)
        {
            _provider = provider;
            _provider.OnScreenMonitorConfigChanged -= _provider_OnScreenMonitorConfigChanged;
            _provider.OnScreenMonitorConfigChanged += _provider_OnScreenMonitorConfigChanged;
            _notifyer = notifyer;
            _datanotifyer = datanotify;
            _dataFilter = datafilter;
        }

        /// <summary>
        /// Guards _cycleReadMap while readers are loaded and configured.
        /// </summary>
        private object MapObj=new object();
        /// <summary>
        /// Order matters: ConfigReaders creates the services, so the data sender must be built
        /// after it to see the current _sMServiceMap. The old sender is uninitialized before a new
        /// one replaces it. With no period config, the cycle branch is taken.
        /// </summary>
        void _provider_OnScreenMonitorConfigChanged(object sender, ScreenMonitorConfigChangerEventArgs e)
        {
            var configs = _provider.GetConfigs();

            _periodConfig = _provider.GetSystemMonitorPeriodConfig();

            var reader = LoadCycleReaders(configs, _periodConfig);
            ConfigReaders(reader);

            if (_dataSender != null)
            {
                _dataSender.UnInitScreen();
                _dataSender = null;
            }

            _dataSender = CreateScreenDataSender();

            // 配置ReadOnce立即读取或Cyle时间周期读取
            if (_periodConfig != null && _periodConfig.PeriodType == MonitorPeriodType.ReadOnce)
            {
                foreach (var item in _cycleReadMap)
                {
                    item.Value.InitReadOnce();
                }
            }
            else
            {
                ScreenMonitorCycleJobService.Service.TriggerALLCycle();
            }
        }

        /// <summary>
        /// Reuses readers whose key already exists, creates the rest, then stops and removes
        /// readers and disposes services for keys no longer present. Example: map {A, B}, configs
        /// [B, C] gives list [B, C], keeps B, adds C and stops A. A key repeated in configs makes
        /// _readConfigs.Add throw. Null configs clear _readConfigs, remove nothing and return an
        /// empty list.
        /// </summary>
        private List<IScreenMonitorCycleReader> LoadCycleReaders(List<ScreenMonitorReaderConfig> configs, SystemMonitorPeriodConfig periodConfig)
        {
            List<IScreenMonitorCycleReader> list = new List<IScreenMonitorCycleReader>();

            _readConfigs.Clear();

            if (configs != null)
            {
                foreach (var item in configs)
                {
                    lock (MapObj)
                    {
                        if (_cycleReadMap.ContainsKey(item.Key))
                        {
                            list.Add(_cycleReadMap[item.Key]);
                        }
                        else
                        {
                            ScreenMonitorCycleReader cy = new ScreenMonitorCycleReader(item);
                            list.Add(cy);
                            _cycleReadMap.Add(item.Key, cy);
                        }
                        _readConfigs.Add(item.Key, item);
                    }
                }

                // Keys are collected first because removing entries while enumerating a dictionary
                // throws.
                List<string> delenKeys = new List<string>();
                foreach (var item in _cycleReadMap)
                {
                    if (!configs.Exists(a => a.Key == item.Key))
                    {
                        delenKeys.Add(item.Key);
                    }
                }
                if (delenKeys.Count > 0)
                {
                    foreach (var it in delenKeys)
                    {
                        _cycleReadMap[it].StopReader();
                        _cycleReadMap.Remove(it);
                    }
                }

                delenKeys.Clear();
                foreach (var item in _sMServiceMap)
                {
                    if (!configs.Exists(a => a.Key == item.Key))
                    {
                        delenKeys.Add(item.Key);
                    }
                }
                if (delenKeys.Count > 0)
                {
                    foreach (var it in delenKeys)
                    {
                        _sMServiceMap[it].Dispose();
                        _sMServiceMap.Remove(it);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Each listed reader is stopped and re-initialized with the config from this change and
        /// its per-key service. The fixed-info cycle is rebuilt even when the list is empty.
        /// </summary>
        private void ConfigReaders(List<IScreenMonitorCycleReader> reader)
        {
            if (reader != null && reader.Count > 0)
            {
                lock (MapObj)
                {
                    foreach (var item in reader)
                    {
                        string key = item.ReaderConfig.Key;
                        if (_cycleReadMap.ContainsKey(key))
                        {
                            var config = _readConfigs[key];
                            item.StopReader();
                            item.InitReader(CreateScreenService(config, _periodConfig), _notifyer, config, _periodConfig);
                        }
                    }
                }
            }

            //更新固定屏报警信息
            ScreenMonitorCycleJobService.Service.DeleteCycle("ScreenFixInfoCycleReader_ALL");
            ScreenMonitorCycleJobService.Service.ConfigFixCycle(180);//每隔3分钟读取
        }

        /// <summary>
        /// The service keeps the settings it was created with; a later config for the same key
        /// returns the existing service unchanged.
        /// </summary>
        private ScreenMonitorService CreateScreenService(ScreenMonitorReaderConfig config, SystemMonitorPeriodConfig periodconfig)
        {
            if (!_sMServiceMap.ContainsKey(config.Key))
            {
                _sMServiceMap.Add(config.Key, new ScreenMonitorService(new ScreenMonitorServiceConfig()
                {
                    Address = config.ScreenAddress,
                    FailCount = periodconfig.ErrorReadCount,
                    ReadTypes = config.ReadTypes,
                    ReadConfig = _provider.GetMonitorReadTypeConfig(config.ScreenAddress)
                }));
            }

            return _sMServiceMap[config.Key];
        }

        /// <summary>
        /// The sender gets a snapshot list of the services present at this moment.
        /// </summary>
        private ScreenMonitorDataSender CreateScreenDataSender()
        {
            return new ScreenMonitorDataSender(_sMServiceMap.Values.ToList<IScreenMonitorGet>(), _datanotifyer, _dataFilter);
        }

        /// <summary>
        /// In ReadOnce mode, readers whose ScreenAddress matches an address run once; otherwise
        /// each address's cycle is triggered by SN. Returns true in every case.
        /// </summary>
        public bool ManualRead(List<ScreenAddress> addresss)
        {
            foreach (var item in addresss)
            {
                if (_periodConfig != null && _periodConfig.PeriodType == MonitorPeriodType.ReadOnce)
                {
                    foreach (var kvp in _cycleReadMap)
                    {
                        if (kvp.Value.ReaderConfig.ScreenAddress == item)
                        {
                            kvp.Value.InitReadOnce();
                        }
                    }
                }
                else
                {
                    ScreenMonitorCycleJobService.Service.TriggerCycle(item.SN);
                }
            }

            return true;
        }

        /// <summary>
        /// Throttles the parameterless ManualRead; it is false for three seconds after an accepted
        /// call.
        /// </summary>
        private bool _manualSwitch = true;
        /// <summary>
        /// Returns false while throttled. For example, a call at 0 s returns true, one at 1 s
        /// returns false, and one at 3.5 s returns true. Errors while starting reads are swallowed,
        /// and the switch is reset on a background task.
        /// </summary>
        public bool ManualRead()
        {
            if (_manualSwitch)
            {
                _manualSwitch = false;

                try
                {
                    if (_periodConfig != null && _periodConfig.PeriodType == MonitorPeriodType.ReadOnce)
                    {
                        foreach (var kvp in _cycleReadMap)
                        {
                            kvp.Value.InitReadOnce();
                        }
                    }
                    else
                    {
                        ScreenMonitorCycleJobService.Service.TriggerALLCycle();
                    }

                }
                catch
                {

                }
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    System.Threading.Thread.Sleep(1000 * 3);
                    _manualSwitch = true;
                });
                return true;
            }

            return false;
        }
    }


}
