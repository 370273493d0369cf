namespace Nova.Monitoring.Common
{
    /// <summary>
    /// Kinds of device in a monitored LED system; Undefined is zero and so is the default for an
    /// unset value.
    /// </summary>
    public enum DeviceType
    {
        /// <summary>
        /// 未定义
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// The whole LED screen.
        /// </summary>
        LedScreen = 1,

        /// <summary>
        ///  发送卡
        /// </summary>
        SendCard = 2,

        /// <summary>
        /// 网络端口
        /// </summary>
        NetworkPort = 3,
       
        /// <summary>
        /// 集线器
        /// </summary>
        Deconcentrator = 4,
        /// <summary>
        /// 接收卡
        /// </summary>
        ReceiverCard = 5,

        /// <summary>
        /// 监控卡
        /// </summary>
        MonitoringCard = 6,
        /// <summary>
        /// 风扇
        /// </summary>
        Fan = 7,
        /// <summary>
        /// 电源
        /// </summary>
        PowerSupply = 8,
        /// <summary>
        /// 连接线
        /// </summary>
        FlatCable = 9,

        /// <summary>
        /// 功能卡
        /// </summary>
        FunctionCard = 10,

        /// <summary>
        /// 计算机
        /// </summary>
        Computer = 11
    }
}
