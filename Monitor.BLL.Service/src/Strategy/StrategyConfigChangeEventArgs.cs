using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;
using System.Collections.Generic;

namespace Monitor.BLL.Service.Strategy
{
    /// <summary>
    /// 策略配置改变参数
    /// </summary>
    class StrategyConfigChangeEventArgs : ConfigChangeEventArgs
    {
        /// <summary>
        /// 策略配置信息
        /// </summary>
        public List<StrategyConfig> Conifgs { get; set; }
    }
}
