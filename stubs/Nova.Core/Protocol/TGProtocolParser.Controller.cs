// Stand-in for the maker's protocol builders/parsers (TGProtocolParser): the members the controller
// program (NovaGigabitController) calls. Device type 0 is a sending card, 1 a receiving card.
using System;
using Nova.LCT.GigabitSystem.Common;
using Nova.Message.Common;

namespace Nova.Equipment.Protocol.TGProtocol
{
    public static partial class AddressMapping
    {
        public const uint Scanner_DriverTypeAddr = 0x02000008;
        public const uint GammaMaxValue2053Addr = 0x02000007;
        /// <summary>Byte 51 of the parameter image, where the colour-message library (ColorMessageCommon) backs it up from.</summary>
        public const uint Scanner_CorrectionOnAddr = 0x02000033;
        /// <summary>Receiving card: run time in minutes (4 bytes).</summary>
        public const uint Scanner_RecordTimeAddr = 0x02000044;
        public const uint Scanner_SaveDistributeAddr = 0x01000013;
        public const uint Scanner_ConfigRegisterAddr = 0x02000100;
        public const uint Scanner_ConfigRegisterWrite3Addr = 0x02000180;
        public const uint Sender_VirtualModeAddr = 0x01000050;
        public const uint Sender_VirtualFrameRateAddr = 0x01000051;
        public const uint Sender_VideoEnclosingAddr = 0x01000054;
        public const uint Sender_SyncAndTotalDataAddr = 0x01000058;
        public const uint Sender_SaveParametersAddr = 0x01000060;
        /// <summary>Sending card: master/slave flag of each output port, one byte a port.</summary>
        public const uint Sender_MasterSlaveAddr = 0x01000070;
        public const uint Sender_MasterSlaveNextAddr = 0x01000074;
    }

    public static partial class TGProtocolParser
    {
        private static PackageRequestReadData Read(string port, byte sender, byte device, byte portIndex, ushort scanBoard, uint address, int length,
            int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return new PackageRequestReadData(port, PcAddress, sender, device, portIndex, scanBoard, address >> 16, (ushort)address, 0, timeout, tag, length, userToken, handler);
        }

        private static PackageRequestWriteData Write(string port, byte sender, byte device, byte portIndex, ushort scanBoard, uint address, byte[] data,
            int timeout, string tag, bool isBroadcast, object userToken, CompletePackageRequestEventHandler handler)
        {
            return new PackageRequestWriteData(port, PcAddress, sender, device, portIndex, scanBoard, address >> 16, (ushort)address, 0, timeout, tag, isBroadcast, data, data.Length, userToken, handler);
        }

        private static bool IsReply(PackageRequestReadData pack, int length)
        {
            return pack != null && pack.Data != null && pack.DataLength >= length;
        }

        #region receiving card
        public static PackageRequestReadData ReadDriverType(string port, byte sender, byte portIndex, ushort scanBoard, int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Read(port, sender, 1, portIndex, scanBoard, AddressMapping.Scanner_DriverTypeAddr, 1, timeout, tag, userToken, handler);
        }

        public static bool ParsDeviceType(PackageRequestReadData pack, out int deviceType)
        {
            deviceType = IsReply(pack, 1) ? pack.Data[0] : 0;
            return IsReply(pack, 1);
        }

        public static PackageRequestWriteData SetCorrectionOn(string port, byte sender, byte portIndex, ushort scanBoard, int timeout, string tag, bool isBroadcast, bool isOn, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(port, sender, 1, portIndex, scanBoard, AddressMapping.Scanner_CorrectionOnAddr, new[] { (byte)(isOn ? 1 : 0) }, timeout, tag, isBroadcast, userToken, handler);
        }

        public static PackageRequestReadData ReadCorrectionOn(string port, byte sender, byte portIndex, ushort scanBoard, int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Read(port, sender, 1, portIndex, scanBoard, AddressMapping.Scanner_CorrectionOnAddr, 1, timeout, tag, userToken, handler);
        }

        public static bool ParseCorrectionOn(PackageRequestReadData pack, out bool isOn)
        {
            isOn = IsReply(pack, 1) && pack.Data[0] == 1;
            return IsReply(pack, 1);
        }

