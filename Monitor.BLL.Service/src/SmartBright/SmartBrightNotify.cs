/*
 * Forwards smart-brightness results, config changes and common messages to the IMessageHub
 * resolved once at construction. Each method is a single SendMessage call with no filtering.
 */
using Monitor.BLL.Service.Message;
using Monitor.BLL.Service.Notify;
using Monitor.BLL.Service.Smart;
using Monitor.Ioc;


namespace Monitor.BLL.Service.SmartBright
{
    public class SmartBrightNotify : ISmartBrightNotify
    {
        private IMessageHub _messageHub;
        public SmartBrightNotify()
        {
            _messageHub = Ioc.Ioc.Get<IMessageHub>();
        }
        public void NotifyMessage(CommonNotifyMessage msg)
        {
            _messageHub.SendMessage(msg);
        }

        public void NotifyReadBrightResultMessage(ReadBrightResultMessage message)
        {
            _messageHub.SendMessage(message);
        }

        public void NotifySmartBrightConfigMessage(SmartBrightConfigMessage message)
        {
            // The type argument is written out here; the other calls infer it from the argument's
            // static type, which gives the same type.
            _messageHub.SendMessage<SmartBrightConfigMessage>(message);
        }


        public void NotifySmartBrightResultMessage(SetBrightResultMessage message)
        {
            _messageHub.SendMessage(message);
        }
    }
}
