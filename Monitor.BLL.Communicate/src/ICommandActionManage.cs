/*
 * Looks up the handler for a command, by parameter type or by command code.
 */
using System;
using Monitor.BLL.Communicate.Commands;
using Nova.Monitoring.Common;
using Monitor.BLL.Common;

namespace Monitor.BLL.Communicate
{
    internal interface ICommandActionManage
    {
        Action<CommandParams> GetCommandParamsAction(Type type);
        Action<Command> GetCommandAction(CommandCode code);
    }
}
