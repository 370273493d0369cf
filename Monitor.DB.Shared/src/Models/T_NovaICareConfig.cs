/*
 * Database row for the NovaICare connection settings.
 */
namespace Monitor.DB.Shared.Models
{
    /// <summary>
    /// NovaICare配置，全系统一份
    /// </summary>
    public class T_NovaICareConfig : DBModel
    {
        public string Key { get; set; }
        public bool EnableICare { get; set; }
        public string NovaICareAddress { get; set; }
        public bool IsEnableHttps { get; set; }
        public int SynchronizePeriod { get; set; }
    }
}
