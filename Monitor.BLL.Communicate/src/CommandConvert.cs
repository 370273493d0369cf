/*
 * Turns a received Command into the CommandParams object the UI uses by looking up a per-code
 * factory delegate from CommandParamsFactory and calling it on the command; the reverse conversion
 * always yields null.
 */
using System.Collections.Generic;
using Monitor.BLL.Common;
using Monitor.BLL.Communicate.Commands;
using Monitor.RPC.MonitorOldWCF;
using Nova.Monitoring.Common;
using ICommandConvert = Monitor.BLL.Communicate.ICommandConvert;

namespace Monitor.BLL.Communicate
{
    class CommandConvert : ICommandConvert
    {
        private Dictionary<CommandCode, CommandParamsFactory.GetCommandParamsDelegate> _typeDic = new Dictionary<CommandCode, Commands.CommandParamsFactory.GetCommandParamsDelegate>();

        public CommandConvert()
        {
            // Replaces the empty initializer dictionary with the factory's table, taken once per
            // converter.
            _typeDic = CommandParamsFactory.GetTypeConvertDic();
        }
        /// <summary>
        /// 把命令转换成CommandParams，为UI界面使用
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public CommandParams ConvertCommand(Command command)
        {
            if (command == null)
                return null;
            // Null commands and codes without a factory both give null; otherwise the factory's
            // result is returned as is.
            if (_typeDic.ContainsKey(command.Code))
            {
                return _typeDic[command.Code](command);
            }
            return null;
        }

        /// <summary>
        /// 把监控的CommandParams转成Monitoring的Command，目前不转换，返回null
        /// </summary>
        /// <param name="commandParams"></param>
        /// <returns></returns>
        public Command ConvertCommand(CommandParams commandParams)
        {
            // Because this returns null, CommandService drops every CommandParams it is asked to
            // forward.
            return null;
        }
    }
}
