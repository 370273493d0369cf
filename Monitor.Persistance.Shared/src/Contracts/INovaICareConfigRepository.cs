using Monitor.BLL.Common;

namespace Monitor.Persistance.Shared.Contracts
{
    /// <summary>
    /// NovaICare配置仓储
    /// </summary>
    public interface INovaICareConfigRepository : IRepository<NovaICareConfig>
    {
    }
}
