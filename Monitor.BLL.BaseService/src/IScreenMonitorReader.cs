/*
 * Splits screen monitoring into two sides. The get side returns the gathered screen, sender and
 * scan board monitor data and raises completion events. The other side is a disposable reader
 * bound to one screen address, which is initialised from a config and then started and stopped.
 * The reader reports a start, each item's start and completion, and completion of the whole
 * screen.
 */
using Monitor.BLL.Common;
using Monitor.HWAccesser.Common;
using System;
using System.Collections.Generic;

namespace Monitor.BLL.BaseService
{
    #region=========================== 读取
    /// <summary>
    /// 监控数据集合
    /// </summary>
    public interface IScreenMonitorGet 
    {
        /// <summary>
        /// Returns whole-screen monitor data, while the two lists below give it per sender and per
        /// scan board.
        /// </summary>
        ScreenMonitorData GetMonitor();

        List<ScreenSenderMonitor> GetSenderMonitors();
        List<ScreenScanBDMonitor> GetScanBDMonitors();

        /// <summary>
        /// Completion is reported for the whole screen and separately for each scan board and each
        /// sender.
        /// </summary>
        event EventHandler<ScreenMonitorEventArgs> OnScreenMonitorComplate;
        event EventHandler<OneScreenScanBDMonitorEventArgs> OnOneScanBDMonitorComplate;
        event EventHandler<OneScreenSenderMonitorEventArgs> OnOneSenderMonitorComplate;
    }
    #endregion

    #region=========================== 写入
    /// <summary>
    /// 监控数据的读取
    /// </summary>
    public interface IScreenMonitorReader : IDisposable
    {
        /// <summary>
        /// 当前监控状态的地址
        /// </summary>
        ScreenAddress CurrentAddress { get; }
        /// <summary>
        /// 初始化服务
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        bool InitReader(ScreenMonitorServiceConfig config);
        /// <summary>
        /// 开始监控当前系统状态
        /// </summary>
        bool ReadMonitor();
        /// <summary>
        /// 停止监控当前系统状态
        /// </summary>
        bool StopRead();

        event EventHandler<ScreenMonitorStartReadEventArgs> OnStartRead;
        /// <summary>
        /// 读取一个部件结束
        /// </summary>
        event EventHandler<ScreenMonitorReadItemEventArgs> OnReadItemComplate;
        /// <summary>
        /// 读取一个部件开始
        /// </summary>
        event EventHandler<ScreenMonitorReadItemEventArgs> OnReadItemStart;
        /// <summary>
        /// (全部)读取整个屏体结束
        /// </summary>
        event EventHandler<ScreenMonitorReadComplateEventArgs> OnReadComplate;
    }
    #endregion
}
