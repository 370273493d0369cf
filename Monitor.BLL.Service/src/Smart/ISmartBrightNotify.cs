/*
 * Extends IMessageNotify with three smart-brightness notifications: brightness read results, set
 * results and config messages, each with its own message type.
 */
using Monitor.BLL.Service.Notify;

namespace Monitor.BLL.Service.Smart
{
    /// <summary>
    /// 智能亮度消息通知类
    /// </summary>
    public interface ISmartBrightNotify : IMessageNotify
    {
        void NotifyReadBrightResultMessage(ReadBrightResultMessage message);
        void NotifySmartBrightResultMessage(SetBrightResultMessage message);
        void NotifySmartBrightConfigMessage(SmartBrightConfigMessage message);

    }
}
