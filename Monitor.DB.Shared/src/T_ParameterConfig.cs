namespace Monitor.DB.Shared
{
    /// <summary>
    /// 参数配置
    /// </summary>
    public class T_ParameterConfig : ScreenIsNotPrimaryModelBase
    {
        /// <summary>
        /// 读类型和读配置关联Id
        /// </summary>
        public string ReadType { get; set; }
        /// <summary>
        /// 读取配置使能
        /// </summary>
        public bool ReadEnable { get; set; }
        /// <summary>
        /// 参数模型 ParameterModelEnum
        /// </summary>
        public int ParameterModel { get; set; }
      
        /// <summary>
        /// 通用配置项  ：目前为是否远程控制-->  普屏可以控制-->强制禁用操作
        /// </summary>
        public int GeneralExtendedValue { get; set; }
        /// <summary>
        /// 保留的串口功能，重定向驱动串口，采集器串口
        /// </summary>
        public string ReservedConfigValueStr { get; set; }

        /// <summary>
        /// 高级配置，根据读类型 进行不同的扩展序列化。
        /// </summary>
        public string AdvanceExtendedConfigsSerializeStr { get; set; }
       
      
    }
}
