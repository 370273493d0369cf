// Stand-in for the maker's packet library (Nova.Message.Common): the request packets the project
// sends to the LCT server, their completion events and the result codes. Only what the project
// calls; the simulated server in LCTServerMessageProxy answers them.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Nova.IO.Port;

namespace Nova.Message.Common
{
    public enum PackTypes { Read = 0, Write = 1 }

    public enum ReadTypes { Data = 0, File = 1, MemData = 2 }

    public enum WriteTypes { Data = 0, File = 1, MemData = 2 }

    /// <summary>How the server handled a package; every success spelling the code uses is 0.</summary>
    public enum PackageResults
    {
        Success = 0, SUCCESS = 0, Successful = 0, SENDCMD_SUCC = 0, OK = 0, PACKAGE_SUCCESSFUL = 0, NoError = 0, general = 0,
        Failed = 1
    }

    /// <summary>The receiving card's answer code; 0 is executed.</summary>
    public enum AckResults : ushort
    {
        OK = 0, RES_CMD_EXECUTE_SUCCESS = 0, AckResults_OK = 0, Ack = 0, ACK = 0,
        // the lightspot correction tool's name for the answer of a read that was carried out
        NakRead = 0,
        NoAck = 0xFFFF
    }

    public static class SystemAddress
    {
        public const byte SENDER_BROADCAST_ADDRESS = 0xFF;
        public const byte PORT_BROADCAST_ADDRESS = 0xFF;
        public const ushort SCANBOARD_BROADCAST_ADDRESS = 0xFFFF;
    }

    /// <summary>Ids of the special sequences the server brackets (start / end).</summary>
    public static class SpecialPackID
    {
        public const byte SAVE_PARAMS_ID = 1;
    }

    public static class SpecialPackTimeOut
    {
        /// <summary>Seconds the cards take to store their parameters to flash (callers wait SAVE_PARAMS_TIMEOUT * 1000 ms).</summary>
        public const ushort SAVE_PARAMS_TIMEOUT = 3;
    }

    public delegate void CompletePackageRequestEventHandler(object sender, CompletePackageRequestEventArgs e);
    public delegate void BeginPackageRequestEventHandler(object sender, BeginPackageRequestEventArgs e);

    public partial class CompletePackageRequestEventArgs : EventArgs
    {
        public PackageBase Request { get; private set; }

        public CompletePackageRequestEventArgs(PackageBase request)
        {
            Request = request;
        }
    }

    /// <summary>What the server hands to the completion callback when a reply was received.</summary>
    public class RecvedPackageRequestEventArgs : CompletePackageRequestEventArgs
    {
        public RecvedPackageRequestEventArgs(PackageBase request) : base(request) { }
    }

    public class BeginPackageRequestEventArgs : EventArgs
    {
        public PackageBase Request { get; private set; }

        public BeginPackageRequestEventArgs(PackageBase request)
        {
            Request = request;
        }
    }

    public abstract class PackageBase
    {
        private static int _serial;

        public string PortName { get; set; }
        public byte ScrAddr { get; set; }
        /// <summary>Sending card index on the port (0xFF: every sending card).</summary>
        public byte DesAddr { get; set; }
        /// <summary>0: sending card, 1: receiving (scan) card, 2: function card.</summary>
        public byte DeviceType { get; set; }
        public byte PortAddr { get; set; }
        public ushort ScanBoardAddr { get; set; }
        public ushort HighAddr { get; set; }
        public ushort LowAddr { get; set; }
        public byte Reserved2 { get; set; }
        public int Timeout { get; set; }
        public string Tag { get; set; }
        public object UserToken { get; set; }
        public uint SerialNum { get; private set; }
        public abstract PackTypes PackageType { get; }

        public ushort AckCode { get; set; }
        public CommResults CommResult { get; set; }
        public PackageResults PackResult { get; set; }

        public event CompletePackageRequestEventHandler CompleteRequestEvent;
        public event BeginPackageRequestEventHandler BeginRequestEvent;

        protected PackageBase(string portName, byte scrAddr, byte desAddr, byte deviceType, byte portAddr, ushort scanBoardAddr,
            uint highAddr, ushort lowAddr, byte reserved2, int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            PortName = portName;
            ScrAddr = scrAddr;
            DesAddr = desAddr;
            DeviceType = deviceType;
            PortAddr = portAddr;
            ScanBoardAddr = scanBoardAddr;
            HighAddr = (ushort)highAddr;
            LowAddr = lowAddr;
            Reserved2 = reserved2;
            Timeout = timeout;
            Tag = tag;
            UserToken = userToken;
            SerialNum = (uint)Interlocked.Increment(ref _serial);
            // Until a reply comes the card's answer is missing; the transfer results start as 0.
            AckCode = (ushort)AckResults.NoAck;
            if (handler != null)
                CompleteRequestEvent += handler;
        }

