using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;

namespace Monitor.BLL.Service.AlarmNotify
{
    /// <summary>
    /// 邮件配置提供接口
    /// </summary>
    public interface IEmailConfigProvider : IConfigProvider<EmailConfig, EmailConfigChangeArgs>
    {
    }
}
