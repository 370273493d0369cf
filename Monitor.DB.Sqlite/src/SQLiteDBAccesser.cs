/*
 * Gives typed insert, update, delete and query access to one SQLite table per model type, over a
 * connection shared with every other accesser on the same database file. The constructor gets the
 * connection from the pool and creates the table if needed; writes and transactions lock on that
 * shared connection, so they are serialized across all accessers of one file.
 */
using Monitor.DB.Shared;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Monitor.DB.Sqlite
{
    public class SQLiteDBAccesser<TModel> : IDBAccesser<TModel> where TModel:new()
    {
        SQLiteConnection sqlite;
        public SQLiteDBAccesser() : this(SqliteDBConfig.GetDefaultDBFile<TModel>()) { }
        public SQLiteDBAccesser(string dbpath)
        {

            sqlite = SqliteConnectionPool.GetConnection(dbpath);
            try
            {
                // Any exception from table creation is caught and ignored, so construction still
                // completes.
                sqlite.CreateTable<TModel>();

            }
            catch { }
        }

        public bool Insert(List<TModel> models)
        {
            lock (sqlite)
            {
                // Rows go in inside one transaction; true only when every row was inserted, e.g. 3
                // models give 3.
                return sqlite.InsertAll(models,true) == models.Count();
            }
        }

        public bool Update(TModel model)
        {
            lock (sqlite)
            {
                return 1 == sqlite.Update(model);
            }

        }
        public bool Update(List<TModel> model)
        {
            lock (sqlite)
            {
                return model.Count == sqlite.UpdateAll(model,true);

            }
        }

        public int Delete(Expression<Func<TModel, bool>> where)
        {
            lock (sqlite)
            {
                return sqlite.Table<TModel>().Delete(where);
            }
        }

        public TModel GetModel(Expression<Func<TModel, bool>> where)
        {
            // No match gives default(TModel), null for class types.
            return sqlite.Table<TModel>().Where(where).FirstOrDefault();
        }

        public IEnumerable<TModel> GetModels(Expression<Func<TModel, bool>> where)
        {
            return sqlite.Table<TModel>().Where(where);
        }

        public bool RunTransaction(Action action)
        {
            lock (sqlite)
            {
                try
                {
                    // On an exception the transaction is rolled back and the exception reaches the
                    // caller, so false is never returned.
                    sqlite.RunInTransaction(action);

                    return true;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        public bool Insert(TModel model)
        {
            lock (sqlite)
            {
                return sqlite.Insert(model) == 1;
            }
        }
    }
}
