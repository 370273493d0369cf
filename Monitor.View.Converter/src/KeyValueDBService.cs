/*
 * Stores interface settings as JSON strings in the monitoring database's key-value table: Get
 * deserializes the stored string into the requested type, and Save serializes the value and
 * overwrites the key.
 */
using Monitor.BLL.Service;
using Monitor.View.Core;
using Newtonsoft.Json;

namespace Monitor.View.Converter
{
    /// <summary>
    /// 界面的键值配置（温标、当前ICare节点、首页页签等），以JSON存在监控数据库的键值表中
    /// </summary>
    public class KeyValueDBService
    {
        private IMonitorDBService dbService = ViewContext.IocContext.GetService<IMonitorDBService>();

        /// <summary>
        /// 取值，没有保存过时为类型默认值
        /// </summary>
        public T Get<T>(string key)
        {
            string value = dbService.GetKeyValue(key);
            // A null stored value maps to default(T), for example null for a list or the zero
            // value for an enum.
            if (value == null)
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(value);
        }

        /// <summary>
        /// 保存值，替换原有值
        /// </summary>
        public bool Save<T>(string key, T value)
        {
            return dbService.SetKeyValue(key, JsonConvert.SerializeObject(value));
        }
    }
}
