/*
 * Converts a screen's alarm configuration into the threshold page model and back. Reading looks up
 * each threshold by monitor type, alarm level and comparison direction, and falls back to fixed
 * defaults when a threshold is absent. Saving rewrites the temperature, fan and voltage threshold
 * tables in place through SetThresholds, creating missing parameters as needed, then persists one
 * or several configs through the alarm config service.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.Rule;
using Monitor.View.Core;
using Monitor.View.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using static Monitor.BLL.Common.AlarmConfig;

namespace Monitor.View.Converter.Config
{
    /// <summary>
    /// 屏的报警配置与报警阈值页面数据的转换：
    /// 接收卡温度（摄氏）高于阈值告警；风扇转速低于阈值告警；
    /// 接收卡电压低于故障下限或高于故障上限故障，在告警下限与告警上限之间告警，读取无效故障
    /// </summary>
    public class AlarmConfigCoverter
    {
        private IAlarmConfigGet alarmConfigGet = ViewContext.IocContext.GetService<IAlarmConfigGet>();

        /// <summary>
        /// Returns null when the service has no configuration for the screen, so callers must
        /// handle a null model.
        /// </summary>
        public ConfigAlarmModel GetAlarmInfo(ScreenAddress address)
        {
            AlarmConfig config = alarmConfigGet.GetAlarmConfig(address);
            if (config == null)
            {
                return null;
            }
            // The lower fault value is read first so that LowAlarmPower can default to it: a
            // stored fault lower bound of 3.2 with no warning lower bound shows both as 3.2.
            // Warning uses GreaterThan for the lower and LessThan for the upper voltage limit,
            // while Error uses LessThan for the lower and GreaterThan for the upper, matching what
            // SetThresholds writes.
            double lowFault = GetValue(config, SystemMonitorType.ScanBDVoltage, AlarmLevel.Error, Operator.LessThan) ?? 3.4;
            return new ConfigAlarmModel
            {
                AlarmCfg = config,
                Temperature = GetValue(config, SystemMonitorType.ScanBDTemperature, AlarmLevel.Warning, Operator.GreaterThan) ?? 60,
                Fan = GetValue(config, SystemMonitorType.FanSpeed, AlarmLevel.Warning, Operator.LessThan) ?? 1000,
                LowFaultPower = lowFault,
                LowAlarmPower = GetValue(config, SystemMonitorType.ScanBDVoltage, AlarmLevel.Warning, Operator.GreaterThan) ?? lowFault,
                HighAlarmPower = GetValue(config, SystemMonitorType.ScanBDVoltage, AlarmLevel.Warning, Operator.LessThan) ?? 3.8,
                HighFaultPower = GetValue(config, SystemMonitorType.ScanBDVoltage, AlarmLevel.Error, Operator.GreaterThan) ?? 5.5
            };
        }

        /// <summary>
        /// 保存到页面数据所属的屏
        /// </summary>
        public bool SaveConfigAlarm(ConfigAlarmModel model)
        {
            // A model without an address has no screen to save to, so it returns false before
            // touching the config.
            if (model?.AlarmCfg?.Address == null)
            {
                return false;
            }
            SetThresholds(model.AlarmCfg, model);
            return alarmConfigGet.SaveAlarmConfig(model.AlarmCfg);
        }

        /// <summary>
        /// 把页面的阈值保存到每个屏各自的报警配置中
        /// </summary>
        public bool SaveConfigAlarm(ConfigAlarmModel model, List<ScreenAddress> screens)
        {
            if (model == null || screens == null || screens.Count == 0)
            {
                return false;
            }
            // Each screen's own config is loaded, so only the three monitored items are
            // overwritten and every other item keeps its per-screen values. Screens without a
            // config are skipped silently, and if none has one an empty list is saved.
            List<AlarmConfig> configs = screens.Select(s => alarmConfigGet.GetAlarmConfig(s)).Where(c => c != null).ToList();
            configs.ForEach(c => SetThresholds(c, model));
            return alarmConfigGet.SaveAlarmConfigs(configs);
        }

        private static void SetThresholds(AlarmConfig config, ConfigAlarmModel model)
        {
            // Temperature and fan replace only their Warning entry, so other levels already in
            // those tables are kept.
            GetParameter(config, SystemMonitorType.ScanBDTemperature).ThresholdTable[AlarmLevel.Warning] = Rules(new Rule.Rule("Value", Operator.GreaterThan, (float)model.Temperature));
            // The cast to int drops the fraction, so a fan threshold of 999.7 is stored as 999.
            GetParameter(config, SystemMonitorType.FanSpeed).ThresholdTable[AlarmLevel.Warning] = Rules(new Rule.Rule("FanSpeed", Operator.LessThan, (int)model.Fan));
            // 后判的等级优先：表重建，故障排在告警之后
            AlarmParameter voltage = GetParameter(config, SystemMonitorType.ScanBDVoltage);
            // The old Warning and Error entries are dropped and every other level is kept, so both
            // are added afresh instead of being overwritten where they stood.
            voltage.ThresholdTable = voltage.ThresholdTable.Where(p => p.Key != AlarmLevel.Warning && p.Key != AlarmLevel.Error).ToDictionary(p => p.Key, p => p.Value);
            // Warning holds both bounds, above LowAlarmPower and below HighAlarmPower: with 3.4
            // and 3.8, a reading of 3.6 falls in the warning band.
            voltage.ThresholdTable[AlarmLevel.Warning] = Rules(
                new Rule.Rule("Value", Operator.GreaterThan, (float)model.LowAlarmPower),
                new Rule.Rule("Value", Operator.LessThan, (float)model.HighAlarmPower));
            // Each error rule is marked RulesOperator.Any, one per case: a boolean false value, a
            // value below LowFaultPower, or a value above HighFaultPower. With 3.4 and 5.5,
            // readings of 3.2 or 5.6 are faults.
            voltage.ThresholdTable[AlarmLevel.Error] = Rules(
                new Rule.Rule("Value", Operator.Equal, false) { RulesOperator = RulesOperator.Any },
                new Rule.Rule("Value", Operator.LessThan, (float)model.LowFaultPower) { RulesOperator = RulesOperator.Any },
                new Rule.Rule("Value", Operator.GreaterThan, (float)model.HighFaultPower) { RulesOperator = RulesOperator.Any });
        }

        private static RuleThresholdParameter Rules(params Rule.Rule[] rules)
        {
            return new RuleThresholdParameter { Rules = rules.ToList() };
        }

        /// <summary>
        /// 配置中该监控项的报警参数，没有时加入一个使能的空参数
        /// </summary>
        private static AlarmParameter GetParameter(AlarmConfig config, SystemMonitorType type)
        {
            if (config.AlarmParameters == null)
            {
                config.AlarmParameters = new List<AlarmParameter>();
            }
            AlarmParameter parameter = config.AlarmParameters.FirstOrDefault(p => p.ReadType == type);
            if (parameter == null)
            {
                parameter = new AlarmParameter { AlarmEnable = true, ReadType = type };
                config.AlarmParameters.Add(parameter);
            }
            // A parameter stored without a table gets an empty one, so the indexer writes in
            // SetThresholds do not hit null.
            if (parameter.ThresholdTable == null)
            {
                parameter.ThresholdTable = new Dictionary<AlarmLevel, RuleThresholdParameter>();
            }
            return parameter;
        }

        /// <summary>
        /// 该等级下某比较方向的阈值，没有时为null
        /// </summary>
        private static double? GetValue(AlarmConfig config, SystemMonitorType type, AlarmLevel level, Operator op)
        {
            // A missing step anywhere in the chain (no parameters, no item of this type, no entry
            // for the level) yields null, so the caller's default applies.
            AlarmParameter parameter = config.AlarmParameters?.FirstOrDefault(p => p.ReadType == type);
            RuleThresholdParameter threshold = null;
            parameter?.ThresholdTable?.TryGetValue(level, out threshold);
            // Boolean values are skipped, so the Equal-false rule in the voltage error table is
            // never read as a number. Only the first matching rule counts.
            Rule.Rule rule = threshold?.Rules?.FirstOrDefault(r => r.Operator == op && r.Value != null && !(r.Value is bool));
            // 经decimal转换，默认规则中的float阈值显示为3.4而不是3.4000000953674316
            return rule == null ? (double?)null : (double)Convert.ToDecimal(rule.Value);
        }
    }
}
