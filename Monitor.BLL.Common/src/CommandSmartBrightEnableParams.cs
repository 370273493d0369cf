/*
 * Command payload that turns smart brightness on or off for the screen identified by ScreenSN. Id,
 * Source and Description come from the Command through CommandParams.
 */
using Monitor.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nova.LCT.GigabitSystem.HWConfigAccessor;
using Nova.LCT.GigabitSystem.HWPointDetect;
using Nova.Monitoring.Common;

namespace Monitor.BLL.Common
{
    public class CommandSmartBrightEnableParams : CommandParams
    {
        public CommandSmartBrightEnableParams(Command command) : base(command)
        {
        }

        /// <summary>
        /// 屏ID
        /// </summary>
        public string ScreenSN { get; set; }

        /// <summary>
        /// 使能标志
        /// </summary>
        public bool IsEnable { get; set; }
    }
}
