using Monitor.BLL.Common;
using Monitor.Common;
using Monitor.HWAccesser.Common;
using System;

namespace Monitor.BLL.BaseService
{
    /// <summary>
    /// 显示屏监控信息缓存项
    /// </summary>
    public class ScreenMonitorSenderCacheItem : CacheItem
    {
        /// <summary>
        /// 发送卡监控信息
        /// </summary>
        public ScreenSenderMonitor SenderMonitor { get; set; }

        /// <summary>
        /// 显示屏监控信息缓存项
        /// </summary>
        /// <param name="address"></param>
        public ScreenMonitorSenderCacheItem(SenderAddress address)
        {
            // Time is set only when the item is created and is not refreshed by later updates.
            base.Key = GetSenderCacheKey(address);
            base.Time = DateTime.Now;
        }

        /// <summary>
        /// 通过发送卡地址获取KEY
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static string GetSenderCacheKey(SenderAddress address)
        {
            // The key is whatever ToString() returns, so two addresses that format the same share
            // one cache entry.
            return address.ToString();
        }
    }

    /// <summary>
    /// 显示屏监控扫描板缓存项
    /// </summary>
    public class ScreenMonitorScaBDCacheItem : CacheItem
    {

        /// <summary>
        /// 扫描板监控信息
        /// </summary>
        public ScreenScanBDMonitor ScanBDMonitor { get; set; }

        /// <summary>
        /// 显示屏监控扫描板缓存项
        /// </summary>
        /// <param name="address"></param>
        public ScreenMonitorScaBDCacheItem(ScanBDReadAddressInfo address)
        {
            base.Key = GetScanBDCacheKey(address);
            base.Time = DateTime.Now;
        }

        /// <summary>
        /// 通过接收卡地址获取KEY
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static string GetScanBDCacheKey(ScanBDReadAddressInfo address)
        {
            // Both the lookup and the stored entry depend on ToString() giving a distinct string
            // for each board.
            return address.ToString();
        }
    }
}
