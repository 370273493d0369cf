/*
 * Lets callers subscribe to and unsubscribe from the three spot-check message types that
 * SpotCheakMessageNotify sends: complete, start and config. Each method passes the typed action
 * straight to the IMessageHub resolved from the container.
 */
using Monitor.BLL.Service.Message;
using System;

namespace Monitor.BLL.Service.SpotCheak
{
    /// <summary>
    /// 抽检消息通知接收者
    /// </summary>
    public class SpotCheakNoticeReceiver : ISpotCheakNoticeReceiver
    {
        IMessageHub _messageHub;
        public SpotCheakNoticeReceiver()
        {
            _messageHub = Ioc.Ioc.Get<IMessageHub>();
        }
        public void RegisterSpotCheakComplateMessage(Action<SpotCheakComplateMessage> action)
        {
            _messageHub.RegisterMessage(action);
        }

        public void UnRegisterSpotCheakComplateMessage(Action<SpotCheakComplateMessage> action)
        {
            // Pass the same action that was given to the matching Register method.
            _messageHub.UnRegisterMessage(action);
        }

        public void RegisterSpotCheakStartMessage(Action<SpotCheckStartMessage> action)
        {
            _messageHub.RegisterMessage(action);
        }

        public void UnRegisterSpotCheakStartMessage(Action<SpotCheckStartMessage> action)
        {
            _messageHub.UnRegisterMessage(action);
        }

        public void RegisterSpotCheakConfigMessage(Action<SpotCheakConfigMessage> action)
        {
            _messageHub.RegisterMessage(action);
        }

        public void UnRegisterSpotCheakConfigMessage(Action<SpotCheakConfigMessage> action)
        {
            _messageHub.UnRegisterMessage(action);
        }
    }
}
