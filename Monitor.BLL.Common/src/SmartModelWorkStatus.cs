/*
 * Module work state item whose two custom rules split on DeviceWorkStateType.OK: VerifyNormal
 * accepts OK and VerifyError accepts every other state.
 */
namespace Monitor.BLL.Common
{
    using Monitor.Rule;

    public class SmartModelWorkStatus : SmartModelMonitorItem
    {
        public SmartModelWorkStatus() : base(SystemMonitorType.SmartModelWorkState)
        {
            // AlarmState is created here, so the item starts at Normal before any rule runs.
            this.AlarmState = new MonitorItemAlarmState();
            this.AlarmState.Level = AlarmConfig.AlarmLevel.Normal;
        }

        [RuleProperty(OP = Operator.Custom, IsUsedDedineRule = true, Level = AlarmConfig.AlarmLevel.Error, CustomVerifyName = "VerifyError")]
        [RuleProperty(OP = Operator.Custom, IsUsedDedineRule = true, Level = AlarmConfig.AlarmLevel.Normal, CustomVerifyName = "VerifyNormal")]
        public DeviceWorkStateType WorkState { get; set; }

        public bool VerifyNormal(DeviceWorkStateType obj)
        {
            return obj == DeviceWorkStateType.OK;
        }

        /// <summary>
        /// Complement of VerifyNormal, so exactly one of the two rules matches any state.
        /// </summary>
        public bool VerifyError(DeviceWorkStateType obj)
        {
            return !(obj == DeviceWorkStateType.OK);
        }
    }
}
