/*
 * Config provider registered under the mark MonitorReadTypeConfigToken that hands out monitor
 * read-type configs and signals when they change. Configs come from an IMonitorReadTypeConfigGet
 * resolved from the container in the constructor, and ConfigChange raises
 * OnScreenMonitorConfigChanged.
 */
using System;
using System.Collections.Generic;



using Monitor.BLL.Service.Message;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Common;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.Ioc;

namespace Monitor.BLL.Service.MonitorConfig
{
    public class MonitorReadTypeConfigEventArgs : ConfigChangeEventArgs
    {
    }

    /// <summary>
    /// 生成侦听配置信息的类
    /// </summary>
    [ConfigProvider("MonitorReadTypeConfigToken")]
    public class MonitorConfigProvider : IMonitorConfigProvider, IConfigProvider<MonitorReadTypeConfig, MonitorReadTypeConfigEventArgs>, IConfigProvider, IConfigChangeTrigger
    {
        public event EventHandler<MonitorReadTypeConfigEventArgs> OnScreenMonitorConfigChanged;

        private IMonitorReadTypeConfigGet _monitorReadTypeConfigGet;

        public MonitorConfigProvider()
        {
            _monitorReadTypeConfigGet = Ioc.Ioc.Get<IMonitorReadTypeConfigGet>();
        }


        /// <summary>
        /// Nothing happens without a handler; the args carry only ChangeType Change, so handlers
        /// have to call GetConfigs to see the new values.
        /// </summary>
        public void ConfigChange(object tocken)
        {
            if (OnScreenMonitorConfigChanged != null)
            {
                MonitorReadTypeConfigEventArgs args = new MonitorReadTypeConfigEventArgs
                {
                    ChangeType = ItemChangeType.Change,
                };
                OnScreenMonitorConfigChanged(this, args);
            }
        }
        /// <summary>
        /// Asks the getter on every call; nothing is cached here.
        /// </summary>
        public List<MonitorReadTypeConfig> GetConfigs()
        {
            return _monitorReadTypeConfigGet.GetMonitorReadTypeConfigs();
        }
    }
}
