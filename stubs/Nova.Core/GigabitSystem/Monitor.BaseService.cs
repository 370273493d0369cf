// Stand-in for the maker's common library (Nova.LCT.GigabitSystem.Common, .ChipMaker and
// .ChipDataClass): what the monitoring base services (Monitor.BLL.BaseService) read besides what
// the other parts have: a receiving card's monitoring settings (the monitoring card's group order
// and colour order, the smart modules and their topology), the sockets a module takes, the screens
// a super display is made of, and whether a driver chip detects bad points by itself.
using System.Collections.Generic;
using System.Xml.Serialization;
using Nova.LCT.GigabitSystem.ChipDataClass.ChipInterface;
using Nova.LCT.GigabitSystem.Common;

namespace Nova.LCT.GigabitSystem.ChipDataClass.ChipInterface
{
    /// <summary>The extend property of a chip that detects bad points.</summary>
    public interface ISupportPointDetect
    {
    }
}

namespace Nova.LCT.GigabitSystem.Common
{
    public partial class ScanBoardProperty
    {
        /// <summary>Whether the monitoring card reads the groups in the order MonitorGroupSwapInfo gives.</summary>
        public bool MonitorGroupSwapEnable { get; set; }
        public byte[] MonitorGroupSwapInfo { get; set; }
        /// <summary>Whether the monitoring card's colour order (MonitorRGBCode: the line of R, G, B, virtual red) replaces the standard one.</summary>
        public bool IsEnableMonitorRGB { get; set; }
        public byte[] MonitorRGBCode { get; set; }
        public bool IsConnectSmartModule { get; set; }
        [XmlIgnore]
        public FlashTopology FlashPTopology { get; set; }
    }

    public partial class Chip2053ExtendPropety : ISupportPointDetect
    {
    }

    public static partial class CustomTransform
    {
        /// <summary>The sockets one module of the card takes: one a data group of the module.</summary>
        public static int GetDoorCountFromScanBdInfo(ScanBoardProperty scanBdProp)
        {
            if (scanBdProp == null || scanBdProp.StandardLedModuleProp == null || scanBdProp.StandardLedModuleProp.DataGroup == 0)
            {
                return 1;
            }
            return scanBdProp.StandardLedModuleProp.DataGroup;
        }
    }

    public partial class SupperDisplayInfo
    {
        /// <summary>The port screens the display is made of, with their place in it.</summary>
        public List<OneScreenInfoOfSupperDisplay> LedScreenInfoList { get; set; }
    }

    /// <summary>One port screen of a super display: ScreenSN is "first sending card SN-screen index".</summary>
    public partial class OneScreenInfoOfSupperDisplay
    {
        public string CommPortName { get; set; }
        public string FirstSenderSN { get; set; }
        public string ScreenSN { get; set; }
        public int ScreenIndex { get; set; }
        public int ScreenX { get; set; }
        public int ScreenY { get; set; }
    }
}

namespace Nova.LCT.GigabitSystem.ChipMaker
{
    public static partial class ChipDataMaker
    {
        /// <summary>The extend property of a chip's settings (a chip that detects bad points gives an ISupportPointDetect).</summary>
        public static object GetExtendProperty(ChipType chipType)
        {
            return ScanBoardProperty.GetChipPropeyByChipType(chipType);
        }
    }
}
