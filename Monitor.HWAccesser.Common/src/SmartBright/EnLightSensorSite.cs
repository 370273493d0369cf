namespace Monitor.HWAccesser.Common.SmartBright
{
#pragma warning disable 1591
    /// <summary>
    /// 光照强度所在的位置。
    /// </summary>
    public enum EnLightSensorSite : int
    {
        /// <summary>
        /// 功能卡
        /// </summary>
        FunctionCard = 0,

        /// <summary>
        /// 发送卡（COM口（半字节模式）格式《LedScreenCommPortSDK》、Linsn）
        /// </summary>
        SendCard = 1,
        /// <summary>
        /// 无
        /// </summary>
        None = 255,
    }
#pragma warning restore 1591

}
