/*
 * Reads the fixed properties defined for one screen and publishes them as a ScanBDPropMessage.
 * ScanBDPropReader fetches the values synchronously from IScreenFixInfoGet. It pairs them with its
 * address and hands them to ScanBDPropNotifyer, which sends the message through a
 * MessageHubService it creates itself. Handlers subscribe through ScanBDPropNoticeReceiver.
 */
using Monitor.BLL.Common;
using Monitor.BLL.BaseService;
using Monitor.BLL.Service.Bright.Brightness;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.BLL.Service.Message;
using Monitor.Ioc;
using System.Threading;

namespace Monitor.BLL.Service.Brightness
{
    /// <summary>
    /// 屏体定义，触摸屏等的固有属性
    /// </summary>
    public class ScanBDPropMessage
    {
        /// <summary>
        /// 屏幕地址
        /// </summary>
        public ScreenAddress Address { get; set; }
        /// <summary>
        /// 固有属性值
        /// </summary>
        public ScreenFixInfo Property { get; set; }

    }

    /// <summary>
    /// 取出屏体定义的固有属性值读取器
    /// </summary>
    class ScanBDPropReader
    {
        private readonly ScreenAddress _address;
        private IScreenFixInfoGet _readFixService;
        private IScanBDPropNotifyer _notify;
        /// <summary>
        /// Each reader is bound to one address for its lifetime, and the fix-info service is
        /// resolved once here.
        /// </summary>
        public ScanBDPropReader(ScreenAddress address)
        {
            _address = address;
            _readFixService = Ioc.Ioc.Get<IScreenFixInfoGet>();
            _notify = new ScanBDPropNotifyer();
        }
        public void ReadScanBDProp()
        {
            // Whatever the service returns, null included, is forwarded unchanged, with no check
            // before notifying.
            ScreenFixInfo propValue = _readFixService.GetScreenDefineFixInfo(_address);
            NotifyScanBDProp(propValue);
        }

        /// <summary>
        /// 发送屏体，触摸屏等的固有属性
        /// </summary>
        /// <param name="value"></param>
        private void NotifyScanBDProp(ScreenFixInfo value)
        {
            _notify.NotifyScanBDPropMessage(new ScanBDPropMessage
            {
                Address = _address,
                Property = value
            });
        }
    }
    /// <summary>
    /// 屏体，触摸屏等的固有属性发送通知器
    /// </summary>
    class ScanBDPropNotifyer : IScanBDPropNotifyer
    {
        private Service.Message.IMessageHub _messageHub;
        public ScanBDPropNotifyer()
        {
            // Each notifier creates its own MessageHubService rather than resolving IMessageHub
            // from the container as the receivers do.
            _messageHub = new Service.Message.MessageHubService();
        }

        public void NotifyScanBDPropMessage(ScanBDPropMessage msg)
        {
            _messageHub.SendMessage(msg);
        }
    }
}
