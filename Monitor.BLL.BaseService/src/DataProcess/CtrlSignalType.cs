/*
 * Internal enums naming control signals and RGB code static values.
 */
namespace Monitor.BLL.BaseService.DataProcess
{
    /// <summary>
    /// 控制信号状态
    /// </summary>
    enum CtrlSignalType
    {
        /// <summary>
        /// Members count up from zero.
        /// </summary>
        ASignal=0,BSignal,CSignal,DSignal,LATSignal,OESignal,DCLKSignal,CTRLSignal
    }

    enum RGBCodeStaticInfo
    {
        RCodeStaticValue, GCodeStaticValue, BCodeStaticValue,VRCodeStaticValue
    }
}
