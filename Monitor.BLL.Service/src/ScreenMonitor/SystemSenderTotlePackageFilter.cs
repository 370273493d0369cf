/*
 * Estimates per-screen sender package totals and keeps them in two in-memory caches keyed by the
 * screen's SN. ClearSystemSenderTotal creates or resets a screen's totals entry and stamps its
 * start time. CalculateSystemSenderTotalPackage turns the DVI rate in a sender's monitor data and
 * the seconds since that stamp into a package count, replacing any earlier count for that sender.
 * GetSystemSenderTotalPackage reads the count back. A separate cache holds the latest
 * ScreenSenderMonitor for each sender address, updated by AddScreenSenderMonitor.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;
using Monitor.Common;
using Monitor.HWAccesser.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.BLL.Service.ScreenMonitor
{
    internal class SystemSenderTotlePackageFilter
    {
        /// <summary>
        /// Only the DVIStateValue monitor item is used. The count is rate times 5689 times elapsed
        /// seconds, so a rate of 2 after 10 seconds gives 113780, and the ulong cast drops any
        /// fraction. Returns true whether or not a count was stored.
        /// </summary>
        private bool CalculateSystemSenderTotalPackage(ScreenAddress address, ScreenSenderMonitor senderMonitor)
        {
            string key = SystemSenderTotlaPackageCacheItem.GetCacheKey(address);
            // Relies on the entry that ClearSystemSenderTotal stores for this key, whose
            // LastReadTime marks when counting started.
            SystemSenderTotlaPackageCacheItem cache = _totlePackage.GetItem(key);

            if (senderMonitor != null && senderMonitor.SenderMonitorTables != null && senderMonitor.SenderMonitorTables.Count > 0)
            {
                MonitorItem p = senderMonitor.SenderMonitorTables.Where(a => a.Key == SystemMonitorType.DVIStateValue).Select(a => a.Value).FirstOrDefault();

                if (p != null)
                {
                    var dvi = p as DVIStateValue;

                    double secons = DateTime.Now.Subtract(cache.LastReadTime).TotalSeconds;

                    SystemSenderTotalPackage total = new SystemSenderTotalPackage()
                    {
                        Address = senderMonitor.Address,
                        TotalPackageCount = (ulong)(dvi.DVIRate * 5689*secons)
                    };

                    // Removing first keeps at most one count per sender address in the list.
                    cache.LastTotalCount.RemoveAll(a => a.Address == senderMonitor.Address);
                    cache.LastTotalCount.Add(total);
                }
            }

            return true;
        }

        /// <summary>
        /// Looks up the count for the sender built from com and senderindex. If none matches, the
        /// first stored count of any sender is returned instead, and 0 is returned when there is no
        /// entry or no count list.
        /// </summary>
        public UInt64 GetSystemSenderTotalPackage(ScreenAddress address, string com, Byte senderindex,Byte portindex)
        {
            string key = SystemSenderTotlaPackageCacheItem.GetCacheKey(address);
            SystemSenderTotlaPackageCacheItem cache = _totlePackage.GetItem(key);

            if (cache != null && cache.LastTotalCount != null)
            {
                SystemSenderTotalPackage re = cache.LastTotalCount.Where(a => a.Address == new SenderAddress(com, senderindex)).FirstOrDefault();
                if (re == null)
                {
                    re = cache.LastTotalCount.FirstOrDefault();
                }

                if (re != null)
                {
                    return re.TotalPackageCount;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Replaces the stored monitor for this sender address. If the screen has no cache entry
        /// yet, nothing is stored, and true is returned either way.
        /// </summary>
        public bool AddScreenSenderMonitor(ScreenAddress address, ScreenSenderMonitor senderMonitor)
        {
            string key = SystemSenderMonitorCacheItem.GetCacheKey(address);

            SystemSenderMonitorCacheItem cache = _senderPackage.GetItem(key);
            if (cache != null)
            {
                if (cache.Monitors.Any(a => a.Address == senderMonitor.Address))
                {
                    cache.Monitors.RemoveAll(a => a.Address == senderMonitor.Address);
                }
                cache.Monitors.Add(senderMonitor);
            }

            return true;
        }

        private List<ScreenSenderMonitor> GetScreenMonitorData(ScreenAddress address)
        {
            string key = SystemSenderMonitorCacheItem.GetCacheKey(address);
            SystemSenderMonitorCacheItem cache = _senderPackage.GetItem(key);

            return cache.Monitors;
        }

        public void ClearSystemSenderTotal(ScreenAddress address)
        {
            string key = SystemSenderTotlaPackageCacheItem.GetCacheKey(address);
            // A missing entry is created with an empty count list; an existing one keeps its
            // counts and only has its start time moved to now.
            SystemSenderTotlaPackageCacheItem cache = _totlePackage.GetItem(key) ?? new SystemSenderTotlaPackageCacheItem { Key = key, Address = address, LastTotalCount = new List<SystemSenderTotalPackage>() };

            cache.LastReadTime = DateTime.Now;

            _totlePackage.PutItem(cache);
        }

        private CacheManager<SystemSenderTotlaPackageCacheItem> _totlePackage = new CacheManager<SystemSenderTotlaPackageCacheItem>();
        private CacheManager<SystemSenderMonitorCacheItem> _senderPackage = new CacheManager<SystemSenderMonitorCacheItem>();

    }

    internal class SystemSenderTotlaPackageCacheItem : CacheItem
    {
        public ScreenAddress Address { get; set; }

        public DateTime LastReadTime { get; set; }

        public List<SystemSenderTotalPackage> LastTotalCount { get; set; }

        /// <summary>
        /// The type-name prefix keeps these keys apart from SystemSenderMonitorCacheItem keys for
        /// the same SN; screens with the same SN share one entry.
        /// </summary>
        public static string GetCacheKey(ScreenAddress address)
        {
            return string.Format("SystemSenderTotlaPackageCacheItem{0}", address.SN);
        }
    }

    internal class SystemSenderMonitorCacheItem : CacheItem
    {
        public ScreenAddress Address { get; set; }

        public List<ScreenSenderMonitor> Monitors { get; set; }

        public static string GetCacheKey(ScreenAddress address)
        {
            return string.Format("SystemSenderMonitorCacheItem{0}", address.SN);
        }
    }
}
