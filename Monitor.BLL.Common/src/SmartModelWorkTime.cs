/*
 * Module monitor item carrying an integer work time, with no rule attributes and no unit applied
 * here.
 */
namespace Monitor.BLL.Common
{
    /// <summary>
    /// 单个Model级别
    /// </summary>
    public class SmartModelWorkTime : SmartModelMonitorItem
    {
        public SmartModelWorkTime() : base(SystemMonitorType.SmartModelWorkTime) { }
        public int WorkTime { get; set; }
    }
}
