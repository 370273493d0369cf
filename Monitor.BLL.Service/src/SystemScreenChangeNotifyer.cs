/*
 * Forwards each screen and sender notification unchanged to a MessageHubService created in the
 * constructor. Every Notify method is a single SendMessage call, so all message kinds go through
 * one hub per notifier instance and differ only in the message class passed.
 */
using Monitor.BLL.Service.Message;
using Monitor.BLL.Service.Notify;

namespace Monitor.BLL.Service
{
    /// <summary>
    /// 系统屏体变化消息通知组件
    /// </summary>
    public class SystemScreenChangeNotifyer : ISystemScreenChangeNotify
    {
        IMessageHub _messageHub;
        public SystemScreenChangeNotifyer()
        {
            // The hub is constructed directly rather than taken from the Ioc container, so each
            // notifier instance owns a separate hub object.
            _messageHub = new MessageHubService();
        }
        public void NotifyAddScreenMessage(ScreenAddMessage msg)
        {
            _messageHub.SendMessage(msg);
        }

        public void NotifyChangeScreenMessage(ScreenChangeMessage msg)
        {
            _messageHub.SendMessage(msg);
        }

        public void NotifyMessage(CommonNotifyMessage msg)
        {
            _messageHub.SendMessage(msg);
        }

        public void NotifyReadScreenComplateMessage(ScreenReadComplateMessage msg)
        {
            _messageHub.SendMessage(msg);
        }

        public void NotifyReadScreenStartMessage(ScreenReadStartMessage msg)
        {
            _messageHub.SendMessage(msg);
        }

        public void NotifyRemoveScreenMessage(ScreenRemoveMessage msg)
        {
            _messageHub.SendMessage(msg);
        }

        public void NotifyScreenReduChangeMessage(ScreenReduChangeMessage msg)
        {
            _messageHub.SendMessage(msg);
        }

        public void NotifySenderOffLineMessage(SenderOffLineMessage msg)
        {
            _messageHub.SendMessage(msg);
        }

        public void NotifySenderOnLineMessage(SenderOnLineMessage msg)
        {
            _messageHub.SendMessage(msg);
        }
    }
}
