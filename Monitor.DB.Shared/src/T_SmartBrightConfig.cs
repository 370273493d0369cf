namespace Monitor.DB.Shared
{
    /// <summary>
    /// 智能亮度配置-->>部分信息绑定策略
    /// </summary>
    public class T_SmartBrightConfig : ScreenIsPrimaryModelBase
    {
        /// <summary>
        /// 亮度换算方式（VS数据执行方式）
        /// </summary>
        public int BrightHWExecType { get; set; }
        /// <summary>
        /// 智能亮度下的亮度换算对应关系 序列化存储格式，所有同步配置数据   ScreenConst.SmartBrightConfigsSplitCode 分割每一条配置
        /// </summary>
        public string SmartBrightFeaturesStr { get; set; }
        /// <summary>
        /// 成功亮度匹配
        /// </summary>
        public string AutoBrightFeaturesStr { get; set; }
        /// <summary>
        /// 配置序列化的存储信息，单个配置  智能和亮度
        ///  ScreenConst.SmartBrightConfigsSplitCode 分割每一条配置，新的SmartBrightFeaturesStr，当前的OneSmartBrightConfigsStr
        /// </summary>
        public string OneSmartBrightConfigsStr { get; set; }
    }
}
