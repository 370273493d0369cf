/*
 * Locates a receiving card region plus an optional redundant region. Equality and hashing both use
 * the string form, so two instances that format alike are equal.
 */
namespace Monitor.HWAccesser.Common
{
    /// <summary>
    /// 接收卡的读取地址：源区域，以及有备份时的备份区域
    /// </summary>
    public class ScanBDReadAddressInfo
    {
        public ScanBDReadRegionAddress SrcRegionInfo { get; set; }

        public ScanBDReadRegionAddress ReduRegionInfo { get; set; }

        public bool IsHasRedundancy { get; set; }

        /// <summary>
        /// Used as the cache key of the board, so it names every part of both regions.
        /// </summary>
        public override string ToString()
        {
            // Without redundancy the backup region is left out, so infos differing only in an
            // unused ReduRegionInfo compare equal. For example, COM3, sender 0, port 1, connect 2
            // with no redundancy gives "COM3-0-1-2|".
            return string.Format("{0}|{1}", SrcRegionInfo, IsHasRedundancy ? ReduRegionInfo : null);
        }

        public override bool Equals(object obj)
        {
            // Comparing string forms keeps Equals consistent with GetHashCode.
            return obj is ScanBDReadAddressInfo && obj.ToString() == ToString();
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }

    /// <summary>
    /// 一块接收卡（或ConnectIndex为65535时一个网口下的全部接收卡）的位置
    /// </summary>
    public class ScanBDReadRegionAddress
    {
        public string COM { get; set; }

        public byte SenderIndex { get; set; }

        public byte PortIndex { get; set; }

        public ushort ConnectIndex { get; set; }

        public ScanBDReadRegionAddress(string COM, byte SenderIndex, byte PortIndex, ushort ConnectIndex)
        {
            this.COM = COM;
            this.SenderIndex = SenderIndex;
            this.PortIndex = PortIndex;
            this.ConnectIndex = ConnectIndex;
        }

        public override string ToString()
        {
            return string.Format("{0}-{1}-{2}-{3}", COM, SenderIndex, PortIndex, ConnectIndex);
        }
    }
}
