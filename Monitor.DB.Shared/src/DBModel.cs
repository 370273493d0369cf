/*
 * Base row for tables keyed by an auto-incremented integer Id, with UpdateDate stamped at
 * construction.
 */
using SQLite;
using System;

namespace Monitor.DB.Shared
{
    public class DBModel
    {
        [SQLite.PrimaryKey,SQLite.AutoIncrement]
        public int Id { get; set; }
        public DateTime UpdateDate { get; set; }

        public DBModel() {
            // DateTime.Now is local time, so stored dates follow the machine's time zone.
            UpdateDate = DateTime.Now;
        }
    }
}
