/*
 * Contract for per-screen polling-mode settings, stored as MonitorReadTypeConfig: Get and Delete
 * are addressed by ScreenAddress, while Insert and Update pass the whole settings object and
 * return a bool.
 */
using Monitor.BLL.Common;

namespace Monitor.Persistance.Shared
{
    /// <summary>
    /// 轮询模式设置
    /// </summary>
    public interface IMonitorReadTypeConfigRepository : IRepository
    {
        /// <summary>
        /// 获取轮询模式设置
        /// </summary>
        MonitorReadTypeConfig GetMonitorReadTypeConfig(ScreenAddress address);

        bool InsertMonitorReadTypeConfig(MonitorReadTypeConfig dto);

        bool UpdateMonitorReadTypeConfig(MonitorReadTypeConfig dto);

        bool DeleteMonitorReadTypeConfig(ScreenAddress address);
    }
}
