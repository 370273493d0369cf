/*
 * Module voltage monitor item checked by three rules: Error for Equal false, and Normal for
 * MoreThan 2 and LessThan 8, the 2 to 8 volt span.
 */
namespace Monitor.BLL.Common
{
    using Monitor.Rule;

    public class SmartModelVoltage : SmartModelMonitorItem
    {
        /// <summary>
        /// Each instance reports under the SmartModelVoltage monitor type.
        /// </summary>
        public SmartModelVoltage()
            : base(SystemMonitorType.SmartModelVoltage)
        {

        }

        // 2v-8v
        [RuleProperty(OP = Operator.Equal, IsUsedDedineRule = true, Level = AlarmConfig.AlarmLevel.Error, DefineValue = false)]
        [RuleProperty(OP = Operator.MoreThan, IsUsedDedineRule = true, Level = AlarmConfig.AlarmLevel.Normal, DefineValue = 2f)]
        [RuleProperty(OP = Operator.LessThan, IsUsedDedineRule = true, Level = AlarmConfig.AlarmLevel.Normal, DefineValue = 8f)]
        public VoltageValue Value { get; set; }
    }
}
