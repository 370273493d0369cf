/*
 * Defines three message wrappers that pair monitor data with its screen address, and a notifier
 * that hands every notification to an IMessageHub. CommonNotifyMessage and the four cycle-progress
 * messages are sent exactly as received. Scan-board data, sender-card data and whole-screen data
 * are first wrapped in their own message type, so each kind travels as a distinct type through the
 * hub. The parameterless constructor builds its own MessageHubService, while the other constructor
 * accepts any IMessageHub.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Message;
using Monitor.BLL.Service.Notify;

namespace Monitor.BLL.Service.ScreenMonitor
{
    /// <summary>
    /// Carries a whole-screen monitor result. It has no separate Address field; any address travels
    /// inside ScreenMonitorData.
    /// </summary>
    public class ScreenMonitorDataMessage
    {
        public ScreenMonitorData Monitor { get; set; }
    }
    /// <summary>
    /// Carries one scan-board result together with the address of the screen it came from.
    /// </summary>
    public class ScreenScanBDMonitorMessage
    {
        public ScreenAddress  Address { get; set; }
        public ScreenScanBDMonitor Monitor { get; set; }
    }
    /// <summary>
    /// Carries one sender-card result together with the address of the screen it came from.
    /// </summary>
    public class ScreenSenderMonitorMessage
    {
        public ScreenAddress Address { get; set; }
        public ScreenSenderMonitor Monitor { get; set; }
    }
    /// <summary>
    /// 屏幕监控数据消息通知
    /// </summary>
    class ScreenMonitorDataNotifyer
        : IScreenMonitorDataNotify
    {
        #region 成员
        /// <summary>
        /// 消息中心
        /// </summary>
        IMessageHub _messageHub;
        #endregion
        #region 构造
        /// <summary>
        /// Creates a new MessageHubService instead of resolving the hub from the container, as the
        /// spot-check notifier does.
        /// </summary>
        public ScreenMonitorDataNotifyer()
            :this(new MessageHubService())
        {

        }
        /// <param name="messageHub">消息中心服务</param>
        public ScreenMonitorDataNotifyer(IMessageHub messageHub)
        {
            _messageHub = messageHub;
        }
        #endregion
        #region 消息发送
        /// <summary>
        /// 消息通知
        /// </summary>
        /// <param name="msg"></param>
        public void NotifyMessage(CommonNotifyMessage msg)
        {
            // This method and the four cycle-progress notifications below pass their message to
            // the hub without wrapping it.
            _messageHub.SendMessage(msg);
        }
        /// <summary>
        /// 通知周期配置采集完成
        /// </summary>
        /// <param name="msg"></param>
        public void NotifyMonitorReadComplateMessage(ReadComplateMessage msg)
        {
            _messageHub.SendMessage( msg);
        }
        /// <summary>
        /// 通知单元采集完成信息
        /// </summary>
        /// <param name="msg"></param>
        public void NotifyMonitorReadItemComplateMessage(ReadItemComplateMessage msg)
        {
            _messageHub.SendMessage(msg);
        }

        /// <summary>
        /// 通知开始某一个循环中的某一个屏幕的某一个单元数据采集
        /// </summary>
        /// <param name="msg"></param>
        public void NotifyMonitorStartItemMessage(StartReadItemMessage msg)
        {
            _messageHub.SendMessage(msg);
        }

        /// <summary>
        /// 通知开始某一个循环采集
        /// </summary>
        /// <param name="msg"></param>
        public void NotifyMonitorStartMessage(StartReadMessage msg)
        {
            _messageHub.SendMessage(msg);
        }

        
        /// <summary>
        /// 通知BD扫描数据
        /// </summary>
        /// <param name="address"></param>
        /// <param name="scanBDMonitor"></param>
        public void NotifyScanBDMonitor(ScreenAddress address, ScreenScanBDMonitor scanBDMonitor)
        {
            // Wraps the address and the data together so a single message object reaches the hub.
            _messageHub.SendMessage(new ScreenScanBDMonitorMessage() { Address=address,Monitor=scanBDMonitor});
        }
        /// <summary>
        /// 通知屏幕监控
        /// </summary>
        /// <param name="screenMonitor"></param>
        public void NotifyScreenMonitor(ScreenMonitorData screenMonitor)
        {
            // Only the data is wrapped here, because this method receives no address.
            _messageHub.SendMessage(new ScreenMonitorDataMessage() { Monitor=screenMonitor});
        }

        /// <summary>
        /// 通知发送卡
        /// </summary>
        /// <param name="address"></param>
        /// <param name="senderMonitor"></param>
        public void NotifySenderMonitor(ScreenAddress address, ScreenSenderMonitor senderMonitor)
        {
            // Same wrapping as the scan-board case, but uses the sender-card message type.
            _messageHub.SendMessage(new ScreenSenderMonitorMessage() { Address = address, Monitor = senderMonitor });
        }
        #endregion
    }
}
