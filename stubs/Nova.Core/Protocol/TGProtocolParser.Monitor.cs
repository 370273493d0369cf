// Stand-in for the maker's protocol builders/parsers (TGProtocolParser): the parsers of the
// receiving-card monitoring reads (Nova.LCT.GigabitSystem.Monitor's read engine) and the
// function-card, sensor, power and self-test requests of the hardware accessers
// (Monitor.HWAccesser). A measured byte keeps its validity in bit 7 and its value in bits 0-6; a
// temperature is a flag byte (bit 7 valid, bit 0 negative) and a value byte in half degrees; a fan
// speed is 2 bytes little-endian (bit 15 valid, rpm).
using System;
using System.Collections.Generic;
using Nova.LCT.GigabitSystem.Common;
using Nova.Message.Common;

namespace Nova.Equipment.Protocol.TGProtocol
{
    public static partial class TGProtocolParser
    {
        private const int MonitorFanCount = 4;
        private const int MonitorCardVoltageCount = 4;

        private static ValueInfo MonitorTemperature(byte flags, byte value)
        {
            return new ValueInfo { IsValid = (flags & 0x80) != 0, Value = ((flags & 0x01) != 0 ? -0.5f : 0.5f) * value };
        }

        private static ValueInfo MonitorValue(byte data, float unit)
        {
            return new ValueInfo { IsValid = (data & 0x80) != 0, Value = (data & 0x7F) * unit };
        }

        private static List<ValueInfo> MonitorFans(byte[] data, int index)
        {
            var fans = new List<ValueInfo>();
            for (int i = 0; i < MonitorFanCount; i++)
            {
                ushort speed = BitConverter.ToUInt16(data, index + 2 * i);
                fans.Add(new ValueInfo { IsValid = (speed & 0x8000) != 0, Value = speed & 0x7FFF });
            }
            return fans;
        }

        private static byte[] Part(byte[] data, int index, int length)
        {
            byte[] part = new byte[length];
            Array.Copy(data, index, part, 0, length);
            return part;
        }

        #region receiving-card monitoring
        /// <summary>
        /// The monitoring block: 0-1 temperature, 2 humidity (%), 3 voltage (0.1 V), 4 line state,
        /// 5-7 bit errors, 8-10 communication errors, 11 monitoring card connected (bit 0), 12-13
        /// its temperature, 14 its humidity, 15 smoke (bit 0 alarm), 16-23 four fans, 24-27 the
        /// card's four 12 V voltages (0.1 V), 28-35 analog inputs, 36 general switches (bit 0 door),
        /// 37-68 the module states the monitoring card sees (scan mode, decode type, data groups,
        /// module columns and rows, cascade, 8 ABCD code bytes, RGB code, kill mode, then 16
        /// flat-cable bytes). The voltages come back with the receiving card's first.
        /// </summary>
        public static bool ParseAllStatusByPackage(PackageRequestReadData pack, out ValueInfo temperature, out ValueInfo humidity, out ValueInfo voltage,
            out bool isConnectMonitorCard, out ValueInfo monitorCardTemperature, out ValueInfo monitorCardHumidity, out SmokeAlarmInfo smoke,
            out List<ValueInfo> fanSpeeds, out List<ValueInfo> voltages, out byte[] analogInputBytes, out byte generalSwitch, out byte[] moduleStatusBytes)
        {
            bool ok = IsReply(pack, AddressMapping.Scanner_AllMonitorDataOccupancy);
            byte[] data = ok ? pack.Data : new byte[AddressMapping.Scanner_AllMonitorDataOccupancy];
            temperature = MonitorTemperature(data[0], data[1]);
            humidity = MonitorValue(data[2], 1);
            voltage = MonitorValue(data[3], 0.1f);
            isConnectMonitorCard = (data[11] & 0x01) != 0;
            monitorCardTemperature = MonitorTemperature(data[12], data[13]);
            monitorCardHumidity = MonitorValue(data[14], 1);
            smoke = new SmokeAlarmInfo { IsSmokeAlarm = (data[15] & 0x01) != 0 };
            fanSpeeds = MonitorFans(data, 16);
            voltages = new List<ValueInfo> { voltage };
            for (int i = 0; i < MonitorCardVoltageCount; i++)
            {
                voltages.Add(MonitorValue(data[24 + i], 0.1f));
            }
            analogInputBytes = Part(data, 28, 8);
            generalSwitch = data[36];
            moduleStatusBytes = Part(data, 37, 32);
            return ok;
        }

