using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.BLL.Service.Notify;
using Monitor.BLL.Service.Trigger;

namespace Monitor.BLL.Service.ScreenMonitor
{
    /// <summary>
    /// 监控周期配置发生变化事件参数
    /// </summary>
    public class SystemMonitorPeriodConfigChangerEventArgs
        :  ConfigChangeEventArgs
    {
        /// <summary>
        /// 发生变化的配置
        /// </summary>
        public SystemMonitorPeriodConfig Config { get; set; }
    }
}
