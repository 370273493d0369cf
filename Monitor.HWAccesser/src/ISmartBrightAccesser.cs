using Monitor.HWAccesser.Common;
using Monitor.HWAccesser.Common.SmartBright;

namespace Monitor.HWAccesser
{
    /// <summary>
    /// Sender-level calls address a controller; board-level calls address a scan-board region.
    /// Setters return false on invalid address or failed write.
    /// </summary>
    public interface ISmartBrightAccesser
    {
        /// <summary>
        /// 设置硬件配置里的智能显示配置（如是否开启亮度曲线，亮度同步调节，免校正）
        /// </summary>
        /// <param name="senderAddress"></param>
        /// <param name="smartBrightConfigHW"></param>
        /// <returns></returns>
        bool SetSmartConfig(SenderAddress senderAddress, SmartBrightConfigHW smartBrightConfigHW);
        /// <summary>
        /// 读取智能显示配置
        /// </summary>
        /// <param name="senderAddress"></param>
        /// <returns></returns>
        SmartBrightConfigHW ReadSmartConfig(SenderAddress senderAddress);

        /// <summary>
        /// 设置屏全局亮度
        /// </summary>
        /// <param name="senderAddress"></param>
        /// <param name="globalBrightByScreenHW"></param>
        /// <returns></returns>
        bool SetBrightByScreen(SenderAddress senderAddress, GlobalBrightByScreenHW globalBrightByScreenHW);
        /// <summary>
        /// 设置亮度值
        /// </summary>
        /// <param name="scanBDReadRegionAddress"></param>
        /// <param name="globalBrightHW"></param>
        /// <returns></returns>
        bool SetBrightValue(ScanBDReadRegionAddress scanBDReadRegionAddress, GlobalBrightHW globalBrightHW);
        /// <summary>
        /// 读取亮度值
        /// </summary>
        /// <param name="scanBDReadRegionAddress"></param>
        /// <returns></returns>
        GlobalBrightHW ReadBrightValue(ScanBDReadRegionAddress scanBDReadRegionAddress);
        /// <summary>
        /// 设置GammaRGB灰度表
        /// </summary>
        /// <param name="scanBDReadRegionAddress"></param>
        /// <param name="gammaHW"></param>
        /// <returns></returns>
        bool SetGamme(ScanBDReadRegionAddress scanBDReadRegionAddress, GammaHW gammaHW);

        /// <summary>
        /// 设置GAMME灰度表
        /// </summary>
        /// <param name="scanBDReadRegionAddress"></param>
        /// <param name="gammaTableHW"></param>
        /// <returns></returns>
        bool SetGamme(ScanBDReadRegionAddress scanBDReadRegionAddress, GammaTableHW gammaTableHW);
        /// <summary>
        /// 设置校正系数值
        /// </summary>
        /// <param name="scanBDReadRegionAddress"></param>
        /// <param name="rgbVBrightHW"></param>
        /// <returns></returns>
        bool SetRGBBrightValue(ScanBDReadRegionAddress scanBDReadRegionAddress, RGBVBrightHW rgbVBrightHW);
        /// <summary>
        /// 读取使能信息寄存器
        /// </summary>
        /// <param name="senderAddress"></param>
        /// <returns></returns>
        BrightSyncAdjustEnableHW ReadBrightSyncAdjustEnableHW(SenderAddress senderAddress);

        /// <summary>
        /// Writes a fixed heartbeat block to the controller; false if the address is invalid or the
        /// write fails.
        /// </summary>
        bool SetHWHeartbeat(SenderAddress senderAddress);
    }

}
