/*
 * Converts screen monitor read configuration between its stored record and its object form. The
 * record holds the set of read types as a comma-separated list of enum names.
 * GetSystemMonitorTypeStr builds that text and GetSystemMonitorTypes parses it back. ToModel sets
 * the screen key after mapping.
 */
using Monitor.BLL.Common;
using Monitor.DB.Shared;
using Monitor.Persistance.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Monitor.Persistance.Core
{
    public static class MonitorConfigExtension
    {
        static readonly char separator = ',';
        public static ScreenMonitorReaderConfig ToDTO(this T_ScreenMonitorConfig model)
        {
            return AutoMapperContext.Current.Map<ScreenMonitorReaderConfig>(model);
        }

        public static IEnumerable<SystemMonitorType> GetSystemMonitorTypes(this T_ScreenMonitorConfig model)
        {
            // Empty pieces are dropped, so a doubled comma does no harm. The Select is lazy, so if
            // a name is not a member of the enum, Enum.Parse throws only when the result is
            // enumerated.
            return model.ReadTypes.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries).ToList().Select(type => (SystemMonitorType)Enum.Parse(typeof(SystemMonitorType), type));
        }

        public static string GetSystemMonitorTypeStr(this ScreenMonitorReaderConfig model)
        {
            // Writes enum names through ToString, the form Enum.Parse reads back. An empty set
            // gives an empty string, which parses back to no types.
            return string.Join(separator.ToString(), model.ReadTypes.Select(t => t.ToString()).ToArray());
        }
        public static T_ScreenMonitorConfig ToModel(this ScreenMonitorReaderConfig dto, string screenId)
        {
            T_ScreenMonitorConfig result = AutoMapperContext.Current.Map<T_ScreenMonitorConfig>(dto);
            result.ScreenKey = screenId;
            return result;
        }
    }
}