        /// <summary>The 32-bit register address: HighAddr in the upper, LowAddr in the lower half.</summary>
        public uint Address
        {
            get { return ((uint)HighAddr << 16) | LowAddr; }
        }

        public void OnBeginRequest(object sender, BeginPackageRequestEventArgs e)
        {
            BeginRequestEvent?.Invoke(sender, e);
        }

        public void OnCompletePackageRequest(object sender, CompletePackageRequestEventArgs e)
        {
            CompleteRequestEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Comma-separated description of the reply: type, port, address, results, then the
        /// requested length, "len", the length received and the data as decimal bytes joined by '/'.
        /// </summary>
        protected string MakeReply(int requestLength, byte[] data, int dataLength)
        {
            var sb = new StringBuilder();
            sb.AppendFormat("{0},{1},{2:x4}{3:x4},{4},{5},{6},", PackageType, PortName, HighAddr, LowAddr, AckCode, CommResult, PackResult);
            sb.AppendFormat("{0},len,{1},", requestLength, dataLength);
            if (data != null)
            {
                for (int i = 0; i < Math.Min(dataLength, data.Length); i++)
                    sb.Append(i == 0 ? "" : "/").Append(data[i]);
            }
            return sb.ToString();
        }
    }

    public abstract class PackageRequestRead : PackageBase
    {
        public abstract ReadTypes ReadType { get; }
        public int ReplyDataLength { get; set; }
        public override PackTypes PackageType { get { return PackTypes.Read; } }

        protected PackageRequestRead(string portName, byte scrAddr, byte desAddr, byte deviceType, byte portAddr, ushort scanBoardAddr,
            uint highAddr, ushort lowAddr, byte reserved2, int timeout, string tag, int replyDataLength, object userToken, CompletePackageRequestEventHandler handler)
            : base(portName, scrAddr, desAddr, deviceType, portAddr, scanBoardAddr, highAddr, lowAddr, reserved2, timeout, tag, userToken, handler)
        {
            ReplyDataLength = replyDataLength;
        }
    }

    public abstract class PackageRequestWrite : PackageBase
    {
        public abstract WriteTypes WriteType { get; }
        public bool IsBroadcast { get; set; }
        public override PackTypes PackageType { get { return PackTypes.Write; } }

        protected PackageRequestWrite(string portName, byte scrAddr, byte desAddr, byte deviceType, byte portAddr, ushort scanBoardAddr,
            uint highAddr, ushort lowAddr, byte reserved2, int timeout, string tag, bool isBroadcast, object userToken, CompletePackageRequestEventHandler handler)
            : base(portName, scrAddr, desAddr, deviceType, portAddr, scanBoardAddr, highAddr, lowAddr, reserved2, timeout, tag, userToken, handler)
        {
            IsBroadcast = isBroadcast;
        }
    }

    public class PackageRequestReadData : PackageRequestRead
    {
        /// <summary>Allocated at the requested length; the reply is copied in, DataLength tells how much.</summary>
        public byte[] Data { get; set; }
        public int DataLength { get; set; }
        public override ReadTypes ReadType { get { return ReadTypes.Data; } }

        public PackageRequestReadData(string portName, byte scrAddr, byte desAddr, byte deviceType, byte portAddr, ushort scanBoardAddr,
            uint highAddr, ushort lowAddr, byte reserved2, int timeout, string tag, int replyDataLength, object userToken, CompletePackageRequestEventHandler handler)
            : base(portName, scrAddr, desAddr, deviceType, portAddr, scanBoardAddr, highAddr, lowAddr, reserved2, timeout, tag, replyDataLength, userToken, handler)
        {
            Data = new byte[Math.Max(replyDataLength, 0)];
        }

        public string MakePackageReply()
        {
            return MakeReply(ReplyDataLength, Data, DataLength);
        }
    }

    public class PackageRequestReadFile : PackageRequestRead
    {
        /// <summary>The file the reply's bytes are written to.</summary>
        public string FileNameWithPath { get; set; }
        public override ReadTypes ReadType { get { return ReadTypes.File; } }

        public PackageRequestReadFile(string portName, byte scrAddr, byte desAddr, byte deviceType, byte portAddr, ushort scanBoardAddr,
            uint highAddr, ushort lowAddr, byte reserved2, int timeout, string tag, int replyDataLength, string fileNameWithPath, object userToken, CompletePackageRequestEventHandler handler)
            : base(portName, scrAddr, desAddr, deviceType, portAddr, scanBoardAddr, highAddr, lowAddr, reserved2, timeout, tag, replyDataLength, userToken, handler)
        {
            FileNameWithPath = fileNameWithPath;
        }

