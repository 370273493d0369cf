/*
 * Keeps the per-screen real-time display configuration. The extension class maps records and
 * objects, stores the chosen alarm levels as a comma-separated list of their integer values, and
 * gives a JSON form for the screen relation value. The repository finds rows by the key a screen
 * address yields through GetDBKey. Reads, inserts, updates and deletes for one screen therefore
 * all target rows with that key.
 */
using Monitor.DB.Shared;
using Monitor.BLL.Common;
using Monitor.Persistance.Shared;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Linq;
using static Monitor.BLL.Common.AlarmConfig;

namespace Monitor.Persistance.Core
{
    public static class UIRealTimeConfigExtension
    {
        static readonly char separator = ',';
        public static SystemUIRealTimeConfig ToDTO(this T_UIRealTimeConfig model)
        {
            return AutoMapperContext.Current.Map<SystemUIRealTimeConfig>(model);
        }

        public static IEnumerable<AlarmLevel> GetSystemMonitorTypes(this T_UIRealTimeConfig model)
        {
            // Null or empty text means no levels were chosen. It yields an empty list instead of
            // reaching Enum.Parse, which would throw on an empty piece.
            if (string.IsNullOrEmpty(model.ShowAlarmLevels))
            {
                return new List<AlarmLevel>();
            }

            // The text holds integers, as written by GetSystemMonitorTypeStr, and Enum.Parse
            // accepts numeric strings. So "1,3" gives the levels with values 1 and 3. A number
            // that is not defined in the enum is still accepted as that raw value. Empty pieces
            // are not removed, so "1,,3" throws when the result is enumerated.
            return model.ShowAlarmLevels.Split(separator).ToList().Select(type => (AlarmLevel)Enum.Parse(typeof(AlarmLevel), type));
        }

        public static string GetSystemMonitorTypeStr(this SystemUIRealTimeConfig model)
        {
            // Writes integer values rather than names: two levels with values 1 and 3 become
            // "1,3". An empty set gives an empty string, which reads back as no levels.
            return string.Join(separator.ToString(), model.ShowAlarmLevels.Select(t => (int)t).ToArray());
        }
        public static T_UIRealTimeConfig ToModel(this SystemUIRealTimeConfig dto, string screenId)
        {
            T_UIRealTimeConfig result = AutoMapperContext.Current.Map<T_UIRealTimeConfig>(dto);
            result.ScreenKey = screenId;
            return result;
        }

        #region screen relation

        public static string Serialize(this ScreenRelationSharp configs)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(configs, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });
        }

        public static ScreenRelationSharp Deserialize(this ScreenRelationSharp extended, string serializeStr)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ScreenRelationSharp>(serializeStr, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });

        }
        #endregion
    }
    public class UIRealTimeConfigRepository : RepositoryBase, IUIRealTimeConfigRepository
    {
        public bool DeleteMonitorConfig(ScreenAddress address)
        {
            string findkey = address.GetDBKey();
            // True when at least one row with this screen's key was removed. False when the screen
            // had no stored configuration.
            return this.Context.UIRealTimeConfig.Delete(cfg => cfg.ScreenKey == findkey) > 0;
        }

        public SystemUIRealTimeConfig GetMonitorConfig(ScreenAddress address)
        {
            string findkey = address.GetDBKey();
            // The null-conditional call gives null when no row has the key, so the method returns
            // null in that case.
            var model = this.Context.UIRealTimeConfig.GetModel(cfg => cfg.ScreenKey == findkey)?.ToDTO();
            if (model != null)
            {
                // The address is not rebuilt from the row. The caller's address is attached to the
                // object, so it carries exactly what was asked for.
                model.Address = address;
            }
            return model;
        }

        public bool InsertMonitorConfig(SystemUIRealTimeConfig dto)
        {
            // The row key is derived from the object's own address, so the address must be set
            // before inserting. Update derives it the same way.
            string key = dto.Address.GetDBKey();
            return this.Context.UIRealTimeConfig.Insert(dto.ToModel(key));
        }

        public bool UpdateMonitorConfig(SystemUIRealTimeConfig dto)
        {
            string key = dto.Address.GetDBKey();
            return this.Context.UIRealTimeConfig.Update(dto.ToModel(key));
        }
    }

}
