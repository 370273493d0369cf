namespace Monitor.BLL.Service.Brightness
{
    /// <summary>
    /// Publishes the results of brightness adjustments.
    /// </summary>
    interface ISystemBrightNotify
    {
        /// <summary>
        /// 调节大屏亮度结果的消息
        /// </summary>
        /// <param name="msg"></param>
        void NotifyScreenBrightMessage(ScreenBrightMessage msg);

        /// <summary>
        /// 调节大屏环境光亮度结果的消息
        /// </summary>
        /// <param name="msg"></param>
        void NotifyScreenEnvironmentBrightMessage(ScreenEnvironmentBrightMessage msg);

        /// <summary>
        /// 按区间调节所有环境光结果的消息
        /// </summary>
        /// <param name="msg"></param>
        void NotifyScreenEnvironmentResultMessage(ScreenEnvironmentResultMessage msg);
    }
}
