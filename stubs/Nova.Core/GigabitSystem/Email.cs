// Stand-in for the maker's e-mail notification (Nova.LCT.GigabitSystem.Common): the mail settings
// file, the message, and the sender that mails it through the configured SMTP server and logs it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Xml.Serialization;

namespace Nova.LCT.GigabitSystem.Common
{
    public partial class EmailReceiveInfo
    {
        public string Name { get; set; }
        public string EmailAddr { get; set; }
    }

    [Serializable]
    public partial class EMailNotifyConfig
    {
        /// <summary>Who the mails say they come from (the site name).</summary>
        public string EmailSendSource { get; set; }
        public string SmtpServer { get; set; }
        public int SmtpPort { get; set; }
        public string SenderAddr { get; set; }
        public string SenderPassword { get; set; }
        public List<EmailReceiveInfo> ReceiveInfoList { get; set; }

        public EMailNotifyConfig()
        {
            ReceiveInfoList = new List<EmailReceiveInfo>();
            SmtpPort = 25;
        }
    }

    [Serializable]
    public partial class NotifyContent
    {
        public string MsgID { get; set; }
        public string MsgTitle { get; set; }
        public string MsgContent { get; set; }
        public string MsgDate { get; set; }
        public string Receiver { get; set; }
        public string ScreenName { get; set; }
        public NotifyState NotifyState { get; set; }
    }

    public static class EmailNotifyConfigFile
    {
        /// <summary>The saved settings, or empty settings when there is no (readable) file.</summary>
        public static EMailNotifyConfig LoadEMailSettingConfigFile(string fileName)
        {
            try
            {
                using (FileStream stream = File.OpenRead(fileName))
                {
                    return (EMailNotifyConfig)new XmlSerializer(typeof(EMailNotifyConfig)).Deserialize(stream);
                }
            }
            catch (Exception)
            {
                return new EMailNotifyConfig();
            }
        }
    }

    public partial class EMailSendError : IDisposable
    {
        private readonly EMailNotifyConfig _config;
        private SmtpClient _client;

        /// <param name="isOk">Whether the settings name a server, a sender and receivers.</param>
        public EMailSendError(EMailNotifyConfig config, out bool isOk)
        {
            _config = config ?? new EMailNotifyConfig();
            isOk = !string.IsNullOrEmpty(_config.SmtpServer) && !string.IsNullOrEmpty(_config.SenderAddr) && _config.ReceiveInfoList.Count > 0;
            if (isOk)
            {
                _client = new SmtpClient(_config.SmtpServer, _config.SmtpPort)
                {
                    Credentials = new NetworkCredential(_config.SenderAddr, _config.SenderPassword)
                };
            }
        }

        /// <summary>Mails the notice to every receiver and appends it, with the outcome, to the log file.</summary>
        public bool SendErrorNotify(NotifyContent content, string logFileName)
        {
            bool sent = false;
            if (_client != null)
            {
                try
                {
                    var mail = new MailMessage { From = new MailAddress(_config.SenderAddr), Subject = content.MsgTitle, Body = content.MsgContent };
                    foreach (EmailReceiveInfo receiver in _config.ReceiveInfoList)
                    {
                        mail.To.Add(new MailAddress(receiver.EmailAddr, receiver.Name));
                    }
                    _client.Send(mail);
                    sent = true;
                }
                catch (Exception)
                {
                }
            }
            try
            {
                List<NotifyContent> log = new List<NotifyContent>();
                var serializer = new XmlSerializer(typeof(List<NotifyContent>));
                if (File.Exists(logFileName))
                {
                    using (FileStream stream = File.OpenRead(logFileName))
                    {
                        log = (List<NotifyContent>)serializer.Deserialize(stream);
                    }
                }
                log.Add(content);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(logFileName)));
                using (FileStream stream = File.Create(logFileName))
                {
                    serializer.Serialize(stream, log);
                }
            }
            catch (Exception)
            {
            }
            return sent;
        }

        public void Dispose()
        {
            if (_client != null)
            {
                _client.Dispose();
                _client = null;
            }
        }
    }
}
