/*
 * Event data for smart-brightness config changes: a single change type applied to a list of
 * per-screen configs, raised by SmartBrightConfigProvider and handled by SmartBrightEngine.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;
using System.Collections.Generic;

namespace Monitor.BLL.Service.Smart
{
    public class SmartBrightConfigChangeInfo
    {
        public ScreenAddress Address { get; set; }

        public SmartBrightConfig SmartBrightConfig { get; set; }
    }   
    public class SmartBrightConfigChangeEventArgs : ConfigChangeEventArgs
    {
        /// <summary>
        /// Returns false when the list is null or empty, so handlers skip events that carry nothing
        /// to apply.
        /// </summary>
        public bool VertifyOK()
        {
            if (this == null || SmartBrightConfigs == null || SmartBrightConfigs.Count == 0)
            {
                return false;
            }
            return true;
        }
        public List<SmartBrightConfigChangeInfo> SmartBrightConfigs { get; set; }
    }
}