        /// <summary>Resets the receiving card's run-time counter.</summary>
        public static PackageRequestWriteData SetScannerRecordTime(string port, byte sender, byte portIndex, ushort scanBoard, int timeout, string tag, bool isBroadcast, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(port, sender, 1, portIndex, scanBoard, AddressMapping.Scanner_RecordTimeAddr, new byte[4], timeout, tag, isBroadcast, userToken, handler);
        }

        public static PackageRequestReadData ReadScannerRecordTime(string port, byte sender, byte portIndex, ushort scanBoard, int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Read(port, sender, 1, portIndex, scanBoard, AddressMapping.Scanner_RecordTimeAddr, 4, timeout, tag, userToken, handler);
        }

        /// <summary>The run time in minutes.</summary>
        public static bool ParseScannerRecordTime(PackageRequestReadData pack, out int minutes)
        {
            minutes = IsReply(pack, 4) ? BitConverter.ToInt32(pack.Data, 0) : 0;
            return IsReply(pack, 4);
        }

        public static PackageRequestWriteData SetConfigRegister(string port, byte sender, byte portIndex, ushort scanBoard, int timeout, string tag, bool isBroadcast, byte[] data,
            BeginPackageRequestEventHandler beginHandler, CompletePackageRequestEventHandler handler)
        {
            PackageRequestWriteData pack = Write(port, sender, 1, portIndex, scanBoard, AddressMapping.Scanner_ConfigRegisterAddr, data, timeout, tag, isBroadcast, null, handler);
            pack.BeginRequestEvent += beginHandler;
            return pack;
        }

        public static PackageRequestWriteData SetConfigRegisterWrite3(string port, byte sender, byte portIndex, ushort scanBoard, int timeout, string tag, bool isBroadcast, byte[] data,
            BeginPackageRequestEventHandler beginHandler, CompletePackageRequestEventHandler handler)
        {
            PackageRequestWriteData pack = Write(port, sender, 1, portIndex, scanBoard, AddressMapping.Scanner_ConfigRegisterWrite3Addr, data, timeout, tag, isBroadcast, null, handler);
            pack.BeginRequestEvent += beginHandler;
            return pack;
        }

        /// <summary>Stores the receiving cards' parameters to their flash.</summary>
        public static PackageRequestWriteData SetParameterStore2SpiFlash(string port, byte sender, byte portIndex, ushort scanBoard, int timeout, string tag, bool isBroadcast, byte mode, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(port, sender, 1, portIndex, scanBoard, AddressMapping.Scanner_SaveToFlashAddr, new[] { (byte)(mode + 1) }, timeout, tag, isBroadcast, userToken, handler);
        }

        public static PackageRequestWriteData SetSaveDistributeParameters(string port, byte sender, byte portIndex, ushort scanBoard, int timeout, string tag, bool isBroadcast, byte mode, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(port, sender, 1, portIndex, scanBoard, AddressMapping.Scanner_SaveDistributeAddr, new[] { (byte)(mode + 1) }, timeout, tag, isBroadcast, userToken, handler);
        }

        /// <summary>Sends a gamma table file to the receiving cards' red gamma table.</summary>
        public static PackageRequestWriteFile SetRedGammaTable(string port, byte sender, byte portIndex, ushort scanBoard, int timeout, string tag, bool isBroadcast, string fileName, int offset,
            BeginPackageRequestEventHandler beginHandler, CompletePackageRequestEventHandler handler)
        {
            var pack = new PackageRequestWriteFile(port, PcAddress, sender, ScanCard, portIndex, scanBoard, AddressMapping.RedGammaTableAddr >> 16, unchecked((ushort)AddressMapping.RedGammaTableAddr), 0,
                timeout, tag, isBroadcast, fileName, offset, null, handler);
            pack.BeginRequestEvent += beginHandler;
            return pack;
        }
        #endregion

        #region sending card
        public static bool ParseControllerModelId(PackageRequestReadData pack, out int modelId)
        {
            modelId = IsReply(pack, 2) ? BitConverter.ToUInt16(pack.Data, 0) : 0;
            return IsReply(pack, 2);
        }

