/*
 * Parses the MCU program-info reply into a version number and a text mark; HWName is filled by the
 * caller, not parsed here.
 */
using Nova.Equipment.Protocol.TGProtocol;
using ServerProxy;
using System;
using System.Text;

namespace Nova.LCT.GigabitSystem.Monitor
{
    public class ScanBDMCUVersion : ScanBDMonitorItemBase
    {

        public ScanBDMCUVersion():base(ScanBDReadTypes.Scanner_MCUVersion)
        {
        }

        public override bool FromPackage(SdkReadRequestData pack)
        {
            byte[] scannerMcuProgramInfo;
            int scannerMcuProgramInfoLength;

            if (TGProtocolParser.ParseScanner_McuProgramInfo(pack.BasePackage,
                                                             out scannerMcuProgramInfo,
                                                             out scannerMcuProgramInfoLength))
            {
                // Bytes 4 to 7 of the info hold the version, read by BitConverter in the machine's
                // byte order.
                byte[] tempArray = new byte[4];
                Array.Copy(scannerMcuProgramInfo, 4, tempArray, 0, tempArray.Length);
                McuVersion = BitConverter.ToInt32(tempArray, 0);
                // Reads 122 bytes from offset 8, so the info must be at least 130 bytes long;
                // trailing NULs are trimmed.
                Mark = System.Text.Encoding.UTF8.GetString(scannerMcuProgramInfo, 8, 122).Trim('\0');
            }


            // Returns true even when parsing fails, leaving McuVersion at 0 and Mark null.
            return true;
        }

        public int McuVersion { get; set; }

        public string Mark { get; set; }

        public string HWName { get;  set; }
    }


}
