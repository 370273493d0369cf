/*
 * Keeps items in a concurrent dictionary keyed by their Key string, so several threads can read
 * and write without an outer lock. PutItem replaces any entry with the same key, GetItem returns
 * null when the key is absent, and CacheItem carries the key and a timestamp and can copy both
 * into a new instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.Common
{
    public class CacheManager<T> where T : CacheItem
    {
        private ConcurrentDictionary<string, T> _cacheMap = new ConcurrentDictionary<string, T>();

        public T GetItem(string key)
        {
            T info = default(T);
            // If another thread removes the key between these two lookups, TryGetValue leaves info
            // at its default, so the method still returns null instead of throwing.
            if (_cacheMap.ContainsKey(key))
            {
                _cacheMap.TryGetValue(key, out info);
            }
            return info;
        }

        public List<T> GetItems()
        {
            return _cacheMap.Values.ToList();
        }

        public void PutItem(T item)
        {
            this._cacheMap.AddOrUpdate(item.Key, item, (key, value) =>
            {
                return item;
            });
        }

        public void DeleteItem(T item)
        {
            T info = default(T);
            _cacheMap.TryRemove(item.Key, out info);
        }
        public void Clear()
        {
            _cacheMap.Clear();
        }
    }

    public class CacheItem : ICloneable
    {
        public string Key { get; set; }
        public DateTime Time { get; set; }
        public virtual object Clone()
        {
            return new CacheItem()
            {
                Key = Key,
                Time = Time
            };
        }
    }
}
