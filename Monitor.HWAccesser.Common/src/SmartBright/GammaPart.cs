namespace Monitor.HWAccesser.Common.SmartBright
{
#pragma warning disable 1591
    /// <summary>
    /// Gamma部分。
    /// </summary>
    public enum GammaPart
    {
        /// <summary>
        /// 指Gamma的R部分。
        /// </summary>
        R,
        /// <summary>
        /// 指Gamma的G部分。
        /// </summary>
        G,
        /// <summary>
        /// 指Gamma的B部分。
        /// </summary>
        B,
        /// <summary>
        /// 指Gamma的RGB部分。
        /// </summary>
        RGB,
    }
#pragma warning restore 1591

}
