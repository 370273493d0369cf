/*
 * Stores and serves per-screen configurations (monitor reader, alarm, read type, strategy, smart
 * brightness, UI real-time, spot check) and global ones (period monitor, email, Nova I.Care) over
 * a database service, with a shared in-memory cache. Per-screen getters look in the cache under a
 * key built from the screen's SN, then in the database, then fall back to a DefineConfigFactory
 * default; some write the result back to cache and database, others do not. Most savers update
 * cache and database and then call the provider service's ConfigChange with the matching token.
 * Saving read-type or UI real-time settings also edits and re-saves the screen's monitor reader
 * config, which sends that config's own notification.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.DefineConfig;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.Common;
using Monitor.HWAccesser;
using Monitor.Ioc;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using static Monitor.BLL.Common.MonitorReadTypeConfig;

namespace Monitor.BLL.Service.Config
{
    /// <summary>
    /// 事件类型
    /// </summary>
    public class ConfigChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Kind of change carried with a configuration change event.
        /// </summary>
        public ItemChangeType ChangeType { get; set; }
    }

    /// <summary>
    /// 配置管理
    /// </summary>
    public class SystemConfigService : ISystemConfigService,
        IScreenMonitorConfigGet,
        IAlarmConfigGet,
        IMonitorReadTypeConfigGet,
        INovaICareConfigGet,
        ISendEmailConfig,
        IStrategyConfigGet,
        ISmartBrightConfigGet,
        ISystenUIConfigGet,
        ISpotCheakConfigGet
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public SystemConfigService() : this(Monitor.Ioc.Ioc.Get<IMonitorDBService>(), SystemConfigProviderService.Service)
        {
            
        }


        /// <summary>
        /// 缓存
        /// </summary>
        private CacheManager<ConfigBase> _cache = new CacheManager<ConfigBase>();
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbService"></param>
        /// <param name="pservice"></param>
        public SystemConfigService(IMonitorDBService dbService,IConfigProviderService pservice)
        {
            // The parameterless constructor passes in the IMonitorDBService resolved from Ioc and
            // the shared SystemConfigProviderService.
            _dbService = dbService;
            _providerService = pservice;
        }

        private IMonitorDBService _dbService;

        private IConfigProviderService _providerService ;

        /// <summary>
        /// Resolved from Ioc when the object is built, whichever constructor is used; it supplies
        /// the screen list for the list getters.
        /// </summary>
        private IScreenInfoGet _screenGet = Monitor.Ioc.Ioc.Get<IScreenInfoGet>();

        public IConfigProviderService GetProviderService()
        {
            return _providerService;
        }

        /// <summary>
        /// 通过token 获取provider
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public IConfigProvider GetProvider(string token)
        {
            // Delegates to the provider service; with the parameterless constructor that is the
            // shared singleton, which creates and keeps one provider per token.
            return _providerService.GetProvider(token);
        }

        #region 屏监控配置

        /// <summary>
        /// 获取定时屏监控配置
        /// </summary>
        /// <returns></returns>
        public SystemMonitorPeriodConfig GetDefineScreenConfig()
        {
            // A cached item of another type under this key is skipped and the database is read
            // instead; every typed cache lookup below follows the same pattern.
            ConfigBase config = _cache.GetItem("SystemMonitorPeriodConfig");
            if(config!=null)
                if(config is SystemMonitorPeriodConfig)
            return config as SystemMonitorPeriodConfig;

            SystemMonitorPeriodConfig dbConfig= _dbService.GetMonitorConfig();
            if (dbConfig == null)
            {
                dbConfig = DefineConfigFactory.GetDefinePeriodConfig();
            }
            _cache.PutItem(dbConfig);
            // Saved even when it came from the database, so a cache miss always ends in a database
            // write, and a missing row is created from the default.
            _dbService.SaveMonitorConfigDTO(dbConfig);
            return dbConfig;
        }

        /// <summary>
        /// 保存定时屏监控配置
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool SaveDefineScreenConfig(SystemMonitorPeriodConfig config)
        {
            ConfigBase cacheConfig = this._cache.GetItem("SystemMonitorPeriodConfig");
            // Cache first, then database, then notification; if the database call throws, the
            // cache already holds the new value and no notification is sent.
            _cache.PutItem(config);
            _dbService.SaveMonitorConfigDTO(config);
            // Notification comes last, so a provider that re-reads through this service when
            // notified sees the value just written.
            _providerService.ConfigChange("SystemMonitorPeriodConfig", new object());
            return true;
        }

        /// <summary>
        /// 获取屏监控参数配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public ScreenMonitorReaderConfig GetScreenConfig(ScreenAddress address)
        {
            // The same token serves as the cache key and as the change-notification token for this
            // screen's reader config.
            string configKey = SystemConfigToken.GetScreenMonitorConfigToken(address.SN);
            ConfigBase config = _cache.GetItem(configKey);
            if (config != null)
                if (config is ScreenMonitorReaderConfig)
                    return config as ScreenMonitorReaderConfig;

            ScreenMonitorReaderConfig dbConfig = _dbService.GetScreenMonitorConfig(address);
            if (dbConfig == null)
            {
                // The factory builds the default from the address; it is then cached and written,
                // so later calls also find it in the database.
                dbConfig = DefineConfigFactory.GetDefineMonitorReaderConfig(address);
            }
            _cache.PutItem(dbConfig);
            _dbService.SaveScreenMonitorConfigDTO(dbConfig);
            return dbConfig;
        }

        /// <summary>
        /// 保存屏监控参数配置
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool SaveScreenConfig(ScreenMonitorReaderConfig config)
        {
            // Requires config and its ScreenAddress to be set; the SN picks both the cache key and
            // the notification token.
            string configKey = SystemConfigToken.GetScreenMonitorConfigToken(config.ScreenAddress.SN);
            ConfigBase cacheConfig = this._cache.GetItem(configKey);
            _cache.PutItem(config);
            _dbService.SaveScreenMonitorConfigDTO(config);
            _providerService.ConfigChange(configKey, new object());
            return true;
        }


        /// <summary>
        /// 保存屏监控参数配置
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool SaveScreenConfigNotConfigChange(ScreenMonitorReaderConfig config)
        {
            // Same writes as SaveScreenConfig but with no ConfigChange, so callers that update
            // many screens do not trigger one notification per screen.
            string configKey = SystemConfigToken.GetScreenMonitorConfigToken(config.ScreenAddress.SN);
            ConfigBase cacheConfig = this._cache.GetItem(configKey);
            _cache.PutItem(config);
            _dbService.SaveScreenMonitorConfigDTO(config);
            return true;
        }

        /// <summary>
        /// 所有屏监控参数配置
        /// </summary>
        /// <returns></returns>
        public List<ScreenMonitorReaderConfig> GetScreenConfigs()
        {
            // GetSystemScreenAddress returns null rather than an empty list when no screens exist,
            // and that null is passed on to the database call; whatever the call returns, null
            // included, is returned.
            List<ScreenMonitorReaderConfig> configs = _dbService.GetScreenMonitorConfigs(GetSystemScreenAddress());
            if(configs!=null)
            foreach (var cfg in configs)
            {
                _cache.PutItem(cfg);
            }
            return configs;
        }

        /// <summary>
        /// 保存配置验证有效性结果
        /// </summary>
        /// <param name="validlist">有效列表</param>
        /// <param name="notvalid">无效列表</param>
        /// <returns></returns>
        public bool SaveScreenConfigIsValid(List<ScreenAddress> validlist, List<ScreenAddress> notvalid)
        {
            // Null lists are skipped; each address is read, flagged and saved without a change
            // notification.
            if(validlist!=null)
            foreach (var address in validlist)
            {
                // GetScreenConfig creates and saves a default config for an address that has none,
                // so such an address still gets its flag stored.
                ScreenMonitorReaderConfig config = GetScreenConfig(address);
                config.IsValid = true;
                SaveScreenConfigNotConfigChange(config);
            }

            if (notvalid != null)
                foreach (var address in notvalid)
                {
                    // An address present in both lists is processed here second, so it ends up
                    // with IsValid false.
                    ScreenMonitorReaderConfig config = GetScreenConfig(address);
                    config.IsValid = false;
                    SaveScreenConfigNotConfigChange(config);
                }
            return true;
        }


        #endregion


        #region 告警配置集合

        /// <summary>
        /// 实时告警参数配置集合
        /// </summary>
        /// <returns></returns>
        public List<AlarmConfig> GetAlarmConfigs()
        {
            List<AlarmConfig> configs = new List<AlarmConfig>();
            // Replaces the empty list created above; the method returns whatever the database call
            // gives, including null.
            configs = _dbService.GetAlarmConfigDTOs(GetSystemScreenAddress());
            if (configs != null && configs.Count > 0)
                foreach (var cfg in configs)
                {
                    _cache.PutItem(cfg);
                }
            return configs;
        }

        /// <summary>
        /// 获取实时告警参数配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public AlarmConfig GetAlarmConfig(ScreenAddress address)
        {
            ConfigBase config = _cache.GetItem(SystemConfigToken.GetAlarmConfigConfigToken(address.SN));
            if (config != null)
                if (config is AlarmConfig)
                    return config as AlarmConfig;

            AlarmConfig dbConfig = _dbService.GetAlarmConfigDTO(address);
            if (dbConfig == null)
            {
                dbConfig = DefineConfigFactory.GetDefineAlarmConfig(address);
            }
            // As with the screen config, a database or default result is cached and saved back.
            _cache.PutItem(dbConfig);
            _dbService.SaveAlarmConfigDTO(dbConfig);
            return dbConfig;
        }

        /// <summary>
        /// 保存实时告警参数配置
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool SaveAlarmConfig(AlarmConfig config)
        {
            // A null config is rejected with false, which the batch saver counts as a failure.
            if (config == null)
                return false;

            // Address.SN gives the token used both for the cache lookup and for ConfigChange.
            string configKey = SystemConfigToken.GetAlarmConfigConfigToken(config.Address.SN);
            ConfigBase cacheConfig = this._cache.GetItem(configKey);
            _cache.PutItem(config);
            _dbService.SaveAlarmConfigDTO(config);
            // A notification is sent for every saved alarm config, so a batch of n configs sends n
            // notifications.
            _providerService.ConfigChange(configKey, new object());
            return true;
        }
        /// <summary>
        /// 保存告警配置
        /// </summary>
        /// <param name="configs"></param>
        /// <returns></returns>
        public bool SaveAlarmConfigs(List<AlarmConfig> configs)
        {
            // When IsListValid rejects the list nothing is saved; otherwise every item is tried
            // even after a failure, so [a, null, b] saves a and b and returns false.
            if (!configs.IsListValid())
                return false;
            bool result = true;
            for (int i = 0; i < configs.Count; i++)
            {
                if (!SaveAlarmConfig(configs[i]))
                {
                    result = false;
                }
            }

            return result;
        }

        #endregion


        #region 数据识别读接口配置

        /// <summary>
        /// 接配口识别读取参数配置
        /// </summary>
        /// <returns></returns>
        public bool SaveMonitorReadTypeConfig(MonitorReadTypeConfig config)
        {
            if (config == null)
                return false;

            string configKey = SystemConfigToken.GetMonitorReadTypeConfigToken(config.Address.SN);
            ConfigBase cacheConfig = this._cache.GetItem(configKey);
            // The read-type config is stored before the screen config is touched, so both are
            // written even when no read type changes.
            _cache.PutItem(config);
            _dbService.SaveMonitorReadTypeConfigDTO(config);

            //自动保存至screenMonitorReaderconfig.monitorreadtypes
            ScreenMonitorReaderConfig cfg = GetScreenConfig(config.Address);
            // Copies the enable flags into the screen config's ReadTypes: an enabled row adds its
            // type if missing, a disabled row removes it, and types with no row are left alone.
            // With ReadTypes {A} and rows A disabled, B enabled, ReadTypes becomes {B}.
            if (cfg != null)
            {
                foreach (var rt in config.ConfigTable)
                {
                    if (rt.ReadEnable)
                    {
                        // The Contains check keeps a type from being listed twice.
                        if (!cfg.ReadTypes.Contains(rt.ReadType))
                        {
                            cfg.ReadTypes.Add(rt.ReadType);
                        }
                    }
                    else
                    {
                        if (cfg.ReadTypes.Contains(rt.ReadType))
                        {
                            cfg.ReadTypes.Remove(rt.ReadType);
                        }
                    }
                }
                
            }
            // Saving the screen config sends its own notification on the screen token before the
            // read-type notification below.
            SaveScreenConfig(cfg);
            _providerService.ConfigChange(configKey, new object());
            return true;
        }
        /// <summary>
        /// 保存接口识别读取配置
        /// </summary>
        /// <param name="configs"></param>
        /// <returns></returns>
        public bool SaveMonitorReadTypeConfigs(List<MonitorReadTypeConfig> configs)
        {
            // Same batch rule as SaveAlarmConfigs: items after a failed one are still saved and
            // the result is false.
            if (!configs.IsListValid())
                return false;
            bool result = true;
            for (int i = 0; i < configs.Count; i++)
            {
                if (!SaveMonitorReadTypeConfig(configs[i]))
                {
                    result = false;
                }
            }

            return result;
        }
        /// <summary>
        /// 接配口识别读取参数配置
        /// </summary>
        /// <returns></returns>
        public List<MonitorReadTypeConfig> GetMonitorReadTypeConfigs()
        {
            List<MonitorReadTypeConfig> configs = new List<MonitorReadTypeConfig>();
            configs = _dbService.GetMonitorReadTypeConfigsDTOs(GetSystemScreenAddress());
            if(configs!=null)
            foreach (var cfg in configs)
            {
                _cache.PutItem(cfg);
            }
            return configs;
        }
        /// <summary>
        /// 获取接配口识别读取参数配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public MonitorReadTypeConfig GetMonitorReadTypeConfig(ScreenAddress address)
        {
            ConfigBase config = _cache.GetItem(SystemConfigToken.GetMonitorReadTypeConfigToken(address.SN));
            if (config != null)
                if (config is MonitorReadTypeConfig)
                    return config as MonitorReadTypeConfig;

            // On a miss the config, from the database or the default, is cached and saved back, as
            // in GetScreenConfig.
            MonitorReadTypeConfig dbConfig = _dbService.GetMonitorReadTypeConfigDTO(address);
            if (dbConfig == null)
            {
                dbConfig = DefineConfigFactory.GetDefineReadType(address);
            }
            _cache.PutItem(dbConfig);
            _dbService.SaveMonitorReadTypeConfigDTO(dbConfig);
            return dbConfig;
        }

        #endregion

        #region 策略配置


        /// <summary>
        /// 获取策略配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public StrategyConfig GetStrategyConfig(ScreenAddress address)
        {
            ConfigBase config = _cache.GetItem(SystemConfigToken.GetStrategyConfigToken(address.SN));
            if (config != null)
                if (config is StrategyConfig)
                    return config as StrategyConfig;

            // Unlike the other defaulting per-screen getters, neither the database result nor the
            // default is cached or saved, so each miss reads the database again.
            StrategyConfig dbConfig = _dbService.GetStrategyConfigDTO(address);
            if (dbConfig == null)
            {
                dbConfig = DefineConfigFactory.GetDefaultStrategyConfig(address);
            }
            return dbConfig;
        }
        /// <summary>
        /// 保存策略配置
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool SaveStrategyConfig(StrategyConfig config)
        {
            if (config == null)
                return false;

            // Notification uses the same token as the cache lookup in GetStrategyConfig.
            string configKey = SystemConfigToken.GetStrategyConfigToken(config.Address.SN);
            ConfigBase cacheConfig = this._cache.GetItem(configKey);
            _cache.PutItem(config);
            _dbService.SaveStrategyConfigDTO(config);
            _providerService.ConfigChange(configKey, new object());
            return true;
        }
        /// <summary>
        /// 获取策略全部配置
        /// </summary>
        /// <returns></returns>
        public List<StrategyConfig> GetStrategyConfigs()
        {
            List<StrategyConfig> configs = new List<StrategyConfig>();
            configs = _dbService.GetStrategyConfigDTOs(GetSystemScreenAddress());
            if(configs!=null)
            foreach (var cfg in configs)
            {
                _cache.PutItem(cfg);
            }
            return configs;
        }

        /// <summary>
        /// Addresses of all screens from IScreenInfoGet, in the order of the screen list; null, not
        /// an empty list, when there are none.
        /// </summary>
        private List<ScreenAddress> GetSystemScreenAddress()
        {
            var screens = _screenGet.GetSystemScreens();
            if (screens != null && screens.Count()> 0)
            {
                return screens.Select(a => a.Address).ToList();
            }
            return null;
        }

        /// <summary>
        /// 保存策略参数
        /// </summary>
        /// <param name="configs"></param>
        /// <returns></returns>
        public bool SaveStrategyConfigs(List<StrategyConfig> configs)
        {
            // Same per-item rule as the other batch savers.
            if (!configs.IsListValid())
                return false;
            bool result = true;
            for (int i = 0; i < configs.Count; i++)
            {
                if (!SaveStrategyConfig(configs[i]))
                {
                    result = false;
                }
            }
            return result;
        }

        #endregion

        #region 智能亮度调节

        /// <summary>
        /// 保存智能调节配置
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool SaveSmartBrightConfig(SmartBrightConfig config)
        {
            if (config == null)
                return false;

            // Key is set from the screen's SN before caching, matching the key
            // GetSmartBrightConfig looks up.
            config.Key=SystemConfigToken.GetSmartBrightConfigKey(config.Address.SN);
            _cache.PutItem(config);
            _dbService.SaveSmartBrightConfigDTO(config);
            // All screens share one smart-brightness token; the screen's address travels as the
            // parameter instead of a per-screen token.
            _providerService.ConfigChange(SystemConfigToken.GetSmartBrightConfigToken(), config.Address);
            return true;
        }
        /// <summary>
        /// 保存所有智能调节配置
        /// </summary>
        /// <param name="configs"></param>
        /// <returns></returns>
        public bool SaveSmartBrightConfigs(List<SmartBrightConfig> configs)
        {
            if (!configs.IsListValid())
                return false;
            bool result = true;
            for (int i = 0; i < configs.Count; i++)
            {
                if (!SaveSmartBrightConfig(configs[i]))
                {
                    result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// 获取智能调节全部配置
        /// </summary>
        /// <returns></returns>
        public List<SmartBrightConfig> GetSmartBrightConfigs()
        {
            // Each config from the database is cached; a null result is returned as is.
            List<SmartBrightConfig> configs = new List<SmartBrightConfig>();
            configs = _dbService.GetSmartBrightConfigDTOs(GetSystemScreenAddress());
            if(configs!=null)
            foreach (var cfg in configs)
            {
                _cache.PutItem(cfg);
            }
            return configs;
        }

        /// <summary>
        /// 获取智能调节参数配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public SmartBrightConfig GetSmartBrightConfig(ScreenAddress address)
        {
            // The cache key comes from GetSmartBrightConfigKey, not from the notification token
            // used in SaveSmartBrightConfig.
            string key = SystemConfigToken.GetSmartBrightConfigKey(address.SN);
            ConfigBase config = _cache.GetItem(key);
            if (config != null)
                if (config is SmartBrightConfig)
                    return config as SmartBrightConfig;

            // A database hit is cached, but a factory default is returned without caching or
            // saving, so the next call reads the database again.
            SmartBrightConfig config2 = _dbService.GetSmartBrightConfigDTO(address);
            if(config2==null)
            {
                return DefineConfigFactory.GetDefaultSmartBrightConfig(address);
            }
            _cache.PutItem(config2);
            return config2;
        }
        #endregion

        #region nova CARE

        /// <summary>
        /// 获取Nova I.Care 参数配置
        /// </summary>
        /// <returns></returns>
        public NovaICareConfig GetNovaCareConfig()
        {
            // Global setting read straight from the database on every call, with no cache; the
            // factory default covers a missing row.
            NovaICareConfig dbConfig = _dbService.GetNovaICareConfigDTO();
            if (dbConfig != null)
            {
                return dbConfig;
            }
            return DefineConfigFactory.GetNovaICareConfig();
        }
        /// <summary>
        /// 保存Nova I.Care 参数配置
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool SaveNovaCareConfig(NovaICareConfig config)
        {
           // Unlike most savers here, the result is the database call's, and the notification is
           // sent whether it succeeded or not.
           bool result = _dbService.SaveNovaCareConfigDTO(config);
           _providerService.ConfigChange("NovaICareConfig", new object());
           return result;
        }


        #endregion


        #region 邮件发送配置

        /// <summary>
        /// 获取系统邮件配置
        /// </summary>
        /// <returns></returns>
        public EmailConfig GetSystemEmailConfig()
        {
            // Same pattern as the Nova I.Care config: database first, factory default when nothing
            // is stored, never cached.
            EmailConfig config = _dbService.GetSystemEmailConfigDTO();
            if (config != null)
            {
                return config;
            }
            return DefineConfigFactory.GetDefineEmailConfig();
        }
        /// <summary>
        /// 保存系统邮件配置
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool SaveSystemEmailConfig(EmailConfig config)
        {
            // Returns the database result; the "EmailConfig" notification is sent regardless.
            bool result = _dbService.SaveSystemEmailConfigDTO(config);
            _providerService.ConfigChange("EmailConfig", new object());
            return result;
        }

        #endregion


        #region 系统UI实时配置

        /// <summary>
        /// 获取UI配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public SystemUIRealTimeConfig GetSystemUIRealTimeConfig(ScreenAddress address)
        {
            string key= SystemConfigToken.GetSystemUIRealTimeConfigKey(address.SN);
            ConfigBase config = _cache.GetItem(key);
            if (config != null)
                if (config is SystemUIRealTimeConfig)
                    return config as SystemUIRealTimeConfig;

            // No default here: a screen with no stored UI config gets null, and nothing is cached
            // for it.
            SystemUIRealTimeConfig config2 = _dbService.GetUIRealTimeConfig(address);
            if (config2 != null)
            {
                _cache.PutItem(config2);
            }
            return config2;
        }
        /// <summary>
        /// 保存UI实时配置
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool SaveSystemUIRealTimeConfig(SystemUIRealTimeConfig config)
        {
            if (config == null)
                return false;
            // The key is rebuilt from the address's SN before caching so it matches the key
            // GetSystemUIRealTimeConfig reads.
            config.Key = SystemConfigToken.GetSystemUIRealTimeConfigKey(config.Address.SN);
            ConfigBase cacheConfig = this._cache.GetItem(config.Key);
            _cache.PutItem(config);
            _dbService.SaveUIRealTimeConfig(config);

            // Storing a UI real-time config turns on monitoring for the screen; the only
            // notification sent is the screen config's, not one for the UI config.
            ScreenMonitorReaderConfig cfg = GetScreenConfig(config.Address);
            cfg.IsMonitorEnable =true;
            SaveScreenConfig(cfg);
            return true;
        }
        /// <summary>
        /// 删除UI实时配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public bool RemoveSystemUIRealTimeConfig(ScreenAddress address)
        {
            // A null address returns false before any cache, database or screen config change.
            if (address == null)
                return false;
            string key = SystemConfigToken.GetSystemUIRealTimeConfigKey(address.SN);
            ConfigBase config = _cache.GetItem(key);
            if (config != null)
                if (config is SystemUIRealTimeConfig)
                {
                    // Only an item of the expected type is removed from the cache.
                    _cache.DeleteItem(config);
                }
            // The database row is deleted whether or not the item was loaded into the cache.
            _dbService.DeleteUIRealTimeConfig(address);
            //屏关闭定时监控
            var screenm = GetScreenConfig(address);
            // Removing the UI config turns monitoring off again, the reverse of
            // SaveSystemUIRealTimeConfig.
            screenm.IsMonitorEnable = false;
            SaveScreenConfig(screenm);
            return true;
        }

        #endregion

        #region 抽检配置

        /// <summary>
        /// 获取所有抽检参数配置
        /// </summary>
        /// <returns></returns>
        public List<SpotCheckConfig> GetSpotCheakConfigs()
        {
            // Each config is cached; the list is returned unchanged, null included.
            List<SpotCheckConfig> temp = new List<SpotCheckConfig>();
            temp = _dbService.GetSpotCheakConfigs(GetSystemScreenAddress());
            if (temp != null)
                foreach (var cfg in temp)
                {
                    _cache.PutItem(cfg);
                }
            return temp;
        }

        /// <summary>
        /// 保存抽检参数配置
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool SaveSportCheakConfig(SpotCheckConfig config)
        {
            if (config == null)
                return false;
            // This key is only passed to ConfigChange; unlike the smart-brightness and UI savers,
            // the item's Key is not set before caching.
            string key = SystemConfigToken.GetSpotCheakConfigKey(config.Screen.SN);

            _cache.PutItem(config);
            _dbService.SaveSportCheakConfig(config);
            _providerService.ConfigChange(key, new object());
            return true;
        }

        /// <summary>
        /// 获取抽检参数配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public SpotCheckConfig GetSpotCheakConfig(ScreenAddress address)
        {
            string key = SystemConfigToken.GetSpotCheakConfigKey(address.SN);
            ConfigBase config = _cache.GetItem(key);
            if (config != null)
                if (config is SpotCheckConfig)
                    return config as SpotCheckConfig;

            // A database hit is cached; the factory default is returned uncached, so a screen with
            // no stored spot-check config reads the database on every call.
            SpotCheckConfig config2 = _dbService.GetSpotCheakConfig(address);

            if (config2 != null)
            {
                _cache.PutItem(config2);
                return config2;
            }
            return DefineConfigFactory.GetDefaultSpotCheakConfig(address);
        }

        #endregion

        #region 删除屏配置

        /// <summary>
        /// 删除策略配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public bool DeleteStrategyConfig(ScreenAddress address)
        {
            // The strategy token serves as both cache key and notification token, as in
            // SaveStrategyConfig.
            string key= SystemConfigToken.GetStrategyConfigToken(address.SN);
            ConfigBase config = _cache.GetItem(key);
            // Any cached item under the key is removed whatever its type; then the row is deleted
            // and providers are notified.
            if (config != null)
                _cache.DeleteItem(config);

            _dbService.DeleteStrategyConfig(address);
            _providerService.ConfigChange(key, new object());
            return true;
        }
        #endregion
    }
}
