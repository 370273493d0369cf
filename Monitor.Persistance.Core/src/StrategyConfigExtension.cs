/*
 * Converts strategy records to and from their objects and stores a strategy's rules and its
 * actions as JSON text. Each list type has its own Serialize and Deserialize pair using the same
 * settings. Text written by one pair has to be read by the same pair, because the overload chosen
 * fixes which element type the JSON is bound to.
 */
using Monitor.BLL.Common;
using Monitor.DB.Shared;
using Monitor.Persistance.Shared;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Monitor.Persistance.Core
{
    public static class StrategyConfigExtension
    {
        public static Strategy ToDTO(this T_Strategy model)
        {
            return AutoMapperContext.Current.Map<Strategy>(model);
        }

        public static T_Strategy ToModel(this Strategy dto, string ScreenId)
        {
            T_Strategy model = AutoMapperContext.Current.Map<T_Strategy>(dto);
            // The screen key is set after mapping, so it replaces whatever value the mapper
            // copied.
            model.ScreenKey = ScreenId;
            return model;


        }

        #region stratrgy rules

        public static string Serialize(this List<StrategyRule> dto)
        {
            // TypeNameHandling.Auto records the concrete type of any element whose runtime type
            // differs from the declared element type. If a rule list holds derived rule types,
            // they come back as those types.
            return Newtonsoft.Json.JsonConvert.SerializeObject(dto, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });
        }

        public static List<StrategyRule> Deserialize(this List<StrategyRule> extended, string serializeStr)
        {
            // The receiver is never read. It may be null and only selects this overload, binding
            // the JSON to a list of rules.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<List<StrategyRule>>(serializeStr, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });

        }
        #endregion

        #region stratrgy actions

        public static string Serialize(this List<StrategyAction> dto)
        {
            // Same settings as the rule writer. The two overloads differ only in the list's
            // element type.
            return Newtonsoft.Json.JsonConvert.SerializeObject(dto, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });
        }

        public static List<StrategyAction> Deserialize(this List<StrategyAction> extended, string serializeStr)
        {
            // Reads text written by the action Serialize above. A JSON null gives null rather than
            // an empty list.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<List<StrategyAction>>(serializeStr, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });

        }
        #endregion
    }
}
