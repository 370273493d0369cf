/*
 * Command channel: raises received commands and sends commands or keyed data back.
 */
using System;
using Nova.Monitoring.Common;

namespace Monitor.BLL.Communicate
{
    internal interface ILCTCommandCommands
    {
        event EventHandler<CommandEventArgs> OnReceiveCommand;

        void SendCommand(Command command);

        void SendData(string key,object data);
    }
}
