/*
 * Notification payloads for screen reads, each carrying the screen's ScreenAddress from the base
 * class: start and completion of a whole read, and of one item picked by sender, port and content
 * index, whose completion also reports success.
 */
using Monitor.BLL.Common;

namespace Monitor.BLL.Service.Notify
{
    public class BaseScreenMonitorMessage
    {
        public ScreenAddress Address { get; set; }
    }

    public class StartReadMessage : BaseScreenMonitorMessage
    {


    }

    public class ReadComplateMessage : BaseScreenMonitorMessage
    {
    }
    /// <summary>
    /// 开始检测某个卡上某个端口、某内容的信息
    /// </summary>
    public class StartReadItemMessage : BaseScreenMonitorMessage
    {
        public int SenderIndex { get; set; }

        public int PortIndex { get; set; }

        public int ContentIndex { get; set; }

    }
    /// <summary>
    /// 完成检测某个卡上某个端口、某内容的信息
    /// </summary>
    public class ReadItemComplateMessage : BaseScreenMonitorMessage
    {
        public int SenderIndex { get; set; }

        public int PortIndex { get; set; }

        public int ContentIndex { get; set; }

        /// <summary>
        /// Defaults to false, so an unset flag reads as failure.
        /// </summary>
        public bool IsSucess { get; set; }
    }
}
