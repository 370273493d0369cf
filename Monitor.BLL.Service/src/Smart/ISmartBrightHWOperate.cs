using Monitor.BLL.Common;

namespace Monitor.BLL.Service.Smart
{
    /// <summary>
    /// 操作智能亮度硬件
    /// </summary>
    public interface ISmartBrightHWOperate
    {
        /// <summary>
        /// 设置智能亮度启用与禁用
        /// </summary>
        /// <param name="screenAddress">屏幕地址</param>
        /// <param name="isEnable">开启</param>
        void SetSmartBrightEnable(ScreenAddress screenAddress, bool isEnable);

        /// <summary>
        /// Handler for elapsed timer intervals, called on each tick.
        /// </summary>
        void ElapsedHandler();
    }
}
