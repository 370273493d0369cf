// Stand-in for the maker's common library (Nova.LCT.GigabitSystem.Common): the monitoring values a
// receiving card reports (temperature, humidity, voltage, smoke, work state, backup-line state) and
// the smart-module topology kept in the card's flash, as the scan-board read engine
// (Nova.LCT.GigabitSystem.Monitor) decodes them.
using System;
using System.Collections.Generic;

namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>One measured value and whether its sensor gave it.</summary>
    public partial class ValueInfo
    {
        public bool IsValid { get; set; }
        public float Value { get; set; }
    }

    public partial class SmokeAlarmInfo
    {
        public bool IsSmokeAlarm { get; set; }
    }

    /// <summary>Work state of a card; OK and Normal are one state.</summary>
    public enum WorkStatusType
    {
        OK,
        Normal = OK,
        ERROR,
        DISCONNECT,
        UNKCON
    }

    /// <summary>State of a receiving card's backup network line.</summary>
    public enum MSRvCardStatusType
    {
        NORMAL,
        BACKUPNG,
        NONBACKUP,
        NORDATA
    }

    /// <summary>Whether a receiving card's re-decoding (slicing) works.</summary>
    public enum MSRvCardWorkType
    {
        NORMAL,
        ERROR
    }

    /// <summary>The state one smart module reports.</summary>
    public partial class OneModuleInfo
    {
        public bool IsConnectModule { get; set; }
        public ValueInfo TemperInfo { get; set; }
        public ValueInfo PowerInfo { get; set; }
        /// <summary>Accumulated work time in minutes.</summary>
        public int WorkTime { get; set; }
        /// <summary>Two bytes per group of the module (the flat-cable line states).</summary>
        public byte[] ModuleStatusBytes { get; set; }
    }

    /// <summary>Where one module (one flash on a bus) sits behind the receiving card.</summary>
    public partial class FlashTopologyAndMeaasge
    {
        public int SerialNumOfThisBus { get; set; }
        public int FlashSerialNumOnThisBus { get; set; }
        public int TotalFlashCascadedOnThisBus { get; set; }
        public bool ThisFlashExist { get; set; }
        public int StartXOfThisFlash { get; set; }
        public int StartYOfThisFlash { get; set; }
        public int PixelColsOfThisFlash { get; set; }
        public int PixelRowsOfThisFlash { get; set; }
        public int GroupNumInModule { get; set; }
    }

    /// <summary>
    /// The smart-module topology a receiving card keeps in flash: a 16-byte header (version 2,
    /// type 5, bus count, modules per bus) and a 16-byte record per module, bus after bus: bus,
    /// index on the bus, modules on the bus, exists, x, y, columns, rows (2 bytes each,
    /// little-endian, from byte 4), groups in the module.
    /// </summary>
    public partial class FlashTopology
    {
        public List<FlashTopologyAndMeaasge> FlashTopologyAndMeaasges { get; set; }

        public FlashTopology()
        {
            FlashTopologyAndMeaasges = new List<FlashTopologyAndMeaasge>();
        }

        /// <summary>Decodes the flash bytes; records past the end of the data are left out.</summary>
        public static FlashTopology LightPlankFlashTopologyByteChangeValue(byte[] data)
        {
            var result = new FlashTopology();
            int count = data[2] * data[3];
            for (int i = 0, offset = 16; i < count && offset + 16 <= data.Length; i++, offset += 16)
            {
                result.FlashTopologyAndMeaasges.Add(new FlashTopologyAndMeaasge
                {
                    SerialNumOfThisBus = data[offset],
                    FlashSerialNumOnThisBus = data[offset + 1],
                    TotalFlashCascadedOnThisBus = data[offset + 2],
                    ThisFlashExist = data[offset + 3] != 0,
                    StartXOfThisFlash = BitConverter.ToUInt16(data, offset + 4),
                    StartYOfThisFlash = BitConverter.ToUInt16(data, offset + 6),
                    PixelColsOfThisFlash = BitConverter.ToUInt16(data, offset + 8),
                    PixelRowsOfThisFlash = BitConverter.ToUInt16(data, offset + 10),
                    GroupNumInModule = data[offset + 12]
                });
            }
            return result;
        }
    }
}
