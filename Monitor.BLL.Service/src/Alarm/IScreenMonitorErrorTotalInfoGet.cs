/*
 * Analyses screen monitor data into error and fault totals; each bool result tells the caller
 * whether to publish its out value.
 */
using Monitor.BLL.Common;

namespace Monitor.BLL.Service.Alarm
{
    interface IScreenMonitorErrorTotalInfoGet
    {
        bool AnalysisScreenMonitor(ScreenMonitorData data, out ScreenMonitorErrorTotalInfo totalInfo);

        bool AnalysisScreenFaultMonitor(ScreenMonitorData monitor, out ScreenMonitorFaultTotalInfo faultTotalInfo);
    }
}
