/*
 * Base payload for commands. It copies Id, Source and Description from a Command and stores the
 * runtime type of the instance in Type. For example, a CommandHeartBitsWithLCT reports
 * typeof(CommandHeartBitsWithLCT). CommandHeartBitsWithLCT adds a Direction for data flow.
 */
using Monitor.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Nova.Monitoring.Common;
using System;

namespace Monitor.BLL.Common
{
    public class CommandParams
    {
        /// <summary>
        /// 命令Guid
        /// </summary>
        public string Id { get; set; }

        /// <summary> 
        /// 命令发送者
        /// </summary>
        public string Source { get; set; }

        public string Description { get; set; }

        public Type Type { get; private set; }


        /// <summary>
        /// command must be non-null. Its fields are copied once, at construction.
        /// </summary>
        public CommandParams(Command command)
        {
            Id = command.Id;
            Source = command.Source;
            Description = command.Description;
            Type = GetType();
        }

        public CommandParams()
        {
            Type = GetType();
        }
    }

    /// <summary>
    /// CommandHeartBitsWithLCT 序列器命令
    /// </summary>
    public class CommandHeartBitsWithLCT : CommandParams
    {
        /// <summary>
        /// 数据源移动方向
        /// </summary>
        public CommunicateDirection Direction { get; set; }

        public CommandHeartBitsWithLCT(Command command)
            : base(command)
        {
        }
        public CommandHeartBitsWithLCT()
        {
        }
    }
}
