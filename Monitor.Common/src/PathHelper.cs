/*
 * Builds the Config folder path under the current user's roaming application data, with a
 * Monitoring folder inside it.
 */
using System;

namespace Monitor.Common
{
    public class PathHelper
    {
        public static readonly string Config_PATH = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\NovaLCT 2012\\Config\\";
        public static readonly string MonitorPath = Config_PATH + "Monitoring\\";


    }
}
