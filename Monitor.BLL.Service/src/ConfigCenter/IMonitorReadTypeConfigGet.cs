/*
 * Reads and saves read-type monitor configs, either for one screen keyed by ScreenAddress or as a
 * whole list, and reports save success as a bool.
 */
using Monitor.BLL.Common;
using System.Collections.Generic;

namespace Monitor.BLL.Service.ConfigCenter
{
    /// <summary>
    /// 监控配置提供结构
    /// </summary>
    public interface IMonitorReadTypeConfigGet
    {
        bool SaveMonitorReadTypeConfig(MonitorReadTypeConfig config);

        bool SaveMonitorReadTypeConfigs(List<MonitorReadTypeConfig> configs);

        List<MonitorReadTypeConfig> GetMonitorReadTypeConfigs();

        MonitorReadTypeConfig GetMonitorReadTypeConfig(ScreenAddress address);
    }
}
