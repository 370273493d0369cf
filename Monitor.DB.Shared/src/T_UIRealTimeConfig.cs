namespace Monitor.DB.Shared
{
    /// <summary>
    /// UI 相关监控
    /// </summary>
    public class T_UIRealTimeConfig : ScreenIsPrimaryModelBase
    {
        /// <summary>
        /// 屏关联的警戒类型-->序列化{1,2}
        /// </summary>
        public string RelationSharp { get; set; }
        /// <summary>
        /// 展示的警戒等级 --序列化{"低","1,中","2"}
        /// </summary>
        public string ShowAlarmLevels { get; set; }
        /// <summary>
        /// 屏监控标题
        /// </summary>
        public string ScreenTitle { get; set; }
    }
}
