/*
 * Caches one SQLite connection per database path string for the whole process, creating it under a
 * lock on first request.
 */
using SQLite;
using System.Collections.Generic;
using System.IO;

namespace Monitor.DB.Sqlite
{
    public class SqliteConnectionPool
    {
        static Dictionary<string, SQLiteConnection> connectionDic = new Dictionary<string, SQLiteConnection>();
        static object lockObj = new object();

        public static SQLiteConnection GetConnection(string dbpath)
        {
            lock (lockObj)
            {
                // The key is the path as passed, so one file spelled with different separators
                // gets separate connections.
                if (!connectionDic.ContainsKey(dbpath))
                {
                    // the native library sees the path as given, so Windows separators are mapped here
                    connectionDic.Add(dbpath, new SQLiteConnection(dbpath.Replace('\\', Path.DirectorySeparatorChar),true));
                }
            }
            return connectionDic[dbpath];
        }
    }
}
