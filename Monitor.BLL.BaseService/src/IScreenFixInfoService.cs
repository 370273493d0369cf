/*
 * Splits screen definition info into two sides. The read side loads or clears cached info per
 * screen, per scan board or for all screens. The get side returns that info and a screen's chip
 * type.
 */
using Nova.LCT.GigabitSystem.Common;
using Monitor.HWAccesser.Common;
using Monitor.BLL.Common;

namespace Monitor.BLL.BaseService
{
    #region=========================== 写入
    /// <summary>
    /// 读定义信息
    /// </summary>
    public interface IScreenFixInfoRead
    {
        void SetTimeOutSec(int timeout);
        void ReadALLScreenDefineFixInfos();
        void ClearALLScreenFixInfoCache();
        /// <summary>
        /// ScreenBrightbessService calls this before GetScreenDefineFixInfo for the same address.
        /// </summary>
        void ReadScreenDefineFixInfo(ScreenAddress address);
        /// <summary>
        /// Clears one screen's cached info, whereas ClearALLScreenFixInfoCache clears every
        /// screen's.
        /// </summary>
        void ClearScreenFixInfoCache(ScreenAddress address);
        void ReadScreenScanBDFixInfo(ScreenAddress address, ScanBDReadAddressInfo scanbdAddress);
    }
    #endregion
    #region=========================== 读取
    /// <summary>
    /// 接口说明：获取定义信息
    /// </summary>
    public interface IScreenFixInfoGet
    {
        /// <summary>
        /// 得到每一个屏体的定义信息
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        ScreenFixInfo GetScreenDefineFixInfo(ScreenAddress address);
        /// <summary>
        /// 得到每个扫描板的定义信息
        /// </summary>
        /// <param name="address"></param>
        /// <param name="scanAddress"></param>
        /// <returns></returns>
        ScreenFixInfo GetScreenScanBDFixInfo(ScreenAddress address, ScanBDReadAddressInfo scanAddress);
        /// <summary>
        /// 得到某一个屏的芯片类型
        /// </summary>
        /// <param name="address"></param>
        /// <param name="chiptype"></param>
        /// <returns></returns>
        bool GetScreenChipType(ScreenAddress address, out Nova.LCT.GigabitSystem.Common.ChipType chiptype);
    }
    #endregion
}
