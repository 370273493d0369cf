/*
 * Pairs one spot-check config with its notifier. SpotCheakEngine builds one per config, and
 * CycleSpotCheak reads it from its job data.
 */
using Monitor.BLL.Common;

namespace Monitor.BLL.Service.SpotCheak
{
    public class SpotCheckJobConfig
    {
        /// <summary>
        /// 抽检配置
        /// </summary>
        public SpotCheckConfig CheckConfig { get; set; }
        /// <summary>
        /// 抽检消息通知
        /// </summary>
        public ISpotCheakNotify Notify { get; set; }
    }
}
