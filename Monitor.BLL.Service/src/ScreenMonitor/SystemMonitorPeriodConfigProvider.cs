/*
 * Exposes the monitor-period config as a one-element list built from
 * IScreenMonitorConfigGet.GetDefineScreenConfig. ConfigChange raises OnScreenMonitorConfigChanged
 * with that element. ScreenMonitorConfigProvider subscribes to this event and reloads its screen
 * configs when it fires.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.BLL.Service.Notify;
using Monitor.BLL.Service.Trigger;
using System;
using System.Collections.Generic;

namespace Monitor.BLL.Service.ScreenMonitor
{
    /// <summary>
    /// 监控周期配置数据提供者
    /// </summary>
    [ConfigProvider("SystemMonitorPeriodConfig")]
    class SystemMonitorPeriodConfigProvider
        :ISystemMonitorPeriodConfigProvider
    {
        
        #region 成员
        /// <summary>
        /// 配置数据获取对象
        /// </summary>
        IScreenMonitorConfigGet _configGet;
        public event EventHandler<SystemMonitorPeriodConfigChangerEventArgs> OnScreenMonitorConfigChanged;
        #endregion

        #region 构造
        public SystemMonitorPeriodConfigProvider(IScreenMonitorConfigGet configget)
        {
            _configGet = configget;
        }

      
        /// <summary>
        /// 获取配置
        /// </summary>
        /// <returns></returns>
        public List<SystemMonitorPeriodConfig> GetConfigs()
        {
            // Builds a new list on each call, always with exactly one element, and that element is
            // null if the getter returns null.
            return new List<SystemMonitorPeriodConfig>() { _configGet.GetDefineScreenConfig() };
        }

        /// <summary>
        /// 配置已经发生变化
        /// </summary>
        /// <param name="tocken"></param>
        public void ConfigChange(object tocken)
        {
            if (OnScreenMonitorConfigChanged != null)
            {
                // The token is ignored. With no subscribers the config is not read at all;
                // otherwise the args carry the single current config.
                OnScreenMonitorConfigChanged(this, new SystemMonitorPeriodConfigChangerEventArgs() { Config = GetConfigs()[0] });
            }
        }
        #endregion
    }
}
