// Stand-in for the maker's event arguments and small records (Nova.LCT.GigabitSystem.Common)
// the controller program's dialogs raise and hand over.
using System;
using System.Collections.Generic;

namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>The kinds of monitoring view the error panel can open.</summary>
    public enum MonitorDisplayType
    {
        Fault = 1,
        Alarm = 2
    }

    /// <summary>The result kind the save callbacks report; Success is the completed result.</summary>
    public static class ProcessResult
    {
        public const CommonInfoCompeleteResult Success = CommonInfoCompeleteResult.Success;
    }

    public partial class UserLoginInfo
    {
        public UserLoginType UserLoginType { get; set; }

        public UserLoginInfo()
        {
            UserLoginType = UserLoginType.Normal;
        }
    }

    /// <summary>Which parts of the configuration still have to be saved to the hardware.</summary>
    public partial class SaveDataToHWInfo
    {
        public bool IsSaveScreenInfo { get; set; }
        public bool IsSaveBrightAdjustInfo { get; set; }
    }

    public partial class EnterAdvancedConfigModeEventArgs : EventArgs
    {
        public bool IsLoadConfigFileSuccess { get; set; }
        public ScanBoardProperty ScanBoardProp { get; set; }
        public Nova.LCT.GigabitSystem.HWConfigAccessor.ScanBoardProgramVersion ScanBoardVersionInfo { get; set; }
    }

    public partial class ScreenInfoChangedEventArgs : EventArgs
    {
        public bool IsSuccessful { get; set; }
        public string CommPortName { get; set; }
        public List<ILEDDisplayInfo> LEDDisplayInfoList { get; set; }
    }

    public partial class SenderModulationInfoChangedEventArgs : EventArgs
    {
        public bool IsSuccessful { get; set; }
        public string CommPortName { get; set; }
        public List<SenderModulationInfo> SenderModulationInfoList { get; set; }
    }

    public partial class CorrectionSwitchChangeEventArgs : EventArgs
    {
        public bool IsEnable { get; set; }
        public bool IsChromaCorrentionLowGray { get; set; }
        public byte CorrectionMode { get; set; }
    }

    /// <summary>A device found by the asynchronous system search.</summary>
    public partial class DeviceInfo
    {
        public string DeviceName { get; set; }
        public string Comport { get; set; }
        public int DeviceNumber { get; set; }
        public bool IsChecked { get; set; }
    }

    /// <summary>A raw data item sent to a device.</summary>
    public partial class DateInfo
    {
        public byte EquipmentType { get; set; }
        public uint SendAddr { get; set; }
        public byte[] SendData { get; set; }
    }
}

namespace Nova.LCT.GigabitSystem.Assistant
{
    /// <summary>One register to write: address, bytes, tag and timeout.</summary>
    public class WriteDataStruct
    {
        public uint Address { get; set; }
        public byte[] Data { get; set; }
        public string Tag { get; set; }
        public int TimeOut { get; set; }

        public WriteDataStruct(uint address, byte[] data, string tag, int timeOut)
        {
            Address = address;
            Data = data;
            Tag = tag;
            TimeOut = timeOut;
        }
    }

    /// <summary>A write meant for one receiving card (or every card behind a port).</summary>
    public class SpecifySendScannerData
    {
        public Nova.LCT.GigabitSystem.Common.ScannerAddr Scanner { get; set; }
        public WriteDataStruct Data { get; set; }

        public SpecifySendScannerData(Nova.LCT.GigabitSystem.Common.ScannerAddr scanner, WriteDataStruct data)
        {
            Scanner = scanner;
            Data = data;
        }
    }

    public static class Assistant
    {
        /// <summary>The text of a key from a language table, or the given default.</summary>
        public static string GetLanguagesString(System.Collections.Hashtable langTable, string key, string defaultText)
        {
            string text;
            return Nova.LCT.GigabitSystem.Common.CustomTransform.GetLanguageString(key, langTable, out text) ? text : defaultText;
        }
    }
}