        public static PackageRequestWriteData SetVirtualEnable(string port, byte sender, int timeout, string tag, bool isBroadcast, VirtualModeType virtualMode, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(port, sender, 0, 0, 0, AddressMapping.Sender_VirtualModeAddr, new[] { (byte)virtualMode }, timeout, tag, isBroadcast, userToken, handler);
        }

        public static PackageRequestReadData ReadVirtualEnable(string port, byte sender, int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Read(port, sender, 0, 0, 0, AddressMapping.Sender_VirtualModeAddr, 1, timeout, tag, userToken, handler);
        }

        public static bool ParseVirtualEnable(PackageRequestReadData pack, out VirtualModeType virtualMode)
        {
            virtualMode = IsReply(pack, 1) ? (VirtualModeType)pack.Data[0] : VirtualModeType.NO_VIRTUAL;
            return IsReply(pack, 1);
        }

        public static PackageRequestWriteData SetVirtualFrameRate(string port, byte sender, int timeout, string tag, bool isBroadcast, int frameRate, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(port, sender, 0, 0, 0, AddressMapping.Sender_VirtualFrameRateAddr, new[] { (byte)frameRate }, timeout, tag, isBroadcast, userToken, handler);
        }

        public static PackageRequestWriteData SetSenderVideoEnclosingMode(string port, byte sender, string tag, ushort width, ushort height, object userToken, CompletePackageRequestEventHandler handler)
        {
            byte[] data = new byte[4];
            BitConverter.GetBytes(width).CopyTo(data, 0);
            BitConverter.GetBytes(height).CopyTo(data, 2);
            return Write(port, sender, 0, 0, 0, AddressMapping.Sender_VideoEnclosingAddr, data, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, tag, false, userToken, handler);
        }

        public static PackageRequestWriteData SetSender_EnableSyncAndTotalData(string port, byte sender, int timeout, string tag, bool isBroadcast, byte[] data, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(port, sender, 0, 0, 0, AddressMapping.Sender_SyncAndTotalDataAddr, data, timeout, tag, isBroadcast, userToken, handler);
        }

        /// <summary>Stores the sending cards' parameters to their flash.</summary>
        public static PackageRequestWriteData SetSaveSendCardsParameters(string port, byte sender, int timeout, string tag, bool isBroadcast, byte mode, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(port, sender, 0, 0, 0, AddressMapping.Sender_SaveParametersAddr, new[] { (byte)(mode + 1) }, timeout, tag, isBroadcast, userToken, handler);
        }

        /// <summary>The master/slave flags of the first four output ports.</summary>
        public static PackageRequestWriteData SetMasterOrSlave(string port, byte sender, int timeout, string tag, bool isBroadcast, byte[] data, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(port, sender, 0, 0, 0, AddressMapping.Sender_MasterSlaveAddr, data, timeout, tag, isBroadcast, userToken, handler);
        }

        /// <summary>Marks one output port as master or slave.</summary>
        public static PackageRequestWriteData SetMasterOrSlave(string port, byte sender, int timeout, string tag, bool isBroadcast, int portIndex, bool isMaster, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(port, sender, 0, 0, 0, (uint)(AddressMapping.Sender_MasterSlaveAddr + portIndex), new[] { (byte)(isMaster ? 0 : 0x80) }, timeout, tag, isBroadcast, userToken, handler);
        }

        /// <summary>The flags of output ports 5 to 8.</summary>
        public static PackageRequestWriteData SetMasterOrSlaveNext(string port, byte sender, int timeout, string tag, bool isBroadcast, byte[] data, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(port, sender, 0, 0, 0, AddressMapping.Sender_MasterSlaveNextAddr, data, timeout, tag, isBroadcast, userToken, handler);
        }

        /// <summary>The flags of all sixteen output ports.</summary>
        public static PackageRequestWriteData SetMasterOrSlaveNew16Addr(string port, byte sender, int timeout, string tag, bool isBroadcast, byte[] data, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(port, sender, 0, 0, 0, AddressMapping.Sender_MasterSlaveAddr, data, timeout, tag, isBroadcast, userToken, handler);
        }
        #endregion
    }
}
