/*
 * Converts a screen's strategy configuration to a list of page models and back. Each strategy
 * carries one StrategyRule whose GreaterThan and LessThan sub-rules are the lower and upper
 * bounds, plus optional brightness and power actions. Saving builds a fresh StrategyConfig from
 * the models, and reading turns each strategy that has rules back into one model.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.Rule;
using Monitor.View.Core;
using Monitor.View.Models.Configure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.View.Converter.Config
{
    /// <summary>
    /// 屏的策略配置与策略页面数据的转换：
    /// 条件为监控值的下限（大于）与上限（小于），动作为调节亮度、开关功能卡电源
    /// </summary>
    public class StrategyConverter
    {
        private IStrategyConfigGet strategyConfigGet = ViewContext.IocContext.GetService<IStrategyConfigGet>();

        public List<StrategyModel> GetStrategyModel(ScreenAddress address)
        {
            StrategyConfig config = strategyConfigGet.GetStrategyConfig(address);
            if (config?.StrategyTables == null)
            {
                return new List<StrategyModel>();
            }
            // Strategies without rules are skipped because ToModel reads Rules[0].
            return config.StrategyTables.Where(s => s.Rules != null && s.Rules.Count > 0).Select(ToModel).ToList();
        }

        public bool SaveStrategyModel(List<StrategyModel> models, ScreenAddress address)
        {
            // The config is built only from the models, so a strategy left off the page is not
            // kept for the screen.
            return strategyConfigGet.SaveStrategyConfig(ToConfig(models, address));
        }

        /// <summary>
        /// 同一组策略保存到每个屏
        /// </summary>
        public bool SaveStrategyModel(List<StrategyModel> models, List<ScreenAddress> addresses)
        {
            // ToConfig runs once per address, so each screen gets its own strategy objects built
            // from the same models.
            return strategyConfigGet.SaveStrategyConfigs(addresses.Select(a => ToConfig(models, a)).ToList());
        }

        public bool DeleteStrategy(ScreenAddress address)
        {
            return strategyConfigGet.DeleteStrategyConfig(address);
        }

        public bool DeleteStrategy(List<ScreenAddress> addresses)
        {
            // Every address is tried even after a failure; the result is true only if all deletes
            // succeed, and true for an empty list.
            bool result = true;
            foreach (var address in addresses)
            {
                result &= strategyConfigGet.DeleteStrategyConfig(address);
            }
            return result;
        }

        private static StrategyConfig ToConfig(List<StrategyModel> models, ScreenAddress address)
        {
            return new StrategyConfig(address) { StrategyTables = models.Select(ToStrategy).ToList() };
        }

        private static Strategy ToStrategy(StrategyModel model)
        {
            StrategyRule rule = StrategyRule.CreateStrategyRule(model.monitorStrategyType);
            if (rule == null)
            {
                // 温度、湿度升降调节的策略：与平均温度同样的范围规则，记下策略种类
                rule = StrategyRule.CreateStrategyRule(StrategyRuleType.TemperatureAve);
                // The template's rule type is replaced so the strategy kind survives the round
                // trip through ToModel.
                rule.RuleType = model.monitorStrategyType;
                if (IsWetness(model.monitorStrategyType))
                {
                    // Humidity strategies read humidity instead of the template's monitor type.
                    rule.MonitorType = SystemMonitorType.ScanBDHumidity;
                }
            }
            // 计数类条件（烟感、背电）比较整数，其余比较监控值
            bool isCount = rule.RuleType == StrategyRuleType.Smoke || rule.RuleType == StrategyRuleType.BackPower;
            // For temperature a bound of 35 is stored as the float 35; for smoke or backup power
            // it stays a boxed integer.
            SetBound(rule, Operator.GreaterThan, model.MinRuleEnable, isCount ? (object)model.MinRuleCount : (float)model.MinRuleCount);
            SetBound(rule, Operator.LessThan, model.MaxRuleEnable, isCount ? (object)model.MaxRuleCount : (float)model.MaxRuleCount);

            var actions = new List<StrategyAction>();
            if (model.BrightEnable)
            {
                // Brightness is set with Equal to the page's percentage.
                actions.Add(new StrategyAction
                {
                    ActionType = StrategyActionType.AdjustBrightness,
                    Parameters = new List<StrategyActionParameter> { new AdjustBrightnessParameter { Op = Operator.Equal, BrightneeValue = model.ScreenBrightPercent } }
                });
            }
            // Power enabled with a null list saves no power action, so it reads back with
            // PowerEnable false.
            if (model.PowerEnable && model.FunPowerInfoList != null)
            {
                actions.Add(new StrategyAction
                {
                    ActionType = StrategyActionType.PowerManagement,
                    Parameters = new List<StrategyActionParameter> { new PowerManagerParameter { PowerItems = model.FunPowerInfoList.Select(f => new PowerManagerItem
                    {
                        Loction = f.Loction,
                        PowerIndex = f.PowerIndex,
                        OperatorType = f.FunPowerState
                    }).ToList() } }
                });
            }
            // Smoke and backup-power rules get their own strategy types; every other rule,
            // humidity included, is a temperature strategy.
            return new Strategy
            {
                StrategyType = rule.RuleType == StrategyRuleType.Smoke ? StrategyType.SmokeStrategy
                    : rule.RuleType == StrategyRuleType.BackPower ? StrategyType.BackPowerStrategy : StrategyType.TemperatureStrategy,
                Rules = new List<StrategyRule> { rule },
                Action = actions
            };
        }

        /// <summary>
        /// 使能的界限填入阈值，未使能的界限去掉
        /// </summary>
        private static void SetBound(StrategyRule rule, Operator op, bool enable, object value)
        {
            Rule.Rule bound = rule.Rules.FirstOrDefault(r => r.Operator == op);
            if (bound == null)
            {
                // A bound the template lacks is never added, so enabling it has no effect.
                return;
            }
            if (enable)
            {
                bound.Value = value;
            }
            else
            {
                // A disabled bound is removed, and ToModel later reads its absence as disabled.
                rule.Rules.Remove(bound);
            }
        }

        private static StrategyModel ToModel(Strategy strategy)
        {
            // Only the first rule is shown; GetStrategyModel has already skipped strategies
            // without rules.
            StrategyRule rule = strategy.Rules[0];
            Rule.Rule min = rule.Rules?.FirstOrDefault(r => r.Operator == Operator.GreaterThan);
            Rule.Rule max = rule.Rules?.FirstOrDefault(r => r.Operator == Operator.LessThan);
            var brightness = strategy.Action?.Where(a => a.ActionType == StrategyActionType.AdjustBrightness)
                .SelectMany(a => a.Parameters ?? new List<StrategyActionParameter>()).OfType<AdjustBrightnessParameter>().FirstOrDefault();
            // The null checks plus the final fallback give an empty list when Action is missing,
            // so powers.Count is always safe to read.
            var powers = strategy.Action?.Where(a => a.ActionType == StrategyActionType.PowerManagement)
                .SelectMany(a => a.Parameters ?? new List<StrategyActionParameter>()).OfType<PowerManagerParameter>()
                .SelectMany(p => p.PowerItems ?? new List<PowerManagerItem>()).ToList() ?? new List<PowerManagerItem>();
            // Convert.ToInt32 rounds stored floats, so 35.6 shows as 36. A bound with a null value
            // shows as enabled with 0. A power item without a location is named by its index
            // alone.
            return new StrategyModel
            {
                monitorStrategyType = rule.RuleType,
                MinRuleEnable = min != null,
                MinRuleCount = min?.Value == null ? 0 : Convert.ToInt32(min.Value),
                MaxRuleEnable = max != null,
                MaxRuleCount = max?.Value == null ? 0 : Convert.ToInt32(max.Value),
                BrightEnable = brightness != null,
                ScreenBrightPercent = brightness?.BrightneeValue ?? 0,
                PowerEnable = powers.Count > 0,
                // 名称与电源页面的写法一致：COM-发送卡-网口-功能卡-路
                FunPowerInfoList = powers.Count == 0 ? null : powers.Select(p => new FunPowerInfoModel
                {
                    FunPowerName = p.Loction == null ? p.PowerIndex.ToString()
                        : string.Format("{0}-{1}-{2}-{3}-{4}", p.Loction.Com, p.Loction.SenderIndex, p.Loction.PortIndex, p.Loction.FunctionIndex, p.PowerIndex),
                    Loction = p.Loction,
                    PowerIndex = p.PowerIndex,
                    FunPowerState = p.OperatorType
                }).ToList()
            };
        }

        private static bool IsWetness(StrategyRuleType type)
        {
            return type == StrategyRuleType.WetnessStrategyIncrease || type == StrategyRuleType.WetnessStrategyDecrease;
        }
    }
}
