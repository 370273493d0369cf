using System;
using System.Collections.Generic;
using Monitor.Common;

namespace Monitor.BLL.Common
{
    /// <summary>
    /// 邮件系统配置信息
    /// </summary>
    public class EmailConfig : ConfigBase
    {

        /// <summary>
        ///  是否使能系统邮件通知
        /// </summary>
        public bool EnableNotify { get; set; }

        /// <summary>
        ///  发送邮件失败最大尝试次数
        /// </summary>
        public int MaxErrorCount { get; set; }

        /// <summary>
        /// 是否使能报警恢复邮箱通知
        /// </summary>
        public bool EnableResumeNotify { get; set; }

        /// <summary>
        /// 是否使能系统状态邮箱通知
        /// </summary>
        public bool EnableSystemStateNotify { get; set; }
        /// <summary>
        ///  发送系统状态的时间点
        /// </summary>
        public CycleConfig SendSystemTime { get; set; }

        /// <summary>
        ///  Smtp 服务器列表
        /// </summary>
        public List<SmtpServerConfig> SmtpServers { get; set; }

        /// <summary>
        ///  Pop3 服务器列表
        /// </summary>
        public List<Pop3ServerConfig> Pop3Servers { get; set; }

        /// <summary>
        ///  NovaCare 服务器列表
        /// </summary>
        public List<NovaCareEmailConfig> NovaCareEmarlServers { get; set; }

        /// <summary>
        /// 收件人地址
        /// </summary>
        public List<ReceiverAddress> Receivers { get; set; }

        /// <summary>
        /// 邮件主题名
        /// </summary>
        public string EmailTitle { get; set; }
    }

    /// <summary>
    /// Smtp 服务器配置信息
    /// </summary>
    public class SmtpServerConfig
    {
        /// <summary>
        /// Smtp 发件人地址
        /// </summary>
        public string EmailFrom { get; set; }

        /// <summary>
        /// Smtp 服务器地址
        /// </summary>
        public string SmtpAddress { get; set; }

        /// <summary>
        /// Smtp 服务器端口
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Smtp 密码
        /// </summary>
        public string PassWord { get; set; }

        /// <summary>
        /// 是否使能ssl  一般选择TLS加密方式
        /// </summary>
        public bool IsSslEnable { get; set; }
    }

    /// <summary>
    /// Pop3 服务器配置
    /// </summary>
    public class Pop3ServerConfig
    {
        /// <summary>
        /// Pop3 发件人地址
        /// </summary>
        public string EmailFrom { get; set; }

        /// <summary>
        /// Pop3 服务器地址
        /// </summary>
        public string Pop3Address { get; set; }

        /// <summary>
        /// Pop3 服务器端口
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Pop3 密码
        /// </summary>
        public string PassWord { get; set; }

        /// <summary>
        /// 是否使能ssl  一般选择TLS加密方式
        /// </summary>
        public bool IsSslEnable { get; set; }
    }

    /// <summary>
    /// NovaCare 邮件服务器配置
    /// </summary>
    public class NovaCareEmailConfig
    {
        /// <summary>
        /// NovaCare 服务器地址
        /// </summary>
        public string HostAddress { get; set; }
    }

    /// <summary>
    /// 收件人地址
    /// </summary>
    public class ReceiverAddress
    {
        /// <summary>
        /// 收件人姓名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 收件人邮箱地址
        /// </summary>
        public string EmailAddress { get; set; }
    }

    /// <summary>
    /// 系统状态通知时间
    /// </summary>
    public class EmailSystemStateTime
    {
        /// <summary>
        /// 每天，每周或者没月
        /// </summary>
        public EmailTimeModel TimeModel { get; set; }

        /// <summary>
        /// 每周发送的
        /// </summary>
        public DayOfWeek SendMailWeek { get; set; }

        /// <summary>
        /// 每月发一般是每月一号
        /// </summary>
        public int SendMailDayOfMonth { get; set; }

        /// <summary>
        /// 发送的具体时间
        /// </summary>
        public DateTime SendMailTime { get; set; }
    }
}
