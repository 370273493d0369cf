/*
 * One strategy row: its rule type, a minimum and a maximum threshold each with its own enable
 * flag, and brightness and power actions each gated by an enable flag.
 */
using Monitor.BLL.Common;
using System.Collections.Generic;

namespace Monitor.View.Models.Configure
{
    /// <summary>
    /// 策略页面的一条策略：条件（温度或湿度范围）与动作（亮度、功能卡电源）
    /// </summary>
    public class StrategyModel
    {
        public StrategyRuleType monitorStrategyType { get; set; }
        public int MinRuleCount { get; set; }
        public bool MinRuleEnable { get; set; }
        public int MaxRuleCount { get; set; }
        public bool MaxRuleEnable { get; set; }
        public int ScreenBrightPercent { get; set; }
        public bool BrightEnable { get; set; }
        public List<FunPowerInfoModel> FunPowerInfoList { get; set; }
        public bool PowerEnable { get; set; }
    }
}
