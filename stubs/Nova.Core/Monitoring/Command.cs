// Stand-in for the maker's monitoring command (Nova.Monitoring.Common): a command passed between
// the controller program and the monitoring program, and the codes that name what it asks for.
namespace Nova.Monitoring.Common
{
    public partial class Command
    {
        public string Id { get; set; }
        public string Source { get; set; }
        public string Description { get; set; }
        public CommandCode Code { get; set; }
        public string CommandText { get; set; }
        public TargetType Target { get; set; }
    }

    /// <summary>Who a command is for.</summary>
    public enum TargetType
    {
        LED
    }

    /// <summary>
    /// The codes the controller program sends as a byte (FormMain: 2, 0x1f, 0x20, 0x21, 0x22, 41, 44, 45, 46)
    /// have those numbers; the others are numbered apart from them.
    /// </summary>
    public enum CommandCode
    {
        AppExit = 0x20,
        AsyncDeviceLogOut = 46,
        AsyncDeviceLogin = 45,
        CheckConnection = 100,
        DisableSmartBright = 101,
        EnableSmartBright = 102,
        GetBrightnessConfig = 103,
        GetColorTempTable = 104,
        GetScreenMonitorInfo = 105,
        HeartBitsWithLCT = 44,
        KeepAlive = 106,
        LCTExit = 0x21,
        LCTGetMonitorData = 107,
        LCTGetScreenInfo = 108,
        LCTHeartBits = 109,
        LCTRefreshScreenMonitorInfo = 110,
        MasterSlaveStateMonitor = 111,
        RefreshLedScreenConfigInfo = 2,
        ResumeDataAcquisition = 112,
        ResumeMonitorDataSend = 113,
        RunCommand = 114,
        SaveBrightnessConfig = 115,
        SaveFucntionCardRoadPowerInfo = 116,
        SetMonBrightUD = 117,
        SetSoftWareRunSign = 0x22,
        SetSpotInspectionConfigInfo = 118,
        SmartLightConfigInfo = 119,
        StartSmartBrightness = 120,
        StopDataAcquisition = 121,
        StopMonitorDataSend = 122,
        StopSmartBrightness = 123,
        SystemDemoChange = 0x1f,
        UpdatePointDetectConfig = 124,
        UpdateSystem = 125,
        ViewMonitoringUI = 41
    }
}
