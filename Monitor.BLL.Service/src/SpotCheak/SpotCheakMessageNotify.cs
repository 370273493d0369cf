/*
 * Implements ISpotCheakNotify by wrapping each spot-check event in its message type and sending it
 * through the IMessageHub resolved from the container. CommonNotifyMessage is sent as received.
 * SpotCheakNoticeReceiver registers for these same message types.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Cycle;
using Monitor.BLL.Service.Message;

namespace Monitor.BLL.Service.SpotCheak
{
    /// <summary>
    /// 抽检消息推送
    /// </summary>
    class SpotCheakMessageNotify : ISpotCheakNotify
    {
        #region 成员
        IMessageHub _messageHub;
        #endregion

        #region 构造
        public SpotCheakMessageNotify()
        {
            _messageHub = Ioc.Ioc.Get<IMessageHub>();
        }
        #endregion
        #region 实现
        public void NotifyMessage(Notify.CommonNotifyMessage msg)
        {
            _messageHub.SendMessage(msg);
        }

        public void NotifySpotCheakComplateMessage(ScreenSpotCheakData screenSpotCheak)
        {
            // Wraps the result data so subscribers receive a SpotCheakComplateMessage.
            _messageHub.SendMessage(new SpotCheakComplateMessage()
            {
                ScreenSpotCheakData=screenSpotCheak
            });
        }

        public void NotifySpotCheakStartMessage(ScreenAddress address)
        {
            _messageHub.SendMessage(new SpotCheckStartMessage() { Address = address });
        }

        public void NotifySpotCheakConfigMessage(SpotCheckConfig config)
        {
            // Sent once per config when SpotCheakEngine schedules that config's job.
            _messageHub.SendMessage(new SpotCheakConfigMessage()
            {
                Config=config,
            });
        }

        #endregion
    }
}
