/*
 * Monitor item for the monitoring card's voltages, checked as a whole MonitorVoltages set by three
 * rules: Error for Equal false, and Warning for MoreThan 6.0 or LessThan 3.0, joined with Or.
 */
namespace Monitor.BLL.Common
{
    using Monitor.Rule;

    /// <summary>
    /// 监控卡的电压
    /// </summary>
    public class MonitorExCardMonitorVoltage : MonitorItem
    {
        public MonitorExCardMonitorVoltage() : base(SystemMonitorType.MonitorExCardMonitorVoltage) { }

        /// <summary>
        /// The DefineValue types, false, 6.0f and 3.0f, match the bool == and float &gt; and &lt;
        /// operator overloads that MonitorVoltages declares.
        /// </summary>
        [RuleProperty(OP = Operator.Equal, IsUsedDedineRule = true, Level = AlarmConfig.AlarmLevel.Error, DefineValue = false)]
        [RuleProperty(OP = Operator.MoreThan, IsUsedDedineRule = true, Level = AlarmConfig.AlarmLevel.Warning, DefineValue = 6.0f, RulesOperator = RulesOperator.Or)]
        [RuleProperty(OP = Operator.LessThan, IsUsedDedineRule = true, Level = AlarmConfig.AlarmLevel.Warning, DefineValue = 3.0f, RulesOperator = RulesOperator.Or)]
        public MonitorVoltages Values { get; set; }
    }
}
