/*
 * Singleton facade that lets callers subscribe and unsubscribe handlers for notification message
 * types through one private MessageHubService. The two generic methods forward the message type
 * and handler to the hub; every named Register or UnRegister method is a one-line call to them for
 * a fixed message type, so named and generic calls for the same type reach the same hub method.
 * The string token parameter is not forwarded, so the hub sees only the type and the handler.
 */
using Monitor.BLL.Service.Alarm;
using Monitor.BLL.Service.Brightness;
using Monitor.BLL.Service.Message;
using Monitor.BLL.Service.ScreenMonitor;
using Monitor.BLL.Service.SpotCheak;
using System;

namespace Monitor.BLL.Service.Notify
{
    public class MessageNotifyService : IMessageNotifyService, INotifyReceiveRegister
    {
        /// <summary>
        /// Shared instance created by the static initializer; callers that use it share one hub.
        /// </summary>
        public static MessageNotifyService Service { get { return _service; } }

        /// <summary>
        /// Each instance owns its own hub, so handlers registered on a separately constructed
        /// instance are kept apart from those on Service.
        /// </summary>
        MessageHubService _hub = new MessageHubService();

        private static MessageNotifyService _service = new MessageNotifyService();

        /// <summary>
        /// How duplicate or later-removed handlers behave is decided by the hub; this class adds no
        /// checks of its own before passing the handler on.
        /// </summary>
        public void RegisterNotifyMessageReceive<TMessage>(string token, Action<TMessage> receiveHandle)
        {
            _hub.RegisterMessage<TMessage>(receiveHandle);
        }

        /// <summary>
        /// Passes the handler to the hub for removal; the token given at registration plays no part
        /// in it.
        /// </summary>
        public void UnRegisterNotifyMessageReceive<TMessage>(string token, Action<TMessage> receiveHandle)
        {
            _hub.UnRegisterMessage<TMessage>(receiveHandle);
        }

        public void UnRegisterScreenSenderMessageReceive(string token, Action<ScreenSenderMonitorMessage> receiveHandle)
        {
            UnRegisterNotifyMessageReceive<ScreenSenderMonitorMessage>(token, receiveHandle);
        }

        /// <summary>
        /// Subscribes to ScreenSenderMonitorMessage; registering here and unregistering through
        /// UnRegisterNotifyMessageReceive&lt;ScreenSenderMonitorMessage&gt; reach the same hub
        /// calls.
        /// </summary>
        public void RegisterScreenSenderMessageReceive(string token, Action<ScreenSenderMonitorMessage> receiveHandle)
        {
            RegisterNotifyMessageReceive<ScreenSenderMonitorMessage>(token, receiveHandle);
        }

        /// <summary>
        /// Pair for ScreenScanBDMonitorMessage.
        /// </summary>
        public void UnRegisterScreenScanBDMessageReceive(string token, Action<ScreenScanBDMonitorMessage> receiveHandle)
        {
            UnRegisterNotifyMessageReceive<ScreenScanBDMonitorMessage>(token, receiveHandle);
        }

        public void RegisterScreenScanBDMessageReceive(string token, Action<ScreenScanBDMonitorMessage> receiveHandle)
        {
            RegisterNotifyMessageReceive<ScreenScanBDMonitorMessage>(token, receiveHandle);
        }

        /// <summary>
        /// Whole-screen monitor data arrives as ScreenMonitorDataMessage.
        /// </summary>
        public void UnRegisterScreenMonitorMessageReceive(string token, Action<ScreenMonitorDataMessage> receiveHandle)
        {
            UnRegisterNotifyMessageReceive<ScreenMonitorDataMessage>(token, receiveHandle);
        }

        public void RegisterScreenMonitorMessageReceive(string token, Action<ScreenMonitorDataMessage> receiveHandle)
        {
            RegisterNotifyMessageReceive<ScreenMonitorDataMessage>(token, receiveHandle);
        }

        /// <summary>
        /// Online and offline are separate message types, SenderOnLineMessage and
        /// SenderOffLineMessage, so each needs its own registration.
        /// </summary>
        public void UnRegisterSenderOnlineReceive(string token, Action<SenderOnLineMessage> handle)
        {
            UnRegisterNotifyMessageReceive<SenderOnLineMessage>(token, handle);
        }

        public void RegisterSenderOnlineReceive(string token, Action<SenderOnLineMessage> handle)
        {
            RegisterNotifyMessageReceive<SenderOnLineMessage>(token, handle);
        }
        public void RegisterSenderOfflineReceive(string token, Action<SenderOffLineMessage> handle)
        {
            RegisterNotifyMessageReceive<SenderOffLineMessage>(token, handle);
        }

        public void UnRegisterSenderOfflineReceive(string token, Action<SenderOffLineMessage> handle)
        {
            UnRegisterNotifyMessageReceive<SenderOffLineMessage>(token, handle);
        }

        /// <summary>
        /// Completion of a screen read uses ScreenReadComplateMessage, not the ReadComplateMessage
        /// class declared in this namespace.
        /// </summary>
        public void RegisterScreenComplateReceive(string token, Action<ScreenReadComplateMessage> handle)
        {
            RegisterNotifyMessageReceive<ScreenReadComplateMessage>(token, handle);
        }

        public void UnRegisterScreenComplateReceive(string token, Action<ScreenReadComplateMessage> handle)
        {
            UnRegisterNotifyMessageReceive<ScreenReadComplateMessage>(token, handle);
        }

