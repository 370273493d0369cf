/*
 * Exercises the SQLite data context that the monitor back end stores its models in. One test runs
 * single-row inserts, updates, lookups and deletes on screen and alarm rows; the other runs list
 * writes and a transaction that throws on sender-monitor rows. Each test first creates the monitor
 * folder, where the database files are kept, and keys its rows by a fresh GUID so rows from
 * earlier runs don't match its queries.
 */
using System;
using System.IO;
using System.Linq;
using Monitor.Common;
using Monitor.DB.Shared;
using Monitor.DB.Sqlite;
using Xunit;

namespace Embedded.Tests
{
    public class StorageTests
    {
        [Fact]
        public void ContextStoresUpdatesQueriesAndDeletesModels()
        {
            Directory.CreateDirectory(PathHelper.MonitorPath);
            var context = new SQLiteDBContext();
            // Building the context alone is enough to create the database file.
            Assert.True(File.Exists(SqliteDBConfig.GetDefaultDBFile<T_ScreenInfo>()));
            Assert.Equal(Path.Combine(PathHelper.MonitorPath, "NewmonitorData.DB"), SqliteDBConfig.GetDefaultDBFile<T_ScreenSenderMonitor>());

            string sn = Guid.NewGuid().ToString("N");
            Assert.True(context.ScreenInfo.Insert(new T_ScreenInfo { SN = sn, Name = "Screen1", Com = "COM3" }));
            var stored = context.ScreenInfo.GetModel(m => m.SN == sn);
            Assert.Equal("COM3", stored.Com);

            stored.Name = "Renamed";
            Assert.True(context.ScreenInfo.Update(stored));
            Assert.Equal("Renamed", context.ScreenInfo.GetModel(m => m.SN == sn).Name);

            string key = Guid.NewGuid().ToString("N");
            Assert.True(context.AlarmConfig.Insert(new T_AlarmConfig { ScreenKey = key, AlarmEnable = true }));
            // A new object that carries only the key replaces the stored flag, so Update finds its
            // row by the screen key.
            Assert.True(context.AlarmConfig.Update(new T_AlarmConfig { ScreenKey = key, AlarmEnable = false }));
            Assert.False(context.AlarmConfig.GetModel(m => m.ScreenKey == key).AlarmEnable);
            // the screen key is the primary key: a second row for one screen is refused
            Assert.ThrowsAny<Exception>(() => context.AlarmConfig.Insert(new T_AlarmConfig { ScreenKey = key }));

            // Delete returns how many rows it removed, here the one screen.
            Assert.Equal(1, context.ScreenInfo.Delete(m => m.SN == sn));
            Assert.Null(context.ScreenInfo.GetModel(m => m.SN == sn));
            Assert.Empty(context.ScreenInfo.GetModels(m => m.SN == sn).ToList());
        }

        [Fact]
        public void BatchWritesAndTransactionsKeepEveryRow()
        {
            Directory.CreateDirectory(PathHelper.MonitorPath);
            var accesser = new SQLiteDBContext().ScreenSenderMonitor;
            string key = Guid.NewGuid().ToString("N");
            // One call writes three rows, with sender indexes 0, 1 and 2.
            Assert.True(accesser.Insert(Enumerable.Range(0, 3).Select(i => new T_ScreenSenderMonitor { ScreenKey = key, SenderIndex = (byte)i }).ToList()));
            var rows = accesser.GetModels(m => m.ScreenKey == key).ToList();
            Assert.Equal(3, rows.Count);
            rows.ForEach(r => r.SenderCom = "COM9");
            Assert.True(accesser.Update(rows));
            // The action's delete is undone when it throws, and the exception still reaches the
            // caller.
            Assert.Throws<InvalidOperationException>(() => accesser.RunTransaction(() =>
            {
                accesser.Delete(m => m.ScreenKey == key);
                throw new InvalidOperationException();
            }));
            Assert.All(accesser.GetModels(m => m.ScreenKey == key).ToList(), r => Assert.Equal("COM9", r.SenderCom));
            // Assert.All passes on an empty list, so this count of 3 is what proves the rows
            // survived.
            Assert.Equal(3, accesser.Delete(m => m.ScreenKey == key));
        }
    }
}
