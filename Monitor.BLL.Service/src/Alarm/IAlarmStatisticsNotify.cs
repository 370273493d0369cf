/*
 * Publishes per-screen error statistics and fault totals, extending the general message notifier.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.Notify;

namespace Monitor.BLL.Service.Alarm
{

    interface IAlarmStatisticsNotify : IMessageNotify
    {
        /// <summary>
        /// 大屏告警统计信息通知
        /// </summary>
        void NotifyScreenAlarmStatisticalInfo(ScreenMonitorErrorTotalInfo totalInfo);

        void NotifyScreenFaultMonitorInfo(ScreenMonitorFaultTotalInfo faultTotalInfo);
    }
}
