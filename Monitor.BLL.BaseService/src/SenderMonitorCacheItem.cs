/*
 * Wraps a SenderMonitor as a cache entry, keyed by its address's ToString() and stamped with the
 * local creation time.
 */
using Monitor.Common;
using System;

namespace Monitor.BLL.BaseService
{
    class SenderMonitorCacheItem : CacheItem
    {
        public SenderMonitorCacheItem(SenderMonitor monitor)
        {
            Key = GetCacheKey(monitor.Address);
            Time = DateTime.Now;
            Monitor = monitor;
        }
        public SenderMonitor Monitor { get; set; }
        public static string GetCacheKey(HWAccesser.Common.SenderAddress address)
        {
            return address.ToString();
        }
    }
}
