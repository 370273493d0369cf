/*
 * Connects the monitor side to the LCT link in both directions. Commands and data raised by the
 * shared MonitorCommandSender are forwarded to the LCT through a WCFCommandReceive. Commands
 * arriving from the LCT are looked up in a CommandActionManager and run. All collaborators are
 * created in the constructor before any event is subscribed, so every handler can rely on them
 * being set.
 */
using System;

using System.Threading;
using Log4NetLibrary;
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Communicate.Commands;
using System.Collections.Concurrent;
using Monitor.Ioc;
using Monitor.RPC.MonitorOldWCF;
using Nova.Monitoring.Common;

namespace Monitor.BLL.Communicate
{
    public class CommandService
    {
        /// <summary>
        /// 创建服务，默认初始化
        /// </summary>

        public CommandService()
        {
            _log = Ioc.Ioc.Get<LogFactory>().CreateLog("SmartBright");

            // Creating the receiver also opens the WCF host and hooks DataEngine; LCT commands
            // raised before the subscription at the end of this constructor find no handler and
            // are not dispatched.
            _lctCommandCommands = new WCFCommandReceive(_log);
            _convert = Ioc.Ioc.Get<CommandConvert>();
            _actionManage = new CommandActionManager(_log);
            // Each -= before += removes an earlier subscription of this same instance's handler,
            // since delegate equality compares target and method. One service therefore never
            // handles an event twice, while handlers of other instances stay attached.
            MonitorCommandSender.Current.OnReceiveMonitorCommandParams -= new EventHandler<CommandParams>(_monitorCommandReceive_OnReceiveMonitorCommandParams);
            MonitorCommandSender.Current.OnReceiveMonitorCommandParams += new EventHandler<CommandParams>(_monitorCommandReceive_OnReceiveMonitorCommandParams);
            MonitorCommandSender.Current.OnReceiveMonitorCommand -= new EventHandler<Command>(Current_OnReceiveMonitorCommand);
            MonitorCommandSender.Current.OnReceiveMonitorCommand += new EventHandler<Command>(Current_OnReceiveMonitorCommand);
            MonitorCommandSender.Current.OnSendData -= new Action<string, object>(Current_OnSendData);
            MonitorCommandSender.Current.OnSendData += new Action<string, object>(Current_OnSendData);
            _lctCommandCommands.OnReceiveCommand -= new EventHandler<CommandEventArgs>(_communicate_OnReceiveCommand);
            _lctCommandCommands.OnReceiveCommand += new EventHandler<CommandEventArgs>(_communicate_OnReceiveCommand);
        }

        void Current_OnSendData(string key, object data)
        {
            _lctCommandCommands.SendData(key, data);
        }


        ILCTCommandCommands _lctCommandCommands;
        ICommandConvert _convert;
        ICommandActionManage _actionManage;
        ILogService _log;


        /// <summary>
        /// 发送命令
        /// </summary>
        void Current_OnReceiveMonitorCommand(object sender, Command e)
        {
            // Monitor commands are already in LCT form and are sent without conversion.
            if (e == null) return;
            _lctCommandCommands.SendCommand(e);
            _log.Debug(string.Format("[ToLCT] Code=={0} 内容=={1}", e.Code, e.CommandText));
        }

        /// <summary>
        ///监控参数发送
        /// </summary>
        void _monitorCommandReceive_OnReceiveMonitorCommandParams(object sender, CommandParams e)
        {
            // CommandConvert returns null for every CommandParams, so this exits before sending.
            var cmd = _convert.ConvertCommand(e);
            if (cmd == null) return;
            _lctCommandCommands.SendCommand(cmd);
            _log.Debug(string.Format("[ToLCT] Code=={0} 内容=={1}", cmd.Code, cmd.CommandText));
        }


        /// <summary>
        /// 从上位机接收到命令
        /// </summary>
        void _communicate_OnReceiveCommand(object sender, CommandEventArgs e)
        {
            if (e == null || e.Command == null) return;
            _log.Debug(string.Format("[R] Code=={0} 内容=={1}", e.Command.Code, e.Command.CommandText));
            var action = _actionManage.GetCommandAction(e.Command.Code);
            if (action != null)
            {
                // A failing handler is logged and swallowed, so the exception does not travel back
                // into the DataEngine event that raised the command.
                try
                {
                    action(e.Command);
                }
                catch (Exception ex)
                {
                    _log.Error("[CommandActionError] Message==" + ex.Message);
                }
            }
            else
            {
                // Codes with no entry in CommandActionManager land here and are only logged.
                _log.Debug(string.Format("还没有支持的命令类型=={0} 内容=={1}", e.Command.Code, e.Command.CommandText));
            }
        }
    }
}
