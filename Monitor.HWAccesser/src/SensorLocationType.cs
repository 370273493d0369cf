namespace Monitor.HWAccesser
{
    /// <summary>
    /// 注视位置类型
    /// </summary>
    public enum SensorLocationType
    {
        /// <summary>
        /// 光学传感器位于控制系统配置图上
        /// </summary>
        LightSensorOnSender = 0,

        /// <summary>
        /// 光学传感器位于接收卡端口配置图上
        /// </summary>
        LightSensorOnFuncCardInPort =1,
        /// <summary>
        /// 光学传感器位于通讯卡上
        /// </summary>
        LightSensorOnComm=2
    }
}
