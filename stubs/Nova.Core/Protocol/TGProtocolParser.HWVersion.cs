// Stand-in for the maker's protocol builder/parser (Nova.Equipment.Protocol.TGProtocol.TGProtocolParser):
// the reads of the program version registers of sending cards, receiving cards and the module
// MCUs behind a receiving card, and the parsers of their version records.
using System;
using System.Text;
using Nova.Message.Common;

namespace Nova.Equipment.Protocol.TGProtocol
{
    public static partial class TGProtocolParser
    {
        #region version reads
        /// <summary>Reads the sending card's MCU program version record.</summary>
        public static PackageRequestReadData ReadSender_MCUVersionInfo(string portName, byte senderIndex, int timeout, string tag,
            object userToken, CompletePackageRequestEventHandler handler)
        {
            return ReadVersionRegister(portName, senderIndex, 0, 0, 0, AddressMapping.Sender_MCUVersionInfoAddr,
                AddressMapping.VersionInfoOccupancy, timeout, tag, userToken, handler);
        }

        /// <summary>Reads the sending card's FPGA program version record.</summary>
        public static PackageRequestReadData ReadSender_FPGAVersionInfo(string portName, byte senderIndex, int timeout, string tag,
            object userToken, CompletePackageRequestEventHandler handler)
        {
            return ReadVersionRegister(portName, senderIndex, 0, 0, 0, AddressMapping.Sender_FPGAVersionInfoAddr,
                AddressMapping.VersionInfoOccupancy, timeout, tag, userToken, handler);
        }

        /// <summary>Reads a receiving card's MCU program version record.</summary>
        public static PackageRequestReadData ReadScanner_MCUVersionInfo(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ReadVersionRegister(portName, senderIndex, 1, portIndex, scanIndex, AddressMapping.Scanner_MCUVersionInfoAddr,
                AddressMapping.VersionInfoOccupancy, timeout, tag, userToken, handler);
        }

        /// <summary>Reads a receiving card's FPGA program version record.</summary>
        public static PackageRequestReadData ReadScanner_FPGAVersionInfo(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ReadVersionRegister(portName, senderIndex, 1, portIndex, scanIndex, AddressMapping.Scanner_FPGAVersionInfoAddr,
                AddressMapping.VersionInfoOccupancy, timeout, tag, userToken, handler);
        }

        /// <summary>Reads how many module MCUs a receiving card drives: buses, modules per bus.</summary>
        public static PackageRequestReadData ReadScanner_ModuleMCUCount(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ReadVersionRegister(portName, senderIndex, 1, portIndex, scanIndex, AddressMapping.Scanner_ModuleMCUCountAddr,
                AddressMapping.Scanner_ModuleMCUCountOccupancy, timeout, tag, userToken, handler);
        }

        /// <summary>Reads the version records of every module MCU on one bus of a receiving card.</summary>
        public static PackageRequestReadData ReadScanner_ModuleMCUVersionInfo(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            byte busIndex, byte moduleCountPerBus, int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            uint address = AddressMapping.Scanner_ModuleMCUVersionInfoAddr + (uint)(busIndex * moduleCountPerBus * AddressMapping.VersionInfoOccupancy);
            return ReadVersionRegister(portName, senderIndex, 1, portIndex, scanIndex, address,
                moduleCountPerBus * AddressMapping.VersionInfoOccupancy, timeout, tag, userToken, handler);
        }

        private static PackageRequestReadData ReadVersionRegister(string portName, byte senderIndex, byte deviceType, byte portIndex, ushort scanIndex,
            uint address, int length, int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Read(portName, senderIndex, deviceType, portIndex, scanIndex, address, length, timeout, tag, userToken, handler);
        }
        #endregion

        #region version parsers
        /// <summary>
        /// Decodes record number index of a version read: the 4 version bytes as
        /// "major.minor.build.revision" and the remark without its NUL padding.
        /// </summary>
        public static bool ParseVersionInfo(PackageRequestReadData pack, int index, out string versionName, out string remark)
        {
            versionName = string.Empty;
            remark = string.Empty;
            int offset = index * AddressMapping.VersionInfoOccupancy;
            if (pack == null || pack.Data == null || index < 0 || pack.DataLength < offset + AddressMapping.VersionInfoOccupancy)
            {
                return false;
            }
            byte[] data = pack.Data;
            versionName = string.Format("{0}.{1}.{2}.{3}", data[offset], data[offset + 1], data[offset + 2], data[offset + 3]);
            remark = Encoding.UTF8.GetString(data, offset + 4, AddressMapping.VersionInfoRemarkOccupancy).TrimEnd('\0');
            return true;
        }

        /// <summary>Decodes the module MCU count: byte 0 buses, byte 1 modules per bus.</summary>
        public static bool ParseScanner_ModuleMCUCount(PackageRequestReadData pack, out byte busCount, out byte moduleCountPerBus)
        {
            busCount = 0;
            moduleCountPerBus = 0;
            if (pack == null || pack.Data == null || pack.DataLength < AddressMapping.Scanner_ModuleMCUCountOccupancy)
            {
                return false;
            }
            busCount = pack.Data[0];
            moduleCountPerBus = pack.Data[1];
            return true;
        }
        #endregion
    }
}
