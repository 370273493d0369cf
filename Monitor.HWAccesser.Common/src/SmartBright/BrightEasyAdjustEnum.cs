namespace Monitor.HWAccesser.Common.SmartBright
{
    public enum BrightnessHWExecType
    {
        /// <summary>
        /// 智能亮度
        /// </summary>
        HardWareControl = 0x9A,

        /// <summary>
        /// 屏体默认黑，且不处理传感器检测的光敏值
        /// </summary>
        DisDisplayBlack = 0x9B,

        /// <summary>
        /// 不使用智能亮度
        /// </summary>
        DisHardWareControl,

        /// <summary>
        /// 手动调节亮度
        /// </summary>
        MannualControl=0x9D,

        /// <summary>
        /// 普通亮度
        /// </summary>
        SoftWareControl = 0x00,

        /// <summary>
        /// 监控软件调节亮度（不使用硬件智能亮度）
        /// </summary>
        On = DisHardWareControl,

        /// <summary>
        /// 监控软件按传感器调节亮度(上位机的智能亮度)
        /// </summary>
        AIBrightnessAdjust = DisHardWareControl,

        /// <summary>
        /// 手动调节亮度(上位机的手动亮度)
        /// </summary>
        StepBrightnessAdjust = MannualControl


    }

    /// <summary>
    /// 终端计算光照的方式
    /// </summary>
    public enum AutoBrightCalcType
    {
        /// <summary>
        /// AllAverage is stored as byte 0 and NoMaxMinAver as 1, and any non-zero byte is read back
        /// as NoMaxMinAver.
        /// </summary>
        AllAverage,

        NoMaxMinAver
    }

    /// <summary>
    /// 是否启用高色温符号
    /// </summary>
    public enum AdjustMode
    {
        CommonMode = 0,
        HighMode = 1
    }


}
