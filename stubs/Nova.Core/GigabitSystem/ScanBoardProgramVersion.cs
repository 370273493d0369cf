// Stand-in for the maker's receiving-card program version reader (Nova.LCT.GigabitSystem.HWConfigAccessor):
// reads the MCU and FPGA version records of the first receiving card of a port through the LCT
// server proxy; the promise is resolved with the versions, or with null when a read fails.
using System.Collections.Generic;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Assistant;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Message.Common;
using RSG;

namespace Nova.LCT.GigabitSystem.HWConfigAccessor
{
    public partial class ScanBoardProgramVersion
    {
        public string McuVersion { get; set; }
        public string FpgaVersion { get; set; }
    }

    public class ScanBoardProgramVersionReader
    {
        private readonly ILCTServerBaseProxy _proxy;

        public ScanBoardProgramVersionReader(ILCTServerBaseProxy proxy)
        {
            _proxy = proxy;
        }

        public IPromise<ScanBoardProgramVersion> GetScanBoardProgramVersionInfo(string portName)
        {
            var firstCard = new ScannerAddr(portName, 0, 0, 0);
            var reads = new List<ReadDataStruct>
            {
                new ReadDataStruct(AddressMapping.Scanner_MCUVersionInfoAddr, AddressMapping.VersionInfoOccupancy, "ReadScanBoardMcuVersion", CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT),
                new ReadDataStruct(AddressMapping.Scanner_FPGAVersionInfoAddr, AddressMapping.VersionInfoOccupancy, "ReadScanBoardFpgaVersion", CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT)
            };
            return ScannerReader.ReadAllScannerData(_proxy, firstCard, reads).Then(packs =>
            {
                string mcu, fpga, remark;
                if (!ScannerIO.IsOK(packs[0]) || !ScannerIO.IsOK(packs[1])
                    || !TGProtocolParser.ParseVersionInfo(packs[0], 0, out mcu, out remark)
                    || !TGProtocolParser.ParseVersionInfo(packs[1], 0, out fpga, out remark))
                {
                    return null;
                }
                return new ScanBoardProgramVersion { McuVersion = mcu, FpgaVersion = fpga };
            });
        }
    }
}