        /// <summary>
        /// The monitoring hub block: 0 connected (bit 0), 1-2 temperature, 3 humidity, 4 smoke, 5-12
        /// four fans, 13-14 the two sub-card power voltages (0.1 V), 15 general switches.
        /// </summary>
        public static bool ParseHubMonitorStatusByPackage(PackageRequestReadData pack, out ValueInfo temperature, out ValueInfo humidity,
            out bool isConnectMonitorCard, out SmokeAlarmInfo smoke, out List<ValueInfo> fanSpeeds, out List<ValueInfo> powers, out byte generalSwitch)
        {
            bool ok = IsReply(pack, AddressMapping.Scanner_HubMonitorDataOccupancy);
            byte[] data = ok ? pack.Data : new byte[AddressMapping.Scanner_HubMonitorDataOccupancy];
            isConnectMonitorCard = (data[0] & 0x01) != 0;
            temperature = MonitorTemperature(data[1], data[2]);
            humidity = MonitorValue(data[3], 1);
            smoke = new SmokeAlarmInfo { IsSmokeAlarm = (data[4] & 0x01) != 0 };
            fanSpeeds = MonitorFans(data, 5);
            powers = new List<ValueInfo> { MonitorValue(data[13], 0.1f), MonitorValue(data[14], 0.1f) };
            generalSwitch = data[15];
            return ok;
        }

        /// <summary>Byte 0 the swap enable, the rest the group data.</summary>
        public static bool ParseMonitorDataSwapInfo(PackageRequestReadData pack, out bool isEnable, out byte[] groupData)
        {
            bool ok = IsReply(pack, 1);
            isEnable = ok && pack.Data[0] == 1;
            groupData = ok ? Part(pack.Data, 1, pack.DataLength - 1) : new byte[0];
            return ok;
        }

        public static bool ParseScanner_FPGAProgramEdition(PackageRequestReadData pack, out int edition)
        {
            bool ok = IsReply(pack, AddressMapping.Scanner_FPGAProgramEditionOccupancy);
            edition = ok ? BitConverter.ToUInt16(pack.Data, 0) : 0;
            return ok;
        }

        public static bool ParseScanner_McuProgramInfo(PackageRequestReadData pack, out byte[] info, out int length)
        {
            bool ok = IsReply(pack, AddressMapping.Scanner_McuProgramInfoOccupancy);
            info = ok ? pack.Data : null;
            length = ok ? pack.DataLength : 0;
            return ok;
        }

        public static bool ParseScanCardModle(PackageRequestReadData pack, out int modle)
        {
            bool ok = IsReply(pack, AddressMapping.ScanCardModleOccupancy);
            modle = ok ? BitConverter.ToUInt16(pack.Data, 0) : 0;
            return ok;
        }
        #endregion

        #region function cards and light sensors
        private static PackageRequestWriteData FuncCardWrite(string port, byte sender, byte portIndex, ushort funcIndex, uint address, byte[] data,
            int timeout, string tag, bool isBroadcast, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(port, sender, 2, portIndex, funcIndex, address, data, timeout, tag, isBroadcast, userToken, handler);
        }

        /// <summary>A function card on the serial port: its registers on the first sending card.</summary>
        private static uint CommCardAddress(byte funcIndex, uint address)
        {
            return address + AddressMapping.FuncCard_OnCommOffset + funcIndex * AddressMapping.FuncCard_OnCommSpan;
        }

