/*
 * Command payload that carries a smart-light configuration, an adjustment mode and a persistence
 * flag for the screen identified by ScreenSN.
 */
using Monitor.Common;
using Nova.LCT.GigabitSystem;
using Nova.LCT.GigabitSystem.HWConfigAccessor;
using Nova.Monitoring.Common;

namespace Monitor.BLL.Common
{
    /// <summary>
    /// 智能亮度命令参数
    /// </summary>
    public class CommandSmartLightConfigInfoParams : CommandParams
    {
        /// <summary>
        /// Leaves Id, Source and Description null. The base constructor still fills Type with this
        /// class.
        /// </summary>
        public CommandSmartLightConfigInfoParams()
        {
        }

        public CommandSmartLightConfigInfoParams(Command command) : base(command)
        {
        }


        /// <summary>
        /// 屏ID
        /// </summary>
        public string ScreenSN { get; set; }

        /// <summary>
        /// 配置体
        /// </summary>
        public SmartLightConfigInfo Config { get; set; }

        /// <summary>
        /// 亮度调节模式
        /// </summary>
        public BrightAdjustType AdjustType { get; set; }

        /// <summary>
        /// IsPersistent
        /// </summary>
        public bool IsPersistent { get; set; }
    }
}
