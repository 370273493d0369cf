// Stand-in for the maker's protocol builder (TGProtocolParser): the receiving-card requests of the
// colour-message library (ColorMessageCommon) that the other parts do not already build: the frame
// colour gamut, the correction switch as a byte, the four RGB brightness bytes and their reads and
// parsers.
using System;
using Nova.LCT.GigabitSystem.Common;
using Nova.Message.Common;

namespace Nova.Equipment.Protocol.TGProtocol
{
    public static partial class AddressMapping
    {
        /// <summary>The gamut (FrameColorType) the card converts each frame to.</summary>
        public const uint ScannerColorInfoAddr = 0x02000204;
    }

    public static partial class TGProtocolParser
    {
        /// <summary>Writes the correction switch byte as given (1 on, 0 off).</summary>
        public static PackageRequestWriteData SetCorrectionOn(string port, byte sender, byte portIndex, ushort scanBoard, int timeout, string tag, bool isBroadcast, byte isOn, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(port, sender, 1, portIndex, scanBoard, AddressMapping.Scanner_CorrectionOnAddr, new[] { isOn }, timeout, tag, isBroadcast, userToken, handler);
        }

        /// <summary>Red, green, blue and virtual-red brightness, one byte each.</summary>
        public static PackageRequestWriteData SetRGBBrightness(string port, byte sender, byte portIndex, ushort scanBoard, int timeout, string tag, bool isBroadcast,
            byte red, byte green, byte blue, byte vRed, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(port, sender, 1, portIndex, scanBoard, AddressMapping.RGBBrightnessAddr, new[] { red, green, blue, vRed }, timeout, tag, isBroadcast, userToken, handler);
        }

        /// <summary>Reads the global brightness and the four RGB brightness bytes after it.</summary>
        public static PackageRequestReadData ReadAllBrightnessInfo(string port, byte sender, byte portIndex, ushort scanBoard, int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Read(port, sender, 1, portIndex, scanBoard, AddressMapping.GlobalBrightnessAddr,
                AddressMapping.GlobalBrightnessOccupancy + AddressMapping.RGBBrightnessOccupancy, timeout, tag, userToken, handler);
        }

        public static bool ParseAllBrightnessInfo(PackageRequestReadData pack, out int global, out int red, out int green, out int blue, out int vRed)
        {
            bool ok = IsReply(pack, 5);
            global = ok ? pack.Data[0] : 0;
            red = ok ? pack.Data[1] : 0;
            green = ok ? pack.Data[2] : 0;
            blue = ok ? pack.Data[3] : 0;
            vRed = ok ? pack.Data[4] : 0;
            return ok;
        }

        /// <summary>The bytes a colour-management read returned; false when it returned none.</summary>
        public static bool ParseScanner_ColorManageCoefData(PackageRequestReadData pack, out byte[] data)
        {
            data = null;
            if (!IsReply(pack, 1))
                return false;
            data = new byte[Math.Min(pack.DataLength, pack.Data.Length)];
            Array.Copy(pack.Data, data, data.Length);
            return true;
        }

        /// <summary>Writes the frame colour gamut (its first byte, a FrameColorType).</summary>
        public static PackageRequestWriteData SetScannerColorInfo(string port, byte sender, byte portIndex, ushort scanBoard, int timeout, string tag, bool isBroadcast, byte[] data, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(port, sender, 1, portIndex, scanBoard, AddressMapping.ScannerColorInfoAddr, new[] { data[0] }, timeout, tag, isBroadcast, userToken, handler);
        }

        public static PackageRequestReadData ReadScannerColorInfo(string port, byte sender, byte portIndex, ushort scanBoard, int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Read(port, sender, 1, portIndex, scanBoard, AddressMapping.ScannerColorInfoAddr, 1, timeout, tag, userToken, handler);
        }

        public static bool ParseScannerColorInfo(PackageRequestReadData pack, out byte colorType)
        {
            colorType = IsReply(pack, 1) ? pack.Data[0] : (byte)FrameColorType.CLOSE;
            return IsReply(pack, 1);
        }
    }
}
