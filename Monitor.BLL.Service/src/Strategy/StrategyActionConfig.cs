using Monitor.BLL.Common;

namespace Monitor.BLL.Service.Strategy
{
    /// <summary>
    /// 策略动作配置
    /// </summary>
    class StrategyActionConfig
    {
        /// <summary>
        /// 策略作用地址域
        /// </summary>
        public ScreenAddress Address { get; set; }
        /// <summary>
        /// 策略动作
        /// </summary>
        public Common.StrategyAction DoAction { get; set; }
    }
}
