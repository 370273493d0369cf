/*
 * Event data that carries the NovaICare configuration when NovaICareConfigProvider raises its
 * change event, on top of what ConfigChangeEventArgs provides.
 */
namespace MonitorICare
{
    using Monitor.BLL.Common;
    using Monitor.BLL.DefineConfig;
    using Monitor.BLL.Service.Config;

    public class NovaICareConfigChangeEventArgs : ConfigChangeEventArgs
    {
        /// <summary>
        /// NovaICare配置
        /// </summary>
        public NovaICareConfig NovaConfig
        {
            get;
            set;
        }
    }
}
