/*
 * Supplies the system email config under the "EmailConfig" key and republishes it whenever the
 * system screen set changes. The parameterless constructor resolves the config reader and
 * subscribes to the "SystemScreenChanged" provider. ConfigChange raises
 * OnScreenMonitorConfigChanged with the first entry from GetConfigs.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.BLL.Service.AlarmNotify
{

    [ConfigProvider("EmailConfig")]
    public class EmailConfigProvider : IEmailConfigProvider
    {
        private ISystemScreenChangeProvider _screenChangeProvider;
        ISendEmailConfig _configGet;

        public EmailConfigProvider()
        {
            _configGet = Ioc.Ioc.Get<ISendEmailConfig>();
            _screenChangeProvider = SystemConfigProviderService.Service.GetProvider("SystemScreenChanged") as ISystemScreenChangeProvider;
            // Removing before adding keeps at most one subscription of this instance's handler.
            _screenChangeProvider.OnScreenMonitorConfigChanged -= _screenChangeProvider_OnScreenMonitorConfigChanged;
            _screenChangeProvider.OnScreenMonitorConfigChanged += _screenChangeProvider_OnScreenMonitorConfigChanged;
        }

        private void _screenChangeProvider_OnScreenMonitorConfigChanged(object sender, SystemScreenChangeEventArgs e)
        {
            // The token argument is not read by ConfigChange.
            this.ConfigChange("");
        }

        /// <summary>
        /// This constructor does not subscribe to screen changes, so the event fires only on
        /// explicit ConfigChange calls.
        /// </summary>
        public EmailConfigProvider(ISendEmailConfig configget)
        {
            _configGet = configget;
        }

        public event EventHandler<EmailConfigChangeArgs> OnScreenMonitorConfigChanged;

        public void ConfigChange(object tocken)
        {
            if (OnScreenMonitorConfigChanged != null)
            {
                // GetConfigs yields either null or a one-element list, so First never sees an
                // empty list; a null list gives a null Config.
                OnScreenMonitorConfigChanged(this, new EmailConfigChangeArgs() { Config = GetConfigs()?.First() });
            }
        }

        /// <summary>
        /// Returns null when there is no reader or no stored config, and never an empty list.
        /// </summary>
        public List<EmailConfig> GetConfigs()
        {
            if (_configGet != null)
            {
                var email = _configGet.GetSystemEmailConfig();
                if (email != null)
                {
                    return new List<EmailConfig>() { email };
                }
            }

            return null;
        }
    }

    public class EmailConfigChangeArgs : ConfigChangeEventArgs
    {
        public EmailConfig Config { get; set; }
    }
}
