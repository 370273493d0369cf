/*
 * PropertyEnum names which element of a topology object changed, grouped by the Rcv, Module, Box
 * and Tran prefixes; TopologyType names those same four object kinds.
 */
namespace Monitor.View.RealtimeMonitor.NewTopology
{
    /// <summary>
    /// 拓扑对象内部修改元素
    /// </summary>
    public enum PropertyEnum
    {
        Rcv_Temperature,
        Rcv_Volage,
        Rcv_Workstatus,

        Module_DefaultAlarm,
        Module_FlexibleCableStatus,
        Module_LamptStatus,
        Box_Tempurature,
        Box_PowerStatus,
        Box_PowerBackup,
        Box_SmogStatus,
        Box_DoorStatus,
        Box_FansStatus,
        Box_HumidityStatus,
        Box_MonitorStatus,
        Tran_Common,
        Tran_ErrorRate,
        /// <summary>
        /// Null is an ordinary member meaning no element, not a null reference.
        /// </summary>
        Null
    }

    /// <summary>
    /// 拓扑类型
    /// </summary>
    public enum TopologyType
    {
        Box,
        Rcv,
        Module,
        Tran,
    }
}
