/*
 * Enumeration of every monitored quantity: sending cards, scan boards, monitoring extension and
 * hub cards, smart modules and environment readings, followed by notification types and alias
 * names. Values are implicit and positional from 0, so inserting a member renumbers every later
 * one. The alias block only assigns existing values, so aliases and their targets compare equal.
 */
using Newtonsoft.Json;

namespace Monitor.BLL.Common
{
    /// <summary>
    /// JSON uses member names rather than numbers. Where several names share one value, any of them
    /// reads back to the same number.
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum SystemMonitorType
    {
        /// <summary>
        /// 发送卡电压
        /// </summary>
        SenderVoltage,
        /// <summary>
        /// 发送卡温度
        /// </summary>
        SenderTemperature,
        /// <summary>
        /// 发送卡风扇
        /// </summary>
        SenderFanSpeed,
        /// <summary>
        /// SenderDVIState is also the target of the RefreshRate, DVIStateValue and ScanScreenDvi
        /// aliases below.
        /// </summary>
        SenderDVIState,
        SenderPortLinkState,
        SenderPortReduState,
        /// <summary>
        /// 发送卡工作状态
        /// </summary>
        SenderWorkStatus,
        /// <summary>
        /// 发送卡硬件和软件版本监控
        /// </summary>
        SenderHardwareVersion,

        /// <summary>
        /// 扫描板电压
        /// </summary>
        ScanBDVoltage,
        /// <summary>
        /// 扫描板温度
        /// </summary>
        ScanBDTemperature,
        /// <summary>
        /// 扫描板湿度
        /// </summary>
        ScanBDHumidity,

        /// <summary>
        /// Positional numbering example: SenderVoltage is 0, so Brightness, the twelfth member, is
        /// 11.
        /// </summary>
        Brightness,

        /// <summary>
        /// 扫描板工作状态
        /// </summary>
        ScanBDWorkStatus,
        /// <summary>
        /// 扫描板硬件和软件版本监控
        /// </summary>
        ScanBDVersion,
        /// <summary>
        /// 扫描板背电
        /// </summary>
        ScanBDBackPower,
        /// <summary>
        /// 扫描板子工作状态
        /// </summary>
        ScanBDSubWorkState,
        /// <summary>
        /// 扫描板错误码
        /// </summary>
        ScanBDErrorCode,
        /// <summary>
        /// 扫描板亮点读取
        /// </summary>
        ScanBDSpotCheak,
        /// <summary>
        /// 监控功能卡
        /// </summary>
        MonitorExCardWorkStatus,
        /// <summary>
        /// 监控分配卡
        /// </summary>
        MonitorHubWorkStatus,
        /// <summary>
        /// 门状态
        /// </summary>
        DoorStatus,
        /// <summary>
        /// 风扇转速
        /// </summary>
        FanSpeed,
        /// <summary>
        /// 烟感
        /// </summary>
        Smoke,
        /// <summary>
        /// 扫描板连接状态
        /// </summary>
        MonitorExCardFlatCableStatus,
        /// <summary>
        /// 扫描板发送卡电压
        /// </summary>
        MonitorExCardVoltage,
        /// <summary>
        /// 拓展卡温度
        /// </summary>
        MonitorExCardTemperature,

        /// <summary>
        /// MonitorExCardHumidity can also be reached through the plain Humidity alias.
        /// </summary>
        MonitorExCardHumidity,

        MonitorExCardMonitorVoltage,

        // 智能模组电压
        SmartModelWorkState,
        /// <summary>
        /// The smart-module members run consecutively from SmartModelWorkState, the first of six.
        /// </summary>
        SmartModelVoltage,
        SmartModelTemperature,
        SmartModelHumidity,
        SmartModelWorkTime,
        SmartModelFlatCableStatus,

        /// <summary>
        /// EnvironmentBrightness is a separate value from Brightness and from every smart-module
        /// member.
        /// </summary>
        EnvironmentBrightness,

        //发送卡读取计算机温度
        ComputeStatus,
        //发送卡输入源
        SenderInputSource,
        //扫描板标记 主偏移
        ScanBDMark,
        //发送卡硬件和软件版本监控
        SenderPCBVersion,

        // 读取过程通知及其他版本使用的类型
        ScanBD,
        ScannerMCUVersion,
        Smart,
        SmartModelInfo,
        MainPower,
        MainPowerState,
        CrashDemolitionState,
        ScanBoardFiberConnection,
        Com5VMoudle,
        FiberException,
        CdCardRunIndicator,
        MonoCardRunIndicator,
        SplitScreenCardRunIndicator,
        SplitScreenRunIndicator,
        WeatherCardRunIndicator,
        SunRoofRunIndicator,
        NoEnergyWindowRunIndicator,
        MessageRunIndicator,
        AcquisitionModuleRunIndicator,
        AcquisitionModuleErrorIndicator,
        /// <summary>
        /// A new primary member added after MSRVCard leaves all existing values unchanged.
        /// Inserting one earlier shifts them.
        /// </summary>
        MSRVCard,

        // 其他版本的写法
        BD = SenderWorkStatus,
        /// <summary>
        /// Like BD above, each alias in this block adds no new value and equals the member it is
        /// assigned.
        /// </summary>
        Link = SenderPortLinkState,
        Redu = SenderPortReduState,
        RefreshRate = SenderDVIState,
        DVIStateValue = SenderDVIState,
        ScanScreenDvi = SenderDVIState,
        HardVersion = SenderHardwareVersion,
        InputSource = SenderInputSource,
        PCBVersion = SenderPCBVersion,
        OutDoorScanBDWorkState = ScanBDWorkStatus,
        OutDoorScanBDTemperature = ScanBDTemperature,
        /// <summary>
        /// TemperatureCurrent and Temp mean the scan-board temperature, while the plain alias
        /// Temperature further down means the extension-card temperature.
        /// </summary>
        TemperatureCurrent = ScanBDTemperature,
        Temp = ScanBDTemperature,
        OutDoorScanBDWorkVoltage = ScanBDVoltage,
        /// <summary>
        /// PowerVoltage is the scan-board voltage; the plain Voltage alias below is the
        /// extension-card voltage.
        /// </summary>
        PowerVoltage = ScanBDVoltage,
        OutDoorScanBDHumidity = ScanBDHumidity,
        OutDoorScanBDBitErrorState = ScanBDErrorCode,
        FPGAFirmwareVersion = ScanBDVersion,
        Version = ScanBDVersion,
        BackPower = ScanBDBackPower,
        PowerBackup = ScanBDBackPower,
        MultiPowerSupply = ScanBDBackPower,
        PointDetection = ScanBDSpotCheak,
        MonitorCardEx = MonitorExCardWorkStatus,
        MonitorCard = MonitorExCardWorkStatus,
        /// <summary>
        /// MainCardRunIndicator maps onto the extension-card work status, not onto a separate
        /// run-indicator member like those above.
        /// </summary>
        MainCardRunIndicator = MonitorExCardWorkStatus,
        MonitorHUBWorkStatus = MonitorHubWorkStatus,
        HubMainCardRunIndicator = MonitorHubWorkStatus,
        OpenDoor = DoorStatus,
        MonitorHUBDoor = DoorStatus,
        BoxDoorState = DoorStatus,
        Fan = FanSpeed,
        Fans = FanSpeed,
        MonitorHUBFanSpeed = FanSpeed,
        MonitorHUBSmoke = Smoke,
        SmokeSensor = Smoke,
        FlatCable = MonitorExCardFlatCableStatus,
        MonitorHUBFlatCable = MonitorExCardFlatCableStatus,
        Voltage = MonitorExCardVoltage,
        MonitorHUBWorkVoltage = MonitorExCardVoltage,
        Temperature = MonitorExCardTemperature,
        MonitorHUBTemperature = MonitorExCardTemperature,
        Humidity = MonitorExCardHumidity,
        MonitorVoltage = MonitorExCardMonitorVoltage,
        MonitorHUBV = MonitorExCardMonitorVoltage,
        /// <summary>
        /// PowerSupply and BoxPower both resolve to the extension card's monitor voltage.
        /// </summary>
        PowerSupply = MonitorExCardMonitorVoltage,
        BoxPower = MonitorExCardMonitorVoltage,
        OutDoorSmartModuleORWorkStatus = SmartModelWorkState,
        SmartModel = SmartModelWorkState,
        SmartIndicator = SmartModelWorkState,
        /// <summary>
        /// Each OutDoorSmartModuleOR alias maps to the matching SmartModel member; none of them
        /// targets SmartModelHumidity.
        /// </summary>
        OutDoorSmartModuleORvoltage = SmartModelVoltage,
        OutDoorSmartModuleORTemperature = SmartModelTemperature,
        OutDoorSmartModuleORWorkTime = SmartModelWorkTime,
        OutDoorSmartModuleORlFlatCableStatus = SmartModelFlatCableStatus
    }
}
