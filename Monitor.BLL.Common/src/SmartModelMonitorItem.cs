/*
 * Base class for monitor items reported per module; it passes the monitor type to MonitorItem and
 * adds a location record, which subclasses inherit and which stays null until assigned.
 */
namespace Monitor.BLL.Common
{
    /// <summary>
    /// 单个Model级别的数据监控项
    /// </summary>
    public class SmartModelMonitorItem : MonitorItem
    {
        public SmartModelLocationInfo LocationInfo { get; set; }

        public SmartModelMonitorItem(SystemMonitorType type) : base(type)
        {
            
        }

        /// <summary>
        /// The module's pixel position and size, plus its bus, flash and group identifiers.
        /// </summary>
        public class SmartModelLocationInfo
        {
            public int StartX { get; set; }
            public int StartY { get; set; }
            public int PixelCols { get; set; }
            public int PixelRows { get; set; }
            public int SerialNumOfThisBus { get; set; }
            public int FlashSerialNumOnThisBus { get; set; }

            public bool ThisFlashExist { get; set; }
            public int TotalFlashCascadedOnThisBus { get; set; }
            public int GroupNumInModule { get; set; }
        }
    }
}
