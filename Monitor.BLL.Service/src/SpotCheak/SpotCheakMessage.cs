namespace Monitor.BLL.Service.SpotCheak
{
    /// <summary>
    /// 抽检抽样消息通知
    /// </summary>
    public class SpotCheakConfigMessage
    {
        public Monitor.BLL.Common.SpotCheckConfig Config { get; set; }
    }
    /// <summary>
    /// 抽检开始消息
    /// </summary>
    public class SpotCheckStartMessage
    {
        /// <summary>
        /// 屏幕地址
        /// </summary>
        public Monitor.BLL.Common.ScreenAddress Address { get; set; }
    }
    /// <summary>
    /// 抽检完成消息
    /// </summary>
    public class SpotCheakComplateMessage
    {
        /// <summary>
        /// Filled from the completion event of the screen check, one message per screen.
        /// </summary>
        public Monitor.BLL.Common.ScreenSpotCheakData ScreenSpotCheakData { get; set; }
    }
}
