using Monitor.Common;

namespace Monitor.BLL.Common
{
    /// <summary>
    /// NovaICare配置
    /// </summary>
    public class NovaICareConfig : ConfigBase
    {

        /// <summary>
        /// 使能ICare
        /// </summary>
        public bool EnableICare { get; set; }

        /// <summary>
        /// NovaICare 服务器
        /// </summary>
        public string NovaICareAddress { get; set; }

        /// <summary>
        /// 是否使能Https方式传输
        /// </summary>
        public bool IsEnableHttps { get; set; }

        /// <summary>
        /// 同步时间
        /// </summary>
        public int SynchronizePeriod { get; set; }
    }
}
