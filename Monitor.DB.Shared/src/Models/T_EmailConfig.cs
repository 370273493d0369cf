/*
 * Database row for the email notification settings. List-like settings are stored as serialized
 * strings.
 */
namespace Monitor.DB.Shared.Models
{
    /// <summary>
    /// 系统邮件配置，全系统一份
    /// </summary>
    public class T_EmailConfig : DBModel
    {
        public string Key { get; set; }
        public bool EnableNotify { get; set; }
        public int MaxErrorCount { get; set; }
        public bool EnableResumeNotify { get; set; }
        public bool EnableSystemStateNotify { get; set; }
        /// <summary>
        /// 发送系统状态的时间点（序列化）
        /// </summary>
        public string SendSystemTimeStr { get; set; }
        /// <summary>
        /// Smtp、Pop3、NovaCare 服务器和收件人列表（序列化）
        /// </summary>
        public string SmtpServersStr { get; set; }
        public string Pop3ServersStr { get; set; }
        public string NovaCareEmarlServersStr { get; set; }
        public string ReceiversStr { get; set; }
        public string EmailTitle { get; set; }
    }
}
