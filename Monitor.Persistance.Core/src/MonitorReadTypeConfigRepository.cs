/*
 * Keeps a screen's read-type configuration as a table of parameter-config rows keyed by the
 * screen's DB key. Reads rebuild the DTO from those rows and inserts convert each table entry.
 * Updates replace the whole set by deleting the screen's rows and inserting the current table in
 * one RunTransaction call.
 */
using Monitor.BLL.Common;
using Monitor.Persistance.Shared;
using System.Linq;

namespace Monitor.Persistance.Core
{
    public class MonitorReadTypeConfigRepository : RepositoryBase, IMonitorReadTypeConfigRepository
    {
        #region 接口
        public bool DeleteMonitorReadTypeConfig(ScreenAddress address)
        {
            var findkey = address.GetDBKey();
            // Returns true only when at least one row was removed, so a screen with no rows gives
            // false.
            return Context.ParameterConfig.Delete(cfg => cfg.ScreenKey == findkey) > 0;
        }

        public MonitorReadTypeConfig GetMonitorReadTypeConfig(ScreenAddress address)
        {
            var findkey = address.GetDBKey();
            var dto = new MonitorReadTypeConfig(address);
            dto.ConfigTable = Context.ParameterConfig.GetModels(cfg => cfg.ScreenKey == findkey)?.Select(m => m.ToDTO()).ToList();
            // No matching rows, whether an empty or a null result, means no configuration, so
            // callers get null instead of a DTO with an empty table.
            if (dto.ConfigTable == null || dto.ConfigTable.Count == 0)
            {
                return null;
            }
            return dto;
        }

        public bool InsertMonitorReadTypeConfig(MonitorReadTypeConfig dto)
        {
            var findkey = dto.Address.GetDBKey();
            return Context.ParameterConfig.Insert(dto.ConfigTable?.Select(cfg =>
            {
                // Null table entries become null items instead of having ToModel called on them.
                if(cfg == null)
                {
                    return null;
                }
                return cfg.ToModel(findkey);
            }).ToList());
        }

        public bool UpdateMonitorReadTypeConfig(MonitorReadTypeConfig dto)
        {
            var findkey = dto.Address.GetDBKey();
           return Context.ParameterConfig.RunTransaction(() =>
            {
                Context.ParameterConfig.Delete(cfg => cfg.ScreenKey == findkey);
                Context.ParameterConfig.Insert(dto.ConfigTable?.Select(cfg =>
                {
                    if (cfg == null)
                    {
                        return null;
                    }
                    return cfg.ToModel(findkey);
                }).ToList());
            });
        }

        #endregion

    }
}
