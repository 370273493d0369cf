using Monitor.BLL.Service.Alarm;
using Monitor.BLL.Service.ScreenMonitor;

namespace Monitor.BLL.Service.Notify
{
    /// <summary>
    /// 屏幕服务消息接收
    /// </summary>
    /// 注意，此接口的相关定义都应在 Monitor.BLL.Service 工程内的 Message目录下进行定义
    internal interface IScreenMessageReceiver
    {
        /// <summary>
        /// 发送卡上线消息类
        /// </summary>
        /// <param name="msg"></param>
        void ReceiveSenderOnLineMessage(SenderOnLineMessage msg);

        /// <summary>
        /// 发送卡下线消息类
        /// </summary>
        /// <param name="msg"></param>
        void ReceiveSenderOffLineMessage(SenderOffLineMessage msg);

        /// <summary>
        /// 屏幕单次读取完成消息
        /// </summary>
        /// <param name="msg"></param>
        void ReceiveScreenComplateMessage(ScreenReadComplateMessage msg);

        /// <summary>
        /// 受到数据库发生了变化的消息
        /// </summary>
        /// <param name="msg"></param>
        void ReceiveReduChangeMessage(ScreenReduChangeMessage msg);
    }
}
