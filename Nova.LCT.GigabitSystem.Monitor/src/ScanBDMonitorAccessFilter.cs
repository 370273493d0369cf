/*
 * Decides per scan-board region whether it is read. The region's serial port must be in the
 * configured list. When the link table has an entry for that port, sender card and sender port,
 * that entry must also be non-zero. InitFilter sets both the port list and the table; UpDateLinks
 * replaces only the table.
 */
using Monitor.HWAccesser.Common;
using System.Collections.Generic;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 扫描板读取过滤：决定一个扫描板区域是否去读
    /// </summary>
    public interface IScanBDMonitorAccessFilter
    {
        void InitFilter(FilterInitInfo info);

        /// <summary>
        /// 更新发送卡端口连接关系：串口 - 发送卡序号 - 端口序号 - 1已连接/0未连接
        /// </summary>
        void UpDateLinks(Dictionary<string, Dictionary<byte, Dictionary<byte, byte>>> portLinks);

        bool IsAccess(ScanBDReadRegionAddress address);
    }

    public class FilterInitInfo
    {
        /// <summary>
        /// 要读取的串口
        /// </summary>
        public List<string> COMs { get; set; }

        public Dictionary<string, Dictionary<byte, Dictionary<byte, byte>>> PortLinks { get; set; }
    }

    /// <summary>
    /// 只读所配串口上的扫描板，跳过连接关系里未连接的端口；连接关系里没有的端口照读
    /// </summary>
    public class ScanBDMonitorAccessFilter : IScanBDMonitorAccessFilter
    {
        private List<string> _coms = new List<string>();
        private Dictionary<string, Dictionary<byte, Dictionary<byte, byte>>> _portLinks = new Dictionary<string, Dictionary<byte, Dictionary<byte, byte>>>();

        public void InitFilter(FilterInitInfo info)
        {
            // Null inputs become empty collections, so IsAccess needs no null checks; an empty
            // port list rejects every region.
            _coms = info.COMs ?? new List<string>();
            UpDateLinks(info.PortLinks);
        }

        public void UpDateLinks(Dictionary<string, Dictionary<byte, Dictionary<byte, byte>>> portLinks)
        {
            _portLinks = portLinks ?? new Dictionary<string, Dictionary<byte, Dictionary<byte, byte>>>();
        }

        public bool IsAccess(ScanBDReadRegionAddress address)
        {
            // List.Contains uses ordinal string equality, so port names must match exactly, case
            // included.
            if (!_coms.Contains(address.COM))
            {
                return false;
            }
            Dictionary<byte, Dictionary<byte, byte>> senders;
            Dictionary<byte, byte> ports;
            byte link;
            // A missing entry at any level falls through to true, and only an explicit 0 skips:
            // the table {COM3: {0: {1: 0}}} skips sender 0 port 1 on COM3 but reads its port 2.
            if (_portLinks.TryGetValue(address.COM, out senders) && senders.TryGetValue(address.SenderIndex, out ports)
                && ports.TryGetValue(address.PortIndex, out link))
            {
                return link != 0;
            }
            return true;
        }
    }
}
