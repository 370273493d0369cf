/*
 * Central list of database key strings for stored configurations. Constants containing {0} are
 * templates, which the Get methods fill with a screen SN through string.Format. The other
 * constants are used as fixed keys.
 */
namespace Monitor.BLL.Common
{
    public class SystemConfigToken
    {
        //注意：
        //1.通用配置的DB_KEY来自于此处使用的Token
        //2.禁止使用相同的DB_KEY配置不同的内容

        /// <summary>
        ///  系统配置：SystemID监控周期配置
        /// </summary>
        public const string DefineMonitorConfigToken = "SystemMonitorPeriodConfig";

        /// <summary>
        ///  配置：屏幕ID监控显示配置
        /// </summary>
        public const string ScreenMonitorConfigToken = "ScreenMonitorConfig#{0}";

        /// <summary>
        ///  配置：屏幕ID监控设备提点配置
        /// </summary>
        public const string AlarmConfigConfigToken = "AlarmConfig#{0}";

        /// <summary>
        /// 配置：屏幕ID监控各种设备读取方式配置 
        /// </summary>
        public const string MonitorReadTypeConfigToken = "MonitorReadTypeConfigToken#{0}";

        /// <summary>
        /// 配置：屏幕ID监控监测策略配置 
        /// </summary>
        public const string StrategyConfigToken = "StrategyConfig#{0}";

        /// <summary>
        /// 配置: 智能模组亮度配置
        /// </summary>
        public const string SmartBrightConfigKey = "SmartBrightConfigToken#{0}";

        /// <summary>
        /// 配置：实时监控界面的配置
        /// </summary>
        public const string SystemUIRealTimeConfigKey = "SystemUIRealTimeConfig#{0}";

        /// <summary>
        /// 配置：自动管理系统实时管理界面配置
        /// </summary>
        public const string SpotCheckConfigKey = "SpotCheckConfig#{0}";
        /// <summary>
        /// This fixed key has no placeholder and is a different string from the
        /// SmartBrightConfigKey template above. GetSmartBrightConfigToken returns it unchanged.
        /// </summary>
        public const string SmartBrightConfigToken = "SmartBrightConfig";

        #region  4.0加入nova_i_care配置
        /// <summary>
        /// A fixed key without a screen placeholder, so it names one stored entry regardless of
        /// screen.
        /// </summary>
        public const string NovaICareConfigToken = "NovaICareConfigToken";

        #endregion
        /// <summary>
        /// 配置: 系统级智能模组亮点扫描配置
        /// </summary>
        public const string SystemSpotCheakConfigKey = "SpotCheakConfig#{0}";

        /// <summary>
        /// Example: sn "S1-0a" gives "SpotCheckConfig#S1-0a". A null sn formats as an empty string,
        /// giving "SpotCheckConfig#".
        /// </summary>
        public static string GetSpotCheckConfigToken(string sn)
        {
            return string.Format(SpotCheckConfigKey, sn);
        }

        public static string GetAlarmConfigConfigToken(string sn)
        {
            return string.Format(AlarmConfigConfigToken, sn);

        }
        public static string GetScreenMonitorConfigToken(string sn)
        {
            return string.Format(ScreenMonitorConfigToken, sn);
        }

        public static string GetMonitorReadTypeConfigToken(string sn)
        {
            return string.Format(MonitorReadTypeConfigToken, sn);
        }

        public static string GetStrategyConfigToken(string sn)
        {
            return string.Format(StrategyConfigToken, sn);
        }

        public static string GetSmartBrightConfigKey(string sn)
        {
            return string.Format(SmartBrightConfigKey, sn);
        }
        public static string GetSmartBrightConfigToken()
        {
            return SmartBrightConfigToken;
        }

        /// <summary>
        /// SystemUIRealTimeConfig calls this from its Address setter with the address SN, so each
        /// screen's UI configuration gets its own key.
        /// </summary>
        public static string GetSystemUIRealTimeConfigKey(string sn)
        {
            return string.Format(SystemUIRealTimeConfigKey, sn);
        }
        /// <summary>
        /// Uses the "SpotCheakConfig" spelling, so its keys never collide with those from
        /// GetSpotCheckConfigToken for the same sn.
        /// </summary>
        public static string GetSpotCheakConfigKey(string sn)
        {
            return string.Format(SystemSpotCheakConfigKey, sn);
        }
    }
}
