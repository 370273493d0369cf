/*
 * Repository for the NovaICare configuration; it only names Context.NovaICareConfig as the table
 * the SingleConfigRepository base works on.
 */
using Monitor.BLL.Common;
using Monitor.DB.Shared;
using Monitor.DB.Shared.Models;
using Monitor.Persistance.Shared.Contracts;

namespace Monitor.Persistance.Core.Implements
{
    public class NovaICareConfigRepository : SingleConfigRepository<NovaICareConfig, T_NovaICareConfig>, INovaICareConfigRepository
    {
        protected override IDBAccesser<T_NovaICareConfig> Table
        {
            get { return Context.NovaICareConfig; }
        }
    }
}
