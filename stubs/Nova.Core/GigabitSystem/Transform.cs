// Stand-in for the maker's helpers (Nova.LCT.GigabitSystem.Common: CustomTransform,
// CommonCaculator, ChipInherentProperty): card-model facts, language look-up, waiting, driver-chip
// capabilities and the small calculations the configuration screens use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Nova.LCT.GigabitSystem.Common
{
    public static partial class CustomTransform
    {
        /// <summary>Sending-card model id (EquipmentInfo.ModuleID) to card type.</summary>
        private static readonly Dictionary<int, NSCardType> ModelIdTable = new Dictionary<int, NSCardType>
        {
            { 0x1101, NSCardType.MCTRL300 },
            { 0x1102, NSCardType.MCTRL500 },
            { 0x1103, NSCardType.MCTRL660_PRO },
            { 0x1104, NSCardType.MCTRL700 },
            { 0x1105, NSCardType.MCTRL4K_E8000 },
            { 0x1201, NSCardType.NovaPro_UHD },
            // The relay cards are told apart by their type's own number (RelayForm, LightForm).
            { (int)NSCardType.KT8Card, NSCardType.KT8Card },
            { (int)NSCardType.RELAY_SWITCH, NSCardType.RELAY_SWITCH }
        };

        /// <summary>Ethernet output ports of each controller family; others have 4.</summary>
        private static readonly Dictionary<NSCardType, int> PortNumberTable = new Dictionary<NSCardType, int>
        {
            { NSCardType.MCTRL300, 2 },
            { NSCardType.MCTRL700, 6 },
            { NSCardType.MCTRL4K_E8000, 16 },
            { NSCardType.NovaPro_UHD, 16 }
        };

        public static NSCardType ModelIdToNSCarType(int modelId)
        {
            NSCardType type;
            return ModelIdTable.TryGetValue(modelId, out type) ? type : NSCardType.eNSCardTypeUnknown;
        }

        /// <summary>Whether the card is a sending-card controller (not a relay, KT8 or unknown card).</summary>
        public static bool IsSystemController(NSCardType cardType)
        {
            return cardType != NSCardType.eNSCardTypeUnknown && cardType != NSCardType.RELAY_SWITCH && cardType != NSCardType.KT8Card;
        }

        public static bool IsSystemController(int modelId)
        {
            return IsSystemController(ModelIdToNSCarType(modelId));
        }

        public static int GetPortNumber(NSCardType cardType)
        {
            int ports;
            return PortNumberTable.TryGetValue(cardType, out ports) ? ports : 4;
        }

        /// <summary>Optical (serdes) ports: only the 4K controllers have them, one per four outputs.</summary>
        public static int GetSerdesNumber(NSCardType cardType)
        {
            return cardType == NSCardType.MCTRL4K_E8000 || cardType == NSCardType.NovaPro_UHD ? GetPortNumber(cardType) / 4 : 0;
        }

        public static bool IsNeedSerdesRedu(NSCardType cardType)
        {
            return GetSerdesNumber(cardType) > 0;
        }

        public static bool IsSupportScreenConfig(int modelId)
        {
            return IsSystemController(modelId);
        }

        /// <summary>Controllers keep the screen configuration in their software space.</summary>
        public static bool IsSaveScreenCfgToHW(NSCardType cardType)
        {
            return IsSystemController(cardType);
        }

        /// <summary>The text of a key from a language table; false when the table lacks it.</summary>
        public static bool GetLanguageString(string key, Hashtable langTable, out string value)
        {
            value = langTable != null && key != null ? langTable[key] as string : null;
            if (string.IsNullOrEmpty(value))
            {
                value = string.Empty;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Waits the given milliseconds, keeping the UI responsive every step milliseconds when
        /// called on the window thread (STA); under Mono, DoEvents on a worker thread takes the
        /// window thread's X events and both stall.
        /// </summary>
        public static void Delay(int milliseconds, int step)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
                    Application.DoEvents();
                System.Threading.Thread.Sleep(Math.Max(1, Math.Min(step, milliseconds - (int)watch.ElapsedMilliseconds)));
            }
        }

        /// <summary>Loads a receiving-card configuration file (XML) into the given property.</summary>
        public static bool LoadScanProFileBySuffix(string fileName, object langTable, ref ScanBoardProperty scanBoardProp)
        {
            try
            {
                if (!File.Exists(fileName))
                {
                    return false;
                }
                using (FileStream stream = File.OpenRead(fileName))
                {
                    scanBoardProp = (ScanBoardProperty)new XmlSerializer(typeof(ScanBoardProperty)).Deserialize(stream);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>What the program knows of a driver chip.</summary>
    public partial class ChipInfo
    {
        public ChipType ChipType { get; set; }
        public bool IsSupportPointDetect { get; set; }
    }

    public partial class ChipInherentProperty
    {
        /// <summary>Chips that can detect bad points by themselves.</summary>
        private static readonly ChipType[] PointDetectChips = { ChipType.CHIP_2053, ChipType.AM2053, ChipType.GS2053, ChipType.ICND2153, ChipType.ICND2055, ChipType.MBI5124 };

        public Dictionary<ChipType, ChipInfo> ChipInherentPropertyDict { get; private set; }

        public ChipInherentProperty()
        {
            ChipInherentPropertyDict = Enum.GetValues(typeof(ChipType)).Cast<ChipType>().Distinct()
                .ToDictionary(c => c, c => new ChipInfo { ChipType = c, IsSupportPointDetect = PointDetectChips.Contains(c) });
        }

        public static bool IsSupport(ChipType chipType)
        {
            return chipType != ChipType.ChipType_NULL && Enum.IsDefined(typeof(ChipType), chipType);
        }
    }

    public static partial class CommonCaculator
    {
        /// <summary>Driver chips with their own PWM (the others are plain shift registers).</summary>
        private static readonly ChipType[] PwmChips = { ChipType.CHIP_2053, ChipType.AM2053, ChipType.GS2053, ChipType.ICND2153, ChipType.ICND2055, ChipType.MBI5124 };

        /// <summary>The driver-function byte of a chip: 1 for PWM chips, else 0.</summary>
        public static byte GetHWDriverFunction(ChipType chipType)
        {
            return (byte)(PwmChips.Contains(chipType) ? 1 : 0);
        }

        /// <summary>
        /// GCLK timing of a PWM chip from the sub-field count: the GCLK count per scan, the rows
        /// per scan and the usable screen height.
        /// </summary>
        public static void GetGclkInfoByPartNumPerRef(ChipType chipType, byte subFields, out int gclk, out int rowNumPerScan, out int screenHeight)
        {
            int parts = Math.Max(1, (int)subFields);
            gclk = 4096 / parts;
            rowNumPerScan = 16 * parts;
            screenHeight = rowNumPerScan * 8;
        }

        /// <summary>
        /// Checks that a redundancy pair's master port drives one of the screens; gives that
        /// port's index among the screen's ports.
        /// </summary>
        public static ResultCode CheckNetPortForReduCfg(SenderRedundancyInfo reduInfo, List<ILEDDisplayInfo> ledDisplayInfoList, out int portIndexInScreen)
        {
            portIndexInScreen = -1;
            foreach (ILEDDisplayInfo display in ledDisplayInfoList ?? new List<ILEDDisplayInfo>())
            {
                List<ScreenPortAddrInfo> ports;
                display.GetScreenPortAddrInfo(out ports);
                int index = ports.FindIndex(p => p.SenderIndex == reduInfo.MasterSenderIndex && p.PortIndex == reduInfo.MasterPortIndex);
                if (index >= 0)
                {
                    portIndexInScreen = index;
                    return ResultCode.NOERROR;
                }
            }
            return ResultCode.ERROR;
        }
    }
}
