/*
 * Data holder for a notification: source and target strings, a CommonMessageType and text content,
 * with no behaviour.
 */
using Monitor.BLL.Common;

namespace Monitor.BLL.Service.Notify
{
    /// <summary>
    /// 消息通知改变
    /// </summary>
    public class CommonNotifyMessage
    {
        public string Source { get; set; }
        public string Target { get; set; }

        public CommonMessageType MessageType { get; set; }

        public string MessageContent { get; set; }

    }
}
