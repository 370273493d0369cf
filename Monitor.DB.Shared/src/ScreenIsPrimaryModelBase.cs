/*
 * Base row for tables that hold one row per screen, where ScreenKey is the primary key and
 * UpdateDate is stamped at construction.
 */
using SQLite;
using System;

namespace Monitor.DB.Shared
{
    /// <summary>
    /// screenkey是主键。屏是主键的ScreenKey都是相同的
    /// </summary>
    public class ScreenIsPrimaryModelBase
    {
        /// <summary>
        /// Not auto-incremented, so callers must set ScreenKey. A second insert with the same key
        /// breaks the primary key constraint.
        /// </summary>
        [SQLite.PrimaryKey]
        public string ScreenKey { get; set; }
        public DateTime UpdateDate { get; set; }

        public ScreenIsPrimaryModelBase()
        {
            UpdateDate = DateTime.Now;
        }
    }
}
