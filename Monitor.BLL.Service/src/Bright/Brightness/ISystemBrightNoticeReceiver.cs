/*
 * Subscription contract for the results of controlling brightness by ambient-light ranges. A
 * caller registers an action to receive each result message and unregisters it with the same
 * action.
 */
using System;
using Monitor.BLL.Service.Brightness;

namespace Monitor.BLL.Service.Bright.Brightness
{
    public interface ISystemBrightNoticeReceiver
    {
        /// <summary>
        /// 注册亮度按环境灯区间控制结果消息
        /// </summary>
        /// <param name="action"></param>
        void RegisterScreenEnvironmentResultMessage(Action<ScreenEnvironmentResultMessage> action);

        /// <summary>
        /// 注销亮度按环境灯区间控制结果消息
        /// </summary>
        /// <param name="action"></param>
        void UnRegisterScreenEnvironmentResultMessage(Action<ScreenEnvironmentResultMessage> action);
    }
}
