/*
 * Builds fresh fallback configuration objects for use when none is stored, with one static method
 * per kind of setting. Each call returns a new instance, so a caller can edit its copy without
 * affecting later defaults. The screen reader default is derived from the read-type default, and
 * the alarm default from MonitorRuleFactory, so changes to either flow through to them.
 */
using Monitor.BLL.Common;
using Monitor.HWAccesser.Common.SmartBright;
using System;
using System.Collections.Generic;
using System.Linq;
using static Monitor.BLL.Common.MonitorReadTypeConfig;

namespace Monitor.BLL.DefineConfig
{
    /// <summary>
    /// 默认配置工厂：数据库中没有配置时使用的缺省配置
    /// </summary>
    public class DefineConfigFactory
    {
        /// <summary>
        /// 默认监控周期：周期读取，每5分钟一次，连续3次读取失败判断为通讯中断
        /// </summary>
        public static SystemMonitorPeriodConfig GetDefinePeriodConfig()
        {
            // RefreshPeriod 300 gives the five minutes described above, which makes its unit
            // seconds; CycleConfigs is an empty list, not null.
            return new SystemMonitorPeriodConfig()
            {
                PeriodType = MonitorPeriodType.Cycle,
                RefreshPeriod = 300,
                ErrorReadCount = 3,
                CycleConfigs = new List<CycleConfig>()
            };
        }

        /// <summary>
        /// 默认屏监控参数：读取默认读取类型中使能的类型，监控在屏加入实时界面后开启
        /// </summary>
        public static ScreenMonitorReaderConfig GetDefineMonitorReaderConfig(ScreenAddress address)
        {
            // Monitoring starts disabled while the config is marked valid. ReadTypes keeps only
            // the enabled entries of GetDefineReadType, which yields just TemperatureCurrent, so
            // adding an enabled entry there adds it here as well.
            return new ScreenMonitorReaderConfig(address)
            {
                IsMonitorEnable = false,
                IsValid = true,
                ReadTypes = GetDefineReadType(address).ConfigTable.Where(p => p.ReadEnable).Select(p => p.ReadType).ToList()
            };
        }

        /// <summary>
        /// 默认告警配置：每个监控类型使用其模型上的默认规则
        /// </summary>
        public static AlarmConfig GetDefineAlarmConfig(ScreenAddress address)
        {
            // One parameter is added per monitor type that has default rules; types whose rules
            // are null or empty get none.
            List<AlarmConfig.AlarmParameter> parameters = new List<AlarmConfig.AlarmParameter>();
            // Enum.GetValues lists one entry per name, and two names can share a value; Distinct
            // keeps a single parameter per value.
            foreach (SystemMonitorType type in Enum.GetValues(typeof(SystemMonitorType)).Cast<SystemMonitorType>().Distinct())
            {
                var rules = MonitorRuleFactory.GetDefineRules(type);
                if (rules != null && rules.Count > 0)
                {
                    parameters.Add(new AlarmConfig.AlarmParameter()
                    {
                        AlarmEnable = true,
                        ReadType = type,
                        ThresholdTable = rules.ToDictionary(r => r.Key, r => new AlarmConfig.RuleThresholdParameter() { Rules = r.Value })
                    });
                }
            }
            // The config as a whole and each of its parameters start enabled.
            return new AlarmConfig(address) { AlarmEnable = true, AlarmParameters = parameters };
        }

        /// <summary>
        /// 默认读取类型：只读取接收卡温度，监控卡、HUB、智能模组等外设在硬件配置中开启
        /// </summary>
        public static MonitorReadTypeConfig GetDefineReadType(ScreenAddress address)
        {
            return new MonitorReadTypeConfig(address)
            {
                ConfigTable = new List<ParameterConfig>()
                {
                    new ParameterConfig() { ReadType = SystemMonitorType.TemperatureCurrent, ReadEnable = true, ParameterModel = ParameterConfigMode.None }
                }
            };
        }

        /// <summary>
        /// 默认策略：无策略
        /// </summary>
        public static StrategyConfig GetDefaultStrategyConfig(ScreenAddress address)
        {
            return new StrategyConfig(address) { StrategyTables = new List<Strategy>() };
        }

        /// <summary>
        /// 默认智能亮度配置：时间段表为空(null)，表示尚未从硬件读取
        /// </summary>
        public static SmartBrightConfig GetDefaultSmartBrightConfig(ScreenAddress address)
        {
            // Nested feature objects and lists are created empty rather than left null, while the
            // time-period table is not set at all.
            return new SmartBrightConfig()
            {
                Address = address,
                SmartBrightFeatures = new SmartBrightFeatures(),
                AutoBrightFeatures = new AutoBrightFeatures()
                {
                    AutoBrightMappingList = new List<DisplayAutoBrightMapping>(),
                    UseLightSensorList = new List<PeripheralsLocation>(),
                    OpticalFailureInfo = new OpticalProbeFailureInfo(),
                    SmartBrightNightMode = new SmartBrightNightMode() { NightModuList = new List<NightMode>() }
                }
            };
        }

        /// <summary>
        /// 默认NovaICare配置：关闭，节点为本机
        /// </summary>
        public static NovaICareConfig GetNovaICareConfig()
        {
            // iCare starts disabled, the node is the loopback address, and the synchronize period
            // is 60.
            return new NovaICareConfig()
            {
                Key = SystemConfigToken.NovaICareConfigToken,
                EnableICare = false,
                NovaICareAddress = "127.0.0.1",
                IsEnableHttps = false,
                SynchronizePeriod = 60
            };
        }

        /// <summary>
        /// 默认邮件配置：不发送，无服务器和收件人
        /// </summary>
        public static EmailConfig GetDefineEmailConfig()
        {
            // The error count and the daily 08:00 send time are preset even though sending is off;
            // the server and receiver lists are empty, not null.
            return new EmailConfig()
            {
                EnableNotify = false,
                MaxErrorCount = 1,
                SendSystemTime = new CycleConfig() { Cycle = PeriodType.Day, Hour = 8, Minute = 0 },
                SmtpServers = new List<SmtpServerConfig>(),
                Pop3Servers = new List<Pop3ServerConfig>(),
                NovaCareEmarlServers = new List<NovaCareEmailConfig>(),
                Receivers = new List<ReceiverAddress>(),
                EmailTitle = ""
            };
        }

        /// <summary>
        /// 默认点检配置：不定时点检
        /// </summary>
        public static SpotCheckConfig GetDefaultSpotCheakConfig(ScreenAddress address)
        {
            // Passes an empty cycle list, not null.
            return new SpotCheckConfig(address, new List<CycleConfig>());
        }
    }
}
