/*
 * Forwards each kind of screen-monitor notification unchanged to a message hub, one hub call per
 * method, typed by the message's class. The parameterless constructor sends through a new
 * MessageHubService; the other sends through the hub it is given.
 */
using Monitor.BLL.Service.Message;
using Monitor.BLL.Service.Notify;

namespace Monitor.BLL.Service
{
    /// <summary>
    /// 显示屏监控消息通知器
    /// </summary>
    internal class ScreenMonitorMessageNotifyer : IScreenMonitorMessageNotify, IMessageNotify
    {
        private IMessageHub _messageHub;

        public ScreenMonitorMessageNotifyer() : this(new MessageHubService())
        {
        }

        /// <summary>
        /// The hub is stored as given; a null hub makes every notify call throw.
        /// </summary>
        public ScreenMonitorMessageNotifyer(IMessageHub hub)
        {
            _messageHub = hub;
        }

        public void NotifyMessage(CommonNotifyMessage msg)
        {
            _messageHub.SendMessage<CommonNotifyMessage>(msg);
        }

        public void NotifyMonitorReadComplateMessage(ReadComplateMessage msg)
        {
            _messageHub.SendMessage<ReadComplateMessage>(msg);
        }

        public void NotifyMonitorReadItemComplateMessage(ReadItemComplateMessage msg)
        {
            _messageHub.SendMessage<ReadItemComplateMessage>(msg);
        }

        public void NotifyMonitorStartItemMessage(StartReadItemMessage msg)
        {
            _messageHub.SendMessage<StartReadItemMessage>(msg);
        }

        public void NotifyMonitorStartMessage(StartReadMessage msg)
        {
            _messageHub.SendMessage<StartReadMessage>(msg);
        }
    }
}
