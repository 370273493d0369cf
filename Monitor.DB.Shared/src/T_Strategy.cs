using Monitor.DB.Shared.Models;

namespace Monitor.DB.Shared
{
    /// <summary>
    ///     联动策略的配置
    ///     1.规则
    ///     2.动作
    /// </summary>
    public class T_Strategy : ScreenIsNotPrimaryModelBase
    {
        /// <summary>
        /// 策略类型，多个策略的同一个类型，视为策略组，只执行一个
        /// 联动策略类型   0：单个策略，可以全执行  1-50 ：策略组内的 只执行一个 ：  51-255 ：临时策略，执行即删除/或者保留，但是无效化     
        /// </summary>
        public int StrategyType { get; set; }
        /// <summary>
        /// RulesStr and ActionStr are serialized text; this layer does not parse or check them.
        /// </summary>
        public string RulesStr { get; set; }
        public string ActionStr { get; set; }
    }
}
