// Stand-in for the maker's monitoring exchange types (Nova.Monitoring.Common and
// Nova.LCT.GigabitSystem.Common): what the monitoring program sends the controller program (as
// JSON) for its error panel.
using System;
using System.Collections.Generic;
using Nova.LCT.GigabitSystem.Common;
using Nova.Xml.Serialization;

namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>Fault or alarm counts of one screen, by kind.</summary>
    public partial class MonitorErrData
    {
        public ushort SenderDviExceptionCnt { get; set; }
        public ushort SBStatusErrCount { get; set; }
        public ushort SmokeAlarmCount { get; set; }
        public ushort TemperatureAlarmCount { get; set; }
        public ushort HumidityAlarmCount { get; set; }
        public ushort FanAlarmSwitchCount { get; set; }
        public ushort PowerAlarmSwitchCount { get; set; }
        public ushort SoketAlarmCount { get; set; }
        public ushort BackPowerAlarmCount { get; set; }
        public ushort MCStatusErrCount { get; set; }
        public ushort GeneralSwitchErrCount { get; set; }
        public ushort SmartModuleStateErrCount { get; set; }
    }

    /// <summary>Whether a redundant port pair is working on its backup.</summary>
    public partial class RedundantStateInfo
    {
        public bool IsBackupWorking { get; set; }
    }
}

namespace Nova.Monitoring.Common
{
    /// <summary>Which monitoring kinds are refreshed.</summary>
    public partial class MonitorAllTypeInfo
    {
        public bool IsUpdateSenderDVI { get; set; }
        public bool IsUpdateSBStatus { get; set; }
        public bool IsUpdateTemperature { get; set; }
        public bool IsUpdateMCStatus { get; set; }
        public bool IsUpdateHubMCStatus { get; set; }
        public bool IsUpdateHumidity { get; set; }
        public bool IsUpdateSmoke { get; set; }
        public bool IsUpdateBackPower { get; set; }
        public bool IsUpdateFan { get; set; }
        public bool IsUpdatePower { get; set; }
        public bool IsUpdateRowLine { get; set; }
        public bool IsUpdateGeneralStatus { get; set; }
        public bool IsUpdateSmartModule { get; set; }
        public bool IsUpdateMSRvCard { get; set; }
    }

    /// <summary>Which monitoring kinds have valid data.</summary>
    public partial class MonitorIsValidInfo
    {
        public bool IsSenderDVIValid { get; set; }
        public bool IsSBStatusValid { get; set; }
        public bool IsTemperatureValid { get; set; }
        public bool IsHumidityValid { get; set; }
        public bool IsSmokeValid { get; set; }
    }

    public partial class LCTMainMonitorData
    {
        public object RefreshTypeInfo { get; set; }
        public object ValidInfo { get; set; }
        /// <summary>Fault counts by screen serial number.</summary>
        public SerializableDictionary<string, MonitorErrData> FaultMonitorInfos { get; set; }
        public SerializableDictionary<string, MonitorErrData> AlarmMonitorInfos { get; set; }
        public SerializableDictionary<string, SerializableDictionary<int, RedundantStateInfo>> RedundantStateInfoDic { get; set; }
    }
}

namespace Nova.Monitoring.Common
{
    /// <summary>A screen as the monitoring program lists it to the controller program.</summary>
    public partial class LedBasicInfo
    {
        public string Sn { get; set; }
        public string AliaName { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool IsSupportPointDetect { get; set; }
        public int PointCount { get; set; }
        public int LedIndexOfCom { get; set; }
        public string Commport { get; set; }
        public List<PartInfo> PartInfos { get; set; }
        public bool IsSupperDisplay { get; set; }
    }

    /// <summary>A part (card, module) of a listed screen.</summary>
    public partial class PartInfo
    {
    }
}
