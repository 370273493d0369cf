/*
 * Turns an equipment table into log text, one line per entry with its key and its value serialized
 * as JSON. A null or empty table, or any exception during serialization, returns a fixed message
 * instead.
 */
using Nova.LCT.Message.Client;
using System.Collections.Generic;
using System.Text;

namespace Nova.Monitoring.MarsMonitorDataReader
{
    class EquipmentTableHelper
    {
        public static string EquipmentTableToString(Dictionary<string, EquipmentInfo> edic)
        {
            try
            {
                if (edic != null && edic.Count > 0)
                {
                    StringBuilder bd = new StringBuilder();
                    foreach (KeyValuePair<string, EquipmentInfo> pair in edic)
                    {
                        bd.AppendFormat("key:{0},value:{1}",pair.Key, Newtonsoft.Json.JsonConvert.SerializeObject(pair.Value));
                        bd.AppendLine();
                    }
                    return bd.ToString();
                }
            }
            catch
            { }
            return "设备列表为空！";
        }
    }
}
