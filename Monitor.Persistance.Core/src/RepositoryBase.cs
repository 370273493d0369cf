/*
 * Gives each repository a data context and shared screen lookups against the ScreenInfo table.
 */
using Monitor.BLL.Common;
using Monitor.DB.Shared;
using Monitor.DB.Sqlite;
using Monitor.Persistance.Shared;
using System.Collections.Generic;

namespace Monitor.Persistance.Core
{
    public class RepositoryBase : IRepository
    {
        private DBContextBase context;
        public DBContextBase Context
        {
            get
            {
                // The context is created lazily on first access, so one assigned through the
                // setter beforehand replaces the SQLite default.
                if (context == null)
                {
                    context = new SQLiteDBContext();
                }
                return context;
            }
            set
            {
                context = value;
            }
        }


        protected T_ScreenInfo GetRawScreen(ScreenAddress address)
        {
            // Matches by SN alone, not by the DB key.
            return Context.ScreenInfo.GetModel(sc => sc.SN == address.SN);
        }

        protected IEnumerable<T_ScreenInfo> GetRawScreens()
        {
            return Context.ScreenInfo.GetModels(a => true);
        }
    }
}
