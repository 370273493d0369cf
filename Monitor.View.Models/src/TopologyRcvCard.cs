/*
 * Display data for one receiver card in the topology view, located by port name and by sender,
 * port and connection index. Most items pair a display string with its AlarmLevel. Power and fan
 * items instead keep a list of per-item text and level pairs, an overall level and a summary text.
 * Smart module details are held as a list of TopologySmartModel.
 */
using System;
using System.Collections.Generic;
using static Monitor.BLL.Common.AlarmConfig;

namespace Monitor.View.Models
{
    /// <summary>
    /// 拓扑图中一张接收卡的监控数据（显示文本及其报警等级）
    /// </summary>
    public class TopologyRcvCard
    {
        public string Com { get; set; }
        public int SenderIndex { get; set; }
        public int PortIndex { get; set; }
        public int ConnectIndex { get; set; }

        #region 接收卡
        /// <summary>
        /// Receiver card values are stored as ready-to-show strings, not as numbers.
        /// </summary>
        public string RcvWorkStatus { get; set; }
        public AlarmLevel RcvWorkStatusAlarm { get; set; }
        public string RcvTempurature { get; set; }
        public AlarmLevel RcvTempAlarm { get; set; }
        public string RcvVoltage { get; set; }
        public AlarmLevel RcvVoltageAlarm { get; set; }
        /// <summary>
        /// 误码率
        /// </summary>
        public string ErrorCode { get; set; }
        public AlarmLevel ErrorCodeAlarm { get; set; }
        #endregion

        #region 箱体
        /// <summary>
        /// Each tuple holds one supply's text with its own level. BoxPowerAlarm is a separate
        /// field, and nothing here derives it from the list.
        /// </summary>
        public List<Tuple<string, AlarmLevel>> BoxPower { get; set; }
        public AlarmLevel BoxPowerAlarm { get; set; }
        public string BoxPowerContext { get; set; }
        public List<Tuple<string, AlarmLevel>> BoxBackupPower { get; set; }
        public AlarmLevel BoxBackupPowerAlarm { get; set; }
        public string BoxBackupPowerContext { get; set; }
        public List<Tuple<string, AlarmLevel>> FansSpeed { get; set; }
        public AlarmLevel FansAlarm { get; set; }
        public string FansSpeedContext { get; set; }
        public string Smoke { get; set; }
        public AlarmLevel SmokeAlarm { get; set; }
        public string BoxDoor { get; set; }
        public AlarmLevel BoxDoorAlarm { get; set; }
        public string BoxHumidity { get; set; }
        public AlarmLevel BoxHumidityAlarm { get; set; }
        public string MonitorWorkStatus { get; set; }
        public AlarmLevel MonitorAlarm { get; set; }
        #endregion

        #region 模组
        /// <summary>
        /// 排线状态
        /// </summary>
        public string ModWinding { get; set; }
        public AlarmLevel ModWindingAlarm { get; set; }
        /// <summary>
        /// 灯珠状态
        /// </summary>
        public string LampBead { get; set; }
        /// <summary>
        /// LamptStatusAlarm is the level that goes with LampBead.
        /// </summary>
        public AlarmLevel LamptStatusAlarm { get; set; }
        /// <summary>
        /// 智能模组
        /// </summary>
        public List<TopologySmartModel> SmartModels { get; set; }
        #endregion
    }
}
