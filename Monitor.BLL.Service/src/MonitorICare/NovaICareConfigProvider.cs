/*
 * Tagged with the "NovaICareConfig" mark that ConfigProviderFactory reads from
 * ConfigProviderAttribute. Reads the NovaICare configuration through an INovaICareConfigGet. When
 * ConfigChange is called, it republishes that configuration to subscribers of its change event.
 */
namespace MonitorICare
{
    using Monitor.BLL.Common;
    using Monitor.BLL.DefineConfig;
    using Monitor.BLL.Service.Config;
    using System.Collections.Generic;
    using System.Linq;
    using Monitor.BLL.Service.ConfigCenter;
    using Monitor.Ioc;

    [ConfigProvider("NovaICareConfig")]
    public class NovaICareConfigProvider : INovaICareConfigProvider
    {
        private INovaICareConfigGet _configGet;

        /// <summary>
        /// 配置改变事件
        /// </summary>
        public event System.EventHandler<NovaICareConfigChangeEventArgs> OnScreenMonitorConfigChanged;

        #region 初始化

        public NovaICareConfigProvider()
        {
            // With the parameterless constructor, the reader comes from the Ioc container; the
            // other constructor accepts it directly.
            _configGet = Ioc.Get<INovaICareConfigGet>();
        }

        public NovaICareConfigProvider(INovaICareConfigGet get)
        {
            _configGet = get;
        }
        #endregion

        #region INovaICareConfigProvider 成员
        /// <summary>
        /// 配置改变时调用
        /// </summary>
        public void ConfigChange(object tocken)
        {
            // With no subscribers, nothing is raised and GetConfigs is never called.
            if (this.OnScreenMonitorConfigChanged != null)
            {
                // GetConfigs returns either null or a one-element list, so ?.First() yields that
                // config or null and never meets an empty list.
                this.OnScreenMonitorConfigChanged(this, new NovaICareConfigChangeEventArgs()
                {
                    NovaConfig = this.GetConfigs()?.First()
                });
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when there is no reader or the reader returns null. A
        /// non-null result always holds exactly one config.
        /// </summary>
        public List<NovaICareConfig> GetConfigs()
        {
            if (null != _configGet)
            {
                var config = _configGet.GetNovaCareConfig();
                if(null!= config)
                {
                    return new List<NovaICareConfig>() { config };
                }
            }
            return null;
        }
        #endregion
    }
}