        public static PackageRequestWriteData FuncCard_SetPowerPortCtrl(string port, byte sender, byte portIndex, ushort funcIndex, int timeout, string tag,
            bool isBroadcast, int powerIndex, PowerOperateType operate, object userToken, CompletePackageRequestEventHandler handler)
        {
            return FuncCardWrite(port, sender, portIndex, funcIndex, AddressMapping.FuncCard_PowerPortCtrlAddr + (uint)powerIndex, new[] { (byte)operate },
                timeout, tag, isBroadcast, userToken, handler);
        }

        public static PackageRequestWriteData FuncCard_SetOutDevice(string port, byte funcIndex, int timeout, string tag, bool isBroadcast, byte deviceIndex,
            BaudRateType baudRate, OutDeviceType deviceType, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Write(port, 0, 0, 0, 0, CommCardAddress(funcIndex, AddressMapping.FuncCard_OutDeviceAddr + 2u * deviceIndex),
                new[] { (byte)baudRate, (byte)deviceType }, timeout, tag, isBroadcast, userToken, handler);
        }

        public static PackageRequestWriteData FuncCard_SetOutDevice(string port, byte sender, byte portIndex, ushort funcIndex, int timeout, string tag,
            bool isBroadcast, byte deviceIndex, BaudRateType baudRate, OutDeviceType deviceType, object userToken, CompletePackageRequestEventHandler handler)
        {
            return FuncCardWrite(port, sender, portIndex, funcIndex, AddressMapping.FuncCard_OutDeviceAddr + 2u * deviceIndex,
                new[] { (byte)baudRate, (byte)deviceType }, timeout, tag, isBroadcast, userToken, handler);
        }

        public static PackageRequestReadData FuncCard_ReadOutDeviceValue(string port, byte funcIndex, int timeout, string tag, byte deviceIndex,
            object userToken, CompletePackageRequestEventHandler handler)
        {
            return Read(port, 0, 0, 0, 0, CommCardAddress(funcIndex, AddressMapping.FuncCard_OutDeviceValueAddr + 4u * deviceIndex), 4,
                timeout, tag, userToken, handler);
        }

        public static PackageRequestReadData FuncCard_ReadOutDeviceValue(string port, byte sender, byte portIndex, ushort funcIndex, int timeout, string tag,
            byte deviceIndex, object userToken, CompletePackageRequestEventHandler handler)
        {
            return Read(port, sender, 2, portIndex, funcIndex, AddressMapping.FuncCard_OutDeviceValueAddr + 4u * deviceIndex, 4, timeout, tag, userToken, handler);
        }

        /// <summary>An output device's value: byte 0 bit 7 valid, bytes 1-2 the value (little-endian).</summary>
        public static bool FuncCard_ParseOutDeviceValue(PackageRequestReadData pack, out ValueInfo value)
        {
            bool ok = IsReply(pack, 4);
            value = new ValueInfo { IsValid = ok && (pack.Data[0] & 0x80) != 0, Value = ok ? BitConverter.ToUInt16(pack.Data, 1) : 0 };
            return ok;
        }

        public static PackageRequestReadData ReadSenderBrightnessLux(string port, byte sender, int timeout, string tag, object userToken,
            CompletePackageRequestEventHandler handler)
        {
            return Read(port, sender, 0, 0, 0, AddressMapping.Sender_BrightnessLuxAddr, 4, timeout, tag, userToken, handler);
        }

        /// <summary>The sending card's lux: 4 bytes little-endian, bit 31 valid, bits 0-30 lux.</summary>
        public static bool ParseSenderBrightnessLux(PackageRequestReadData pack, out ValueInfo lux)
        {
            bool ok = IsReply(pack, 4);
            uint data = ok ? BitConverter.ToUInt32(pack.Data, 0) : 0;
            lux = new ValueInfo { IsValid = (data & 0x80000000) != 0, Value = data & 0x7FFFFFFF };
            return ok;
        }
        #endregion
    }
}
