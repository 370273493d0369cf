/*
 * Per-screen UI real-time refresh settings; its method names and Get/Delete signatures match
 * IScreenMonitorConfigRepository, so one class implementing both needs explicit interface
 * implementation.
 */
using Monitor.BLL.Common;

namespace Monitor.Persistance.Shared
{
    /// <summary>
    /// UI实时刷新设置
    /// </summary>
    public interface IUIRealTimeConfigRepository : IRepository
    {
        /// <summary>
        /// 获取监视配置
        /// </summary>
        SystemUIRealTimeConfig GetMonitorConfig(ScreenAddress address);

        bool InsertMonitorConfig(SystemUIRealTimeConfig dto);

        bool UpdateMonitorConfig(SystemUIRealTimeConfig dto);

        bool DeleteMonitorConfig(ScreenAddress address);
    }
}
