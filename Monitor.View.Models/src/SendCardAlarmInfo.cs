/*
 * Alarm summary for a screen's master or backup sender cards: how many there are, their type name,
 * and one level each for temperature, voltage, fans, DVI and ports.
 */
using static Monitor.BLL.Common.AlarmConfig;

namespace Monitor.View.Models
{
    /// <summary>
    /// 屏的发送卡（主或备）汇总报警
    /// </summary>
    public class SendCardAlarmInfo
    {
        public int SendCardCount { get; set; }
        public string SendCardType { get; set; }
        public AlarmLevel TemperatureLevel { get; set; }
        public AlarmLevel VoltageLevel { get; set; }
        public AlarmLevel FanLevel { get; set; }
        public AlarmLevel DVILevel { get; set; }
        public AlarmLevel PortLevel { get; set; }
    }
}
