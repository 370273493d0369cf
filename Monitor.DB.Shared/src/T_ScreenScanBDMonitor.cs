namespace Monitor.DB.Shared
{
    /// <summary>
    /// 配置智能控制参数
    /// </summary>
    public class T_ScreenScanBDMonitor : ScreenIsNotPrimaryModelBase
    {
        /// <summary>
        /// 物理地址
        /// </summary>
        public string AddressStr { get; set; }
        /// <summary>
        /// 物理地址标识
        /// </summary>
        public bool IsFormRudeAddress { get; set; }
        /// <summary>
        /// 驱动型号数组序列化存储格式  不带地址id 格式： "2|3|4"
        /// </summary>
        public string ScanBDMonitorTablesStr { get; set; }
        /// <summary>
        /// 智能型号数组序列化存储格式 不带地址id 格式：  2|3|4
        /// </summary>
        public string SmartModelMonitorTablesStr { get; set; }
    }
}
