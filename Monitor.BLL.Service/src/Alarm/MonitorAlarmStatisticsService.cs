/*
 * Listens for "ScreenMonitor" messages and runs two independent analyses on each one that carries
 * monitor data: error totals and fault totals. Each result is published through the notifier only
 * when its analysis returns true. The constructor subscribes, so creating the object starts
 * message handling. UnRegisterService detaches the same handler.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.Notify;
using Monitor.Ioc;

namespace Monitor.BLL.Service.Alarm
{
    public class ScreenMonitorFaultTotalInfoMessage
    {
        /// <summary>
        /// 故障统计信息
        /// </summary>
        public ScreenMonitorFaultTotalInfo FaultTotalInfo { get; set; }
    }

    public class ScreenMonitorErrorTotalInfoMessage
    {
        /// <summary>
        /// 统计信息
        /// </summary>
        public ScreenMonitorErrorTotalInfo MonitorErrorTotal { get; set; }
    }

    public class MonitorAlarmStatisticsService : IMonitorAlarmStatisticsService
    {
        IAlarmStatisticsNotify _notify;
        IScreenMonitorErrorTotalInfoGet _errorTotalInfoGet;

        public MonitorAlarmStatisticsService()
        {
            // Concrete classes are resolved from the container; the assignments compile only
            // because they implement the two interfaces.
            _errorTotalInfoGet = Ioc.Ioc.Get<ScreenAlarmStatisticalService>();
            _notify = Ioc.Ioc.Get<AlarmStatisticsNotify>();

            RegisterService();
        }
        public void RegisterService()
        {
            MessageNotifyService.Service.RegisterScreenMonitorMessageReceive("ScreenMonitor", ReceiveScreenMonitor);
        }

        public void UnRegisterService()
        {
            // A method group creates an equal delegate (same target and method), so this removes
            // the handler that RegisterService added.
            MessageNotifyService.Service.UnRegisterScreenMonitorMessageReceive("ScreenMonitor", ReceiveScreenMonitor);
        }

        /// <summary>
        /// A null message or null Monitor is ignored. The fault analysis runs even when the error
        /// analysis returns false.
        /// </summary>
        private void ReceiveScreenMonitor(ScreenMonitor.ScreenMonitorDataMessage message)
        {
            if ((message == null) || (message.Monitor == null))
            {
                return;
            }

            ScreenMonitorErrorTotalInfo monitorErrorTotal = null;
            if (_errorTotalInfoGet.AnalysisScreenMonitor(message.Monitor, out monitorErrorTotal))
            {
                _notify.NotifyScreenAlarmStatisticalInfo(monitorErrorTotal);
            }

            ScreenMonitorFaultTotalInfo faultTotalInfo = null;
            if (_errorTotalInfoGet.AnalysisScreenFaultMonitor(message.Monitor, out faultTotalInfo))
            {
                _notify.NotifyScreenFaultMonitorInfo(faultTotalInfo);
            }
        }
    }
}
