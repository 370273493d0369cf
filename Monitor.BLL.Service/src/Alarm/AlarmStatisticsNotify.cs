/*
 * Passes alarm statistics and general notifications on to a message hub that is fetched from the
 * IoC container when the object is built. NotifyMessage sends its message unchanged. The two
 * statistics methods each wrap their payload in its own message type before sending it.
 */
using Monitor.BLL.Service.Message;
using Monitor.BLL.Service.Notify;
using Monitor.Ioc;

namespace Monitor.BLL.Service.Alarm
{
    internal class AlarmStatisticsNotify : IAlarmStatisticsNotify, IMessageNotify
    {
        private IMessageHub _messageHub;
        public AlarmStatisticsNotify()
        {
            // The hub is looked up only once, here, so it must already be registered in the
            // container before this class is constructed.
            _messageHub = Ioc.Ioc.Get<IMessageHub>();
        }
        public void NotifyMessage(CommonNotifyMessage msg)
        {
            _messageHub.SendMessage<CommonNotifyMessage>(msg);
        }

        public void NotifyScreenAlarmStatisticalInfo(ScreenMonitorErrorTotalInfo totalInfo)
        {
            _messageHub.SendMessage<ScreenMonitorErrorTotalInfoMessage>(new ScreenMonitorErrorTotalInfoMessage() { MonitorErrorTotal = totalInfo });
        }

        public void NotifyScreenFaultMonitorInfo(ScreenMonitorFaultTotalInfo faultTotalInfo)
        {
            _messageHub.SendMessage<ScreenMonitorFaultTotalInfoMessage>(new ScreenMonitorFaultTotalInfoMessage() { FaultTotalInfo = faultTotalInfo });
        }
    }
}
