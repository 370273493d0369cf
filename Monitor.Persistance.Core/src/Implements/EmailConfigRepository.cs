/*
 * Repository for the email configuration; it only names Context.EmailConfig as the table the
 * SingleConfigRepository base works on.
 */
using Monitor.BLL.Common;
using Monitor.DB.Shared;
using Monitor.DB.Shared.Models;
using Monitor.Persistance.Shared.Contracts;

namespace Monitor.Persistance.Core.Implements
{
    public class EmailConfigRepository : SingleConfigRepository<EmailConfig, T_EmailConfig>, IEmailConfigRepository
    {
        protected override IDBAccesser<T_EmailConfig> Table
        {
            get { return Context.EmailConfig; }
        }
    }
}
