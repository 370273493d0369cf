/*
 * Lets callers subscribe and unsubscribe handlers for ScanBDPropMessage, the fixed-property
 * results that ScanBDPropReader publishes, by forwarding each delegate to an IMessageHub resolved
 * from the container at construction.
 */
using System;
using Monitor.BLL.Service.Brightness;
using Monitor.BLL.Service.Message;
using Monitor.Ioc;

namespace Monitor.BLL.Service.Bright.Brightness
{
    /// <summary>
    /// 取出屏体定义的固有属性值接收通知实现
    /// </summary>
    public class ScanBDPropNoticeReceiver : IScanBDPropReceiver
    {
        /// <summary>
        /// Resolved once per instance; both methods dereference it without a check.
        /// </summary>
        private IMessageHub _messageHub;

        public ScanBDPropNoticeReceiver()
        {
            _messageHub = Ioc.Ioc.Get<IMessageHub>();
        }
        /// <summary>
        /// 注册取出屏体定义的固有属性值结果
        /// </summary>
        /// <param name="action"></param>
        public void RegisterScanBDPropResultMessage(Action<ScanBDPropMessage> action)
        {
            _messageHub.RegisterMessage<ScanBDPropMessage>(action);
        }
        /// <summary>
        /// 注销取出屏体定义的固有属性值结果
        /// </summary>
        /// <param name="action"></param>
        public void UnRegisterScanBDPropResultMessage(Action<ScanBDPropMessage> action)
        {
            _messageHub.UnRegisterMessage<ScanBDPropMessage>(action);
        }
    }
}
