/*
 * Lets a subscriber register and unregister handlers for each kind of monitoring notification:
 * sender, scan-board and screen data; sender online and offline; screen read start and completion;
 * screen add, remove and change; Redu changes; error and fault totals; spot-check results; and
 * system and environment brightness. Each method takes a string token and an Action typed to its
 * message class. Apart from the generic RegisterNotifyMessageReceive, each Register method has an
 * UnRegister partner with the same signature.
 */
using Monitor.BLL.Service.Alarm;
using Monitor.BLL.Service.Brightness;
using Monitor.BLL.Service.ScreenMonitor;
using Monitor.BLL.Service.SpotCheak;
using System;

namespace Monitor.BLL.Service.Notify
{

    /// <summary>
    /// 本接口主要提供接收消息的注册
    /// </summary>
    public interface IMessageNotifyService
    {
        /// <summary>
        /// 反注册接收发送卡监控数据
        /// </summary>
        /// <param name="token"></param>
        /// <param name="receiveHandle"></param>
        void UnRegisterScreenSenderMessageReceive(string token, Action<ScreenSenderMonitorMessage> receiveHandle);

        /// <summary>
        /// 注册接收发送卡监控数据
        /// </summary>
        /// <param name="token"></param>
        /// <param name="receiveHandle"></param>
        void RegisterScreenSenderMessageReceive(string token, Action<ScreenSenderMonitorMessage> receiveHandle);

        /// <summary>
        /// 反注册接收扫描模组监控数据
        /// </summary>
        /// <param name="token"></param>
        /// <param name="receiveHandle"></param>
        void UnRegisterScreenScanBDMessageReceive(string token, Action<ScreenScanBDMonitorMessage> receiveHandle);

        /// <summary>
        /// 注册接收扫描模组监控数据
        /// </summary>
        /// <param name="token"></param>
        /// <param name="receiveHandle"></param>
        void RegisterScreenScanBDMessageReceive(string token, Action<ScreenScanBDMonitorMessage> receiveHandle);

        /// <summary>
        /// 反注册接收屏幕监控数据
        /// </summary>
        /// <param name="token"></param>
        /// <param name="receiveHandle"></param>
        void UnRegisterScreenMonitorMessageReceive(string token, Action<ScreenMonitorDataMessage> receiveHandle);

        /// <summary>
        /// 注册接收屏幕监控数据
        /// </summary>
        /// <param name="token"></param>
        /// <param name="receiveHandle"></param>
        void RegisterScreenMonitorMessageReceive(string token, Action<ScreenMonitorDataMessage> receiveHandle);

        /// <summary>
        /// Removes a handler for sender-online messages.
        /// </summary>
        void UnRegisterSenderOnlineReceive(string token, Action<SenderOnLineMessage> handle);

        /// <summary>
        /// Adds a handler for sender-online messages.
        /// </summary>
        void RegisterSenderOnlineReceive(string token, Action<SenderOnLineMessage> handle);

        /// <summary>
        /// Adds a handler for sender-offline messages, which are a separate message type from
        /// online.
        /// </summary>
        void RegisterSenderOfflineReceive(string token, Action<SenderOffLineMessage> handle);

        /// <summary>
        /// Removes a handler for sender-offline messages.
        /// </summary>
        void UnRegisterSenderOfflineReceive(string token, Action<SenderOffLineMessage> handle);

        /// <summary>
        /// Adds a handler for the message sent when a screen read completes.
        /// </summary>
        void RegisterScreenComplateReceive(string token, Action<ScreenReadComplateMessage> handle);

        /// <summary>
        /// Removes a handler for screen read-complete messages.
        /// </summary>
        void UnRegisterScreenComplateReceive(string token, Action<ScreenReadComplateMessage> handle);

        /// <summary>
        /// Adds a handler for Redu change messages.
        /// </summary>
        void RegisterScreenReduReceive(string token, Action<ScreenReduChangeMessage> handle);

        /// <summary>
        /// Removes a handler for Redu change messages.
        /// </summary>
        void UnRegisterScreenReduReceive(string token, Action<ScreenReduChangeMessage> handle);

