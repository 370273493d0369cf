// Stand-in for the maker's protocol builder/parser (Nova.Equipment.Protocol.TGProtocol.TGProtocolParser):
// the requests of the lightspot correction tool not built elsewhere (red gamma table read, HD
// enable, coefficient store, brightness coefficients, the parameter image's first package) and
// the parsers of their reads. Device type 0 is a sending card, 1 a receiving card.
using System;
using System.IO;
using Nova.IO.Port;
using Nova.LCT.GigabitSystem.Common;
using Nova.Message.Common;

namespace Nova.Equipment.Protocol.TGProtocol
{
    public static partial class TGProtocolParser
    {
        /// <summary>Reads the red gamma table of one receiving card into fileName; isExtend is for the extended table, which this map does not have.</summary>
        public static PackageRequestReadFile ReadRedGammaTable(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, string fileName, object userToken, CompletePackageRequestEventHandler handler, bool isExtend)
        {
            uint address = AddressMapping.RedGammaTableAddr;
            return new PackageRequestReadFile(portName, PcAddress, senderIndex, ScanCard, portIndex, scanIndex, (ushort)(address >> 16), (ushort)address,
                0, timeout, tag, AddressMapping.RedGammaTableOccupancy, fileName, userToken, handler);
        }

        /// <summary>The file the gamma table was read into; false when the read failed or the file is short.</summary>
        public static bool ParseRedGammaTable(PackageRequestReadFile pack, out string fileName)
        {
            fileName = pack == null ? null : pack.FileNameWithPath;
            return pack != null && pack.CommResult == CommResults.Success && File.Exists(fileName)
                && new FileInfo(fileName).Length >= AddressMapping.RedGammaTableOccupancy;
        }

        /// <summary>Writes the sending card's HD mode.</summary>
        public static PackageRequestWriteData SetHDEnable(string portName, byte senderIndex, int timeout, string tag, bool isBroadcast,
            HDEnableMode mode, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(portName, senderIndex, 0, 0, 0, AddressMapping.Sender_HDEnableAddr, new byte[] { (byte)mode }, timeout, tag, isBroadcast,
                userToken, handler);
        }

        public static PackageRequestReadData ReadHDEnable(string portName, byte senderIndex, int timeout, string tag, object userToken,
            CompletePackageRequestEventHandler handler)
        {
            return Read(portName, senderIndex, 0, 0, 0, AddressMapping.Sender_HDEnableAddr, AddressMapping.Sender_HDEnableOccupancy, timeout, tag,
                userToken, handler);
        }

        public static bool ParseHDEnable(PackageRequestReadData pack, out HDEnableMode mode)
        {
            mode = HDEnableMode.On;
            if (!IsReply(pack, AddressMapping.Sender_HDEnableOccupancy) || !Enum.IsDefined(typeof(HDEnableMode), (int)pack.Data[0]))
            {
                return false;
            }
            mode = (HDEnableMode)pack.Data[0];
            return true;
        }

        /// <summary>Has the receiving cards store their coefficients in flash (value 0: brightness coefficients).</summary>
        public static PackageRequestWriteData SetCoefficientStore2SpiFlash(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, bool isBroadcast, byte value, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(portName, senderIndex, 1, portIndex, scanIndex, AddressMapping.Scanner_CoefficientStore2SpiFlashAddr, new byte[] { value },
                timeout, tag, isBroadcast, userToken, handler);
        }

        /// <summary>Reads the first package of a receiving card's parameter image.</summary>
        public static PackageRequestReadData ReadOnePackageSBParameters(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ReadOnePackageSBParameters(portName, senderIndex, portIndex, scanIndex, timeout, tag, AddressMapping.OnePackageSBParametersOccupancy,
                userToken, handler);
        }

        /// <summary>Writes a receiving card's brightness coefficients (9 per pixel) from the given pixel on.</summary>
        public static PackageRequestWriteData WriteBrightnessCoefs(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int firstPixel, ushort[] coefs, int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            byte[] data = new byte[coefs.Length * 2];
            for (int i = 0; i < coefs.Length; i++)
            {
                data[i * 2] = (byte)coefs[i];
                data[i * 2 + 1] = (byte)(coefs[i] >> 8);
            }
            uint address = AddressMapping.Scanner_BrightnessCoefAddr + (uint)(firstPixel * AddressMapping.CoefCountPerPixel * 2);
            return Write(portName, senderIndex, 1, portIndex, scanIndex, address, data, timeout, tag, false, userToken, handler);
        }

        public static PackageRequestReadData ReadBrightnessCoefs(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int firstPixel, int pixelCount, int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            uint address = AddressMapping.Scanner_BrightnessCoefAddr + (uint)(firstPixel * AddressMapping.CoefCountPerPixel * 2);
            return Read(portName, senderIndex, 1, portIndex, scanIndex, address, pixelCount * AddressMapping.CoefCountPerPixel * 2, timeout, tag,
                userToken, handler);
        }

        public static bool ParseBrightnessCoefs(PackageRequestReadData pack, out ushort[] coefs)
        {
            coefs = null;
            if (pack == null || pack.Data == null || pack.DataLength % 2 != 0)
            {
                return false;
            }
            coefs = new ushort[pack.DataLength / 2];
            for (int i = 0; i < coefs.Length; i++)
                coefs[i] = (ushort)(pack.Data[i * 2] | (pack.Data[i * 2 + 1] << 8));
            return true;
        }
    }
}
