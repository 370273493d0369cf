// Stand-in for the maker's monitoring command (Nova.Monitoring.Common): a command passed between
// the controller program and the monitoring program, and the codes that name what it asks for.
namespace Nova.Monitoring.Common
{
    public partial class Command
    {
        public string Id { get; set; }
        public string Source { get; set; }
        public string Description { get; set; }
    }

    public enum CommandCode
    {
        AsyncDeviceLogOut,
        AsyncDeviceLogin,
        CheckConnection,
        DisableSmartBright,
        EnableSmartBright,
        GetBrightnessConfig,
        GetColorTempTable,
        GetScreenMonitorInfo,
        HeartBitsWithLCT,
        KeepAlive,
        LCTExit,
        LCTGetMonitorData,
        LCTGetScreenInfo,
        LCTHeartBits,
        LCTRefreshScreenMonitorInfo,
        MasterSlaveStateMonitor,
        RefreshLedScreenConfigInfo,
        ResumeDataAcquisition,
        ResumeMonitorDataSend,
        RunCommand,
        SaveBrightnessConfig,
        SaveFucntionCardRoadPowerInfo,
        SetMonBrightUD,
        SetSpotInspectionConfigInfo,
        SmartLightConfigInfo,
        StartSmartBrightness,
        StopDataAcquisition,
        StopMonitorDataSend,
        StopSmartBrightness,
        SystemDemoChange,
        UpdatePointDetectConfig,
        UpdateSystem,
        ViewMonitoringUI
    }
}
