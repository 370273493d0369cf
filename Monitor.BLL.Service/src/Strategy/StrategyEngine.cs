/*
 * Evaluates configured strategies against incoming screen monitor data and runs the actions of
 * every strategy whose rules pass. After RegisterMonitor, each ScreenMonitor message looks up the
 * screen's StrategyConfig in a cache keyed by address, falling back to the config provider. It
 * then merges all sender, scan-board and smart-module monitor items by monitor type. Each rule
 * reduces its items to an average, maximum or count and verifies that value with SimpleRuleEngine.
 * The cache is shared between the message path and provider change events and is guarded by one
 * lock; start and over events bracket the handling of each message.
 */
using Log4NetLibrary;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.Notify;
using Monitor.BLL.Service.ScreenMonitor;
using Monitor.HWAccesser.Common;
using Monitor.Ioc;
using Monitor.Rule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.BLL.Service.Strategy
{
    public class StrategyEngine : IDisposable
    {
        private IStategyConfigProvider _provider;
        private ILogService _log;
        /// <summary>
        /// Cache of configs by screen address. Change events replace it wholesale, and lookups add
        /// missing entries one at a time.
        /// </summary>
        private Dictionary<ScreenAddress, StrategyConfig> _configs = new Dictionary<ScreenAddress, StrategyConfig>();
        private object lockobj = new object();
        /// <summary>
        /// The provider must be registered as StrategyConfig and implement IStategyConfigProvider;
        /// otherwise the as-cast gives null and the subscription line throws.
        /// </summary>
        public StrategyEngine()
        {
            _log = Ioc.Ioc.Get<LogFactory>().CreateLog("Strategy");
            _provider = SystemConfigProviderService.Service.GetProvider("StrategyConfig") as IStategyConfigProvider;
            _provider.OnScreenMonitorConfigChanged += _provider_OnScreenMonitorConfigChanged;
        }

      

        /// <summary>
        /// Clearing before refilling makes screens dropped from the new list lose their cached
        /// config. A duplicate address in the list makes Dictionary.Add throw.
        /// </summary>
        private void _provider_OnScreenMonitorConfigChanged(object sender, StrategyConfigChangeEventArgs e)
        {
            lock (lockobj)
            {
                _configs.Clear();
                if (e.Conifgs != null && e.Conifgs.Count > 0)
                {
                    foreach (var c in e.Conifgs)
                    {
                        _configs.Add(c.Address, c);
                    }
                }

            }
        }



        /// <summary>
        /// Registers under the name ScreenMonitor; UnRegisterMonitor passes the same name and
        /// method to remove it.
        /// </summary>
        public void RegisterMonitor()
        {
            MessageNotifyService.Service.RegisterScreenMonitorMessageReceive("ScreenMonitor", ReceiveScreenMonitor);
        }

        public void UnRegisterMonitor()
        {
            MessageNotifyService.Service.UnRegisterScreenMonitorMessageReceive("ScreenMonitor", ReceiveScreenMonitor);
        }

        /// <summary>
        /// A null message is ignored and raises no events. Otherwise OnStartDoStrategy fires before
        /// the lookup and OnOverDoStrategy fires after it, whether or not a config was found.
        /// </summary>
        private void ReceiveScreenMonitor(ScreenMonitorDataMessage msg)
        {
            if (msg != null )
            {
              
                _log.LogMethodDebug("策略数据: ", msg);
                NotifyStartDoStrategy(msg.Monitor.Screen);
                StrategyConfig cfg = null;
                {
                    // This read takes the lock, since config change events clear and refill
                    // the dictionary under it.
                    bool found;
                    lock (lockobj)
                    {
                        found = _configs.TryGetValue(msg.Monitor.Screen, out cfg);
                    }
                    // On a cache miss, the provider's full list is searched and the match is
                    // cached, so later messages for this screen skip the provider.
                    if (!found)
                    {
                        var allcfgs = _provider.GetConfigs();
                        if (allcfgs != null &&
                            allcfgs.Count > 0 &&
                            allcfgs.Any(a => a.Address == msg.Monitor.Screen))
                        {
                            cfg = allcfgs.Where(a => a.Address == msg.Monitor.Screen).FirstOrDefault();
                            if (cfg != null)
                            {
                                lock (lockobj)
                                {
                                    // Rechecked under the lock because another message or a change
                                    // event may have filled the entry since the first lookup.
                                    if (!_configs.ContainsKey(msg.Monitor.Screen))
                                    {
                                        _configs.Add(msg.Monitor.Screen, cfg);
                                    }
                                }
                            }
                        }
                    }

                    if (cfg != null)
                    {
                        DoStrategy(msg.Monitor, cfg);
                    }
                    NotifyOverDoStrategy(msg.Monitor.Screen);
                }

            }
        }

        /// <summary>
        /// Each strategy table is judged on its own, so several tables can fire their actions for
        /// the same message.
        /// </summary>
        private void DoStrategy(ScreenMonitorData data, StrategyConfig config)
        {
            var strgs = config.StrategyTables;
            if (strgs != null && strgs.Count > 0)
            {
                foreach (var s in config.StrategyTables)
                {
                    if (JudeStrategyRules(s.Rules, data))
                    {
                        ActionStrategy(data.Screen, s);
                    }
                }
            }
        }

        /// <summary>
        /// The non-short-circuit &amp;= runs every action even after one returns false. The result
        /// is true only if all of them succeeded, and an empty action list gives true.
        /// </summary>
        private bool ActionStrategy(ScreenAddress address, Monitor.BLL.Common.Strategy strgy)
        {
            _log.LogMethodDebug("执行策略  ", address, strgy);
            var ret = true;
            foreach (var acc in strgy.Action)
            {
                var executer = StrategyActionExecute.CreateActionExecute(new StrategyActionConfig()
                {
                    Address = address,
                    DoAction = acc,

                });
                ret &= executer.DoAction();
            }
            _log.LogReturnDebug(ret);
            return ret;
        }

        /// <summary>
        /// Builds a map from monitor type to every item of that type across all senders and scan
        /// boards, so a rule sees, for example, the temperatures of all boards together.
        /// </summary>
        private bool JudeStrategyRules(List<StrategyRule> rules, ScreenMonitorData data)
        {


            Dictionary<SystemMonitorType, List<MonitorItem>> monitors = new Dictionary<SystemMonitorType, List<MonitorItem>>();

            foreach (var s in data.SenderMointors)
            {
                foreach (var m in s.SenderMonitorTables)
                {
                    if(monitors.ContainsKey(m.Key))
                    {
                        monitors[m.Key].Add(m.Value);
                    }
                    else
                    {
                        monitors.Add(m.Key, new List<MonitorItem>() { m.Value });
                    }

                }
            }

            foreach (var s in data.ScanBDMonitors)
            {
                foreach (var m in s.ScanBDMonitorTables)
                {
                    if (monitors.ContainsKey(m.Key))
                    {
                        monitors[m.Key].Add(m.Value);
                    }
                    else
                    {
                        monitors.Add(m.Key, new List<MonitorItem>() { m.Value });
                    }
                }

                // Smart-module tables may be absent and are then skipped; their values are lists,
                // hence AddRange.
                if (s.SmartModelMonitorTables == null)
                {
                    continue;
                }
                foreach (var m in s.SmartModelMonitorTables)
                {
                    if (monitors.ContainsKey(m.Key))
                    {                       
                        monitors[m.Key].AddRange(m.Value);
                    }
                    else
                    {
                        var items = new List<MonitorItem>();
                        items.AddRange(m.Value);
                        monitors.Add(m.Key, items);
                    }
                }
            }

           // Rules whose monitor type has no items are skipped rather than failing. For example, a
           // temperature rule and a smoke rule with only temperature data give the temperature
           // rule's result. If no rule's type is present, the result is false.
           var hasrule = false;
            foreach (var rule in rules)
            {
                if (monitors.ContainsKey(rule.MonitorType))
                {
                    hasrule = true;
                    var ms = monitors[rule.MonitorType];
                    // Rules are ANDed: the first failing rule ends the check with false.
                    if(!JudeMonitorRuleOR(ms,rule.Rules,rule.RuleType))
                    {
                        return false;
                    }
                }
            }

            return hasrule;
        }

        private bool JudeMonitorRuleAnd(List<MonitorItem> items, List<Monitor.Rule.Rule> rules)
        {
            foreach (var item in items)
            {
                if(!item.MonitorItemVerifyRule(rules))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reduces the items to one value chosen by the rule type and verifies it. A rule type not
        /// listed below, or no valid readings, leaves the result false.
        /// </summary>
        private bool JudeMonitorRuleOR(List<MonitorItem> items, List<Monitor.Rule.Rule> rules, StrategyRuleType srtype)
        {
            _log.LogMethodDebug(items, rules, srtype);
            SimpleRuleEngine engine = new SimpleRuleEngine();
            var ret = false;
            switch(srtype)
            {
                case StrategyRuleType.Temperature:
                case StrategyRuleType.TemperatureStrategyIncrease:
                case StrategyRuleType.TemperatureStrategyDescrease:
                // The settings page's humidity kinds: the scan boards' average humidity against
                // their threshold, kept on AveValue as the temperature range is.
                case StrategyRuleType.WetnessStrategyIncrease:
                case StrategyRuleType.WetnessStrategyDecrease:
                    {
                        // For example, valid readings 30 and 40 plus one invalid reading average
                        // to 35, and 35 is checked against the rules.
                        TemperatureAveValue v = new TemperatureAveValue();

                        List<float> recvs = new List<float>();
                        foreach (var i in items)
                        {
                            var val = i as ScanBDTemperature;
                            var wet = i as ScanBDDumidity;

                            // The humidity value is read when the humidity cast succeeds;
                            // otherwise the item is treated as a temperature.
                            if (wet != null ? wet.Value.IsValid : val.Value.IsValid)
                            {
                                recvs.Add(wet != null ? wet.Value.Value : val.Value.Value);
                            }

                        }
                        if (recvs.Count > 0)
                        {
                            v.AveValue = recvs.Average();
                            ret = engine.VerifyRule<TemperatureAveValue>(v, rules);
                        }
                    }
                    break;

                // For example, valid readings 30, 42 and 38 give MaxValue 42.
                case StrategyRuleType.TemperatureMax:
                    {
                        TemperatureMaxValue v = new TemperatureMaxValue();
                        List<float> recvs = new List<float>();
                        foreach (var i in items)
                        {
                            var val = i as ScanBDTemperature;
                            if (val.Value.IsValid)
                            {
                                recvs.Add(val.Value.Value);
                            }
                        }
                        if (recvs.Count > 0)
                        {
                            v.MaxValue = recvs.Max();
                            ret = engine.VerifyRule<TemperatureMaxValue>(v, rules);
                        }
                    }
                    break;

                // Counts alarming smoke sensors; an empty item list still verifies, with
                // AlarmCount 0.
                case StrategyRuleType.SmokeAlarm:
                    {
                        SmokeAlarmValue v = new SmokeAlarmValue();
                        int nu = 0;
                        foreach (var i in items)
                        {
                            if ((i as SmokeState).IsAlarm)
                                nu++;
                        }
                        v.AlarmCount = nu;
                        ret = engine.VerifyRule<SmokeAlarmValue>(v, rules);
                    }
                    break;

                // Counts NotConnected entries across all boards; two on one board and one on
                // another gives 3.
                case StrategyRuleType.BackPower:
                    {
                        BackPowerValue v = new BackPowerValue();
                        int nu = 0;
                        foreach (var i in items)
                        {
                            var val = i as ScanBDBackPowerState;
                            nu += val.PowerStates.Where(a => a == DeviceWorkStateType.NotConnected).Count();
                     
                        }
                        v.BackPowerErrorCount = nu;
                        ret = engine.VerifyRule<BackPowerValue>(v, rules);
                    }
                    break;

            }

            _log.LogReturnDebug(ret);
            return ret;
        }


        #region 事件

        /// <summary>
        /// Raised synchronously on the thread that delivered the message, before the config lookup.
        /// </summary>
        public event EventHandler<OnStartDoStrategyEventArgs> OnStartDoStrategy;
        private void NotifyStartDoStrategy(ScreenAddress address)
        {
            if(OnStartDoStrategy!=null)
            {
                OnStartDoStrategy(this, new OnStartDoStrategyEventArgs() { Address = address });
            }
        }

        /// <summary>
        /// Raised after evaluation, including when no config matched the screen.
        /// </summary>
        public event EventHandler<OnOverDoStrategyEventArgs> OnOverDoStrategy;
        private void NotifyOverDoStrategy(ScreenAddress address)
        {
            if (OnOverDoStrategy != null)
            {
                OnOverDoStrategy(this, new OnOverDoStrategyEventArgs() { Address = address });
            }
        }

        #endregion

        #region IDisposable Support

        public void Dispose()
        {
        }

        #endregion

    }

    /// <summary>
    /// Carries the screen address whose message is about to be evaluated.
    /// </summary>
    public class OnStartDoStrategyEventArgs : EventArgs
    {
        public ScreenAddress Address { get; set; }
    }

    /// <summary>
    /// Carries the screen address whose message has just been evaluated.
    /// </summary>
    public class OnOverDoStrategyEventArgs : EventArgs
    {
        public ScreenAddress Address { get; set; }
    }
}
