using Monitor.BLL.Common;
using System.Collections.Generic;

namespace Monitor.View.Models.Configure
{
    /// <summary>
    /// 刷新方式，与 MonitorPeriodType 同序
    /// </summary>
    public enum RefreshType
    {
        /// <summary>
        /// 手动
        /// </summary>
        MANUAL,
        /// <summary>
        /// 周期
        /// </summary>
        CYCLE,
        /// <summary>
        /// 定时
        /// </summary>
        TIMING
    }

    /// <summary>
    /// 刷新配置页面的数据
    /// </summary>
    public class RefreshConfigModel
    {
        public RefreshType RefreshCategory { get; set; }
        public int RefreshPeriodHour { get; set; }
        public int RefreshPeriodMin { get; set; }
        public int RefreshPeriodSecond { get; set; }
        /// <summary>
        /// 连续读取失败几次判为通讯中断
        /// </summary>
        public int ErrorReadCount { get; set; }
        /// <summary>
        /// 定时刷新的时间表
        /// </summary>
        public List<CycleConfig> CycleConfigs { get; set; }
    }
}
