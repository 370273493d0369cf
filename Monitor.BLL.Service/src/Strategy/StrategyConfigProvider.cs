/*
 * Supplies strategy configurations read through the IStrategyConfigGet service from the Ioc
 * container. When ConfigChange is called, it raises OnScreenMonitorConfigChanged with a fresh
 * read. The ConfigProvider attribute tags it with the name "StrategyConfig".
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.BLL.Service.Message;
using Monitor.Ioc;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Monitor.BLL.Service.Strategy
{
    /// <summary>
    /// 策略配置服务提供
    /// </summary>
    [ConfigProvider("StrategyConfig")]
    class StrategyConfigProvider : IStategyConfigProvider
    {
        IStrategyConfigGet _configGet;
        public event EventHandler<StrategyConfigChangeEventArgs> OnScreenMonitorConfigChanged;
        public StrategyConfigProvider()
        {
            _configGet = Monitor.Ioc.Ioc.Get<IStrategyConfigGet>();
        }
        /// <summary>
        /// 配置变化触发
        /// </summary>
        public void ConfigChange(object tocken)
        {
            // With no subscriber nothing is read. The tocken argument is not used.
            if (OnScreenMonitorConfigChanged != null)
            {
                OnScreenMonitorConfigChanged(this, new StrategyConfigChangeEventArgs() { Conifgs = GetConfigs() });
            }
        }
        /// <summary>
        /// 获取配置信息
        /// </summary>
        /// <returns></returns>
        public List<StrategyConfig> GetConfigs()
        {
            if (_configGet != null)
            {
                return _configGet.GetStrategyConfigs();
            }
            // Without a getter from the container the result is null, so handlers can receive a
            // null Conifgs list.
            return null;
        }
    }
}
