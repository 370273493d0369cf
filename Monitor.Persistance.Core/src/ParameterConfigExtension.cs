/*
 * Maps parameter configuration records to and from their objects and supplies the text forms the
 * record stores. A list of integers is stored as a comma-joined string, and a list of advanced
 * extended items is stored as JSON. Each writer has a matching reader: ToStr with FromStr, and
 * Serialize with Deserialize. The readers never look at their receiver, which only picks the
 * overload, so they can be called on a null list.
 */
using AutoMapper;
using Monitor.DB.Shared;
using Monitor.BLL.Common;
using static Monitor.BLL.Common.MonitorReadTypeConfig;
using Monitor.Persistance.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Monitor.Persistance.Core
{
    public static class ParameterConfigExtension
    {
        private static char seperator = ',';
        public static ParameterConfig ToDTO(this T_ParameterConfig model)
        {
            return AutoMapperContext.Current.Map<ParameterConfig>(model);
        }

        public static T_ParameterConfig ToModel(this ParameterConfig dto, string screenId)
        {
            T_ParameterConfig model = AutoMapperContext.Current.Map<T_ParameterConfig>(dto);
            model.ScreenKey = screenId;
            return model;

        }

        public static string ToStr(this List<int> list)
        {
            // For example, a list of 3, 10 and 7 becomes "3,10,7". An empty list gives an empty
            // string, and FromStr turns that back into null rather than an empty list.
            return string.Join(seperator.ToString(), list.ToArray());
        }

        public static List<int> FromStr(this List<int> list, string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            // Every piece must be an integer. int.Parse throws on a blank or non-numeric piece, so
            // "1,,2" fails instead of skipping the gap.
            return str?.Split(seperator).Select(v => int.Parse(v)).ToList();
        }


        #region advance extended

        public static string Serialize(this List<ParameterAdvanceExtended> extended)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(extended, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });
        }

        public static List<ParameterAdvanceExtended> Deserialize(this List<ParameterAdvanceExtended> extended, string serializeStr)
        {
            // Uses the same TypeNameHandling.Auto setting as Serialize, so derived extended item
            // types written with a type name are rebuilt as those types.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<List<ParameterAdvanceExtended>>(serializeStr, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });

        }
        #endregion
    }
}
