/*
 * Builds and saves the per-screen card configuration. GetMonitorConfig merges three sources: the
 * interface realtime config (title, watched alarm levels, master and backup screen names), the
 * screen's read-type config (which monitored items are enabled, and so which icons the card shows)
 * and the redundancy info (whether receiving cards have backups). SaveMonitorConfig writes only
 * the realtime part back, resolving the backup screen name to an address, and RemoveMonitorConfig
 * deletes it. Whether a realtime config exists is also how ScreenInfoConverter decides that a
 * screen has a card.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.BLL.Service.MonitorDB;
using Monitor.View.Core;
using Monitor.View.Models;
using System.Collections.Generic;
using System.Linq;
using static Monitor.BLL.Common.AlarmConfig;

namespace Monitor.View.Converter
{
    /// <summary>
    /// 屏体ID与监控卡片配置的转换：标题、关注的报警等级、主备屏存于界面实时配置，
    /// 屏上有哪些监控项由屏的读取类型配置得出
    /// </summary>
    public class MonitorConfigConvert
    {
        /// <summary>
        /// The services are resolved from the IoC container when the object is constructed, so
        /// ViewContext.IocContext must be ready before any instance is created.
        /// </summary>
        private ISystenUIConfigGet uiConfigGet = ViewContext.IocContext.GetService<ISystenUIConfigGet>();
        private IMonitorReadTypeConfigGet readTypeConfigGet = ViewContext.IocContext.GetService<IMonitorReadTypeConfigGet>();
        private IMonitorDBManagerService monitorDBManagerService = ViewContext.IocContext.GetService<IMonitorDBManagerService>();

        /// <summary>
        /// 屏的卡片配置；没有保存过时标题为屏名，显示正常、告警、故障三种等级
        /// </summary>
        public MonitorConfig GetMonitorConfig(ScreenAddress address)
        {
            SystemUIRealTimeConfig uiConfig = uiConfigGet.GetSystemUIRealTimeConfig(address);
            MonitorReadTypeConfig readTypeConfig = readTypeConfigGet.GetMonitorReadTypeConfig(address);
            // Only enabled rows count. A missing config or table gives an empty list, so every
            // flag below that is based on read types comes out false instead of throwing.
            List<SystemMonitorType> readTypes = readTypeConfig?.ConfigTable?.Where(p => p.ReadEnable).Select(p => p.ReadType).ToList() ?? new List<SystemMonitorType>();
            // May be null; HasBackupRcvCard checks for that before looking for any non-empty
            // redundancy list.
            List<SystemRudeInfo> rudes = monitorDBManagerService.GetSystemRudeInfo(address);

            // When nothing is saved, the master screen and the title are the screen's own name,
            // the backup is null, and the levels are Normal, Warning and Error only. The flags
            // that depend on read types are true only for enabled read types. Monitor card and
            // winding each accept either of two types, and work status, video signal and sender
            // ports are always true.
            return new MonitorConfig
            {
                ScreenAdr = address,
                MainScreen = uiConfig?.RelationSharp?.MasterScreenAddress?.Name ?? address.Name,
                BackupSceen = uiConfig?.RelationSharp?.SlaveScreenAddress?.Name,
                ScreenTitle = uiConfig?.ScreenTitle ?? address.Name,
                MonitoredAlarmLevels = uiConfig?.ShowAlarmLevels ?? new List<AlarmLevel> { AlarmLevel.Normal, AlarmLevel.Warning, AlarmLevel.Error },

                #region 接收卡
                // 工作状态总是读取
                HasRcvWorkStatus = true,
                HasBoxTempurature = readTypes.Contains(SystemMonitorType.ScanBDTemperature),
                HasBackupRcvCard = rudes != null && rudes.Any(r => r.ReduList != null && r.ReduList.Count > 0),
                HasRcvErrorRate = readTypes.Contains(SystemMonitorType.ScanBDErrorCode),
                #endregion

                #region 箱体
                // 监控卡与HUB监控卡同一图标
                HasMonitorCard = readTypes.Contains(SystemMonitorType.MonitorExCardWorkStatus) || readTypes.Contains(SystemMonitorType.MonitorHubWorkStatus),
                HasBoxPower = readTypes.Contains(SystemMonitorType.MonitorExCardMonitorVoltage),
                HasBoxBackupPower = readTypes.Contains(SystemMonitorType.ScanBDBackPower),
                HasSmoke = readTypes.Contains(SystemMonitorType.Smoke),
                HasBoxDoorStatus = readTypes.Contains(SystemMonitorType.DoorStatus),
                HasBoxHumidity = readTypes.Contains(SystemMonitorType.MonitorExCardHumidity),
                HasBoxFanSpeed = readTypes.Contains(SystemMonitorType.FanSpeed),
                #endregion

                #region 模组
                HasModule = readTypes.Contains(SystemMonitorType.SmartModelWorkState),
                HasModWinding = readTypes.Contains(SystemMonitorType.MonitorExCardFlatCableStatus) || readTypes.Contains(SystemMonitorType.SmartModelFlatCableStatus),
                HasModTempurature = readTypes.Contains(SystemMonitorType.SmartModelTemperature),
                HasModVoltage = readTypes.Contains(SystemMonitorType.SmartModelVoltage),
                HasModWorkTime = readTypes.Contains(SystemMonitorType.SmartModelWorkTime),
                #endregion

                #region 发送卡
                HasSdrTempurature = readTypes.Contains(SystemMonitorType.SenderTemperature),
                HasSdrVoltage = readTypes.Contains(SystemMonitorType.SenderVoltage),
                HasSdrFans = readTypes.Contains(SystemMonitorType.SenderFanSpeed),
                // 视频源（刷新率）与网口连接总是读取
                HasVideoSignal = true,
                HasSdrPort = true,
                #endregion
            };
        }

        /// <summary>
        /// 保存卡片配置（标题、报警等级、主备屏），保存后该屏开始定时监控
        /// </summary>
        public bool SaveMonitorConfig(MonitorConfig config)
        {
            // A null config, or one without a screen address, returns false and saves nothing.
            if (config?.ScreenAdr == null)
            {
                return false;
            }
            // 备份屏只有名称，从系统的屏中找出它的地址
            ScreenAddress backup = null;
            if (!string.IsNullOrEmpty(config.BackupSceen))
            {
                // The match is by exact name. If no screen has that name, or the screen list is
                // null, backup stays null and the saved relation has no slave.
                backup = monitorDBManagerService.GetSystemScreenInfos()?.Select(s => s.Address).FirstOrDefault(a => a.Name == config.BackupSceen);
            }
            // The master is always written as the card's own screen, whatever MainScreen holds.
            // Null levels are saved as an empty list, which GetMonitorConfig then returns as is
            // instead of the three default levels.
            return uiConfigGet.SaveSystemUIRealTimeConfig(new SystemUIRealTimeConfig(config.ScreenAdr)
            {
                ScreenTitle = config.ScreenTitle,
                ShowAlarmLevels = config.MonitoredAlarmLevels ?? new List<AlarmLevel>(),
                RelationSharp = new ScreenRelationSharp { MasterScreenAddress = config.ScreenAdr, SlaveScreenAddress = backup }
            });
        }

        /// <summary>
        /// 移除卡片配置，该屏停止定时监控
        /// </summary>
        public bool RemoveMonitorConfig(ScreenAddress address)
        {
            // The result is whatever the config service reports for the removal.
            return uiConfigGet.RemoveSystemUIRealTimeConfig(address);
        }
    }
}
