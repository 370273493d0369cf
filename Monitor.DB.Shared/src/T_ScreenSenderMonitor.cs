namespace Monitor.DB.Shared
{
    /// <summary>
    /// 屏发送卡监控配置
    /// </summary>
    public class T_ScreenSenderMonitor : ScreenIsNotPrimaryModelBase
    {
        /// <summary>
        /// 对应的COM
        /// </summary>
        public string SenderCom { get; set; }
        /// <summary>
        /// 对应的发送卡序号
        /// </summary>
        public byte SenderIndex { get; set; }
        /// <summary>
        /// 发送卡监控数组序列化存储格式
        /// </summary>
        public string SenderMonitorTablesStr { get; set; }
      

       
    }
}
