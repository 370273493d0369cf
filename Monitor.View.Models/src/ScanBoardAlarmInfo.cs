/*
 * Receiver card summary for one screen: the total count, how many cards are in error or warning,
 * and one alarm level for each monitored category.
 */
using static Monitor.BLL.Common.AlarmConfig;

namespace Monitor.View.Models
{
    /// <summary>
    /// 屏的接收卡（箱体）汇总报警
    /// </summary>
    public class ScanBoardAlarmInfo
    {
        public int ScanBoardCount { get; set; }
        /// <summary>
        /// Error and warning counts are separate fields. Nothing here keeps their sum at or below
        /// ScanBoardCount.
        /// </summary>
        public int ErrorScanBoardCount { get; set; }
        public int WarningScanBoardCount { get; set; }
        public AlarmLevel WorkStatusAlarmLevel { get; set; }
        public AlarmLevel TemperatureAlarmLevel { get; set; }
        public AlarmLevel MonitorCardLevel { get; set; }
        public AlarmLevel SmokeLevel { get; set; }
        public AlarmLevel FanLevel { get; set; }
        public AlarmLevel PowerLevel { get; set; }
        public AlarmLevel LineLevel { get; set; }
        public AlarmLevel BoxDoorLevel { get; set; }
        public AlarmLevel ModuleLevel { get; set; }
    }
}
