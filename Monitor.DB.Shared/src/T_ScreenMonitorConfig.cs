namespace Monitor.DB.Shared
{
    /// <summary>
    /// 屏的监控配置
    /// </summary>
    public class T_ScreenMonitorConfig : ScreenIsPrimaryModelBase
    {
        /// <summary>
        /// 使能监控
        /// </summary>
        public bool IsMonitorEnable { get; set; }
        /// <summary>
        /// 监控项目  存储格式    Key = 组id  V=  具体参数配置 ReadType 字段  是一个枚举数组，比如 称号1_称号2_称号3
        /// </summary>
        public string ReadTypes { get; set; }
        /// <summary>
        /// 是否有效--当前连接还有无效，将会在数据刷新后，确定屏是否是有效的，如果拓扑图上的数据不正确就是无效
        /// </summary>
        public bool IsValid { get; set; }
    }
}
