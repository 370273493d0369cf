/*
 * Holds the monitor hub readings decoded from the hub monitor data block: temperature, humidity,
 * smoke alarm, fan speeds, hub power voltages and the door switch. FromPackage delegates decoding
 * to TGProtocolParser.ParseHubMonitorStatusByPackage and copies results only when that parser
 * succeeds; otherwise the constructor defaults remain. FromPackage never assigns WorkStatus, so
 * within this class it keeps its UNKCON default.
 */
using Monitor.HWAccesser.Common;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using ServerProxy;
using System.Collections.Generic;

namespace Nova.LCT.GigabitSystem.Monitor
{
    public class ScanBDMonitorHUBState : ScanBDMonitorItemBase
    {
        /// <summary>
        /// Constructor defaults are unknown status, invalid readings, empty lists and no smoke
        /// alarm, and they are kept when a parse fails.
        /// </summary>
        public ScanBDMonitorHUBState() : base(ScanBDReadTypes.MonitorExHub_Monitor)
        {
            //工作状态
            WorkStatus = WorkStatusType.UNKCON;
            //监控HUB温度
            MonitorHUBTemperature = new ValueInfo { IsValid = false };
            MonitorHUBHumidity = new ValueInfo { IsValid = false };
            FanSpeedOfMonitorCardEx = new List<ValueInfo>();
            VoltageOfMonitorCardEx = new List<ValueInfo>();
            //扩展监控卡是否已连接
            IsConnectMonitorCardEx = false;
            SmokeWarn = new SmokeAlarmInfo { IsSmokeAlarm = false };
        }

        /// <summary>
        /// Always returns true; whether the read succeeded is recorded separately through SetResult
        /// by the reader.
        /// </summary>
        public override bool FromPackage(SdkReadRequestData pack)
        {
            byte[] data = pack.ReadData;
            SmokeAlarmInfo upSmokeWarn;
            byte generalSwitchBytes = 0x00;//门禁开关
            ValueInfo upTemperature, upHumidity;
            List<ValueInfo> upFanSpeeds, upHubPowers;
            bool isConnectMonitorCardEx = false;//扩展监控卡是否已连接
            if (TGProtocolParser.ParseHubMonitorStatusByPackage(pack.BasePackage, out upTemperature, out upHumidity,
                out isConnectMonitorCardEx, out upSmokeWarn, out upFanSpeeds, out upHubPowers, out generalSwitchBytes))
            {
                IsConnectMonitorCardEx = isConnectMonitorCardEx;
                MonitorHUBTemperature = upTemperature;
                MonitorHUBHumidity = upHumidity;
                SmokeWarn = upSmokeWarn;
                // Fan speeds take the parser's list itself, whereas the power readings are copied
                // into a fresh list.
                FanSpeedOfMonitorCardEx = upFanSpeeds;
                VoltageOfMonitorCardEx = new List<ValueInfo>();
                VoltageOfMonitorCardEx.AddRange(upHubPowers);

                // Door defaults to closed; bit 0 of the switch byte set means open, e.g. 0x03
                // gives IsDoorOpen true.
                IsDoorOpen = false;
                //门禁开关
                List<bool> isGeneralSwitchClose = new List<bool>();
                // Passing true forces decoding of both switch bits regardless of
                // IsConnectMonitorCardEx.
                ParseGeneralSwitch.ParseMCGeneralSwitchStatus(generalSwitchBytes, true, out isGeneralSwitchClose);
                if (isGeneralSwitchClose != null && isGeneralSwitchClose.Count > 0)
                {
                    IsDoorOpen = !isGeneralSwitchClose[0];
                }
            }

            return true;
        }

        /// <summary>
        /// 工作状态
        /// </summary>
        public WorkStatusType WorkStatus { get; set; }

        /// <summary>
        /// 扩展监控卡是否已连接
        /// </summary>
        public bool IsConnectMonitorCardEx { get; set; }

        /// <summary>
        /// 监控子卡温度
        /// </summary>
        public ValueInfo MonitorHUBTemperature { get; set; }


        /// <summary>
        /// 监控子卡湿度
        /// </summary>
        public ValueInfo MonitorHUBHumidity { get; set; }


        /// <summary>
        /// 监控子卡门禁
        /// </summary>
        public bool IsDoorOpen { get; set; }


        /// <summary>
        /// 监控子卡风扇风速
        /// </summary>
        public List<ValueInfo> FanSpeedOfMonitorCardEx { get; set; }


        /// <summary>
        /// 扩展监控卡的12V电压值（两个子卡电源）
        /// </summary>
        public List<ValueInfo> VoltageOfMonitorCardEx { get; set; }

        /// <summary>
        /// 烟雾告警提示
        /// </summary>
        public SmokeAlarmInfo SmokeWarn { get; set; }
    }
}
