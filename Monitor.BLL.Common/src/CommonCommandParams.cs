/*
 * Generic command payload pairing a CommandCode with free text, plus the identity fields copied
 * from the Command.
 */
using Monitor.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Nova.Monitoring.Common;

namespace Monitor.BLL.Common
{
    /// <summary>
    /// 通用命令参数类型
    /// </summary>
    public class CommonCommandParams : CommandParams
    {
        public CommonCommandParams(Command command) : base(command)
        {
        }

        /// <summary>
        /// 命令代码
        /// </summary>
        public CommandCode Code { get; set; }

        /// <summary>
        /// 命令文本
        /// </summary>
        public string CommandText { get; set; }
    }
}
