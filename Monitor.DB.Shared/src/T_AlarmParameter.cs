namespace Monitor.DB.Shared
{
    /// <summary>
    /// 警戒参数-->与配置分离存储，配置修改，后台生成各种监控数据，免开关开启
    /// </summary>
    public class T_AlarmParameter : ScreenIsNotPrimaryModelBase
    {
        /// <summary>
        /// 警戒参数
        /// </summary>
        public bool AlarmEnable { get; set; }
        /// <summary>
        /// 门限MAP序列化
        /// </summary>
        public string ThresholdTableSerilize { get; set; }
        /// <summary>
        /// 读类型
        /// </summary>
        public string ReadType { get; set; }

       
    }
}
