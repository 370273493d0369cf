/*
 * Defines queries over the monitoring data store and the events it raises. The queries cover
 * monitor data per screen, per sender and per scan board; the system's screens, sender info and
 * Rude info; function card locations; and spot-check and brightness results. Almost all of them
 * take a ScreenAddress. Each event carries its own EventArgs type: sender offline and online,
 * newly received sender, scan-board and screen data, spot-check and brightness completion, and
 * screen change, read-complete, Redu and validity changes.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.HWAccesser.Common;
using System;
using System.Collections.Generic;
namespace Monitor.BLL.Service.MonitorDB
{
    /// <summary>
    /// Only queries and events are declared here, with no method that writes data.
    /// </summary>
    public interface IMonitorDBManagerService
    {                
        //提供数据的基本管理方法
        List<ScreenMonitorData> GetALLScreenMonitorDatas();              
        /// <summary>
        /// Single-screen counterpart of GetALLScreenMonitorDatas.
        /// </summary>
        ScreenMonitorData GetScreenMonitorData(ScreenAddress address);

        /// <summary>
        /// Returns every sender monitor record for the screen; GetScreenSenderMonitor selects one
        /// of them by SenderAddress.
        /// </summary>
        List<ScreenSenderMonitor> GetScreenSenderMonitors(ScreenAddress screen);
        /// <summary>
        /// 获取指定的黑匣子【屏幕发送服务器信息监控数据】
        /// </summary>
        /// <param name="scradd">屏幕地址</param>
        /// <param name="sendadd">发送服务器地址</param>
        ScreenSenderMonitor GetScreenSenderMonitor(ScreenAddress scradd, SenderAddress sendadd);

        /// <summary>
        /// Returns every scan-board monitor record for the screen; GetScreenScanBDMonitor selects
        /// one of them by ScanBDReadAddressInfo.
        /// </summary>
        List<ScreenScanBDMonitor> GetScreenScanBDMonitors(ScreenAddress screen);
        /// <summary>
        /// 获取指定的黑匣子【屏幕扫描模组信息监控数据】
        /// </summary>
        /// <param name="scradd">屏幕地址</param>
        /// <param name="scanbdadd">扫描模组地址</param>
        ScreenScanBDMonitor GetScreenScanBDMonitor(ScreenAddress scradd, ScanBDReadAddressInfo scanbdadd);

     

        //相关‘系统’信息描述如下
        //SystemScreenInfo描述以屏为中心的内容

        /// <summary>
        /// 获取系统内屏幕信息
        /// </summary>
        List<SystemScreenInfo> GetSystemScreenInfos();

        /// <summary>
        /// 获取系统内指定屏幕系统信息
        /// </summary>
        /// <param name="address"></param>
        SystemScreenInfo GetSystemScreenInfo(ScreenAddress address);


        /// <summary>
        /// 获取系统内指定屏幕的发送卡信息
        /// </summary>
        /// <param name="address"></param>
        List<SystemSenderInfo> GetSystemScreenSenderInfos(ScreenAddress address);

        /// <summary>
        /// 获取所有接收卡数据
        /// </summary>
        List<SystemRudeInfo> GetSystemRudeInfos();

        /// <summary>
        /// 获取对应屏屏幕的接收卡数据
        /// </summary>
        /// <param name="address">屏幕</param>
        List<SystemRudeInfo> GetSystemRudeInfo(ScreenAddress address);


        /// <summary>
        /// 获取指定屏幕的抽检结果信息
        /// </summary>
        /// <param name="address"></param>
        ScreenSpotCheakData GetScreenSpotCheakResultInfo(ScreenAddress address);

        /// <summary>
        /// A per-screen bool that a caller can check before it asks GetScreenSpotCheakResultInfo
        /// for a result.
        /// </summary>
        bool IsSupportSpotCheak(ScreenAddress address);

        /// <summary>
        /// 获取对应单屏的功能卡位置信息
        /// </summary>
        /// <param name="address"></param>
        List<FunctionCardLoction> GetSystemScreenFunction(ScreenAddress address);

        //亮度，真彩信息

        /// <summary>
        /// 获取对应单屏的智能亮度
        /// </summary>
        /// <param name="address"></param>
        ScanBDBrightness GetSystemScreenBrightness(ScreenAddress address);

        /// <summary>
        /// 获取对应单屏的环境亮度
        /// </summary>
        /// <param name="address"></param>
        EnvironmentBrightness GetSystemScreenEnvironmentBrightness(ScreenAddress address);



        /// <summary>
        /// Sender offline and online are separate events with different argument types, so a
        /// listener that wants both must subscribe to each one.
        /// </summary>
        event EventHandler<MonitorDBSenerOffLineEventArgs> OnSenderOffLine;
        event EventHandler<MonitorDBSenerOnLineEventArgs> OnSenderOnLine;

        /// <summary>
        /// Raised for newly received sender monitor data; GetScreenSenderMonitor queries the same
        /// kind of record.
        /// </summary>
        event EventHandler<MonitorDBReceiveSenderMonitorEventArgs> OnReceiveScreenSenderMonitor;

        /// <summary>
        /// Raised for newly received scan-board monitor data, the event form of
        /// GetScreenScanBDMonitor.
        /// </summary>
        event EventHandler<MonitorDBReceiveScanBDMonitorEventArgs> OnReceiveScanBDMonitor;


        /// <summary>
        /// Raised for newly received whole-screen monitor data, the event form of
        /// GetScreenMonitorData.
        /// </summary>
        event EventHandler<MonitorDBReceiveScreenMonitorDataEventArgs> OnReceiveScreenMonitor;

        /// <summary>
        /// Raised when a screen's spot check completes; GetScreenSpotCheakResultInfo returns the
        /// same kind of result on request.
        /// </summary>
        event EventHandler<MonitorScreenSpotCheakEventArgs> OnScreenSpotCheakComplate;

        /// <summary>
        /// Raised when the set of system screens changes.
        /// </summary>
        event EventHandler<MonitorDBScreenChangeEventArgs> OnSystemScreenChange;

        /// <summary>
        /// Raised when reading a screen completes.
        /// </summary>
        event EventHandler<MonitorDBScreenReadComplateEventArgs> OnSystemScreenReadComplate;

        /// <summary>
        /// Raised on a Redu change, with its own MonitorBDReduChangeEventArgs.
        /// </summary>
        event EventHandler<MonitorBDReduChangeEventArgs> OnSysScreenReduChange;

        /// <summary>
        /// Raised when a screen's validity changes.
        /// </summary>
        event EventHandler<MonitorDBScreenVaildEventArgs> OnSystemScreenValidChange;

        //亮度变化事件
        event EventHandler<MonitorBrightEventArgs> OnMonitorBrightComplate;

    }
}