        /// <summary>
        /// Adds a handler for screen-added messages; removal and change have their own pairs below.
        /// </summary>
        void RegisterScreenAddReceive(string token, Action<ScreenAddMessage> handle);

        /// <summary>
        /// Removes a handler for screen-added messages.
        /// </summary>
        void UnRegisterScreenAddReceive(string token, Action<ScreenAddMessage> handle);

        /// <summary>
        /// Adds a handler for screen-removed messages.
        /// </summary>
        void RegisterScreenRemoveReceive(string token, Action<ScreenRemoveMessage> handle);

        /// <summary>
        /// Removes a handler for screen-removed messages.
        /// </summary>
        void UnRegisterScreenRemoveReceive(string token, Action<ScreenRemoveMessage> handle);

        /// <summary>
        /// Adds a handler for screen-changed messages.
        /// </summary>
        void RegisterScreenChangeReceive(string token, Action<ScreenChangeMessage> handle);

        /// <summary>
        /// Removes a handler for screen-changed messages.
        /// </summary>
        void UnRegisterScreenChangeReceive(string token, Action<ScreenChangeMessage> handle);

        /// <summary>
        /// Adds a handler for the message sent when a screen read starts.
        /// </summary>
        void RegisterScreenStartReceive(string token, Action<ScreenReadStartMessage> handle);

        /// <summary>
        /// Removes a handler for screen read-start messages.
        /// </summary>
        void UnRegisterScreenStartReceive(string token, Action<ScreenReadStartMessage> handle);

        /// <summary>
        /// Adds a handler for error-total messages; fault totals use a separate message type.
        /// </summary>
        void RegisterScreenMonitorErrorTotalInfoReceive(string token, Action<ScreenMonitorErrorTotalInfoMessage> handle);

        /// <summary>
        /// Removes a handler for error-total messages.
        /// </summary>
        void UnRegisterScreenMonitorErrorTotalInfoReceive(string token, Action<ScreenMonitorErrorTotalInfoMessage> handle);

        /// <summary>
        /// Adds a handler for fault-total messages.
        /// </summary>
        void RegisterScreenMonitorFaultTotalInfoReceive(string token, Action<ScreenMonitorFaultTotalInfoMessage> handle);

        /// <summary>
        /// Removes a handler for fault-total messages.
        /// </summary>
        void UnRegisterScreenMonitorFaultTotalInfoReceive(string token, Action<ScreenMonitorFaultTotalInfoMessage> handle);

        /// <summary>
        ///  注册产生抽检结果时产生的消息
        /// </summary>
        /// <param name="token"></param>
        /// <param name="handle"></param>
        void RegisterScreenSpotCheakResultReceive(string token,Action<SpotCheakComplateMessage> handle);

        /// <summary>
        /// 反注册抽检结果的通知
        /// </summary>
        /// <param name="token"></param>
        /// <param name="handle"></param>
        void UnRegisterScreenSpotCheakResultReceive(string token, Action<SpotCheakComplateMessage> handle);

        /// <summary>
        /// 注册系统亮度变化事件
        /// </summary>
        /// <param name="token"></param>
        /// <param name="handle"></param>
        void RegisterSystemBrightReceive(string token, Action<ScreenBrightMessage> handle);


        /// <summary>
        /// Adds a handler for environment brightness, a separate message type from system
        /// brightness.
        /// </summary>
        void RegisterScreenEnvironmentBrightReceive(string token, Action<ScreenEnvironmentBrightMessage> handle);

        /// <summary>
        /// 反注册系统亮度变化事件
        /// </summary>
        /// <param name="token"></param>
        /// <param name="handle"></param>
        void UnRegisterSystemBrightReceive(string token, Action<ScreenBrightMessage> handle);

        /// <summary>
        /// Removes a handler for environment brightness messages.
        /// </summary>
        void UnRegisterScreenEnvironmentBrightReceive(string token, Action<ScreenEnvironmentBrightMessage> handle);

        /// <summary>
        /// Generic registration for any message type T, with the token in v and the handler in p;
        /// this interface declares no matching unregister for it.
        /// </summary>
        void RegisterNotifyMessageReceive<T>(string v, Action<T> p);
    }
}
