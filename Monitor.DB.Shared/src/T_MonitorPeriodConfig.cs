namespace Monitor.DB.Shared
{
    /// <summary>
    /// This table has no ScreenKey, so its settings are not tied to a screen.
    /// </summary>
    public class T_MonitorPeriodConfig : DBModel
    {
        /// <summary>
        /// 切换周期方式
        /// </summary>
        public int PeriodType { get; set; }
        /// <summary>
        /// 数据刷新周期，秒单位
        /// </summary>
        public int RefreshPeriod { get; set; }
        /// <summary>
        ///  周期循环读配置项
        /// </summary>
        public string CycleConfigs { get; set; }
        /// <summary>
        /// 读取设备最大失败次数，大于0
        /// </summary>
        public int ErrorReadCount { get; set; }
    }
}
