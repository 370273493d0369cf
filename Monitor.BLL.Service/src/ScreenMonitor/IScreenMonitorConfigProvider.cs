/*
 * Narrows the generic config provider to screen-monitor reader configs and their change event
 * args. It adds a lookup for the system monitoring period and a per-screen read type lookup.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;
namespace Monitor.BLL.Service.ScreenMonitor
{
    /// <summary>
    /// 屏幕监控配置提供接口
    /// </summary>
    public interface IScreenMonitorConfigProvider : IConfigProvider<ScreenMonitorReaderConfig,
        ScreenMonitorConfigChangerEventArgs>
    {
        /// <summary>
        /// 获取计划屏幕监控的配置，即建议每隔多久进行一下系统的屏体监控
        /// </summary>
        SystemMonitorPeriodConfig GetSystemMonitorPeriodConfig();
        /// <summary>
        /// Returns the same type as IMonitorReadTypeConfigGet.GetMonitorReadTypeConfig, keyed by
        /// ScreenAddress.
        /// </summary>
        MonitorReadTypeConfig GetMonitorReadTypeConfig(ScreenAddress address);
    }
}
