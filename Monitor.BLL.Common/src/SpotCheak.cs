/*
 * Enumerations describing spot-check results: the lit colour channels of a smart module and the
 * source that produced a spot-check reading.
 */
namespace Monitor.BLL.Common
{
    /// <summary>
    /// 智能模组亮点颜色
    /// </summary>
    public enum SpotCheakColorType
    {
        //全灭
        OK = 0x00,
        /// <summary>
        /// Each colour has its own bit, so RedA|Green gives 0x05.
        /// </summary>
        RedA = 0x01,
        RedB = 0x02,
        Green = 0x04,
        Blue = 0x08,
        R = RedA,
        VRed = RedB,
        G = Green,
        B = Blue,
        RedChannel = RedA,
        GreendChannel = Green,
        BluedChannel = Blue
    }

    public enum SpotCheakDataType
    {
        //智能模组扫描点检
        SmartModelSpotCheak = 0x00,
        //监控扩展电友点检
        MonitorExCardSpotCheak = 0x01,
        SmartModule = SmartModelSpotCheak,
        HumMonitor = MonitorExCardSpotCheak
    }
}
