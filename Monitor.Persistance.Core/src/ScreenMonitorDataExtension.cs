/*
 * Converts per-screen monitoring data for sender units and scan boards between stored records and
 * objects. It also gives JSON forms for the nested values the records hold as text. Each ToModel
 * stamps the record with the caller's screen key and the current local time, so every record built
 * here carries the moment it was converted. Serialize and Deserialize come in pairs per type, and
 * each Deserialize ignores its receiver, which only picks the overload by type. Both sides use
 * TypeNameHandling.Auto, so derived item types keep their concrete type across the round trip.
 */
using Monitor.BLL.Common;
using Monitor.DB.Shared;
using Monitor.HWAccesser.Common;
using Monitor.Persistance.Shared;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;


namespace Monitor.Persistance.Core
{
    public static class ScreenMonitorDataExtension
    {
        public static ScreenSenderMonitor ToDTO(this T_ScreenSenderMonitor model)
        {
            return AutoMapperContext.Current.Map<ScreenSenderMonitor>(model);
        }

        public static T_ScreenSenderMonitor ToModel(this ScreenSenderMonitor dto, string screenId)
        {
            T_ScreenSenderMonitor model = AutoMapperContext.Current.Map<T_ScreenSenderMonitor>(dto);
            model.ScreenKey = screenId;
            // DateTime.Now is local time, so the stamp follows the machine's time zone. It also
            // overwrites any update time the mapper copied from the object.
            model.UpdateDate = DateTime.Now;
            return model;


        }

        #region monitor items

        public static string Serialize(this Dictionary<SystemMonitorType, MonitorItem> items)
        {
            // The dictionary keys are enum values. Json.NET writes them as property names and
            // parses them back into the enum when reading.
            return Newtonsoft.Json.JsonConvert.SerializeObject(items, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });
        }

        public static Dictionary<SystemMonitorType, MonitorItem> Deserialize(this Dictionary<SystemMonitorType, MonitorItem> items, string serializeStr)
        {
            // Text from the matching Serialize above is needed here. JSON null gives back null,
            // and a null string makes Json.NET throw.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<SystemMonitorType, MonitorItem>>(serializeStr, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });

        }
        #endregion

        public static ScreenScanBDMonitor ToDTO(this T_ScreenScanBDMonitor model)
        {
            return AutoMapperContext.Current.Map<ScreenScanBDMonitor>(model);
        }

        public static T_ScreenScanBDMonitor ToModel(this ScreenScanBDMonitor dto, string screenId)
        {
            T_ScreenScanBDMonitor model = AutoMapperContext.Current.Map<T_ScreenScanBDMonitor>(dto);
            model.ScreenKey = screenId;
            // Same stamping as for sender data: the scan board record's time is set at conversion,
            // replacing any mapped value.
            model.UpdateDate = DateTime.Now;
            return model;


        }

        #region OptionReadAddress

        public static string Serialize(this ScanBDReadAddressInfo items)
        {
            // The scan board read address info is a single object, not a collection. Its JSON is
            // stored whole, with type names only where runtime types differ from declared ones.
            return Newtonsoft.Json.JsonConvert.SerializeObject(items, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });
        }

        public static ScanBDReadAddressInfo Deserialize(this ScanBDReadAddressInfo items, string serializeStr)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ScanBDReadAddressInfo>(serializeStr, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });

        }
        #endregion

        #region monitor items

        public static string Serialize(this Dictionary<SystemMonitorType, List<SmartModelMonitorItem>> items)
        {
            // Holds a list of smart module items per monitor type, unlike the single item per type
            // in the dictionary above. The two Serialize overloads are told apart only by the
            // receiver's type.
            return Newtonsoft.Json.JsonConvert.SerializeObject(items, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });
        }

        public static Dictionary<SystemMonitorType, List<SmartModelMonitorItem>> Deserialize(this Dictionary<SystemMonitorType, List<SmartModelMonitorItem>> items, string serializeStr)
        {
            // The receiver is never read. Calling it on a null dictionary of this exact type
            // selects this overload and binds the JSON to lists of smart module items.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<SystemMonitorType, List<SmartModelMonitorItem>>>(serializeStr, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });

        }
        #endregion
    }
}
