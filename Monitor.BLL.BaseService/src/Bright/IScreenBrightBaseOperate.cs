using Monitor.BLL.Common;

namespace Monitor.BLL.BaseService.Bright
{
    /// <summary>
    /// 单一屏亮度设置
    /// </summary>
    public interface IScreenBrightBaseOperate
    {
        /// <summary>
        /// Call before the set methods so they know which screen, senders and scan boards to
        /// address.
        /// </summary>
        void Init(ScreenAddress address,SenderAddressCollection systemSenderInfo, ScanBDReadAddressCollection systemScanBDInfo);
        /// <summary>
        /// 设置屏体亮度(0-100)
        /// </summary>
        /// <param name="brightnessValue">亮度值</param>
        bool SetScreenBrightValue(byte brightnessValue);
        /// <summary>
        /// 逐渐改变到目标亮度
        /// </summary>
        /// <param name="srcBrightnessValue">亮度源值</param>
        /// <param name="targeBrightnessValue">目标亮度值</param>
        /// <param name="brightnessValueInterval">两个值之间的亮度差数</param>
        /// <param name="timeInterval">操作间隔</param>
        bool GraduallySetScreenBrightValue(byte srcBrightnessValue, byte targeBrightnessValue, byte brightnessValueInterval, int timeInterval);

        /// <summary>
        /// 心跳包
        /// </summary>
        bool SetScreenBrightHeartbeat();
    }
}
