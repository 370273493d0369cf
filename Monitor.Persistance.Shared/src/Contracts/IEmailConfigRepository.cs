using Monitor.BLL.Common;

namespace Monitor.Persistance.Shared.Contracts
{
    /// <summary>
    /// 系统邮件配置仓储
    /// </summary>
    public interface IEmailConfigRepository : IRepository<EmailConfig>
    {
    }
}
