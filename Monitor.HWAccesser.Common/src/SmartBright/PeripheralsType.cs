namespace Monitor.HWAccesser.Common.SmartBright
{
#pragma warning disable 1591
    /// <summary>
    /// 外设类型。
    /// </summary>
    public enum PeripheralsType
    {
        /// <summary>
        /// 光照传感器在发送卡上。
        /// </summary>
        LightSensorOnSender,
        /// <summary>
        /// 光照传感器在功能卡输入口。
        /// </summary>
        LightSensorOnFuncCardInPort,
        /// <summary>
        /// 光照传感器在串口。
        /// </summary>
        LightSensorOnComm,
    }
#pragma warning restore 1591

}
