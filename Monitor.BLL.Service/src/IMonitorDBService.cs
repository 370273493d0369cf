/*
 * Persistence contract for the monitor system. It reads and saves the period and reader configs,
 * screen info, monitor data, and the alarm, read-type, strategy, smart-brightness, UI real-time
 * and spot-check configs. It also covers the email settings and plain key/value pairs. Most
 * per-screen records can be read by one address or by a list of addresses, and saves report
 * success as bool.
 */
using Monitor.BLL.Common;
using System.Collections.Generic;

namespace Monitor.BLL.Service
{
    public interface IMonitorDBService
    {
        /// <summary>
        /// System-wide record, so it takes no address.
        /// </summary>
        SystemMonitorPeriodConfig GetMonitorConfig();
        bool SaveMonitorConfigDTO(SystemMonitorPeriodConfig dto);

        /// <summary>
        /// List overloads fetch the records for several screens in one call.
        /// </summary>
        List<ScreenMonitorReaderConfig> GetScreenMonitorConfigs(List<ScreenAddress> address);
        ScreenMonitorReaderConfig GetScreenMonitorConfig(ScreenAddress address);
        bool SaveScreenMonitorConfigDTO(ScreenMonitorReaderConfig dto);

        SystemScreenInfo GetScreenInfo(ScreenAddress address);
        bool SaveScreenInfo(SystemScreenInfo info);

        List<SystemScreenInfo> GetScreenInfos(List<ScreenAddress> address);
        /// <summary>
        /// Returns every screen's info with no address filter.
        /// </summary>
        List<SystemScreenInfo> GetALLScreenInfos();

        ScreenMonitorData GetScreenMonitorData(ScreenAddress address);
        List<ScreenMonitorData> GetScreenMonitorDatas(List<ScreenAddress> address);
        bool SaveScreenMonitorData(ScreenMonitorData dto);

        /// <summary>
        /// Saves a whole list in one call.
        /// </summary>
        bool SaveSystemReduInfo(List<SystemRudeInfo> reduinfo);

        AlarmConfig GetAlarmConfigDTO(ScreenAddress address);
        List<AlarmConfig> GetAlarmConfigDTOs(List<ScreenAddress> address);
        bool SaveAlarmConfigDTO(AlarmConfig alarmConfigDTO);

        bool SaveMonitorReadTypeConfigDTO(MonitorReadTypeConfig monitorReadTypeConfigDTO);
        MonitorReadTypeConfig GetMonitorReadTypeConfigDTO(ScreenAddress address);
        List<MonitorReadTypeConfig> GetMonitorReadTypeConfigsDTOs(List<ScreenAddress> address);

        StrategyConfig GetStrategyConfigDTO(ScreenAddress address);
        List<StrategyConfig> GetStrategyConfigDTOs(List<ScreenAddress> address);
        bool SaveStrategyConfigDTO(StrategyConfig strategyConfigDTO);
        /// <summary>
        /// Strategy and UI real-time configs can also be deleted by address.
        /// </summary>
        bool DeleteStrategyConfig(ScreenAddress address);

        bool SaveSmartBrightConfigDTO(SmartBrightConfig smartBrightConfigDTO);
        List<SmartBrightConfig> GetSmartBrightConfigDTOs(List<ScreenAddress> address);
        SmartBrightConfig GetSmartBrightConfigDTO(ScreenAddress address);


        /// <summary>
        /// System-wide settings, read and saved without an address.
        /// </summary>
        NovaICareConfig GetNovaICareConfigDTO();

        bool SaveNovaCareConfigDTO(NovaICareConfig novaICareConfigDTO);

        EmailConfig GetSystemEmailConfigDTO();

        bool SaveSystemEmailConfigDTO(EmailConfig emailConfigDTO);

        SystemUIRealTimeConfig GetUIRealTimeConfig(ScreenAddress address);

        bool SaveUIRealTimeConfig(SystemUIRealTimeConfig config);

        bool DeleteUIRealTimeConfig(ScreenAddress address);

        List<SpotCheckConfig> GetSpotCheakConfigs(List<ScreenAddress> address);

        SpotCheckConfig GetSpotCheakConfig(ScreenAddress address);

        bool SaveSportCheakConfig(SpotCheckConfig config);

        ScreenSpotCheakData GetScreenSpotCheakData(ScreenAddress address);

        bool SaveScreenSpotCheakData(ScreenSpotCheakData spotCheakData);


        /// <summary>
        /// 获取系统键值对配置
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        string GetKeyValue(string key);

        /// <summary>
        /// 设置系统键值对配置
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        bool SetKeyValue(string key, string value);

        /// <summary>
        /// 清除系统键值对配置
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        bool ClearKeyValue(string key);
    }
}
