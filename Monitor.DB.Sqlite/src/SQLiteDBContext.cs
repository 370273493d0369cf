/*
 * Hands out a new SQLite accesser per request, bound to its model's default database file.
 */
using Monitor.DB.Shared;
using SQLite;

namespace Monitor.DB.Sqlite
{
    public class SQLiteDBContext : DBContextBase
    {
        public override IDBAccesser<TModel> GetAccesser<TModel>()
        {
            return new SQLiteDBAccesser<TModel>();
        }
    }
}
