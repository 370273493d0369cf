/*
 * Stores one system-wide monitoring period configuration, with no screen key involved. The
 * internal extension class maps between record and object and gives a JSON form for the list of
 * cycle settings. The repository reads, inserts, updates and deletes the configuration through the
 * shared context. Reads take the first row found and deletes clear every row, so the table is
 * handled as holding a single configuration.
 */
using Monitor.BLL.Common;
using Monitor.DB.Shared;
using Monitor.Persistance.Shared;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Monitor.Persistance.Core
{
    internal static class SystemMonitorPeriodConfigExtension
    {
        public static SystemMonitorPeriodConfig ToDTO(this T_MonitorPeriodConfig model)
        {
            return AutoMapperContext.Current.Map<SystemMonitorPeriodConfig>(model);
        }

        public static T_MonitorPeriodConfig ToModel(this SystemMonitorPeriodConfig dto)
        {
            return AutoMapperContext.Current.Map<T_MonitorPeriodConfig>(dto);
        }

        #region cycle configs

        public static string Serialize(this List<CycleConfig> configs)
        {
            // The cycle list is stored as JSON text, with type names only where an element's
            // runtime type differs from the declared one.
            return Newtonsoft.Json.JsonConvert.SerializeObject(configs, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });
        }

        public static List<CycleConfig> Deserialize(this List<CycleConfig> extended, string serializeStr)
        {
            // Reads text written by the Serialize above. The receiver is never read and may be
            // null.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<List<CycleConfig>>(serializeStr, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });

        }
        #endregion
    }
    public class SystemMonitorPeriodConfigRepository : RepositoryBase, ISystemMonitorPeriodConfigRepository
    {
        public bool DeleteSystemMonitorPeriodConfig(SystemMonitorPeriodConfig address)
        {
            // The predicate matches every row, so all stored period settings are removed. The
            // method returns true when at least one row went, and false on an empty table.
            return this.Context.MonitorPeriodConfig.Delete(a => true) > 0;
        }

        public SystemMonitorPeriodConfig GetSystemMonitorPeriodConfig()
        {
            SystemMonitorPeriodConfig dto = new SystemMonitorPeriodConfig();
            // Takes the first row the context returns, or null when the table is empty. No
            // ordering is applied here, so with several rows the query alone decides which one is
            // returned.
            return this.Context.MonitorPeriodConfig.GetModels(a => true).Select(a => a.ToDTO()).FirstOrDefault();
        }

        public bool InsertSystemMonitorPeriodConfig(SystemMonitorPeriodConfig dto)
        {
            // No check for an existing row is made here. Keeping a single configuration depends on
            // the order of calls made on this repository.
            return this.Context.MonitorPeriodConfig.Insert(dto.ToModel());
        }

        public bool UpdateSystemMonitorPeriodConfig(SystemMonitorPeriodConfig dto)
        {
            // Update is passed a freshly mapped record, so the row it matches is the one
            // identified by the fields the mapper copied from the object.
            return this.Context.MonitorPeriodConfig.Update(dto.ToModel());
        }
    }
}
