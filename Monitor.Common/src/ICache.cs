namespace Monitor.Common
{
    /// <summary>
    /// 所有的缓存管理器共性的方法接口
    /// </summary>
    public interface ICache<T> where T : CacheItem
    {
        #region 缓存功能

        /// <summary>
        /// 获取指定键的值
        /// </summary>
        /// <param name="key">缓存键</param>
        /// <returns></returns>
        T GetItem(string key);

        /// <summary>
        /// 添加(更新)缓存值
        /// </summary>
        void PutItem(T item);
        /// <summary>
        /// 删除指定键的属性
        /// </summary>
        void DeleteItem(T item);
        /// <summary>
        /// 清除缓存
        /// </summary>
        void Clear();
        #endregion
    }
}
