/*
 * Maps alarm parameter records to and from their objects, and turns a table of per-level
 * thresholds into JSON text and back. After mapping, the record's screen link is set from the key
 * string passed in. Serialize and FromStr form a pair that uses the same settings, so text from
 * one is read back by the other.
 */
using Monitor.BLL.Common;
using static Monitor.BLL.Common.AlarmConfig;
using Monitor.DB.Shared;
using Monitor.Persistance.Shared;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Monitor.Persistance.Core
{
    public static class AlarmParameterExtension
    {
        public static AlarmParameter ToDTO(this T_AlarmParameter model)
        {
            return AutoMapperContext.Current.Map<AlarmParameter>(model);
        }

        public static T_AlarmParameter ToModel(this AlarmParameter dto, string ScreenId)
        {
            T_AlarmParameter model = AutoMapperContext.Current.Map<T_AlarmParameter>(dto);
            model.ScreenKey = ScreenId;
            return model;


        }

        #region threshold

        public static string Serialize(this Dictionary<AlarmLevel, RuleThresholdParameter> thresholdTable)
        {
            // TypeNameHandling.Auto adds a type name only where a value's runtime type differs
            // from its declared type. This lets derived threshold parameter types come back as
            // those types in FromStr.
            return Newtonsoft.Json.JsonConvert.SerializeObject(thresholdTable, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });
        }

        /// <summary>
        /// The receiver is never read and only selects this overload, so it can be called on a null
        /// dictionary of the right type. JSON text of null gives back null rather than an empty
        /// table.
        /// </summary>
        public static Dictionary<AlarmLevel, RuleThresholdParameter> FromStr(this Dictionary<AlarmLevel, RuleThresholdParameter> thresholdTable, string serializeStr)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<AlarmLevel, RuleThresholdParameter>>(serializeStr, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });
        }
        #endregion
    }
}
