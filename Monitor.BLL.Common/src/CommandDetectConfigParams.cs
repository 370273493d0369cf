/*
 * Command payload that carries a list of per-screen detection configs, with identity fields taken
 * from the Command.
 */
using Monitor.Common;
using Nova.LCT.GigabitSystem.HWPointDetect;
using Nova.Monitoring.Common;
using System.Collections.Generic;

namespace Monitor.BLL.Common
{
   public class CommandDetectConfigParams:CommandParams
    {
        public CommandDetectConfigParams(Command command) : base(command)
        {
        }

        public List<CommandDetectConfig> Configs { get; set; }
    }
}
