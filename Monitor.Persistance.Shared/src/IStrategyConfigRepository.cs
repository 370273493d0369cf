/*
 * Contract for per-screen strategy settings: read and delete by ScreenAddress, insert and update
 * with a whole StrategyConfig, each write returning a bool.
 */
using Monitor.BLL.Common;

namespace Monitor.Persistance.Shared
{
    /// <summary>
    /// 对策设置仓储
    /// </summary>
    public interface IStrategyConfigRepository : IRepository
    {
        /// <summary>
        /// 获取对策设置
        /// </summary>
        StrategyConfig GetStrategyConfig(ScreenAddress address);

        bool InsertStrategyConfig(StrategyConfig dto);

        bool UpdateStrategyConfig(StrategyConfig dto);

        bool DeleteStrategyConfig(ScreenAddress address);
    }
}
