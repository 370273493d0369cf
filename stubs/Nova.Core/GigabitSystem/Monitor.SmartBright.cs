// Stand-in for the maker's smart-brightness settings of a screen (Nova.LCT.GigabitSystem.Common),
// as the monitoring program converts them to and from its own, and the light-sensor accessor
// (Nova.LCT.GigabitSystem.HWConfigAccessor) that reads a screen's ambient light sensors through
// the LCT server and turns their lux into the screen brightness the mapping table gives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Message.Common;

namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>How the lux of several sensors make one value: their average, the average without the highest and lowest, or the highest.</summary>
    public enum AutoBrightCalcType
    {
        ALL,
        Median,
        Max
    }

    public enum PeripheralsType
    {
        LightSensorOnSender,
        LightSensorOnFuncCardInPort,
        LightSensorOnComm
    }

    /// <summary>A schedule entry's kind; the values are the monitoring program's own (fixed 0, automatic 1).</summary>
    public enum SmartBrightAdjustType
    {
    }

    public partial class DisplaySmartBrightEasyConfigBase
    {
        public int AutoAdjustPeriod { get; set; }
        public byte AutoBrightReadLuxCnt { get; set; }
        public bool IsSmartEnable { get; set; }
        public bool IsBrightGradualEnable { get; set; }
        public bool IsEnableNightMode { get; set; }
        public byte NightModeCount { get; set; }
        public List<NightMode> NightModuList { get; set; }
        public AutoBrightExtendData AutoBrightSetting { get; set; }
        public List<OneSmartBrightEasyConfig> OneDayConfigList { get; set; }
    }

    /// <summary>The settings as the screen's software keeps them, under the screen's id.</summary>
    public partial class DisplaySmartBrightEasyConfig : DisplaySmartBrightEasyConfigBase
    {
        public string DisplayUDID { get; set; }
    }

    public partial class NightMode
    {
        public DateTime NightModeStartTime { get; set; }
        public DateTime NightModeEndTime { get; set; }
        public float NightModeMaxBrightPercent { get; set; }
    }

    public partial class AutoBrightExtendData
    {
        public List<DisplayAutoBrightMapping> AutoBrightMappingList { get; set; }
        public AutoBrightCalcType CalcType { get; set; }
        public List<PeripheralsLocation> UseLightSensorList { get; set; }
        public OpticalProbeFailureInfo OpticalFailureInfo { get; set; }
        public SetBrightData SetBrightData { get; set; }
    }

    /// <summary>From EnvironmentBright lux up, the screen takes DisplayBright percent.</summary>
    public partial class DisplayAutoBrightMapping
    {
        public int EnvironmentBright { get; set; }
        public int DisplayBright { get; set; }
    }

    public partial class PeripheralsLocation
    {
        public bool IsEable { get; set; }
        public string CommPort { get; set; }
        public string FirstSenderSN { get; set; }
        public PeripheralsType SensorType { get; set; }
        public int SenderIndex { get; set; }
        public int PortIndex { get; set; }
        public int FuncCardIndex { get; set; }
        public int SensorIndex { get; set; }
    }

    public partial class OpticalProbeFailureInfo
    {
        public bool IsEnable { get; set; }
        public int BrightnessValue { get; set; }
    }

    public partial class SetBrightData
    {
    }

    public partial class OneSmartBrightEasyConfig
    {
        public bool IsConfigEnable { get; set; }
        public DateTime StartTime { get; set; }
        public SmartBrightAdjustType ScheduleType { get; set; }
        public bool IsColorTemp { get; set; }
        public string ColorTempValue { get; set; }
        public float BrightPercent { get; set; }
        public bool IsEnableGamma { get; set; }
        public float GammaValue { get; set; }
        public List<DayOfWeek> CustomDayCollection { get; set; }
        public bool IsHasAdjusted { get; set; }
    }
}

namespace Nova.LCT.GigabitSystem.HWConfigAccessor
{
    public partial class SmartLightConfigInfo
    {
        public string ScreenSN { get; set; }
        public DisplaySmartBrightEasyConfigBase DisplayHardcareConfig { get; set; }
        public DisplaySmartBrightEasyConfig DispaySoftWareConfig { get; set; }
        public BrightnessHWExecType HwExecTypeValue { get; set; }
        public BrightAdjustType AdjustType { get; set; }
    }

    /// <summary>Who adjusts the screen's brightness, as the card's byte holds it (156 the monitoring program by the sensors, 157 by hand).</summary>
    public enum BrightnessHWExecType
    {
    }

