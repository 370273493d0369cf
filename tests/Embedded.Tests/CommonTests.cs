/*
 * Exercises shared monitor helpers: a log factory writing to a per-user log file, two key-based
 * caches, a background queue that feeds a worker delegate, and extension methods for comparing
 * lists and round-tripping JSON. Each fact builds its own objects. Only the log file on disk is
 * shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Log4NetLibrary;
using Monitor.Common;
using Xunit;

namespace Embedded.Tests
{
    public class CommonTests
    {
        [Fact]
        public void LogFactoryWritesTheLogFile()
        {
            // A fresh marker on each run stops text from an earlier run's log from satisfying the
            // assert.
            string marker = Guid.NewGuid().ToString("N");
            new LogFactory().CreateLog("Tests").Error(marker);
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "SyveTra 2012", "Config", "Monitoring", "Log", "MonitorManager.log");
            // The flush waits up to 1000 ms so that buffered appenders write before the file is
            // read.
            log4net.LogManager.Flush(1000);
            // FileShare.ReadWrite lets this read open the file while the logger still holds it for
            // writing.
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                Assert.Contains(marker, reader.ReadToEnd());
        }

        [Fact]
        public void CacheManagerReplacesAndDeletesByKey()
        {
            var cache = new CacheManager<CacheItem>();
            cache.PutItem(new CacheItem { Key = "a", Time = new DateTime(2020, 1, 1) });
            // The second put uses the same key "a", so the 2021 entry is expected to replace the
            // first and leave a single item.
            cache.PutItem(new CacheItem { Key = "a", Time = new DateTime(2021, 1, 1) });
            Assert.Equal(2021, cache.GetItem("a").Time.Year);
            Assert.Single(cache.GetItems());
            // Deletion is expected to match by key alone, because this item carries no Time.
            cache.DeleteItem(new CacheItem { Key = "a" });
            Assert.Null(cache.GetItem("a"));
        }

        [Fact]
        public void HttpRuntimeCacheKeepsItemsUntilTheyExpire()
        {
            var cache = new HttpRuntimeCache<CacheItem>();
            cache.PutItem(new CacheItem { Key = "kept" });
            // The 2500 ms sleep below expects the lifetime given by the second argument to run
            // out, while the item put without one stays.
            cache.PutItem(new CacheItem { Key = "short" }, 1);
            Assert.NotNull(cache.GetItem("kept"));
            Assert.NotNull(cache.GetItem("short"));
            Thread.Sleep(2500);
            Assert.Null(cache.GetItem("short"));
            Assert.NotNull(cache.GetItem("kept"));
            cache.Clear();
            Assert.Null(cache.GetItem("kept"));
        }

        [Fact]
        public void CycleQueueHandsEveryItemToTheWorkerInOrder()
        {
            var got = new List<int>();
            var done = new ManualResetEvent(false);
            using (var queue = new CycleQueue<object>())
            {
                queue.WorkMethod += o => { got.Add((int)o); if (got.Count == 3) done.Set(); };
                queue.EnqueueItem(1);
                // The null is expected to be skipped. Casting it to int in the worker would throw,
                // and the final list holds only 1, 2 and 3.
                queue.EnqueueItem(null);
                queue.EnqueueItem(2);
                queue.EnqueueItem(3);
                // The worker runs on another thread and sets done when the third item arrives. The
                // 5000 ms bound stops a hung queue from blocking the test forever.
                Assert.True(done.WaitOne(5000));
            }
            Assert.Equal(new[] { 1, 2, 3 }, got);
        }

        [Fact]
        public void ListAndObjectExpansions()
        {
            Assert.True(new List<int> { 1, 2, 2 }.EqualItem(new List<int> { 2, 1, 2 }));
            Assert.False(new List<int> { 1, 2, 2 }.EqualItem(new List<int> { 1, 1, 2 }));
            // Two empty lists are expected to compare unequal rather than equal.
            Assert.False(new List<int>().EqualItem(new List<int>()));
            Assert.False(((List<int>)null).IsListValid());

            string json = new CacheItem { Key = "k" }.ToJson();
            Assert.Equal("k", json.ToObject<CacheItem>().Key);
            // Malformed JSON is expected to give null instead of throwing.
            Assert.Null("{not json".ToObject<CacheItem>());
        }
    }
}
