/*
 * Splits system screen configuration into two sides. The read side loads every screen and raises
 * start and completion events. The get side serves the loaded data: original and system screen
 * lists, rudes, and a screen's sender and scan board address collections, with events for screen
 * and rude changes. GetSystemSenderInfo and GetSystemScanBDInfo return the collection types that
 * ScreenBrightOperateBaseService.Init takes.
 */
using Monitor.HWAccesser;
using Monitor.HWAccesser.Common;
using System;
using System.Collections.Generic;
using Monitor.BLL.Common;
namespace Monitor.BLL.BaseService
{
    
    #region=========================== 写入
    /// <summary>
    /// 读取系统的配置信息
    /// </summary>
    public interface IScreenInfoRead
    {
        void ReadALLScreen();
        event EventHandler<ScreenReadStateEventArgs> OnScreenReadComplate;
        event EventHandler<ScreenReadStateEventArgs> OnScreenReadStart;      
    }
    #endregion
    #region=========================== 读取
    /// <summary>
    /// 单表服务内存数据获取信息接口
    /// </summary>
    public interface IScreenInfoGet
    {
        #region 一些获取接口
        /// <summary>
        /// 获取硬件定义线程列表
        /// </summary>
        /// <returns></returns>
        IEnumerable<OriginalScreenInfo> GetOriginalScreens();

        /// <summary>
        /// Single original screen looked up by a com string.
        /// </summary>
        OriginalScreenInfo GetOriginalScreen(string com);

        /// <summary>
        /// 获取系统屏体列表
        /// </summary>
        /// <returns></returns>
        IEnumerable<SystemScreenInfo> GetSystemScreens();

        /// <summary>
        /// Variant of GetSystemScreens taking a com string; it returns a sequence, so one com can
        /// yield several screens.
        /// </summary>
        IEnumerable<SystemScreenInfo> GetSystemScreens(string com);

        /// <summary>
        /// 根据address 得到对应的屏
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        SystemScreenInfo GetStstemScreen(ScreenAddress address);
        /// <summary>
        /// 获取系统绕线器列表
        /// </summary>
        /// <returns></returns>
        IEnumerable<SystemRudeInfo> GetSystemRudes();

        SystemRudeInfo GetSystemRude(string com);

        /// <summary>
        /// 获取系统的发送卡的拼块信息
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        SenderAddressCollection GetSystemSenderInfo(ScreenAddress address);
        /// <summary>
        /// 根据屏体地址获取系统的所有扫描板的地址
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        ScanBDReadAddressCollection GetSystemScanBDInfo(ScreenAddress address);
        #endregion
        #region  硬件通知
        /// <summary>
        /// Hardware change notifications; screen and rude changes arrive through separate events.
        /// </summary>
        event EventHandler<ScreenChangeEventArgs> OnScreenChange;
        event EventHandler<RudeConfigChangeEventArgs> OnRudeChange;
        #endregion
    }
    #endregion
}
