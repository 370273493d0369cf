/*
 * Stores ScreenMonitorData per screen; unlike the settings repositories it declares no update, so
 * data is only read, inserted or deleted by ScreenAddress.
 */
using Monitor.BLL.Common;

namespace Monitor.Persistance.Shared
{
    /// <summary>
    /// 屏幕发光数据仓储
    /// </summary>
    public interface IScreenMonitorDataRepository : IRepository
    {
        /// <summary>
        /// 获取屏幕发光数据
        /// </summary>
        ScreenMonitorData GetScreenMonitorData(ScreenAddress address);

        bool InsertScreenMonitorData(ScreenMonitorData dto);

        bool DeleteScreenMonitorData(ScreenAddress address);
    }
}
