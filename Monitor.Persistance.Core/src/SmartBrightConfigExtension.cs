/*
 * Converts smart brightness configuration between stored records and objects. It also gives JSON
 * text forms for three nested values: the smart feature set, the auto feature set and a list of
 * single smart brightness settings. Building the object needs the record plus a screen address
 * passed to ToDTO, while building the record takes a screen key string instead. Each Deserialize
 * ignores its receiver and only picks the overload by type, so it can be called on a null value of
 * the wanted type.
 */
using Monitor.BLL.Common;
using Monitor.DB.Shared;
using Monitor.Persistance.Shared;
using System.Collections.Generic;
using System.Linq.Expressions;

using System.Collections.Generic;


namespace Monitor.Persistance.Core
{
    public static class SmartBrightConfigExtension
    {
        public static SmartBrightConfig ToDTO(this T_SmartBrightConfig model, ScreenAddress address)
        {
            SmartBrightConfig result = AutoMapperContext.Current.Map<SmartBrightConfig>(model);
            // The caller supplies the address, for example one built with ToAddress from a screen
            // record, and it replaces any address the mapper produced.
            result.Address = address;
            return result;
        }

        public static T_SmartBrightConfig ToModel(this SmartBrightConfig dto, string ScreenId)
        {
            T_SmartBrightConfig model = AutoMapperContext.Current.Map<T_SmartBrightConfig>(dto);
            // The key is set after mapping, so it overrides any screen key the mapper copied from
            // the object.
            model.ScreenKey = ScreenId;
            return model;
        }


        #region SmartBrightFeatures

        public static string Serialize(this SmartBrightFeatures dto)
        {
            // TypeNameHandling.Auto adds a type entry only where a value's runtime type differs
            // from its declared type. Plain feature objects therefore serialize as ordinary JSON,
            // and derived ones keep their concrete type.
            return Newtonsoft.Json.JsonConvert.SerializeObject(dto, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });
        }

        public static SmartBrightFeatures Deserialize(this SmartBrightFeatures dto, string str)
        {
            // Must read text from the matching Serialize. Text written for the auto feature set is
            // bound here as smart features, because the overload fixes the target type.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SmartBrightFeatures>(str, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });

        }

        #endregion

        #region AutoBrightFeatures

        public static string Serialize(this AutoBrightFeatures dto)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(dto, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });
        }

        public static AutoBrightFeatures Deserialize(this AutoBrightFeatures dto, string str)
        {
            // Returns null for JSON null, and Json.NET throws when the string itself is null.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AutoBrightFeatures>(str, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });

        }

        #endregion

        #region OneSmartBrightConfig

        public static string Serialize(this List<OneSmartBrightConfig> dto)
        {
            // The list is written as one JSON array, with element type names only for elements
            // whose runtime type differs from the declared element type.
            return Newtonsoft.Json.JsonConvert.SerializeObject(dto, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });
        }

        public static List<OneSmartBrightConfig> Deserialize(this List<OneSmartBrightConfig> dto, string str)
        {
            // A JSON null gives back null rather than an empty list, so callers should check
            // before iterating.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<List<OneSmartBrightConfig>>(str, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });

        }

        #endregion

    }
}
