/*
 * Defines a strategy rule: the monitored quantity it watches, its rule type and a list of generic
 * Rule conditions on a named property. A factory builds the default conditions for each supported
 * type. The small value classes expose the properties those conditions name: AveValue, MaxValue,
 * AlarmCount and BackPowerErrorCount. All classes support deep cloning.
 */
using Monitor.Rule;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Monitor.BLL.Common
{
    //定义，对单个BD屏，用户可以选择进行策略应用的调节方式。判断依据是屏的状态，依据状态是选择一种或者多种状态的取值。
    public class StrategyRule : ICloneable
    {
        /// <summary>
        /// StringEnumConverter writes the enum to JSON by name, so renaming a member changes stored
        /// data.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SystemMonitorType MonitorType { get; set; }

        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public StrategyRuleType RuleType { get; set; }

        public List<Rule.Rule> Rules { get; set; }

        /// <summary>
        /// Only the four basic rule types produce a rule. Alias members such as TEMP or POWER share
        /// those values and take the same branch, while every other type returns null.
        /// </summary>
        public static StrategyRule CreateStrategyRule(StrategyRuleType ruletype)
        {
            switch (ruletype)
            {
                // Average temperature gets two conditions on AveValue, one GreaterThan and one
                // LessThan. No comparison value is set here.
                case StrategyRuleType.TemperatureAve: return new StrategyRule { MonitorType = SystemMonitorType.ScanBDTemperature, RuleType = StrategyRuleType.TemperatureAve, Rules = new List<Rule.Rule>() { new Rule.Rule() { PropertyName = "AveValue", Operator = Rule.Operator.GreaterThan }, new Rule.Rule() { PropertyName = "AveValue", Operator = Rule.Operator.LessThan } } };
                case StrategyRuleType.TemperatureMax: return new StrategyRule { MonitorType = SystemMonitorType.ScanBDTemperature, RuleType = StrategyRuleType.TemperatureMax, Rules = new List<Rule.Rule>() { new Rule.Rule() { PropertyName = "MaxValue", Operator = Rule.Operator.GreaterThan }, new Rule.Rule() { PropertyName = "MaxValue", Operator = Rule.Operator.LessThan } } };
                // Smoke and back-power each get a single GreaterThan condition on a count
                // property.
                case StrategyRuleType.Smoke: return new StrategyRule { MonitorType = SystemMonitorType.Smoke, RuleType = StrategyRuleType.Smoke, Rules = new List<Rule.Rule>() { new Rule.Rule() { PropertyName = "AlarmCount", Operator = Rule.Operator.GreaterThan } } };
                case StrategyRuleType.BackPower: return new StrategyRule { MonitorType = SystemMonitorType.ScanBDBackPower, RuleType = StrategyRuleType.BackPower, Rules = new List<Rule.Rule>() { new Rule.Rule() { PropertyName = "BackPowerErrorCount", Operator = Rule.Operator.GreaterThan } } };
                default: break;
            }
            return null;
        }

        #region clone

        /// <summary>
        /// Rules is always a new non-null list, and each Rule is copied through its Clone.
        /// </summary>
        public object Clone()
        {
            var rule = new StrategyRule();
            rule.MonitorType = MonitorType;
            rule.RuleType = RuleType;
            rule.Rules = new List<Rule.Rule>();
            if (Rules != null && Rules.Count > 0)
            {
                foreach (var item in Rules)
                {
                    rule.Rules.Add(item.Clone() as Rule.Rule);
                }
            }
            return rule;
        }

        #endregion
    }

    //额外定义类方便操作。一个暂定条件下。多个TemperatureAveValue
    public class TemperatureAveValue : ICloneable
    {
        /// <summary>
        /// AveValue matches the PropertyName used by the TemperatureAve conditions.
        /// </summary>
        public float AveValue { get; set; }

        #region clone

        public object Clone()
        {
            return new TemperatureAveValue() { AveValue = this.AveValue };
        }

        #endregion
    }

    //额外定义类方便操作。一个暂定条件下。多个TemperatureMaxValue
    public class TemperatureMaxValue : ICloneable
    {
        public float MaxValue { get; set; }

        #region clone

        public object Clone()
        {
            return new TemperatureMaxValue() { MaxValue = this.MaxValue };
        }

        #endregion
    }

    public class SmokeAlarmValue : ICloneable
    {
        /// <summary>
        /// AlarmCount is the property named by the Smoke rule's condition.
        /// </summary>
        public int AlarmCount { get; set; }

        #region clone

        public object Clone()
        {
            return new SmokeAlarmValue() { AlarmCount = this.AlarmCount };
        }

        #endregion
    }

    public class BackPowerValue : ICloneable
    {
        public int BackPowerErrorCount { get; set; }

        #region clone

        public object Clone()
        {
            return new BackPowerValue() { BackPowerErrorCount = this.BackPowerErrorCount };
        }

        #endregion
    }
}
