/*
 * Changes one screen's brightness: limits it to an alarm range, sets a value at once or step by
 * step, and sends a brightness heartbeat.
 */
using Monitor.BLL.Common;

namespace Monitor.BLL.Service.Bright
{
    public interface IScreenBrightOperate
    {
        /// <summary>
        /// ----Alarm---
        /// </summary>
        void SetAlarmBrightRange(ScreenAddress screenAddress, float maxBrightPercent, float minBrightPercent);

        /// <summary>
        /// 设置亮度
        /// </summary>
        /// <param name="screenAddress"></param>
        /// <param name="brightnessValue"></param>
        /// <returns></returns>
        bool SetScreenBrightValue(ScreenAddress screenAddress, byte brightnessValue);

        /// <summary>
        /// Gradual variant: takes a target value, a step size and a time interval; the interval
        /// defaults to 5000 when the caller omits it.
        /// </summary>
        bool GraduallySetScreenBrightValue(ScreenAddress screenAddress, byte brightnessValue, byte brightnessValueInterval, int timeInterval = 5000);

        /// <summary>
        /// 发送亮度心跳数据
        /// </summary>
        /// <param name="screenAddress"></param>
        /// <returns></returns>
        bool SetScreenBrightHeartbeat(ScreenAddress screenAddress);
    }
}
