/*
 * Contract for per-screen spot-check settings: fetch and delete by ScreenAddress, insert and
 * update with a whole SpotCheckConfig, each write returning a bool.
 */
using Monitor.BLL.Common;

namespace Monitor.Persistance.Shared.Contracts
{
    /// <summary>
    /// 抽点自检设置仓储
    /// </summary>
    public interface ISpotCheckConfigRepository : IRepository
    {
        /// <summary>
        /// 获取抽点自检设置
        /// </summary>
        SpotCheckConfig GetSpotCheckConfig(ScreenAddress address);

        bool InsertSpotCheckConfig(SpotCheckConfig dto);

        bool UpdateSpotCheckConfig(SpotCheckConfig dto);

        bool DeleteSpotCheckConfig(ScreenAddress address);
    }
}