    /// <summary>One reading of the screen's sensors: whether any sensor answered, the lux they make and the brightness it maps to.</summary>
    public partial class EnvironmentBrightResult
    {
        public bool IsHaveOneOK { get; set; }
        public float EnvironmentBright { get; set; }
        public int ScreenBrighAdjustTo { get; set; }
    }

    public delegate void ReadEnvironmentBrightCallBack(EnvironmentBrightResult result, object userToken);

    public partial class LightSensorAccessor
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly Dictionary<string, string> _snAndComMapping;

        /// <param name="snAndComMapping">the serial port of each screen, by its first sending card's serial number</param>
        public LightSensorAccessor(ILCTServerBaseProxy proxy, Dictionary<string, string> snAndComMapping, object userToken)
        {
            _proxy = proxy;
            _snAndComMapping = snAndComMapping ?? new Dictionary<string, string>();
        }

        /// <summary>Reads every enabled sensor on a worker thread and answers through the callback.</summary>
        public bool ReadEnvironmentBright(AutoBrightExtendData setting, ReadEnvironmentBrightCallBack callback, object userToken)
        {
            if (_proxy == null || setting == null || callback == null)
            {
                return false;
            }
            Task.Run(() => callback(Read(setting), userToken));
            return true;
        }

        private EnvironmentBrightResult Read(AutoBrightExtendData setting)
        {
            var lux = new List<float>();
            foreach (PeripheralsLocation sensor in setting.UseLightSensorList ?? new List<PeripheralsLocation>())
            {
                if (!sensor.IsEable)
                {
                    continue;
                }
                ValueInfo value = ReadSensor(sensor);
                if (value != null && value.IsValid)
                {
                    lux.Add(value.Value);
                }
            }
            var result = new EnvironmentBrightResult { IsHaveOneOK = lux.Count > 0 };
            if (result.IsHaveOneOK)
            {
                result.EnvironmentBright = Calculate(lux, setting.CalcType);
                result.ScreenBrighAdjustTo = Map(result.EnvironmentBright, setting.AutoBrightMappingList);
            }
            return result;
        }

        private ValueInfo ReadSensor(PeripheralsLocation sensor)
        {
            string port;
            if (sensor.FirstSenderSN == null || !_snAndComMapping.TryGetValue(sensor.FirstSenderSN, out port))
            {
                port = sensor.CommPort;
            }
            PackageRequestReadData pack;
            switch (sensor.SensorType)
            {
                case PeripheralsType.LightSensorOnSender:
                    pack = TGProtocolParser.ReadSenderBrightnessLux(port, (byte)sensor.SenderIndex, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadEnvironmentBright", null, null);
                    return BlockingRequest.Wait(pack, () => _proxy.SendRequestReadData(pack)) && TGProtocolParser.ParseSenderBrightnessLux(pack, out ValueInfo senderLux) ? senderLux : null;
                case PeripheralsType.LightSensorOnFuncCardInPort:
                    pack = TGProtocolParser.FuncCard_ReadOutDeviceValue(port, (byte)sensor.SenderIndex, (byte)sensor.PortIndex, (ushort)sensor.FuncCardIndex,
                        CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadEnvironmentBright", (byte)sensor.SensorIndex, null, null);
                    break;
                default:
                    pack = TGProtocolParser.FuncCard_ReadOutDeviceValue(port, (byte)sensor.FuncCardIndex, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadEnvironmentBright",
                        (byte)sensor.SensorIndex, null, null);
                    break;
            }
            return BlockingRequest.Wait(pack, () => _proxy.SendRequestReadData(pack)) && TGProtocolParser.FuncCard_ParseOutDeviceValue(pack, out ValueInfo cardLux) ? cardLux : null;
        }

        private static float Calculate(List<float> lux, AutoBrightCalcType calcType)
        {
            switch (calcType)
            {
                case AutoBrightCalcType.Max:
                    return lux.Max();
                case AutoBrightCalcType.Median:
                    var sorted = lux.OrderBy(v => v).ToList();
                    if (sorted.Count >= 3)
                    {
                        sorted = sorted.Skip(1).Take(sorted.Count - 2).ToList();
                    }
                    return sorted.Average();
                default:
                    return lux.Average();
            }
        }

        /// <summary>The brightness of the highest mapping entry the lux reaches (the lowest entry's below it); 100 without a table.</summary>
        private static int Map(float lux, List<DisplayAutoBrightMapping> mapping)
        {
            if (mapping == null || mapping.Count == 0)
            {
                return 100;
            }
            var ordered = mapping.OrderBy(m => m.EnvironmentBright).ToList();
            DisplayAutoBrightMapping reached = ordered.LastOrDefault(m => m.EnvironmentBright <= lux) ?? ordered[0];
            return reached.DisplayBright;
        }
    }
}
