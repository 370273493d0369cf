/*
 * Publishes screen-change events through the message notifier: senders going online or offline,
 * screens being added, removed or changed, the start and completion of a screen read, and Redu
 * changes.
 */
using Monitor.BLL.Service.Notify;

namespace Monitor.BLL.Service
{
    public interface ISystemScreenChangeNotify : IMessageNotify
    {
        void NotifySenderOnLineMessage(SenderOnLineMessage msg);

        void NotifySenderOffLineMessage(SenderOffLineMessage msg);

        void NotifyAddScreenMessage(ScreenAddMessage msg);

        void NotifyRemoveScreenMessage(ScreenRemoveMessage msg);

        void NotifyChangeScreenMessage(ScreenChangeMessage msg);

        void NotifyReadScreenStartMessage(ScreenReadStartMessage msg);

        void NotifyReadScreenComplateMessage(ScreenReadComplateMessage msg);

        void NotifyScreenReduChangeMessage(ScreenReduChangeMessage msg);
    }
}
