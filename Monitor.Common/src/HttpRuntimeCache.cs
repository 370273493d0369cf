/*
 * Stores CacheItem objects in the process-wide ASP.NET HttpRuntime.Cache. Each key is prefixed
 * with the type name, the tick count at construction and "#", so separate instances do not
 * overwrite each other's entries. GetItem, PutItem and DeleteItem work on that one prefixed key.
 * GetItems and Clear instead scan the whole cache for keys that start with the bare type name, so
 * they also reach entries made by other instances of the same T.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Web.Caching;
using System.Web;

namespace Monitor.Common
{
    public class HttpRuntimeCache<T> where T : CacheItem
    {
        private readonly string KeyAddTonke;
        private readonly string SpTonke = "#";
        public HttpRuntimeCache()
        {
            string className = typeof(T).Name;
            // Example: for a type named Foo built at tick 123, the prefix is "Foo123#", and an
            // item keyed "A" is stored under "Foo123#A".
            KeyAddTonke = className + DateTime.Now.Ticks.ToString() + SpTonke;
        }
        private string GetCacheKey(string key)
        {
            return KeyAddTonke + key;
        }

        public T GetItem(string key)
        {
            return HttpRuntime.Cache.Get(GetCacheKey(key)) as T;
        }

        public List<T> GetItems()
        {
            List<T> items = new List<T>();
            string className = typeof(T).Name;
            IDictionaryEnumerator dle = HttpRuntime.Cache.GetEnumerator();
            while (dle.MoveNext())
            {
                if (dle.Key.ToString().StartsWith(className))
                {
                    items.Add(dle.Value as T);
                }
            }
            return items;
        }

        public void PutItem(T item)
        {
            var key = GetCacheKey(item.Key);
            // An existing entry is replaced through the indexer, and a new one is inserted without
            // an expiration.
            if (HttpRuntime.Cache.Get(key) != null)
            {
                HttpRuntime.Cache[key] = item;
            }
            else
            {
                HttpRuntime.Cache.Insert(key, item);
            }
        }

        /// <summary>
        /// Only a newly inserted entry gets an absolute expiry of timeout seconds (default 150) and
        /// high priority; an existing key is overwritten through the indexer without that expiry.
        /// </summary>
        public void PutItem(T item, int timeout = 150)
        {
            var key = GetCacheKey(item.Key);
            if (HttpRuntime.Cache.Get(key) != null)
            {
                HttpRuntime.Cache[key] = item;
            }
            else
            {
                HttpRuntime.Cache.Insert(GetCacheKey(item.Key), item,
                    null, DateTime.UtcNow.AddSeconds(timeout), TimeSpan.Zero, CacheItemPriority.High, null);
            }
        }

        public void DeleteItem(T item)
        {
            HttpRuntime.Cache.Remove(GetCacheKey(item.Key));
        }

        public void Clear()
        {
            string className = typeof(T).Name;
            Cache cache = HttpRuntime.Cache;
            IDictionaryEnumerator dle = cache.GetEnumerator();
            while (dle.MoveNext())
            {
                // Matching uses only the type name, not this instance's full prefix.
                if (dle.Key.ToString().StartsWith(className))
                {
                    cache.Remove(dle.Key.ToString());
                }
            }
        }
    }
}
