/*
 * Module temperature monitor item checked by three rules: Error for Equal false, and Normal for
 * MoreThan -20 and LessThan 80.
 */
namespace Monitor.BLL.Common
{
    using Monitor.Rule;

    public class SmartModelTemperature : SmartModelMonitorItem
    {
        public SmartModelTemperature()
            : base(SystemMonitorType.SmartModelTemperature)
        {

        }

        /// <summary>
        /// Both comparisons are strict, so the Normal bounds span the open range from -20 to 80.
        /// </summary>
        [RuleProperty(OP = Operator.Equal, IsUsedDedineRule = true, Level = AlarmConfig.AlarmLevel.Error, DefineValue = false)]
        [RuleProperty(OP = Operator.MoreThan, IsUsedDedineRule = true, Level = AlarmConfig.AlarmLevel.Normal, DefineValue = -20f)]
        [RuleProperty(OP = Operator.LessThan, IsUsedDedineRule = true, Level = AlarmConfig.AlarmLevel.Normal, DefineValue = 80f)]
        public TemperatureValue Value { get; set; }
    }
}
