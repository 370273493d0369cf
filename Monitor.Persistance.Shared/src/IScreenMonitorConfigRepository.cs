/*
 * Contract for per-screen monitor reader settings, stored as ScreenMonitorReaderConfig: read and
 * delete by ScreenAddress, insert and update with the whole object, each write returning a bool.
 */
using Monitor.BLL.Common;

namespace Monitor.Persistance.Shared
{
    /// <summary>
    /// 屏幕监视配置仓储
    /// </summary>
    public interface IScreenMonitorConfigRepository : IRepository
    {
        /// <summary>
        /// 获取监视配置
        /// </summary>
        ScreenMonitorReaderConfig GetMonitorConfig(ScreenAddress address);

        bool InsertMonitorConfig(ScreenMonitorReaderConfig dto);

        bool UpdateMonitorConfig(ScreenMonitorReaderConfig dto);

        bool DeleteMonitorConfig(ScreenAddress address);
    }
}
