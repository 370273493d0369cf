/*
 * Lists the system's screens and reduces a screen's monitoring snapshot to the summary alarm shown
 * on its card. ConvertToScreenAlarm splits sender monitors into a master group and a redundant
 * group by SlaveModel, and takes the worst view level per item type across each group with Worst.
 * For receiving cards it combines Worst over the board tables with WorstSmart over the
 * smart-module tables. The card configuration from MonitorConfigConvert decides which item types
 * count when classifying each box as faulty or warning. Levels pass through
 * DeviceWorkStateTypeExtend, so Ignore reads as no data and Fatal as Error.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.BLL.Service.MonitorDB;
using Monitor.HWAccesser.Common;
using Monitor.View.Core;
using Monitor.View.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using static Monitor.BLL.Common.AlarmConfig;

namespace Monitor.View.Converter
{
    /// <summary>
    /// 系统中的屏、屏的汇总报警
    /// </summary>
    public class ScreenInfoConverter
    {
        private IMonitorDBManagerService monitorDBManagerService = ViewContext.IocContext.GetService<IMonitorDBManagerService>();
        private ISystenUIConfigGet uiConfigGet = ViewContext.IocContext.GetService<ISystenUIConfigGet>();
        /// <summary>
        /// Reads the screen's card configuration for each summary, and resolves its own services.
        /// </summary>
        private MonitorConfigConvert monitorConfigConvert = new MonitorConfigConvert();

        /// <summary>
        /// 系统中所有的屏，没有读到屏时为null
        /// </summary>
        public List<ScreenInfo> GetAllScreenInfo()
        {
            // A null result from the service passes through as null, so callers must check for it
            // rather than expect an empty list.
            return monitorDBManagerService.GetSystemScreenInfos()?.Select(s => new ScreenInfo { ScreenAddress = s.Address }).ToList();
        }

        /// <summary>
        /// 已添加了监控卡片的屏
        /// </summary>
        public List<ScreenInfo> GetConfigedScreenInfo()
        {
            // Runs one realtime config lookup per screen. A screen counts as configured exactly
            // when that config exists, which SaveMonitorConfig creates and RemoveMonitorConfig
            // deletes.
            return GetAllScreenInfo()?.Where(s => uiConfigGet.GetSystemUIRealTimeConfig(s.ScreenAddress) != null).ToList();
        }

        /// <summary>
        /// 屏的汇总报警：主、备发送卡各项的最严重等级，接收卡各项的最严重等级及故障、告警箱体数（按屏监控的项计）
        /// </summary>
        public ScreenAlarmInfo ConvertToScreenAlarm(ScreenMonitorData monitor)
        {
            if (monitor == null)
            {
                return null;
            }
            List<SystemSenderInfo> senders = monitorDBManagerService.GetSystemScreenSenderInfos(monitor.Screen);
            // A sender whose address is null lands in the master group, because its null
            // SlaveModel is not equal to Slave.
            List<ScreenSenderMonitor> senderMonitors = monitor.SenderMointors ?? new List<ScreenSenderMonitor>();
            // The scan-board summary reads the current card configuration from the config services
            // on every call.
            return new ScreenAlarmInfo
            {
                MasterSendCardAlarmInfo = GetSendCardAlarm(senderMonitors.Where(s => s.Address?.SlaveModel != MasterSlaveModel.Slave).ToList(), senders),
                ReduSendCardAlarmInfo = GetSendCardAlarm(senderMonitors.Where(s => s.Address?.SlaveModel == MasterSlaveModel.Slave).ToList(), senders),
                ScanBoardAlarmInfo = GetScanBoardAlarm(monitor.ScanBDMonitors ?? new List<ScreenScanBDMonitor>(), monitorConfigConvert.GetMonitorConfig(monitor.Screen))
            };
        }

        /// <summary>
        /// 一组发送卡的汇总，没有发送卡时为null（没有冗余发送卡）
        /// </summary>
        private SendCardAlarmInfo GetSendCardAlarm(List<ScreenSenderMonitor> monitors, List<SystemSenderInfo> senders)
        {
            // An empty group gives null, which for the redundant group means the screen has no
            // redundant senders.
            if (monitors.Count == 0)
            {
                return null;
            }
            // The card type comes from the group's first sender alone, matched by COM and sender
            // index in the system sender list.
            SenderAddress first = monitors[0].Address;
            return new SendCardAlarmInfo
            {
                SendCardCount = monitors.Count,
                SendCardType = senders?.FirstOrDefault(s => s.Address.Com == first.Com && s.Address.SenderIndex == first.SenderIndex)?.SenderName,
                TemperatureLevel = Worst(monitors.Select(m => m.SenderMonitorTables), SystemMonitorType.SenderTemperature),
                VoltageLevel = Worst(monitors.Select(m => m.SenderMonitorTables), SystemMonitorType.SenderVoltage),
                FanLevel = Worst(monitors.Select(m => m.SenderMonitorTables), SystemMonitorType.SenderFanSpeed),
                DVILevel = Worst(monitors.Select(m => m.SenderMonitorTables), SystemMonitorType.SenderDVIState),
                PortLevel = Worst(monitors.Select(m => m.SenderMonitorTables), SystemMonitorType.SenderPortLinkState)
            };
        }

        private ScanBoardAlarmInfo GetScanBoardAlarm(List<ScreenScanBDMonitor> monitors, MonitorConfig config)
        {
            // Null tables are allowed here; Worst skips them.
            var tables = monitors.Select(m => m.ScanBDMonitorTables).ToList();
            var info = new ScanBoardAlarmInfo
            {
                ScanBoardCount = monitors.Count,
                WorkStatusAlarmLevel = Worst(tables, SystemMonitorType.ScanBDWorkStatus),
                TemperatureAlarmLevel = Worst(tables, SystemMonitorType.ScanBDTemperature),
                MonitorCardLevel = Worst(tables, SystemMonitorType.MonitorExCardWorkStatus, SystemMonitorType.MonitorHubWorkStatus),
                SmokeLevel = Worst(tables, SystemMonitorType.Smoke),
                FanLevel = Worst(tables, SystemMonitorType.FanSpeed),
                PowerLevel = Worst(tables, SystemMonitorType.MonitorExCardMonitorVoltage, SystemMonitorType.ScanBDBackPower),
                LineLevel = Worst(tables, SystemMonitorType.MonitorExCardFlatCableStatus)
                    .Worse(WorstSmart(monitors, SystemMonitorType.SmartModelFlatCableStatus)),
                BoxDoorLevel = Worst(tables, SystemMonitorType.DoorStatus),
                ModuleLevel = WorstSmart(monitors)
            };
            // 箱体按屏所监控的各项中最严重的一项计为故障或告警（监控卡等未配置的外设不计）
            var shown = new List<SystemMonitorType> { SystemMonitorType.ScanBDWorkStatus };
            // Adds the given types only when the card shows that item. Work status is always
            // counted, and humidity is never counted.
            Action<bool, SystemMonitorType[]> show = (has, types) => { if (has) shown.AddRange(types); };
            show(config.HasBoxTempurature, new[] { SystemMonitorType.ScanBDTemperature });
            show(config.HasMonitorCard, new[] { SystemMonitorType.MonitorExCardWorkStatus, SystemMonitorType.MonitorHubWorkStatus });
            show(config.HasSmoke, new[] { SystemMonitorType.Smoke });
            show(config.HasBoxFanSpeed, new[] { SystemMonitorType.FanSpeed });
            show(config.HasBoxPower, new[] { SystemMonitorType.MonitorExCardMonitorVoltage });
            show(config.HasBoxBackupPower, new[] { SystemMonitorType.ScanBDBackPower });
            // Only the receiving-card flat-cable type is added here; smart-module cable state
            // counts through WorstSmart when HasModule is set.
            show(config.HasModWinding, new[] { SystemMonitorType.MonitorExCardFlatCableStatus });
            show(config.HasBoxDoorStatus, new[] { SystemMonitorType.DoorStatus });
            foreach (var monitor in monitors)
            {
                // Each box's level is the worst among the counted types in its own table. For
                // example, temperature at Warning and work status at Normal make it a warning box,
                // while a humidity Warning is ignored.
                AlarmLevel level = Worst(new[] { monitor.ScanBDMonitorTables }, shown.ToArray());
                if (config.HasModule)
                {
                    // When modules are monitored, every smart-module type on this box counts, not
                    // only the configured ones.
                    level = level.Worse(WorstSmart(new[] { monitor }));
                }
                // Fatal has already become Error. Boxes at Default or Normal go into neither
                // count.
                if (level == AlarmLevel.Error)
                {
                    info.ErrorScanBoardCount++;
                }
                else if (level == AlarmLevel.Warning)
                {
                    info.WarningScanBoardCount++;
                }
            }
            return info;
        }

        /// <summary>
        /// 这些监控项中最严重的界面等级，一项也没有时为无数据
        /// </summary>
        private static AlarmLevel Worst(IEnumerable<Dictionary<SystemMonitorType, MonitorItem>> tables, params SystemMonitorType[] types)
        {
            // Starting from Default means a type absent from every table yields no data.
            AlarmLevel level = AlarmLevel.Default;
            foreach (var table in tables.Where(t => t != null))
            {
                foreach (var type in types)
                {
                    MonitorItem item;
                    if (table.TryGetValue(type, out item))
                    {
                        // An entry with a null item also yields Default through GetViewLevel.
                        level = level.Worse(item.GetViewLevel());
                    }
                }
            }
            return level;
        }

        /// <summary>
        /// 智能模组监控项中最严重的界面等级；不给类型时为所有类型
        /// </summary>
        private static AlarmLevel WorstSmart(IEnumerable<ScreenScanBDMonitor> monitors, SystemMonitorType? type = null)
        {
            // A null type matches every key. A null item list counts as empty, and the fold starts
            // at Default, so a board with no module items gives no data.
            return monitors.Where(m => m.SmartModelMonitorTables != null)
                .SelectMany(m => m.SmartModelMonitorTables.Where(t => type == null || t.Key == type).SelectMany(t => t.Value ?? new List<SmartModelMonitorItem>()))
                .Select(i => i.GetViewLevel())
                .Aggregate(AlarmLevel.Default, (a, b) => a.Worse(b));
        }
    }
}
