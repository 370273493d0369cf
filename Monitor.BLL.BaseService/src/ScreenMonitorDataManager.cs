/*
 * Keeps the latest processed monitor data for sender cards and scan boards in two CacheManager
 * instances, keyed by the address's ToString(). The update methods pass raw monitor data through
 * SenderMonitorProcess or ScanBDMonitorProcess with the given config. They then either replace the
 * data in an existing item or add a new item. The getters return one item by address or all items
 * as a list. GetScreenMonitor uses its address only to fill Screen. Its lists hold every cached
 * sender and scan board entry, not just those of that screen.
 */
using Monitor.BLL.Common;
using Monitor.Common;
using Monitor.HWAccesser.Common;
using Nova.LCT.GigabitSystem.Monitor;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Monitor.BLL.BaseService
{
    /// <summary>
    /// 显示屏监控数据管理器
    /// </summary>
    internal class ScreenMonitorDataManager
    {
        /// <summary>
        /// Keyed by ScreenMonitorSenderCacheItem.GetSenderCacheKey, which is the sender address's
        /// ToString().
        /// </summary>
        private CacheManager<ScreenMonitorSenderCacheItem> _cache = new CacheManager<ScreenMonitorSenderCacheItem>();

        /// <summary>
        /// Keyed by ScreenMonitorScaBDCacheItem.GetScanBDCacheKey, which is the scan board
        /// address's ToString().
        /// </summary>
        private CacheManager<ScreenMonitorScaBDCacheItem> _scanBDCache = new CacheManager<ScreenMonitorScaBDCacheItem>();

        /// <summary>
        /// 清除数据
        /// </summary>
        /// <returns></returns>
        public bool ClearALLData()
        {
            _cache.Clear();
            _scanBDCache.Clear();
            // Always returns true.
            return true;
        }

        /// <summary>
        /// 获取显示屏监控数据
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public ScreenMonitorData GetScreenMonitor(ScreenAddress address)
        {
            // If a cache is empty, the matching list is not assigned and keeps whatever
            // ScreenMonitorData starts with.
            ScreenMonitorData monitor = new ScreenMonitorData()
            {
                Screen = address
            };
            List<ScreenMonitorSenderCacheItem> sitems = _cache.GetItems();
            if (sitems != null && sitems.Count > 0)
            {
                monitor.SenderMointors = (from a in sitems
                                          select a.SenderMonitor).ToList();

            }

            List<ScreenMonitorScaBDCacheItem> scaitems = _scanBDCache.GetItems();
            if(scaitems != null && scaitems.Count > 0)
            {
                monitor.ScanBDMonitors = (from a in scaitems
                                          select a.ScanBDMonitor).ToList();
            }
            return monitor;
        }

        /// <summary>
        /// 获取发送卡监控数据
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public ScreenSenderMonitor GetScreenSenderMonitor(SenderAddress address)
        {
            string key = ScreenMonitorSenderCacheItem.GetSenderCacheKey(address);
            // Uses the same key function as UpDateSenderMonitor, so data stored there is found
            // here.
            ScreenMonitorSenderCacheItem item = _cache.GetItem(key);
            return item == null ? null : item.SenderMonitor;
        }

        /// <summary>
        /// 获取发送卡监控数据列表
        /// </summary>
        /// <returns></returns>
        public List<ScreenSenderMonitor> GetScreenSenderMonitors()
        {
            List<ScreenMonitorSenderCacheItem> sitems = _cache.GetItems();
            if (sitems != null && sitems.Count > 0)
            {
                return (from a in sitems
                        select (a.SenderMonitor)).ToList();
            }
            // Returns null rather than an empty list when nothing is cached.
            return null;
        }

        /// <summary>
        /// 获取扫描板监控数据
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public ScreenScanBDMonitor GetScreenScanBDMonitor(ScanBDReadAddressInfo address)
        {
            string key = ScreenMonitorScaBDCacheItem.GetScanBDCacheKey(address);
            ScreenMonitorScaBDCacheItem item = _scanBDCache.GetItem(key);
            return item == null ? null : item.ScanBDMonitor;
        }

        /// <summary>
        /// 获取扫描板监控数据列表
        /// </summary>
        /// <returns></returns>
        public List<ScreenScanBDMonitor> GetScreenScanBDMonitors()
        {
            List<ScreenMonitorScaBDCacheItem> sitems = _scanBDCache.GetItems();
            if (sitems != null && sitems.Count > 0)
            {
                return (from a in sitems
                        select (a.ScanBDMonitor)).ToList();
            }
            // Returns null rather than an empty list when nothing is cached.
            return null;
        }

        /// <summary>
        /// 更新发送卡监控数据
        /// </summary>
        /// <param name="monitor"></param>
        /// <param name="config"></param>
        public void UpDateSenderMonitor(SenderMonitor monitor, MonitorReadTypeConfig config)
        {
            // A null monitor is ignored.
            if (monitor != null)
            {
                string key = ScreenMonitorSenderCacheItem.GetSenderCacheKey(monitor.Address);
                ScreenMonitorSenderCacheItem item = _cache.GetItem(key);
                // An existing item keeps its key and the Time set in its constructor; only
                // SenderMonitor is replaced. So Time records when the item was first added, not
                // when it was last updated.
                if (item != null)
                {
                    // A new processor is built for each update, so the config passed to this call
                    // is always the one used.
                    SenderMonitorProcess process = new SenderMonitorProcess(config);
                    ScreenSenderMonitor s = process.Process(monitor);
                    item.SenderMonitor = s;
                }
                else
                {
                    SenderMonitorProcess process = new SenderMonitorProcess(config);
                    ScreenSenderMonitor s = process.Process(monitor);

                    // The new item's key comes from the processed result's Address, while the
                    // lookup above used the raw monitor.Address.
                    ScreenMonitorSenderCacheItem item2 = new ScreenMonitorSenderCacheItem(s.Address);
                    item2.SenderMonitor = s;
                    _cache.PutItem(item2);
                }
            }
        }

        /// <summary>
        /// 更新扫描板流量检查数据
        /// </summary>
        /// <param name="scanMonitorInfo"></param>
        /// <param name="config"></param>
        public void UpDateScanBDMonitor(ScanBDMonitorInfo scanMonitorInfo, MonitorReadTypeConfig config)
        {
            // A null scan board monitor is ignored.
            if (scanMonitorInfo != null)
            {
                string key = ScreenMonitorScaBDCacheItem.GetScanBDCacheKey(scanMonitorInfo.RegionInfo);
                ScreenMonitorScaBDCacheItem item = _scanBDCache.GetItem(key);
                if (item != null)
                {
                    ScanBDMonitorProcess process = new ScanBDMonitorProcess(config);
                    // Process takes a list, so the single entry is wrapped and only the first
                    // result is used.
                    var s = process.Process(new List<ScanBDMonitorInfo> { scanMonitorInfo });

                    item.ScanBDMonitor = s[0];
                }
                else
                {
                    ScanBDMonitorProcess process = new ScanBDMonitorProcess(config);
                    var s = process.Process(new List<ScanBDMonitorInfo> { scanMonitorInfo });

                    // The new item is keyed from the processed result's Address, while the lookup
                    // used RegionInfo.
                    ScreenMonitorScaBDCacheItem item2 = new ScreenMonitorScaBDCacheItem(s[0].Address);
                    item2.ScanBDMonitor = s[0];
                    _scanBDCache.PutItem(item2);
                }
            }
        }

        /// <summary>
        /// 更新扫描板流量检查数据
        /// </summary>
        /// <param name="scanMonitorInfos"></param>
        /// <param name="config"></param>
        public void UpDateScanBDMonitor(List<ScanBDMonitorInfo> scanMonitorInfos, MonitorReadTypeConfig config)
        {
            // The list must not be null, or foreach throws. Null entries are skipped by the
            // single-item overload.
            foreach (var scanMonitorInfo in scanMonitorInfos)
            {
                UpDateScanBDMonitor(scanMonitorInfo, config);
            }
        }
    }
}
