/*
 * Subscribes and unsubscribes handlers for ScreenEnvironmentResultMessage, the per-sensor
 * environment brightness results that SystemBrightnessReader sends after reading light sensors,
 * through an IMessageHub resolved from the container when the receiver is built.
 */
using System;
using Monitor.BLL.Service.Brightness;
using Monitor.BLL.Service.Message;
using Monitor.Ioc;

namespace Monitor.BLL.Service.Bright.Brightness
{
    /// <summary>
    /// 系统亮度接收通知实现
    /// </summary>
    public class SystemBrightNoticeReceiver: ISystemBrightNoticeReceiver
    {
        private IMessageHub _messageHub;

        public SystemBrightNoticeReceiver()
        {
            _messageHub = Ioc.Ioc.Get<IMessageHub>();
        }
        /// <summary>
        /// 注册屏幕环境亮度通知结果
        /// </summary>
        /// <param name="action"></param>
        public void RegisterScreenEnvironmentResultMessage(Action<ScreenEnvironmentResultMessage> action)
        {
            // Only the per-sensor result list is covered here; the averaged
            // ScreenEnvironmentBrightMessage and ScreenBrightMessage are separate types this class
            // does not register.
            _messageHub.RegisterMessage<ScreenEnvironmentResultMessage>(action);
        }
        /// <summary>
        /// 注销屏幕环境亮度通知结果
        /// </summary>
        /// <param name="action"></param>
        public void UnRegisterScreenEnvironmentResultMessage(Action<ScreenEnvironmentResultMessage> action)
        {
            _messageHub.UnRegisterMessage<ScreenEnvironmentResultMessage>(action);
        }
    }
}
