/*
 * Picks the database file for a model type: two monitor table types share a data file, every other
 * type uses the default file, and the name is placed under the monitor directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Monitor.DB.Sqlite
{
    public class SqliteDBConfig
    {
        public static string DefaultDBFile = "Newmonitor.DB";

        public static Dictionary<Type, string> DefaultDBFileMap
        {
            get {
                // A new dictionary is built on each read of this property.
                return new Dictionary<Type, string>()
                {
                    {typeof(Monitor.DB.Shared.T_ScreenScanBDMonitor),"NewmonitorData.DB" },
                    {typeof(Monitor.DB.Shared.T_ScreenSenderMonitor),"NewmonitorData.DB" },
                };

            }
        }

        public static string GetDefaultDBFile<TModel>() {
            string path = DefaultDBFile;
            if (DefaultDBFileMap.Keys.Contains(typeof(TModel)))
            {
                path = DefaultDBFileMap[typeof(TModel)];
            }

            return Path.Combine(Monitor.Common.PathHelper.MonitorPath, path);

        }
            
    }
}
