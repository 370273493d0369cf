namespace Monitor.HWAccesser.Common.SmartBright
{
#pragma warning disable 1591
	/// <summary>
	/// 智能亮度调节类型
	/// </summary>
	public enum SmartBrightAdjustType
	{
		/// <summary>
		/// 固定亮度。
		/// </summary>
		FixBright = 0,
		/// <summary>
		/// 自动亮度。
		/// </summary>
		AutoBright = 1,
        /// <summary>
        /// 固定电流
        /// </summary>
        OpticalFailureBright = 5,

        // 其他版本的写法
        Normal = FixBright,
        Moment = FixBright,
        Schedule = FixBright,
        Auto = AutoBright
    }
#pragma warning restore 1591
}