        /// <summary>
        /// Maps to ScreenReduChangeMessage.
        /// </summary>
        public void RegisterScreenReduReceive(string token, Action<ScreenReduChangeMessage> handle)
        {
            RegisterNotifyMessageReceive<ScreenReduChangeMessage>(token, handle);
        }

        public void UnRegisterScreenReduReceive(string token, Action<ScreenReduChangeMessage> handle)
        {
            UnRegisterNotifyMessageReceive<ScreenReduChangeMessage>(token, handle);
        }

        /// <summary>
        /// Adding, removing and changing screens are three separate message types, each with its
        /// own pair of methods.
        /// </summary>
        public void RegisterScreenAddReceive(string token, Action<ScreenAddMessage> handle)
        {
            RegisterNotifyMessageReceive<ScreenAddMessage>(token, handle);
        }

        public void UnRegisterScreenAddReceive(string token, Action<ScreenAddMessage> handle)
        {
            UnRegisterNotifyMessageReceive<ScreenAddMessage>(token, handle);
        }

        public void RegisterScreenRemoveReceive(string token, Action<ScreenRemoveMessage> handle)
        {
            RegisterNotifyMessageReceive<ScreenRemoveMessage>(token, handle);
        }

        public void UnRegisterScreenRemoveReceive(string token, Action<ScreenRemoveMessage> handle)
        {
            UnRegisterNotifyMessageReceive<ScreenRemoveMessage>(token, handle);
        }

        public void RegisterScreenChangeReceive(string token, Action<ScreenChangeMessage> handle)
        {
            RegisterNotifyMessageReceive<ScreenChangeMessage>(token, handle);
        }

        public void UnRegisterScreenChangeReceive(string token, Action<ScreenChangeMessage> handle)
        {
            UnRegisterNotifyMessageReceive<ScreenChangeMessage>(token, handle);
        }

        /// <summary>
        /// Read start uses ScreenReadStartMessage, distinct from StartReadMessage declared in this
        /// namespace.
        /// </summary>
        public void RegisterScreenStartReceive(string token, Action<ScreenReadStartMessage> handle)
        {
            RegisterNotifyMessageReceive<ScreenReadStartMessage>(token, handle);
        }

        public void UnRegisterScreenStartReceive(string token, Action<ScreenReadStartMessage> handle)
        {
            UnRegisterNotifyMessageReceive<ScreenReadStartMessage>(token, handle);

        }

        /// <summary>
        /// Error and fault totals are separate types, ScreenMonitorErrorTotalInfoMessage and
        /// ScreenMonitorFaultTotalInfoMessage.
        /// </summary>
        public void RegisterScreenMonitorErrorTotalInfoReceive(string token, Action<ScreenMonitorErrorTotalInfoMessage> handle)
        {
            RegisterNotifyMessageReceive<ScreenMonitorErrorTotalInfoMessage>(token, handle);
        }

        public void UnRegisterScreenMonitorErrorTotalInfoReceive(string token, Action<ScreenMonitorErrorTotalInfoMessage> handle)
        {
            UnRegisterNotifyMessageReceive<ScreenMonitorErrorTotalInfoMessage>(token, handle);
        }

        public void RegisterScreenMonitorFaultTotalInfoReceive(string token, Action<ScreenMonitorFaultTotalInfoMessage> handle)
        {
            RegisterNotifyMessageReceive<ScreenMonitorFaultTotalInfoMessage>(token, handle);
        }

        public void UnRegisterScreenMonitorFaultTotalInfoReceive(string token, Action<ScreenMonitorFaultTotalInfoMessage> handle)
        {
            UnRegisterNotifyMessageReceive<ScreenMonitorFaultTotalInfoMessage>(token, handle);
        }

        /// <summary>
        /// Spot-check results arrive as SpotCheakComplateMessage.
        /// </summary>
        public void RegisterScreenSpotCheakResultReceive(string token, Action<SpotCheakComplateMessage> handle)
        {
            RegisterNotifyMessageReceive<SpotCheakComplateMessage>(token, handle);
        }

        public void UnRegisterScreenSpotCheakResultReceive(string token, Action<SpotCheakComplateMessage> handle)
        {
            UnRegisterNotifyMessageReceive<SpotCheakComplateMessage>(token, handle);
        }

        /// <summary>
        /// System brightness maps to ScreenBrightMessage and environment brightness to
        /// ScreenEnvironmentBrightMessage; their UnRegister pair follows below.
        /// </summary>
        public void RegisterSystemBrightReceive(string token, Action<ScreenBrightMessage> handle)
        {
            RegisterNotifyMessageReceive<ScreenBrightMessage>(token, handle);
        }

        public void RegisterScreenEnvironmentBrightReceive(string token, Action<ScreenEnvironmentBrightMessage> handle)
        {
            RegisterNotifyMessageReceive<ScreenEnvironmentBrightMessage>(token, handle);
        }

        public void UnRegisterSystemBrightReceive(string token, Action<ScreenBrightMessage> handle)
        {
            UnRegisterNotifyMessageReceive<ScreenBrightMessage>(token, handle);
        }

        public void UnRegisterScreenEnvironmentBrightReceive(string token, Action<ScreenEnvironmentBrightMessage> handle)
        {
            UnRegisterNotifyMessageReceive<ScreenEnvironmentBrightMessage>(token, handle);
        }
    }
}
