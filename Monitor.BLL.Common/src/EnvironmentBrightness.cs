/*
 * Monitor item for environment brightness whose integer Brightness is marked with RuleProperty so
 * rule checks can read it.
 */
namespace Monitor.BLL.Common
{
    using Monitor.Rule;

    public class EnvironmentBrightness : MonitorItem
    {
        public EnvironmentBrightness() : base(SystemMonitorType.EnvironmentBrightness) { }

        [RuleProperty]
        public int Brightness { get; set; }
    }
}
