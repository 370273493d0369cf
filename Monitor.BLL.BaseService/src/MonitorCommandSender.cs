/*
 * Holds one shared instance that relays monitor commands and keyed data to subscribers of its
 * three events. Each Send method raises its matching event synchronously on the caller's thread.
 * Nothing is delivered when no handler is attached.
 */
using System;
using Monitor.BLL.Common;
using Nova.LCT.GigabitSystem.Common;
using Nova.Monitoring.Common;

namespace Monitor.BLL.BaseService
{
    public class MonitorCommandSender
    {
        /// <summary>
        /// Created eagerly during static initialization, so Current is never null.
        /// </summary>
        private static MonitorCommandSender _current = new MonitorCommandSender();

        public static MonitorCommandSender Current
        {
            get
            {
                return _current;
            }
        }

        /// <summary>
        /// Private so that Current is the only instance, and all subscribers and senders meet on
        /// the same events.
        /// </summary>
        private MonitorCommandSender()
        {
        }

        public event EventHandler<CommandParams> OnReceiveMonitorCommandParams;

        public event EventHandler<Command> OnReceiveMonitorCommand;

        public event Action<string, object> OnSendData;

        public void SendCommandParams(CommandParams commandParams)
        {
            // Null command parameters are dropped before they reach subscribers.
            if (commandParams == null)
                return;

            OnReceiveMonitorCommandParams?.Invoke(this, commandParams);
        }

        public void SendOldCommand(Command command)
        {
            if (command == null)
                return;

            OnReceiveMonitorCommand?.Invoke(this, command);
        }

        public void SendData(string key, object data)
        {
            // No null check here: a null key or payload is passed through as is.
            OnSendData?.Invoke(key, data);
        }
    }
}
