/*
 * Pairs a master sender and port index with the slave sender and port that back it.
 */
namespace Monitor.View.Models
{
    /// <summary>
    /// 发送卡端口的冗余（备份）关系
    /// </summary>
    public class SenderRudeInfo
    {
        public int MasterSenderIndex { get; set; }
        public int MasterPortIndex { get; set; }
        public int SlaveSenderIndex { get; set; }
        public int SlavePortIndex { get; set; }
    }
}
