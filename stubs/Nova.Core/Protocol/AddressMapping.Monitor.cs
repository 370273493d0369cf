// Stand-in for the maker's register map (Nova.Equipment.Protocol.TGProtocol.AddressMapping): the
// monitoring registers of a receiving card the scan-board read engine (026) reads (region 0x0A00:
// monitoring blocks; 0x0A10: the smart-module topology flash; 0x0200A1xx-A4xx: program and model
// information), and the function-card and sending-card registers the hardware accessers
// (Monitor.HWAccesser) use (region 0x0800). The layouts are described at the parsers in
// TGProtocolParser.Monitor.cs.
namespace Nova.Equipment.Protocol.TGProtocol
{
    public static partial class AddressMapping
    {
        /// <summary>Receiving card: the whole monitoring block (see ParseAllStatusByPackage).</summary>
        public const uint Scanner_AllMonitorDataAddr = 0x0A000000;
        public const int Scanner_AllMonitorDataOccupancy = 69;
        public const uint Scanner_TempInfoOfScanCardhAddr = 0x0A000000;
        public const int Scanner_TempValidOfScanCardOccupancy = 1;
        public const int Scanner_TempValueOfScanCardOccupancy = 1;
        public const uint Scanner_HumiOfScanCardAddr = 0x0A000002;
        public const int Scanner_HumiOfScanCardOccupancy = 1;
        public const uint Scanner_VoltageOfScanCardAddr = 0x0A000003;
        public const int Scanner_VoltageOfScanCardOccupancy = 1;
        /// <summary>Receiving card: the monitoring hub block (see ParseHubMonitorStatusByPackage).</summary>
        public const uint Scanner_HubMonitorAllDataAddr = 0x0A000100;
        public const int Scanner_HubMonitorDataOccupancy = 16;
        /// <summary>Receiving card: the backup power state.</summary>
        public const uint PowerWorkStateAddr = 0x0A000200;
        /// <summary>Receiving card: monitoring group swap enable (1 byte) and group data.</summary>
        public const uint MonitorGroupSwapInfoAndEnAddr = 0x0A000300;
        /// <summary>Receiving card: the smart modules' records (22 bytes and 2 a group, module after module).</summary>
        public const uint Scanner_AllMonitorModuelDataAddr = 0x0A001000;
        /// <summary>Receiving card: the smart-module topology (see FlashTopology).</summary>
        public const uint LightPlankFlashTopologyAddr = 0x0A100000;
        public const int LightPlankFlashTopologyOccupancy = 4096;

        /// <summary>Receiving card: FPGA program edition (2 bytes).</summary>
        public const uint Scanner_FPGAProgramEditionAddr = 0x0200A100;
        public const int Scanner_FPGAProgramEditionOccupancy = 2;
        /// <summary>Receiving card: program information (4 bytes, version 4 bytes, remark 122 bytes).</summary>
        public const uint Scanner_FPGAProgramInfoAddr = 0x0200A200;
        public const int Scanner_FPGAProgramInfoOccupancy = 130;
        public const uint Scanner_McuProgramInfoAddr = 0x0200A300;
        public const int Scanner_McuProgramInfoOccupancy = 130;
        /// <summary>Receiving card: model id (2 bytes, the ModuleID of ScanBordInfo.xml).</summary>
        public const uint ScanCardModleAddr = 0x0200A400;
        public const int ScanCardModleOccupancy = 2;

        /// <summary>Function card: power port switches, one byte a port (PowerOperateType).</summary>
        public const uint FuncCard_PowerPortCtrlAddr = 0x08000000;
        /// <summary>Function card: output device settings, 2 bytes a device (BaudRateType, OutDeviceType).</summary>
        public const uint FuncCard_OutDeviceAddr = 0x08000100;
        /// <summary>Function card: output device values, 4 bytes a device (see FuncCard_ParseOutDeviceValue).</summary>
        public const uint FuncCard_OutDeviceValueAddr = 0x08000200;
        /// <summary>
        /// A function card on the serial port itself is reached through the port's first sending
        /// card: its registers lie there, 0x1000 bytes a card from this offset.
        /// </summary>
        public const uint FuncCard_OnCommOffset = 0x00100000;
        public const uint FuncCard_OnCommSpan = 0x1000;

        /// <summary>Sending card: its ambient light sensor (4 bytes, see ParseSenderBrightnessLux).</summary>
        public const uint Sender_BrightnessLuxAddr = 0x01000200;
        /// <summary>Sending card: refresh rate (2 bytes, bit 15 valid, Hz).</summary>
        public const uint Sender_RefreshRateAddr = 0x01000210;
        /// <summary>Sending card: input source name (16 bytes, ASCII, NUL padded).</summary>
        public const uint Sender_InputSourceAddr = 0x01000220;
        public const int Sender_InputSourceOccupancy = 16;
        public const uint Sender_PCBVersionAddr = 0x01000230;
        /// <summary>Sending card: redundancy state of each output port, one byte a port (RedundantStateType).</summary>
        public const uint Sender_RedundantStateAddr = 0x01000240;
        public const int Sender_PortCount = 16;
    }
}
