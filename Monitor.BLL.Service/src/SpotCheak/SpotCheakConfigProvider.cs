/*
 * Supplies the spot-check configs read from ISpotCheakConfigGet. On ConfigChange it raises
 * OnScreenMonitorConfigChanged with a fresh read of the configs. It is registered under
 * "SpotCheakConfig", the name SpotCheakEngine uses to look it up.
 */
using System;
using System.Collections.Generic;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Trigger;
using Monitor.BLL.Service.Notify;
namespace Monitor.BLL.Service.SpotCheak
{
    [ConfigProvider("SpotCheakConfig")]
    public class SpotCheakConfigProvider
        : ISpotCheakConfigProvider
    {
        #region 成员
        ISpotCheakConfigGet _configGet;

      
        /// <summary>
        /// 配置发生变化时
        /// </summary>
        public event EventHandler<SpotCheckConfigChangeEventArgs> OnScreenMonitorConfigChanged;
        #endregion

        #region 构造
        public SpotCheakConfigProvider()
        {
            // Resolves the config getter from the container; the other constructor takes it from
            // the caller.
            _configGet = Ioc.Ioc.Get<ISpotCheakConfigGet>();
        }
        public SpotCheakConfigProvider(ISpotCheakConfigGet configget)
        {
            _configGet=configget;
        }

        /// <summary>
        /// 配置已经发生变化
        /// </summary>
        /// <param name="tocken"></param>
        public void ConfigChange(object tocken)
        {
            if (OnScreenMonitorConfigChanged != null)
            {
                // The token is ignored. The args carry a new read, which is null when there is no
                // getter.
                OnScreenMonitorConfigChanged(this, new SpotCheckConfigChangeEventArgs() { SpotConfigs = GetConfigs() });
            }
        }
        /// <summary>
        /// 获取配置
        /// </summary>
        /// <returns></returns>
        public List<SpotCheckConfig> GetConfigs()
        {
            // Without a getter there is nothing to read, so null is returned rather than an empty
            // list.
            if (_configGet!=null)
            {
                return _configGet.GetSpotCheakConfigs();
            }
            return null ;
        }
        #endregion
    }
}
