using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.ScreenMonitor;

namespace Monitor.BLL.Service.Trigger
{
    /// <summary>
    /// 监控周期配置提供接口
    /// </summary>
    public interface ISystemMonitorPeriodConfigProvider : IConfigProvider<SystemMonitorPeriodConfig, SystemMonitorPeriodConfigChangerEventArgs>
    {
    }
}
