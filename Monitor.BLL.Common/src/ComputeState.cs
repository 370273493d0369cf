/*
 * Declares a monitor item for compute status that carries no data of its own.
 */
namespace Monitor.BLL.Common
{
    /// <summary>
    /// 计算状态
    /// </summary>
    public class ComputeState : MonitorItem
    {
        public ComputeState() : base(SystemMonitorType.ComputeStatus) { }
    }
}
