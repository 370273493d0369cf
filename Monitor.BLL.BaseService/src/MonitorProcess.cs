/*
 * Gives subclasses lookups into a per-monitor-type read configuration held in _config. They can
 * ask whether a type is enabled, get its parameter entry, or get its extra integer parameters.
 * GetExParam builds on GetMonitorParam and branches on the entry's parameter mode. Each lookup
 * returns false or null when the config, its table or a matching entry is missing.
 */
using System.Collections.Generic;
using System.Linq;
using Monitor.BLL.BaseService.DataProcess;
using Monitor.BLL.Common;

namespace Monitor.BLL.BaseService
{
    internal class MonitorProcess
    {

        protected MonitorReadTypeConfig _config;

        public MonitorProcess(MonitorReadTypeConfig config)
        {
            _config = config;
        }

        protected bool IsFindMonitor(SystemMonitorType mtype)
        {
            if (_config != null && _config.ConfigTable != null && _config.ConfigTable.Count > 0
                && _config.ConfigTable.Any(a => a.ReadType == mtype))
            {
                // If several entries share a ReadType, the first one in table order decides.
                var tmp = _config.ConfigTable.Where(a => a.ReadType == mtype).FirstOrDefault();
                if (tmp != null)
                {
                    return tmp.ReadEnable;
                }
            }
            return false;
        }

        protected MonitorReadTypeConfig.ParameterConfig GetMonitorParam(SystemMonitorType mtype)
        {
            if (_config != null && _config.ConfigTable != null && _config.ConfigTable.Count > 0
                && _config.ConfigTable.Any(a => a.ReadType == mtype))
            {
                var tmp = _config.ConfigTable.Where(a => a.ReadType == mtype).FirstOrDefault();
                if (tmp != null)
                {
                    return tmp;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null when no values apply, so callers must check for null rather than an empty
        /// list.
        /// </summary>
        protected List<int> GetExParam(SystemMonitorType mtype, int senderindex, int portindex, int conindex)
        {
            var tmp = GetMonitorParam(mtype);
            if (tmp == null)
            {
                return null;
            }
            // With mode None the type takes no extra parameters.
            if (tmp.ParameterModel == MonitorReadTypeConfig.ParameterConfigMode.None)
            {
                return null;
            }
            else if (tmp.ParameterModel == MonitorReadTypeConfig.ParameterConfigMode.General)
            {
                // General mode returns the same single value whatever the sender, port and
                // connector indexes are.
                return new List<int>() { tmp.GeneralExtendedValue };
            }
            else
            {
                // Any mode other than None and General looks up values for the specific receive
                // card.
                if (tmp.AdvanceExtendedConfigs != null && tmp.AdvanceExtendedConfigs.Count > 0)
                {
                    // The three indexes are combined into an ID that is matched exactly against
                    // each entry's ReceiveCardId.
                    var recidstr = MonitorReadTypeConfig.ParameterAdvanceExtended.
                        CreateReceiveCardID(senderindex, portindex, conindex);
                    // The first entry with that ID wins.
                    var tmpvalue = tmp.AdvanceExtendedConfigs.Where(a => a.ReceiveCardId == recidstr).FirstOrDefault();
                    if (tmpvalue != null && tmpvalue.ParameterValues != null && tmpvalue.ParameterValues.Count > 0)
                    {
                        // This is the stored list, not a copy, so changes the caller makes to it
                        // also change the configuration.
                        return tmpvalue.ParameterValues;
                    }
                }
                // Null results when there are no per-card entries, no matching card, or the
                // matching card has an empty or null value list.
                return null;
            }
        }
    }
}
