/*
 * Serves alarm configurations by passing each request to an IAlarmConfigGet. It raises
 * OnScreenMonitorConfigChanged with the full current list whenever ConfigChange is called. Every
 * read checks the getter for null first, so a provider without one returns null instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.Ioc;

namespace Monitor.BLL.Service.Alarm
{
    [ConfigProvider("AlarmConfig")]
    class AlarmConfigProvider : IAlarmConfigProvider
    {
        IAlarmConfigGet _configGet;
        #region 事件

        public event EventHandler<AlarmConfigChangeEventArgs> OnScreenMonitorConfigChanged;

        #endregion
        /// <summary>
        /// Resolves the getter from the container; the null checks in each method cover the case
        /// where no getter ends up assigned.
        /// </summary>
        public AlarmConfigProvider()
            : this(Ioc.Ioc.Get<IAlarmConfigGet>())
        { }
        public AlarmConfigProvider(IAlarmConfigGet get)
        {
            _configGet = get;
        }
        /// <summary>
        /// The token argument is never read; subscribers get ChangeType Change and a freshly
        /// fetched GetAlarmConfigs list, or null Configs when there is no getter.
        /// </summary>
        public void ConfigChange(object tocken)
        {
            if (OnScreenMonitorConfigChanged != null)
            {
                OnScreenMonitorConfigChanged(this, new AlarmConfigChangeEventArgs { ChangeType = ItemChangeType.Change, Configs = _configGet != null ? _configGet.GetAlarmConfigs() : null });
            }
        }

        public AlarmConfig GetAlarmConfig(ScreenAddress address)
        {
            if (_configGet != null)
            {
                return _configGet.GetAlarmConfig(address);
            }
            return null;
        }


        public List<AlarmConfig> GetConfigs()
        {
            if (_configGet != null)
            {
                return _configGet.GetAlarmConfigs();
            }
            return null;
        }
    }
}
