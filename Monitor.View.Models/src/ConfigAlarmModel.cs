/*
 * Carries an AlarmConfig alongside separate double values for temperature, fan speed and four
 * power limits, from low fault through high fault.
 */
using Monitor.BLL.Common;

namespace Monitor.View.Models
{
    /// <summary>
    /// 报警阈值页面的数据：温度（摄氏）、风扇转速、电压阈值
    /// </summary>
    public class ConfigAlarmModel
    {
        public AlarmConfig AlarmCfg { get; set; }
        public double Temperature { get; set; }
        public double Fan { get; set; }
        public double LowFaultPower { get; set; }
        public double LowAlarmPower { get; set; }
        public double HighAlarmPower { get; set; }
        public double HighFaultPower { get; set; }
    }
}
