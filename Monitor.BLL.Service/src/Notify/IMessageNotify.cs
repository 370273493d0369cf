using Monitor.BLL.Service.Alarm;
using Monitor.BLL.Service.Brightness;
using Monitor.BLL.Service.ScreenMonitor;
using Monitor.BLL.Service.SpotCheak;

namespace Monitor.BLL.Service.Notify
{
    /// <summary>
    /// General notify message kinds; Type_1 and Type_2 keep their declared order, so their integer
    /// values depend on it.
    /// </summary>
    public enum CommonMessageType
    {
        /// <summary>
        /// First general message kind.
        /// </summary>
        Type_1,
        /// <summary>
        /// Second general message kind.
        /// </summary>
        Type_2
    }

    /// <summary>
    /// 通知服务类公共成员，
    /// </summary>
    public interface IMessageNotify
    {
        /// <summary>
        /// 通知一个消息
        /// </summary>
        /// <param name="msg"></param>
        void NotifyMessage(CommonNotifyMessage msg);
    }


    /// <summary>
    /// 消息通知类，修改方法，尽量要注意实现类的，的兼容性，不要出现不同工程引用不同dll的问题
    /// </summary>
    public interface IScreenMonitorMessageNotify : IMessageNotify
    {
        /// <summary>
        /// 开始监控
        /// </summary>
        /// <param name="msg"></param>
        void NotifyMonitorStartMessage(StartReadMessage msg);
        /// <summary>
        /// 监控完成
        /// </summary>
        /// <param name="msg"></param>
        void NotifyMonitorReadComplateMessage(ReadComplateMessage msg);
        /// <summary>
        /// 单个屏幕开始监控
        /// </summary>
        /// <param name="msg"></param>
        void NotifyMonitorStartItemMessage(StartReadItemMessage msg);
        /// <summary>
        /// 单个屏幕监控完成
        /// </summary>
        /// <param name="msg"></param>
        void NotifyMonitorReadItemComplateMessage(ReadItemComplateMessage msg);





    }
}
