/*
 * Plain data holder naming a port, a screen index and the module detection parameters to apply to
 * that screen.
 */
namespace Monitor.BLL.Common
{
    public class CommandDetectConfig
    {
        public string SelectedPortName { get; set; }

        /// <summary>
        ///  屏的序列站
        /// </summary>
        public int ScreenIndex { get; set; }

        /// <summary>
        /// 模组检测参数包
        /// </summary>
        public Nova.LCT.GigabitSystem.HWPointDetect.DetectConfigParams ConfigParams { get; set; }
    }
}
