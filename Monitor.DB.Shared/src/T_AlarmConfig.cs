namespace Monitor.DB.Shared
{
    /// <summary>
    /// 警戒配置 
    /// </summary>
    public class T_AlarmConfig : ScreenIsPrimaryModelBase
    {
        /// <summary>
        /// 警戒配置
        /// </summary>
        public bool AlarmEnable { get; set; }
    }
}
