/*
 * Converts monitoring configuration and per-screen fault totals into LCT main monitor data.
 * GetLCTMainMonitorData first collects every enabled read type and turns them into refresh flags
 * through GetMonitorAllTypeInfo. It then calls GetFaultMonitorInfos twice, once for the Serious to
 * FatalError level range and once for Low to Mid; each call runs GetMonitorErrData per screen and
 * keys the result by screen SN. Validity flags come from GetMonitorIsValidInfo. All helpers are
 * stateless and build new objects on each call.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.Alarm;
using Nova.Xml.Serialization;

using System.Linq;
using Nova.LCT.GigabitSystem.Common;

namespace Monitor.BLL.Communicate.Convert {
    /// <summary>
    /// 外部通信主通信用
    /// </summary>
    internal static class LCTMainMonitorDataHelper {
        /// <summary>
        /// 生成获取状态类型信息
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        internal static Nova.Monitoring.Common.MonitorAllTypeInfo GetMonitorAllTypeInfo(System.Collections.Generic.List<SystemMonitorType> list) {
            // A null list gives null, while an empty list gives the default flag set below.
            if (list == null) {
                return null;
            }
            Nova.Monitoring.Common.MonitorAllTypeInfo ret = new Nova.Monitoring.Common.MonitorAllTypeInfo();
            // Sender DVI, scan board status and temperature are always refreshed, whatever the
            // list holds; the loop only ever sets flags to true.
            ret.IsUpdateSenderDVI = true;
            ret.IsUpdateSBStatus = true;
            ret.IsUpdateTemperature = true;
            ret.IsUpdateMCStatus = false;
            ret.IsUpdateHubMCStatus = false;
            ret.IsUpdateHumidity = false;
            ret.IsUpdateSmoke = false;
            ret.IsUpdateBackPower = false;
            ret.IsUpdateFan = false;
            ret.IsUpdatePower = false;
            ret.IsUpdateRowLine = false;
            ret.IsUpdateGeneralStatus = false;
            ret.IsUpdateSmartModule = false;
            // IsUpdatePower, IsUpdateRowLine, IsUpdateGeneralStatus and IsUpdateMSRvCard are never
            // set true by any case below, so they always stay false here.
            ret.IsUpdateMSRvCard = false;            
            // Several monitor types fold onto one flag; for example a list of [Fan, BoxDoorState,
            // SmokeSensor] sets IsUpdateFan, IsUpdateSBStatus and IsUpdateSmoke, plus the three
            // defaults. Repeated types are harmless.
            foreach (var x in list) {
                switch (x) {
                case SystemMonitorType.Temp:
                    ret.IsUpdateTemperature = true;
                    break;
                case SystemMonitorType.Fan:
                    ret.IsUpdateFan = true;
                    break;
                case SystemMonitorType.ScanScreenDvi:
                    ret.IsUpdateSenderDVI = true;
                    break;
                case SystemMonitorType.MainPower:
                    ret.IsUpdateSBStatus = true;
                    break;
                case SystemMonitorType.PowerVoltage:
                    ret.IsUpdateSBStatus = true;
                    break;
                case SystemMonitorType.Humidity:
                    ret.IsUpdateHumidity = true;
                    break;
                case SystemMonitorType.CrashDemolitionState:
                    ret.IsUpdateSBStatus = true;
                    break;
                case SystemMonitorType.BoxDoorState:
                    ret.IsUpdateSBStatus = true;
                    break;
                case SystemMonitorType.BackPower:
                    ret.IsUpdateBackPower = true;
                    break;
                case SystemMonitorType.ScanBoardFiberConnection:
                    ret.IsUpdateSBStatus = true;
                    break;
                case SystemMonitorType.Com5VMoudle:
                    ret.IsUpdateSBStatus = true;
                    break;
                case SystemMonitorType.FiberException:
                    ret.IsUpdateSBStatus = true;
                    break;
                case SystemMonitorType.MainCardRunIndicator:
                    ret.IsUpdateMCStatus = true;
                    break;
                case SystemMonitorType.HubMainCardRunIndicator:
                    ret.IsUpdateHubMCStatus = true;
                    break;
                case SystemMonitorType.SmokeSensor:
                    ret.IsUpdateSmoke = true;
                    break;
                case SystemMonitorType.CdCardRunIndicator:
                    ret.IsUpdateMCStatus = true;
                    break;
                case SystemMonitorType.MonoCardRunIndicator:
                    ret.IsUpdateMCStatus = true;
                    break;
                case SystemMonitorType.SplitScreenCardRunIndicator:
                    ret.IsUpdateMCStatus = true;
                    break;
                case SystemMonitorType.SplitScreenRunIndicator:
                    ret.IsUpdateMCStatus = true;
                    break;
                case SystemMonitorType.WeatherCardRunIndicator:
                    ret.IsUpdateMCStatus = true;
                    break;
                case SystemMonitorType.SunRoofRunIndicator:
                    ret.IsUpdateSmartModule = true;
                    break;
                case SystemMonitorType.NoEnergyWindowRunIndicator:
                    ret.IsUpdateSmartModule = true;
                    break;
                case SystemMonitorType.MessageRunIndicator:
                    ret.IsUpdateSmartModule = true;
                    break;
                case SystemMonitorType.AcquisitionModuleRunIndicator:
                    ret.IsUpdateSmartModule = true;
                    break;
                case SystemMonitorType.AcquisitionModuleErrorIndicator:
                    ret.IsUpdateSmartModule = true;
                    break;
                case SystemMonitorType.SmartIndicator:
                    ret.IsUpdateSmartModule = true;
                    break;
                // These three types, and any type not named in a case, change no flag.
                case SystemMonitorType.MSRVCard:
                    break;
                case SystemMonitorType.PointDetection:
                    break;
                case SystemMonitorType.MainPowerState:
                    break;
                }
            }
            return ret;
        }
        /// <summary>
        /// 大屏监控信息
        /// </summary>
        /// <param name="config"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        internal static Nova.Monitoring.Common.LCTMainMonitorData GetLCTMainMonitorData(
            System.Collections.Generic.List<MonitorReadTypeConfig> config,
            System.Collections.Generic.List<ScreenMonitorFaultTotalInfo> list
            ) {
            // Output is produced only when both the configuration and the fault totals are
            // non-empty.
            if (config == null || config.Count == 0 || list == null || list.Count == 0) {
                return null;
            }
            Nova.Monitoring.Common.LCTMainMonitorData ret = new Nova.Monitoring.Common.LCTMainMonitorData();
            // Configs with a null or empty table are skipped, and only entries with ReadEnable set
            // contribute their read type; the same type may appear more than once.
            var rs = config.Where(w => w.ConfigTable != null && w.ConfigTable.Count != 0).SelectMany(w1 => w1.ConfigTable).Where(w2 => w2.ReadEnable)
.Select(w3 => w3.ReadType);
            if (rs == null) {
                return null;
            }
            ret.RefreshTypeInfo = GetMonitorAllTypeInfo(rs.ToList());
            // The redundancy map is always sent empty; nothing in this conversion fills it.
            ret.RedundantStateInfoDic = new SerializableDictionary<string, SerializableDictionary<int, Nova.LCT.GigabitSystem.Common.RedundantStateInfo>>();
            // Faults and alarms use the same per-screen builder and differ only by inclusive level
            // range, compared by the enum's underlying values.
            ret.FaultMonitorInfos = GetFaultMonitorInfos(config, list, AlarmConfig.AlarmLevel.Serious,
                AlarmConfig.AlarmLevel.FatalError);
            ret.AlarmMonitorInfos = GetFaultMonitorInfos(config, list, AlarmConfig.AlarmLevel.Low,
                AlarmConfig.AlarmLevel.Mid);
            ret.ValidInfo = GetMonitorIsValidInfo(list);
            return ret;
        }
        /// <summary>
        /// 获取监控有效性参数
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private static Nova.Monitoring.Common.MonitorIsValidInfo GetMonitorIsValidInfo(System.Collections.Generic.List<ScreenMonitorFaultTotalInfo> list) {
            // An empty or null list returns the object exactly as its constructor leaves it.
            Nova.Monitoring.Common.MonitorIsValidInfo ret = new Nova.Monitoring.Common.MonitorIsValidInfo();
            if (list==null||list.Count==0) {
                return ret;
            }
            // These three sources are marked valid as soon as any screen totals exist, without
            // checking their contents.
            ret.IsSenderDVIValid = true;
            ret.IsSBStatusValid = true;
            ret.IsTemperatureValid = true;
            // Keys are gathered across all screens, so smoke or humidity counts as valid if at
            // least one screen reports that type.
            var rs = list.SelectMany(w => w.ScanBDTotals).Select(w1 => w1.Key);
            if (rs!=null) {
                if (rs.Contains(SystemMonitorType.SmokeSensor)) {
                    ret.IsSmokeValid = true;
                }
                if (rs.Contains(SystemMonitorType.Humidity)) {
                    ret.IsHumidityValid = true;
                }
            }
            return ret;
        }
        /// <summary>
        /// 生成报警和告警信息集合
        /// </summary>
        /// <param name="config"></param>
        /// <param name="list"></param>
        /// <param name="levelRange1"></param>
        /// <param name="levelRange2"></param>
        /// <returns></returns>
        private static Nova.Xml.Serialization.SerializableDictionary<string, Nova.LCT.GigabitSystem.Common.MonitorErrData> GetFaultMonitorInfos(
            System.Collections.Generic.List<MonitorReadTypeConfig> config,
            System.Collections.Generic.List<ScreenMonitorFaultTotalInfo> list,
            AlarmConfig.AlarmLevel levelRange1,
            AlarmConfig.AlarmLevel levelRange2) {
            SerializableDictionary<string, MonitorErrData> ret = new SerializableDictionary<string, MonitorErrData>();
            if (list != null || list.Count == 0) {
                // Produces one MonitorErrData per screen, keyed by the screen's SN.
                for (int index = 0; index < list.Count; index++) {
                    Nova.LCT.GigabitSystem.Common.MonitorErrData erd = GetMonitorErrData(list[index].ScanBDTotals,
                        list[index].SenderTotals, levelRange1, levelRange2);
                    ret.Add(list[index].Address.SN, erd);
                }
            }
            return ret;
        }
        /// <summary>
        /// 生成实时状态信息
        /// </summary>
        /// <param name="scanBDTotals"></param>
        /// <param name="senderTotals"></param>
        /// <param name="levelRange1"></param>
        /// <param name="levelRange2"></param>
        /// <returns></returns>
        private static Nova.LCT.GigabitSystem.Common.MonitorErrData GetMonitorErrData(
            System.Collections.Generic.Dictionary<SystemMonitorType, System.Collections.Generic.List<ErrorTotalInfo>> scanBDTotals, 
            System.Collections.Generic.Dictionary<SystemMonitorType, System.Collections.Generic.List<ErrorTotalInfo>> senderTotals,
            AlarmConfig.AlarmLevel levelRange1,
            AlarmConfig.AlarmLevel levelRange2) {
            // Without sender totals the result keeps its constructor defaults and no counts are
            // reset.
            Nova.LCT.GigabitSystem.Common.MonitorErrData ret = new Nova.LCT.GigabitSystem.Common.MonitorErrData();
            if (senderTotals == null) {
                return ret;
            }
            // Only SenderDviExceptionCnt and SBStatusErrCount are computed below; the other counts
            // are explicitly zeroed.
            ret.SmokeAlarmCount = 0;
            ret.TemperatureAlarmCount = 0;
            ret.HumidityAlarmCount = 0;
            ret.FanAlarmSwitchCount = 0; 
            ret.PowerAlarmSwitchCount = 0;
            ret.SoketAlarmCount = 0;
            ret.BackPowerAlarmCount = 0;
            ret.MCStatusErrCount = 0;
            ret.GeneralSwitchErrCount = 0;
            ret.SmartModuleStateErrCount = 0;
            if (senderTotals.ContainsKey(SystemMonitorType.ScanScreenDvi)) {
                // The count is the sum over all entries whose level falls in the range.
                var rs = senderTotals[SystemMonitorType.ScanScreenDvi].Where(w => w.Level >= levelRange1 && w.Level <= levelRange2).ToList();
                if (rs.Count != 0) {
                    // The int sum is cast to ushort, which in the default unchecked context wraps
                    // around above 65535.
                    ret.SenderDviExceptionCnt = (ushort)rs.Sum(w => w.Count);
                }
            }
            // Crash demolition totals from the scan boards feed SBStatusErrCount using the same
            // level filter; if nothing matches, the field stays at its default.
            if (scanBDTotals.ContainsKey(SystemMonitorType.CrashDemolitionState)) {
                var rs = scanBDTotals[SystemMonitorType.CrashDemolitionState].Where(w => w.Level >= levelRange1 && w.Level <= levelRange2).ToList();
                if (rs.Count != 0) {
                    ret.SBStatusErrCount = (ushort)rs.Sum(w => w.Count);
                }
            }
            return ret;
        }
 

    }
}
