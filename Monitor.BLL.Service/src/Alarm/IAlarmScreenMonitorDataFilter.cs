/*
 * Passes a screen's whole monitor data, or just its sender or scan-board part, through alarm
 * judging and returns the result.
 */
using Monitor.BLL.Common;

namespace Monitor.BLL.Service.Alarm
{
    public interface IAlarmScreenMonitorDataFilter
    {
        ScreenMonitorData FilteScreenMonitorData(ScreenMonitorData mdata);
        ScreenSenderMonitor FilterSenderMonitorData(ScreenAddress screenAddress, ScreenSenderMonitor sdata);
        ScreenScanBDMonitor FilterScanBDMonitorData(ScreenAddress screenAddress, ScreenScanBDMonitor sdata);
    }
}
