/*
 * Builds rules for a reading type by reflection. GetSystemMonitorMap maps each SystemMonitorType
 * to its reading class. Both public methods then look for the first public property carrying
 * RulePropertyAttribute. CreateMonitorRule returns a bare Rule named after that property.
 * GetDefineRules reads every RulePropertyAttribute on that property and groups the flagged ones
 * into rule lists per alarm level. A type without a map entry, or whose class has no attributed
 * property, yields null from both methods.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Monitor.Rule;

namespace Monitor.BLL.Common
{
    public class MonitorRuleFactory
    {
        /// <summary>
        /// 创建规则 注： 现在是根据模型类型创建模型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static Monitor.Rule.Rule CreateMonitorRule(SystemMonitorType type)
        {
            // The map is rebuilt on every call, so entries added to GetSystemMonitorMap take
            // effect immediately.
            Dictionary<SystemMonitorType, Type> typeMap = GetSystemMonitorMap();
            if (typeMap.ContainsKey(type))
            {
                PropertyInfo[] tps =
                    typeMap[type].GetProperties();
                // Only the first attributed property is used. Which one counts as first depends on
                // the order GetProperties returns, so a class with several attributed properties
                // contributes just one of them.
                foreach (var tp in tps)
                {
                    var atts = tp.GetCustomAttributes(typeof(RulePropertyAttribute), false);
                    if (atts != null && atts.Length > 0)
                    {
                        // The rule holds only the property name. Operator, value and level are
                        // left to Rule's single-argument constructor.
                        return new Monitor.Rule.Rule(tp.Name);
                    }
                }
            }
            // Reached for an unmapped type, such as MonitorExCardVoltage, or when the class has no
            // attributed property.
            return null;
        }

        /// <summary>
        /// 创建规则 注： 现在是根据模型类型创建该模型下的默认规则表
        /// </summary>
        /// <param name="type">读取参数类型</param>
        /// <returns>报警规则严重级别同意管理列表字典</returns>
        public static Dictionary<AlarmConfig.AlarmLevel, List<Monitor.Rule.Rule>> GetDefineRules(SystemMonitorType type)
        {
            Dictionary<SystemMonitorType, Type> typeMap = GetSystemMonitorMap();
            if (typeMap.ContainsKey(type))
            {
                PropertyInfo[] tps =
                    typeMap[type].GetProperties();
                foreach (var tp in tps)
                {
                    var atts = tp.GetCustomAttributes(typeof(RulePropertyAttribute), false);
                    if (atts != null && atts.Length > 0)
                    {
                        Dictionary<AlarmConfig.AlarmLevel, List<Monitor.Rule.Rule>> ruleDic =
                            new Dictionary<AlarmConfig.AlarmLevel, List<Monitor.Rule.Rule>>();
                        // RulePropertyAttribute allows multiple uses, so one property can
                        // contribute several rules across the same or different levels.
                        foreach (var att in atts)
                        {
                            RulePropertyAttribute ruleAttribute = att as RulePropertyAttribute;
                            // Attributes without IsUsedDedineRule are skipped. If none on the
                            // property are flagged, an empty, non-null dictionary is returned.
                            if (ruleAttribute.IsUsedDedineRule)
                            {
                                // Levels are grouped by enum value, so attributes using aliases
                                // such as Alarm and Warning land in the same list.
                                if (!ruleDic.ContainsKey(ruleAttribute.Level))
                                {  
                                    ruleDic.Add(ruleAttribute.Level,new List<Rule.Rule>());
                                }
                                if (ruleDic[ruleAttribute.Level] == null)
                                {
                                    ruleDic[ruleAttribute.Level] = new List<Rule.Rule>();
                                }
                                // Each rule copies the property name, operator, comparison value,
                                // display name and multi-rule operator from the attribute, in the
                                // attribute's declaration order.
                                ruleDic[ruleAttribute.Level].Add(new Monitor.Rule.Rule(tp.Name, ruleAttribute.OP, ruleAttribute.DefineValue,
                                    ruleAttribute.CustomVerifyName, ruleAttribute.RulesOperator));
                            }
                        }
                        // Returns after the first attributed property, without scanning any later
                        // properties.
                        return ruleDic;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// System Monitor Type 类型变化
        /// </summary>
        /// <returns></returns>
        private static Dictionary<SystemMonitorType, Type> GetSystemMonitorMap()
        {
            // One reading class per SystemMonitorType. A type missing here makes both factory
            // methods return null.
            Dictionary<SystemMonitorType, Type> typeMap = new Dictionary<SystemMonitorType, Type>()
            {
                {SystemMonitorType.SenderDVIState, typeof (DVIStateValue)},
                {SystemMonitorType.SenderWorkStatus, typeof (SenderWorkState)},
                {SystemMonitorType.SenderVoltage, typeof (SenderVoltage)},
                {SystemMonitorType.SenderTemperature, typeof (SenderTemperature)},
                {SystemMonitorType.SenderPortLinkState, typeof (SenderPortLink)},
                {SystemMonitorType.SenderPortReduState, typeof (SenderReduState)},
                {SystemMonitorType.SenderHardwareVersion, typeof (SenderVersion)},

                {SystemMonitorType.ScanBDWorkStatus, typeof (ScanBDWorkState)},
                {SystemMonitorType.ScanBDVoltage, typeof (ScamBDWorkVoltage)},
                {SystemMonitorType.ScanBDTemperature, typeof (ScanBDTemperature)},
                {SystemMonitorType.ScanBDHumidity, typeof (ScanBDDumidity)},
                {SystemMonitorType.Brightness, typeof (ScanBDBrightness)},
                {SystemMonitorType.ScanBDSubWorkState, typeof (ScanBDSubWorkState)},
                {SystemMonitorType.ScanBDBackPower, typeof (ScanBDBackPowerState)},
                {SystemMonitorType.ScanBDVersion, typeof (ScanBDFirmwareVersion)},

                {SystemMonitorType.DoorStatus, typeof (DoorStatus)},
                {SystemMonitorType.FanSpeed, typeof (FanSpeedStatus)},
                {SystemMonitorType.Smoke, typeof(SmokeState)},
                {SystemMonitorType.MonitorExCardFlatCableStatus,typeof(MonitorExCardFlatCableState)},
                {SystemMonitorType.MonitorExCardWorkStatus,typeof(MonitorExCardWorkStatus)},
                {SystemMonitorType.MonitorHubWorkStatus,typeof(MonitorHUBWorkStatus)},
                {SystemMonitorType.MonitorExCardTemperature,typeof(MonitorExCardTemperature)},
                {SystemMonitorType.MonitorExCardHumidity,typeof(MonitorExCardHumidity)},
                {SystemMonitorType.MonitorExCardMonitorVoltage,typeof(MonitorExCardMonitorVoltage)},

                {SystemMonitorType.SmartModelWorkState,typeof(SmartModelWorkStatus)},
                {SystemMonitorType.SmartModelVoltage,typeof(SmartModelVoltage)},
                {SystemMonitorType.SmartModelWorkTime,typeof(SmartModelWorkTime)},
                {SystemMonitorType.SmartModelTemperature,typeof(SmartModelTemperature)},
                {SystemMonitorType.SmartModelFlatCableStatus,typeof(SmartModelFlatCableStatus)},
                {SystemMonitorType.EnvironmentBrightness,typeof(EnvironmentBrightness)},
                {SystemMonitorType.ComputeStatus,typeof(ComputeState)}
            };
            return typeMap;
        }
    }
}
