using Monitor.BLL.Service.ScreenMonitor;
namespace Monitor.BLL.Service.Notify
{
    /// <summary>
    /// 本接口主要为屏幕数据管理服务接收消息
    /// </summary>
    internal interface IScreenMonitorDataReceiver
    {
        /// <summary>
        /// 接收到屏幕数据
        /// </summary>
        /// <param name="msg"></param>
        void ReceiveScreenMonitor(ScreenMonitorDataMessage msg);

        /// <summary>
        /// 收到发送卡数据
        /// </summary>
        /// <param name="msg"></param>
        void ReceiveScreenSenderMonitor(ScreenSenderMonitorMessage msg);

        /// <summary>
        /// 收到扫描模组数据
        /// </summary>
        /// <param name="msg"></param>
        void ReceiveScreenScanBDMonitor(ScreenScanBDMonitorMessage msg);
    }
}
