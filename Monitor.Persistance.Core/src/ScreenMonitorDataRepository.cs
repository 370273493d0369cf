/*
 * Stores monitor readings for a screen in the ScreenSenderMonitor and ScreenScanBDMonitor tables,
 * both keyed by the screen's DB key. Deletes and inserts work on both tables in one RunTransaction
 * call, and a read gathers both lists into one ScreenMonitorData.
 */
using Monitor.BLL.Common;
using Monitor.Persistance.Shared;
using System.Linq;

namespace Monitor.Persistance.Core
{
    public class ScreenMonitorDataRepository : RepositoryBase, IScreenMonitorDataRepository
    {
        #region 接口

        public bool DeleteScreenMonitorData(ScreenAddress address)
        {
            var findkey = address.GetDBKey();
            return Context.ScreenSenderMonitor.RunTransaction(() =>
            {
                Context.ScreenSenderMonitor.Delete(alarm => alarm.ScreenKey == findkey);
                Context.ScreenScanBDMonitor.Delete(alarm => alarm.ScreenKey == findkey);
            });
        }

        public ScreenMonitorData GetScreenMonitorData(ScreenAddress address)
        {
            var findkey = address.GetDBKey();
            var dto = new ScreenMonitorData();
            dto.SenderMointors = Context.ScreenSenderMonitor.GetModels(m => m.ScreenKey == findkey)?.Select(tm => tm.ToDTO()).ToList();
            dto.ScanBDMonitors = Context.ScreenScanBDMonitor.GetModels(m => m.ScreenKey == findkey)?.Select(tm => tm.ToDTO()).ToList();
            // Only the sender list decides the result: with no sender rows the method returns null
            // even if ScanBD rows exist.
            if(dto.SenderMointors == null || dto.SenderMointors.Count == 0)
            {
                return null;
            }
            return dto;
        }

        public bool InsertScreenMonitorData(ScreenMonitorData dto)
        {
            // The key comes from dto.Screen, and both lists must be non-null, since Select on null
            // throws ArgumentNullException.
            var findkey = dto.Screen.GetDBKey();
            Context.ScreenSenderMonitor.RunTransaction(() =>
            {
                Context.ScreenSenderMonitor.Insert(dto.SenderMointors.Select(m => m.ToModel(findkey)).ToList());
                Context.ScreenScanBDMonitor.Insert(dto.ScanBDMonitors.Select(m => m.ToModel(findkey)).ToList());


            });
            return true;
        }
        #endregion
    }
}
