/*
 * Caches SenderMonitor objects keyed by the string form of their SenderAddress. The list getters
 * return null, not an empty list, when the cache is empty. Updates and the work-state setters
 * change the cached monitor objects in place.
 */
using System.Collections.Generic;
using System.Linq;

namespace Monitor.BLL.BaseService
{
    class SenderInfoManager
    {
        Monitor.Common.CacheManager<SenderMonitorCacheItem> _cache = new Monitor.Common.CacheManager<SenderMonitorCacheItem>();

        public SenderInfoManager()
        {
          
        }

        /// <summary>
        /// Filters the cached monitors by their address's Com. It returns an empty list when none
        /// match and null when the cache is empty.
        /// </summary>
        public List<SenderMonitor> GetSenderInfo(string com)
        {
            var temp = _cache.GetItems();
            if (temp != null && temp.Count>0)
            {
                return (from a in temp
                             where a.Monitor.Address.Com == com
                             select a.Monitor).ToList();
            }
            return null;
        }

        public SenderMonitor GetSenderInfo(Monitor.HWAccesser.Common.SenderAddress address)
        {
            string key = SenderMonitorCacheItem.GetCacheKey(address);
            var temp = _cache.GetItem(key);
            if (temp != null)
            {
                return temp.Monitor;
            }
            return null;
        }

        public List<SenderMonitor> GetALLSenderInfo()
        {
            var temp = _cache.GetItems();
            if (temp != null && temp.Count > 0)
            {
                return (from a in temp
                        select a.Monitor).ToList();
            }
            return null;
        }

        /// <summary>
        /// An existing entry keeps its cache item and creation Time, and only its Monitor is
        /// swapped. A new address gets a new item.
        /// </summary>
        public void UpDataSenderInfo(SenderMonitor sinfo)
        {
            string key = SenderMonitorCacheItem.GetCacheKey(sinfo.Address);
            var temp = _cache.GetItem(key);
            if (temp != null)
            {
                temp.Monitor = sinfo;
            }
            else
            {
                _cache.PutItem(new SenderMonitorCacheItem(sinfo));
            }

        }

        public void ClearSenderInfo()
        {
            _cache.Clear();
        }

        /// <summary>
        /// Marks every cached sender as ERROR and Offline by changing the stored objects, so
        /// callers holding those monitors see the change.
        /// </summary>
        public void SetALLSenderWorkStateError()
        {
            var temp = _cache.GetItems();
            foreach (var item in temp)
            {
                item.Monitor.WorkState = Nova.LCT.GigabitSystem.Common.WorkStatusType.ERROR;
                item.Monitor.OnLineState = OnLineState.Offline;
            }
        }

        /// <summary>
        /// An address that is not in the cache is ignored.
        /// </summary>
        public void SetSenderWorkStateError(Monitor.HWAccesser.Common.SenderAddress address)
        {
            var send = GetSenderInfo(address);
            if (send != null)
            {
                send.WorkState = Nova.LCT.GigabitSystem.Common.WorkStatusType.ERROR;
                send.OnLineState = OnLineState.Offline;
            }

        }
    }
}
