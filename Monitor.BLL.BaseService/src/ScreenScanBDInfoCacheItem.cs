/*
 * Wraps one ScreenFixInfo as a cache item whose key combines the screen's SN and ScreenIndex with
 * the scan board's COM, sender, port and connect index. The key starts with the GetStartWithKey
 * prefix, so a prefix match finds every board cached for a screen.
 */
using Monitor.BLL.Common;
using Monitor.Common;
using Monitor.HWAccesser.Common;

namespace Monitor.BLL.BaseService
{
    /// <summary>
    /// 显示屏扫描板缓存项
    /// </summary>
    internal class ScreenScanBDInfoCacheItem : CacheItem
    {
        /// <summary>
        /// fixinfo, its Address and its ScanBDAddress with SrcRegionInfo must be non-null, because
        /// GetKey reads their fields.
        /// </summary>
        public ScreenScanBDInfoCacheItem(ScreenFixInfo fixinfo)
        {
            this.FixInfo = fixinfo;
            base.Key = GetKey(fixinfo.Address, fixinfo.ScanBDAddress);
        }

        /// <summary>
        /// 扫描板固件信息
        /// </summary>
        public ScreenFixInfo FixInfo { get; set; }

        /// <summary>
        /// 通过显示屏地址获取KEY前缀
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static string GetStartWithKey(ScreenAddress address)
        {
            // Example: SN "X" with ScreenIndex 2 gives "X-2-". The trailing dash is part of the
            // prefix.
            string key = string.Format("{0}-{1}-", address.SN, address.ScreenIndex);
            return key;
        }

        /// <summary>
        /// 获取KEY
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static string GetKey(ScreenAddress address, ScanBDReadAddressInfo scanBDAddress)
        {
            // Example: SN "X", index 2, COM "COM3", sender 0, port 1, connect 4 gives
            // "X-2-ScanDBKey-COM3-0-1-4", which starts with the prefix "X-2-".
            string key = string.Format("{0}-{1}-ScanDBKey-{2}-{3}-{4}-{5}", address.SN, address.ScreenIndex, scanBDAddress.SrcRegionInfo.COM,scanBDAddress.SrcRegionInfo.SenderIndex, scanBDAddress.SrcRegionInfo.PortIndex,scanBDAddress.SrcRegionInfo.ConnectIndex);
            return key;
        }
    }
}