        public string MakePackageReply()
        {
            return MakeReply(ReplyDataLength, null, ReplyDataLength);
        }
    }

    public class PackageRequestReadMemData : PackageRequestRead
    {
        public byte[] Data { get; set; }
        public int DataLength { get; set; }
        public override ReadTypes ReadType { get { return ReadTypes.MemData; } }

        public PackageRequestReadMemData(string portName, byte scrAddr, byte desAddr, byte deviceType, byte portAddr, ushort scanBoardAddr,
            uint highAddr, ushort lowAddr, byte reserved2, int timeout, string tag, int replyDataLength, object userToken, CompletePackageRequestEventHandler handler)
            : base(portName, scrAddr, desAddr, deviceType, portAddr, scanBoardAddr, highAddr, lowAddr, reserved2, timeout, tag, replyDataLength, userToken, handler)
        {
            Data = new byte[Math.Max(replyDataLength, 0)];
        }

        public string MakePackageReply()
        {
            return MakeReply(ReplyDataLength, Data, DataLength);
        }
    }

    public class PackageRequestWriteData : PackageRequestWrite
    {
        public byte[] Data { get; set; }
        public int DataLength { get; set; }
        public override WriteTypes WriteType { get { return WriteTypes.Data; } }

        public PackageRequestWriteData(string portName, byte scrAddr, byte desAddr, byte deviceType, byte portAddr, ushort scanBoardAddr,
            uint highAddr, ushort lowAddr, byte reserved2, int timeout, string tag, bool isBroadcast, byte[] data, int dataLength, object userToken, CompletePackageRequestEventHandler handler)
            : base(portName, scrAddr, desAddr, deviceType, portAddr, scanBoardAddr, highAddr, lowAddr, reserved2, timeout, tag, isBroadcast, userToken, handler)
        {
            Data = data;
            DataLength = dataLength;
        }

        public string MakePackageReply()
        {
            return MakeReply(DataLength, null, DataLength);
        }
    }

    public class PackageRequestWriteFile : PackageRequestWrite
    {
        /// <summary>The file whose bytes are written (from Offset on).</summary>
        public string FileNameWithPath { get; set; }
        public int Offset { get; set; }
        public override WriteTypes WriteType { get { return WriteTypes.File; } }

        public PackageRequestWriteFile(string portName, byte scrAddr, byte desAddr, byte deviceType, byte portAddr, ushort scanBoardAddr,
            uint highAddr, ushort lowAddr, byte reserved2, int timeout, string tag, bool isBroadcast, string fileNameWithPath, int offset, object userToken, CompletePackageRequestEventHandler handler)
            : base(portName, scrAddr, desAddr, deviceType, portAddr, scanBoardAddr, highAddr, lowAddr, reserved2, timeout, tag, isBroadcast, userToken, handler)
        {
            FileNameWithPath = fileNameWithPath;
            Offset = offset;
        }

        public string MakePackageReply()
        {
            return MakeReply(0, null, 0);
        }
    }

    public class PackageRequestWriteMemData : PackageRequestWrite
    {
        public byte[] Data { get; set; }
        public int DataLength { get; set; }
        public override WriteTypes WriteType { get { return WriteTypes.MemData; } }

        public PackageRequestWriteMemData(string portName, byte scrAddr, byte desAddr, byte deviceType, byte portAddr, ushort scanBoardAddr,
            uint highAddr, ushort lowAddr, byte reserved2, int timeout, string tag, bool isBroadcast, byte[] data, int dataLength, object userToken, CompletePackageRequestEventHandler handler)
            : base(portName, scrAddr, desAddr, deviceType, portAddr, scanBoardAddr, highAddr, lowAddr, reserved2, timeout, tag, isBroadcast, userToken, handler)
        {
            Data = data;
            DataLength = dataLength;
        }

        public string MakePackageReply()
        {
            return MakeReply(DataLength, null, DataLength);
        }
    }

    /// <summary>Several packages sent as one request; each is answered on its own.</summary>
    public class PackageRequestCombination
    {
        public List<PackageBase> PackageList { get; private set; }

        public PackageRequestCombination()
        {
            PackageList = new List<PackageBase>();
        }
    }

    /// <summary>Marks the start and end of a special sequence (such as saving parameters) at the server.</summary>
    public class SpecialPackageRequest
    {
        public byte PackID { get; private set; }
        public int TimeOut { get; private set; }

        public SpecialPackageRequest(byte packID, int timeOut)
        {
            PackID = packID;
            TimeOut = timeOut;
        }
    }
}
