/*
 * Keeps a screen's strategy table as rows keyed by the screen's DB key. Reads return null when no
 * rows match. An update replaces the rows by reusing the delete and insert methods inside one
 * RunTransaction call.
 */
using Monitor.BLL.Common;
using Monitor.Persistance.Shared;
using System.Linq;

namespace Monitor.Persistance.Core
{
    public class StrategyConfigRepository : RepositoryBase, IStrategyConfigRepository
    {
        #region 接口
        public bool DeleteStrategyConfig(ScreenAddress address)
        {
            var findkey = address.GetDBKey();
            return Context.Strategy.Delete(alarm => alarm.ScreenKey == findkey) > 0;
        }

        public StrategyConfig GetStrategyConfig(ScreenAddress address)
        {
            var findkey = address.GetDBKey();
            var dto = new StrategyConfig()
            {
                Address = address,
            };
            dto.StrategyTables = Context.Strategy.GetModels(stategy => stategy.ScreenKey == findkey)?.Select(p => p.ToDTO()).ToList();

            // An empty or null result means no strategy is configured, so null is returned rather
            // than an empty table.
            if (dto.StrategyTables == null || dto.StrategyTables.Count == 0)
            {
                return null;
            }
            return dto;
        }

        public bool InsertStrategyConfig(StrategyConfig dto)
        {
            var findkey = dto.Address.GetDBKey();
            return Context.Strategy.Insert(dto.StrategyTables?.Select(p => p.ToModel(findkey)).ToList());
        }

        public bool UpdateStrategyConfig(StrategyConfig dto)
        {
            return Context.Strategy.RunTransaction(() =>
            {
                DeleteStrategyConfig(dto.Address);
                // A false result from the insert is turned into an exception inside the delegate,
                // so the failure is not dropped silently after the delete has already run.
                if (!InsertStrategyConfig(dto))
                {
                    throw new System.InvalidOperationException("Strategy rows could not be inserted.");
                }
            });
        }
        #endregion
    }
}
