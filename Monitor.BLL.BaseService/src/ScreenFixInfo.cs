using Monitor.BLL.Common;
using Monitor.Common;
using Monitor.HWAccesser.Common;
using Nova.LCT.GigabitSystem.Common;

namespace Monitor.BLL.BaseService
{
    /// <summary>
    /// 显示屏固件信息
    /// </summary>
    public class ScreenFixInfo
    {
        /// <summary>
        /// 显示屏地址
        /// </summary>
        public ScreenAddress Address { get; set; }

        /// <summary>
        /// 扫描板地址
        /// </summary>
        public ScanBDReadAddressInfo ScanBDAddress { get; set; }

        /// <summary>
        /// 扫描板属性
        /// </summary>
        public ScanBoardProperty Property { get; set; }
    }
}
