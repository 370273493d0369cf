/*
 * Turns screen changes and explicit config edits into SmartBrightConfigChangeEventArgs for
 * subscribers such as SmartBrightEngine, which finds this provider through the SmartBrightConfig
 * name in its attribute. Stored configs come from SystemConfigService. SmartBrightConfigOperate
 * reads configs from the hardware and writes them back through the screen's sender addresses. A
 * screen change raises up to three events, in the order remove, add, change, each with one change
 * type for its whole list.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.BaseService.SmartBright;
using Monitor.BLL.Common;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.Smart;
using Monitor.Ioc;
using System;
using System.Collections.Generic;



namespace Monitor.BLL.Service.SmartBright
{
    [ConfigProvider("SmartBrightConfig")]
    public class SmartBrightConfigProvider : ISmartBrightConfigProvider
    {
        private ISmartBrightConfigGet _smartBrightConfig;
        private ISmartBrightConfigOperate _smartBrightConfigOperater;
        private IScreenInfoGet _screenService;
        public SmartBrightConfigProvider()
        {
            IScreenInfoGet screenService = Ioc.Ioc.Get<ScreenInfoService>();
            ISmartBrightConfigOperate smartBrightConfigOperater = Ioc.Ioc.Get<SmartBrightConfigOperate>();
            ISmartBrightConfigGet smartBrightConfig = Ioc.Ioc.Get<SystemConfigService>();
            _smartBrightConfig = smartBrightConfig;
            _smartBrightConfigOperater = smartBrightConfigOperater;
            _screenService = screenService;
            _screenService.OnScreenChange -= _screenService_OnScreenChange;
            _screenService.OnScreenChange += _screenService_OnScreenChange;
        }
        /// <summary>
        /// Removed screens are sent with only an address, since no config is needed to drop a
        /// service.
        /// </summary>
        private void _screenService_OnScreenChange(object sender, ScreenChangeEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            IScreenInfoGet screenService = _screenService;

            if (e.RemoveAddress != null && e.RemoveAddress.Count > 0)
            {
                List<SmartBrightConfigChangeInfo> removeConfigs = new List<SmartBrightConfigChangeInfo>();
                for (int i = 0; i < e.RemoveAddress.Count; i++)
                {
                    removeConfigs.Add(new SmartBrightConfigChangeInfo
                    {
                        Address = e.RemoveAddress[i],
                    });
                }
                ScreenMonitorConfigChangedNotify(ItemChangeType.Romove, removeConfigs);
            }

            if (e.AddAddress != null && e.AddAddress.Count > 0)
            {
                List<SmartBrightConfigChangeInfo> addConfigs = new List<SmartBrightConfigChangeInfo>();
                for (int i = 0; i < e.AddAddress.Count; i++)
                {
                    // Sender info is fetched only for the hardware read below.
                    SenderAddressCollection senderAddressCollection = screenService.GetSystemSenderInfo(e.AddAddress[i]);
                    SmartBrightConfig sbc = _smartBrightConfig.GetSmartBrightConfig(e.AddAddress[i]);
                    // When there is no stored config, or it has no per-item configs, the config is
                    // read from hardware and saved. That screen is then left out of this Add
                    // event; only screens with a usable stored config are included.
                    if (sbc == null || sbc.OneSmartBrightConfigs == null)
                    {
                        sbc = _smartBrightConfigOperater.ReadConfigFromHW(e.AddAddress[i], senderAddressCollection);
                        _smartBrightConfig.SaveSmartBrightConfig(sbc);
                    }
                    else
                    {
                        SmartBrightConfigChangeInfo config = new SmartBrightConfigChangeInfo
                        {
                            Address = e.AddAddress[i],
                            SmartBrightConfig = sbc
                        };
                        addConfigs.Add(config);
                    }
                }
                ScreenMonitorConfigChangedNotify(ItemChangeType.Add, addConfigs);
            }
            if (e.ChangeAddress != null && e.ChangeAddress.Count > 0)
            {
                List<SmartBrightConfigChangeInfo> changeConfigs = new List<SmartBrightConfigChangeInfo>();
                for (int i = 0; i < e.ChangeAddress.Count; i++)
                {
                    // Changed screens carry the config that is stored now.
                    SmartBrightConfig sbc = _smartBrightConfig.GetSmartBrightConfig(e.ChangeAddress[i]);

                    SmartBrightConfigChangeInfo config = new SmartBrightConfigChangeInfo
                    {
                        Address = e.ChangeAddress[i],
                        SmartBrightConfig = sbc
                    };
                    changeConfigs.Add(config);
                }

                ScreenMonitorConfigChangedNotify(ItemChangeType.Change, changeConfigs);
            }
        }


        /// <summary>
        /// Raises nothing when there are no subscribers or no configs, so receivers only get
        /// non-empty lists from this class.
        /// </summary>
        private void ScreenMonitorConfigChangedNotify(ItemChangeType changeType, List<SmartBrightConfigChangeInfo> configs)
        {
            if (OnScreenMonitorConfigChanged == null)
            {
                return;
            }
            if (configs == null || configs.Count == 0)
            {
                return;
            }
            SmartBrightConfigChangeEventArgs mme = new SmartBrightConfigChangeEventArgs();
            mme.ChangeType = changeType;
            mme.SmartBrightConfigs = configs;
            OnScreenMonitorConfigChanged(this, mme);
        }

        public List<SmartBrightConfig> GetConfigs()
        {
            return _smartBrightConfig.GetSmartBrightConfigs();
        }


        /// <summary>
        /// Accepts only a ScreenAddress token; anything else, including null, is ignored.
        /// Subscribers are told about the change first, and the stored config is then written to
        /// hardware through the screen's sender addresses.
        /// </summary>
        public void ConfigChange(object tocken)
        {
            if (tocken == null || !(tocken is ScreenAddress))
            {
                return;
            }
            ScreenAddress addr = tocken as ScreenAddress;

            SmartBrightConfig sbc = _smartBrightConfig.GetSmartBrightConfig(addr);

            SenderAddressCollection senderAddressCollection = _screenService.GetSystemSenderInfo(addr);

            SmartBrightConfigChangeInfo config = new SmartBrightConfigChangeInfo
            {
                Address = addr,
                SmartBrightConfig = sbc
            };
            ScreenMonitorConfigChangedNotify(ItemChangeType.Change, new List<SmartBrightConfigChangeInfo>() { config });

            _smartBrightConfigOperater.SaveConfigToHW(senderAddressCollection, sbc);


        }

        /// <summary>
        /// Raised synchronously by ScreenMonitorConfigChangedNotify, so handlers run on the
        /// caller's thread before that call returns.
        /// </summary>
        public event EventHandler<SmartBrightConfigChangeEventArgs> OnScreenMonitorConfigChanged;
    }
}
