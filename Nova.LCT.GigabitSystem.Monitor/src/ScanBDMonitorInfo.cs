/*
 * Gathers one read round's results per scan board. Init builds an empty result per address. Each
 * item added is matched by region text to the board whose source or backup region it was read
 * from. It is stored under its monitor type, and that board's overall result is recomputed from
 * all its items. Callers look up one board by address or take the whole list.
 */
using Monitor.HWAccesser.Common;
using System.Collections.Generic;
using System.Linq;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 一块扫描板一轮读取的结果：各项监控数据，读取的区域（源或备份）和总的读取结果
    /// </summary>
    public class ScanBDMonitorInfo
    {
        public ScanBDMonitorInfo(ScanBDReadAddressInfo regionInfo)
        {
            RegionInfo = regionInfo;
            // The source region is assumed until an item read from the backup region arrives.
            ReadRegionInfo = regionInfo.SrcRegionInfo;
            ReadResult = MonitorReadResult.Fail;
            Monitors = new Dictionary<ScanBDReadTypes, ScanBDMonitorItemBase>();
        }

        public ScanBDReadAddressInfo RegionInfo { get; set; }

        /// <summary>
        /// 实际读取的区域
        /// </summary>
        public ScanBDReadRegionAddress ReadRegionInfo { get; set; }

        /// <summary>
        /// 所有项都读成功时为Success，否则为第一个失败项的结果；没有读到任何项时为Fail
        /// </summary>
        public MonitorReadResult ReadResult { get; set; }

        public Dictionary<ScanBDReadTypes, ScanBDMonitorItemBase> Monitors { get; set; }
    }

    /// <summary>
    /// 扫描板监控数据容器：按扫描板收集一轮读到的监控项
    /// </summary>
    public class ScanBDMonitorDataContainer
    {
        private List<ScanBDMonitorInfo> _infos = new List<ScanBDMonitorInfo>();

        /// <summary>
        /// 清空上一轮的数据，为每块扫描板建立空结果
        /// </summary>
        public void Init(List<ScanBDReadAddressInfo> addresses)
        {
            // Replaces the list rather than clearing it, so info objects handed out earlier stay
            // intact.
            _infos = addresses.Select(a => new ScanBDMonitorInfo(a)).ToList();
        }

        /// <summary>
        /// 加入一项结果，同类型的项替换旧的（重读或读备份时）
        /// </summary>
        public void AddScanBDMonitorItem(ScanBDMonitorItemBase item)
        {
            if (item == null || item.Address == null)
            {
                return;
            }
            // Regions are compared by their ToString text, so that text must tell regions apart;
            // every board whose source or backup text matches takes the item.
            string key = item.Address.ToString();
            foreach (var info in _infos)
            {
                ScanBDReadRegionAddress region = info.RegionInfo.SrcRegionInfo;
                // The backup is checked only when the source does not match, so ReadRegionInfo
                // records which of the two produced the item.
                if (region == null || region.ToString() != key)
                {
                    region = info.RegionInfo.ReduRegionInfo;
                }
                if (region != null && region.ToString() == key)
                {
                    info.ReadRegionInfo = region;
                    info.Monitors[item.MonitorType] = item;
                    // With Success and Timeout stored, the board shows Timeout; if several items
                    // failed, the first in the dictionary's enumeration wins.
                    var failed = info.Monitors.Values.FirstOrDefault(m => m.Result != MonitorReadResult.Success);
                    info.ReadResult = failed == null ? MonitorReadResult.Success : failed.Result;
                }
            }
        }

        public ScanBDMonitorInfo GetScanBDMonitorInfo(ScanBDReadAddressInfo address)
        {
            // Matches with the address info's Equals and gives null when no board matches.
            return _infos.FirstOrDefault(i => i.RegionInfo.Equals(address));
        }

        public List<ScanBDMonitorInfo> GetScanBDMonitorInfos()
        {
            return _infos.ToList();
        }
    }
}
