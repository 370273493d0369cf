/*
 * Registers and unregisters handlers on the message hub for three automatic-brightness message
 * types: set results, read results and configuration responses. Each method pair forwards the
 * delegate to an IMessageHub resolved from the container in the constructor, keyed by the
 * message's generic type parameter. A handler therefore only gets messages of the type it was
 * registered under.
 */
using Monitor.BLL.Service.Message;
using Monitor.BLL.Service.Smart;
using Monitor.Ioc;
using System;

namespace Monitor.BLL.Service.Bright.SmartBright
{
    public class SmartBrightNoticeReceiver : ISmartBrightNoticeReceiver
    {
        private IMessageHub _messageHub;

        public SmartBrightNoticeReceiver()
        {
            // Each method below dereferences this field, so if the container returns null every
            // call fails with a NullReferenceException.
            _messageHub = Ioc.Ioc.Get<IMessageHub>();
        }

        /// <summary>
        /// 注册设置自动亮度结果消息
        /// </summary>
        /// <param name="action"></param>
        public void RegisterSetBrightResultMessage(Action<SetBrightResultMessage> action)
        {
            _messageHub.RegisterMessage<SetBrightResultMessage>(action);
        }

        /// <summary>
        /// 注销设置自动亮度结果消息
        /// </summary>
        /// <param name="action"></param>
        public void UnRegisterSetBrightResultMessage(Action<SetBrightResultMessage> action)
        {
            // Removal uses the same generic type as registration, so a handler added under
            // SetBrightResultMessage must be removed here, not through the read or config
            // counterparts.
            _messageHub.UnRegisterMessage<SetBrightResultMessage>(action);
        }

        /// <summary>
        /// 注册读取自动亮度结果消息
        /// </summary>
        /// <param name="action"></param>
        public void RegisterReadBrightResultMessage(Action<ReadBrightResultMessage> action)
        {
            _messageHub.RegisterMessage<ReadBrightResultMessage>(action);
        }

        /// <summary>
        /// 注销读取自动亮度结果消息
        /// </summary>
        /// <param name="action"></param>
        public void UnRegisterReadBrightResultMessage(Action<ReadBrightResultMessage> action)
        {
            _messageHub.UnRegisterMessage<ReadBrightResultMessage>(action);
        }

        /// <summary>
        /// 注册获取屏幕自动亮度配置响应消息
        /// </summary>
        /// <param name="action"></param>
        public void RegisterSmartBrightConfigMessage(Action<SmartBrightConfigMessage> action)
        {
            _messageHub.RegisterMessage<SmartBrightConfigMessage>(action);
        }

        /// <summary>
        /// 注销获取屏幕自动亮度配置响应消息
        /// </summary>
        /// <param name="action"></param>
        public void UnRegisterSmartBrightConfigMessage(Action<SmartBrightConfigMessage> action)
        {
            _messageHub.UnRegisterMessage<SmartBrightConfigMessage>(action);
        }
    }
}
