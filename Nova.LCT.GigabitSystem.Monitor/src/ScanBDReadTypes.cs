/*
 * Both enums give several names to one value. A member set to an earlier one is an alias, and the
 * next member without a value continues from it, so MonitorExCard_Monitor follows ReadTemperature
 * (0) and is 1. Aliases compare equal and share one key in ScanBDMonitorInfo.Monitors. ToString on
 * such a value may return any of its names.
 */
namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 扫描板读取类型：读取链要读的项，也是读到的每项结果的类型（ScanBDMonitorItemBase.MonitorType）。
    /// 同一项的两种叫法取同一个值。
    /// </summary>
    public enum ScanBDReadTypes
    {
        /// <summary>
        /// 扫描板基础监控（温度、湿度、电压、工作状态）
        /// </summary>
        Scanner_Monitor,
        BaseMonitorState = Scanner_Monitor,
        ReadTemperature = Scanner_Monitor,
        /// <summary>
        /// 扩展监控卡
        /// </summary>
        MonitorExCard_Monitor,
        MonitorExCard = MonitorExCard_Monitor,
        ReadChipStatus = MonitorExCard_Monitor,
        /// <summary>
        /// 监控HUB
        /// </summary>
        MonitorExHub_Monitor,
        HUBInformation = MonitorExHub_Monitor,
        ReadSmartInfo = MonitorExHub_Monitor,
        /// <summary>
        /// 智能模组
        /// </summary>
        SmartModuel_Monitor,
        SmartModelState = SmartModuel_Monitor,
        ReadSmartModelStatus = SmartModuel_Monitor,
        ReadSmartModel = SmartModuel_Monitor,
        /// <summary>
        /// 后备电源状态
        /// </summary>
        ScannerBackPowerWork,
        ScannerPowerState = ScannerBackPowerWork,
        Scanner_FPGAVersion,
        FPGAVersion = Scanner_FPGAVersion,
        Scanner_MCUVersion,
        MCUVersion = Scanner_MCUVersion,
        ScannerHWVersionInfo,
        ScanBDProperty,
        MonitorDaraSwap,
        ReadChipSN,
        ReadChipVersion,
    }

    /// <summary>
    /// 监控项读取结果
    /// </summary>
    public enum MonitorReadResult
    {
        /// <summary>
        /// Success is 0, the enum default, so an uninitialized result reads as Success.
        /// </summary>
        Success,
        OK = Success,
        Fail,
        ACKFail = Fail,
        CommuniteFail = Fail,
        Timeout,
        NotSupport,
    }
}
