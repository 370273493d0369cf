namespace Monitor.DB.Shared.Models
{
    /// <summary>
    /// 巡检配置
    /// </summary>
    public class T_SpotCheckConfig:ScreenIsPrimaryModelBase
    {
        /// <summary>
        /// 巡检状态下的周期读取配置
        /// </summary>
        public string CycleConfigs { get; set; }
    }
}
