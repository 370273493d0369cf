namespace Monitor.HWAccesser.Common.SmartBright
{
#pragma warning disable 1591
    /// <summary>
    /// Gamma模式。
    /// </summary>
    public enum GammaMode
    {
        /// <summary>
        /// 8bit。
        /// </summary>
        Gamma8Bit = 8,
        /// <summary>
        /// 10bit
        /// </summary>
        Gamma10Bit = 10,
        /// <summary>
        /// 12bit。
        /// </summary>
        Gamma12Bit = 12,
    }
#pragma warning restore 1591

}
