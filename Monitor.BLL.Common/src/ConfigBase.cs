/*
 * Base for configuration classes stored as CacheItem. Its CompareTo returns 1 for any argument,
 * including null and itself.
 */
using System;
using Monitor.Common;

namespace Monitor.BLL.Common
{
    /// <summary>
    /// 配置基类
    /// </summary>
    public class ConfigBase : CacheItem, IComparable
    {
        #region IComparable 接口实现

        public virtual int CompareTo(object obj)
        {
            return 1;
        }

        #endregion IComparable 接口实现
    }
}
