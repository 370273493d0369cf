using Monitor.BLL.Common;
using Monitor.BLL.Service.Notify;

namespace Monitor.BLL.Service.ScreenMonitor
{
    /// <summary>
    /// 屏幕监控通知类
    /// </summary>
    public interface IScreenMonitorDataNotify : IMessageNotify
    {
        /// <summary>
        /// 通知发送设备监控数据
        /// </summary>
        /// <param name="address"></param>
        /// <param name="senderMonitor"></param>
        void NotifySenderMonitor(ScreenAddress address, ScreenSenderMonitor senderMonitor);
        /// <summary>
        /// 通知扫描板监控数据
        /// </summary>
        /// <param name="address"></param>
        /// <param name="scanBDMonitor"></param>
        void NotifyScanBDMonitor(ScreenAddress address, ScreenScanBDMonitor scanBDMonitor);

        /// <summary>
        /// 通知屏幕监控数据
        /// </summary>
        /// <param name="screenMonitor"></param>
        void NotifyScreenMonitor(ScreenMonitorData screenMonitor);



    }
}
