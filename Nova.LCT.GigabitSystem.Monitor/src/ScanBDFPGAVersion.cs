/*
 * Result item holding the scanner FPGA program edition that TGProtocolParser extracts from a reply
 * package.
 */
using Nova.Equipment.Protocol.TGProtocol;
using ServerProxy;


namespace Nova.LCT.GigabitSystem.Monitor
{
    public class ScanBDFPGAVersion: ScanBDMonitorItemBase
    {

        public ScanBDFPGAVersion() : base(ScanBDReadTypes.Scanner_FPGAVersion)
        {

        }

        /// <summary>
        /// The edition starts at 0 before parsing, so that value is stored if the parser leaves it
        /// unchanged; returns true in either case.
        /// </summary>
        public override bool FromPackage(SdkReadRequestData pack)
        {
            int ScannerFpgaProgramEdition=0;

            TGProtocolParser.ParseScanner_FPGAProgramEdition(pack.BasePackage,
                                                                 out ScannerFpgaProgramEdition);
            FPGAVersion = ScannerFpgaProgramEdition;

            return true;
        }

        public int FPGAVersion { get; set; }
    }
}
