/*
 * Carries one screen's address, period settings, reader and reader settings into scheduled read
 * jobs; the job service stores each instance in a job's data under the tag below.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;

namespace Monitor.BLL.Service
{
    /// <summary>
    /// 显示屏监控周期任务配置
    /// </summary>
    internal class ScreenMonitorCycleConfig
    {
        /// <summary>
        /// 任务数据中保存配置所用的键
        /// </summary>
        public static string ScreenCycleConfigTag = "ScreenMonitorCycleConfig";

        public ScreenAddress Address { get; set; }

        public SystemMonitorPeriodConfig PeriodConfig { get; set; }

        public IScreenMonitorReader MonitorReader { get; set; }

        public ScreenMonitorReaderConfig Config { get; set; }

        public object ShadowInstance { get; set; }
    }
}
