using Monitor.BLL.Common;
using Monitor.HWAccesser;
using System;

namespace Monitor.BLL.BaseService
{
    /// <summary>
    /// Spot check for one screen. InitCheak must succeed before CheakScreen is called, and support
    /// should be checked first.
    /// </summary>
    public interface IScreenSpotCheak
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        bool InitCheak(ScreenAddress address);
        /// <summary>
        /// 检测
        /// </summary>
        /// <returns></returns>
        bool CheakScreen();
        /// <summary>
        /// 是否支持点检
        /// </summary>
        /// <returns></returns>
        bool IsSupportSpotCheak();

        /// <summary>
        /// The start event opens a check, scan board completion events follow, and the screen
        /// completion event closes it.
        /// </summary>
        event EventHandler<ScreenCheakStartEventArgs> OnScreenCheakStart;
        /// <summary>
        /// 整个屏体点检结束
        /// </summary>
        event EventHandler<ScreenCheakComplateEventArgs> OnScreenCheakComplate;
        /// <summary>
        /// 扫描板点检结束
        /// </summary>
        event EventHandler<ScreenScanBDCheakComplateEventArgs> OnScreenScanBDCheakComplate;
    }
}
