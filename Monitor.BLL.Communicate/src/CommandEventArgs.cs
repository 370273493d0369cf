/*
 * Carries one received Command from WCFCommandReceive to the handlers of its OnReceiveCommand
 * event.
 */
using Nova.Monitoring.Common;

namespace Monitor.BLL.Communicate
{
    class CommandEventArgs
    {
        public Command Command
        {
            get;
            set;
        }
    }
}
