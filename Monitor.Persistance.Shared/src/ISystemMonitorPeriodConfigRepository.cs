/*
 * Contract for one system-wide monitoring period setting: unlike the per-screen repositories, Get
 * takes no ScreenAddress, and Delete takes a SystemMonitorPeriodConfig object rather than an
 * address.
 */
using Monitor.BLL.Common;

namespace Monitor.Persistance.Shared
{
    /// <summary>
    /// 系统监视周期设置
    /// </summary>
    public interface ISystemMonitorPeriodConfigRepository : IRepository
    {
        /// <summary>
        /// 获取系统监视周期设置
        /// </summary>
        SystemMonitorPeriodConfig GetSystemMonitorPeriodConfig();

        bool InsertSystemMonitorPeriodConfig(SystemMonitorPeriodConfig dto);

        bool UpdateSystemMonitorPeriodConfig(SystemMonitorPeriodConfig dto);

        bool DeleteSystemMonitorPeriodConfig(SystemMonitorPeriodConfig address);
    }
}
