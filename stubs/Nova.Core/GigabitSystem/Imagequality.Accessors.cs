// Stand-ins for the maker's hardware accessors (Nova.LCT.GigabitSystem.PollingScannerRegister,
// .HWConfigAccessor, .HWConfigAccessor.Accessors, .Correction): the blocking or promised reads and
// writes of receiving cards that the image-quality engine (ImagequalityEngine) builds on. Each
// sends its packages through the LCT server proxy and waits for their answers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.IO.Port;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Message.Common;
using RSG;

namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>Sends one package and waits for its answer (the package timeout plus a margin).</summary>
    internal static class BlockingRequest
    {
        public const int Margin = 1000;

        public static bool IsOk(PackageBase pack)
        {
            return pack.PackResult == PackageResults.Success && pack.CommResult == CommResults.Success && pack.AckCode == (ushort)AckResults.OK;
        }

        public static bool Wait(PackageBase pack, Func<bool> send)
        {
            using (var done = new ManualResetEvent(false))
            {
                CompletePackageRequestEventHandler handler = (s, e) => done.Set();
                pack.CompleteRequestEvent += handler;
                try
                {
                    if (!send())
                        return false;
                    if (!done.WaitOne(Math.Max(0, pack.Timeout) + Margin))
                        return false;
                }
                finally
                {
                    pack.CompleteRequestEvent -= handler;
                }
            }
            return IsOk(pack);
        }

        /// <summary>The bytes read, or null when the card did not answer properly.</summary>
        public static byte[] Read(ILCTServerBaseProxy proxy, PackageRequestReadData pack)
        {
            if (proxy == null || pack == null || !Wait(pack, () => proxy.SendRequestReadData(pack)))
                return null;
            byte[] data = pack.Data ?? new byte[0];
            int length = Math.Min(pack.DataLength, data.Length);
            if (length != data.Length)
                Array.Resize(ref data, length);
            return data;
        }

        public static bool Write(ILCTServerBaseProxy proxy, PackageRequestWriteData pack)
        {
            return proxy != null && pack != null && Wait(pack, () => proxy.SendRequestWriteData(pack));
        }
    }
}

namespace Nova.LCT.GigabitSystem.PollingScannerRegister
{
    /// <summary>Finds live receiving cards of a screen and polls their work state.</summary>
    public class PollingScannerRegisterAccessor
    {
        /// <summary>One receiving card: port name, sending card, its port and the card index there.</summary>
        public class PackInfo
        {
            public string Com { get; set; }
            public byte Sender { get; set; }
            public byte Port { get; set; }
            public ushort Scanner { get; set; }

            public override string ToString()
            {
                return string.Format("{0} sender {1} port {2} card {3}", Com, Sender, Port, Scanner);
            }
        }

        private readonly ILCTServerBaseProxy _proxy;

        public PollingScannerRegisterAccessor(ILCTServerBaseProxy proxy)
        {
            _proxy = proxy;
        }

        private static List<ScreenPortAddrInfo> Ports(ILEDDisplayInfo display)
        {
            List<ScreenPortAddrInfo> ports = null;
            if (display != null)
                display.GetScreenPortAddrInfo(out ports);
            return ports ?? new List<ScreenPortAddrInfo>();
        }

        /// <summary>
        /// The first card of the screen that answers: its cards in chain order (sending card,
        /// port, position); resolves with null when none does.
        /// </summary>
        public IPromise<PackInfo> GetFirstAliveScan(string portName, ILEDDisplayInfo display)
        {
            var promise = new Promise<PackInfo>();
            Task.Factory.StartNew(() =>
            {
                PackInfo found = null;
                try
                {
                    List<ScanBoardRegionInfo> boards = display == null ? new List<ScanBoardRegionInfo>() : display.GetAllScanBoards() ?? new List<ScanBoardRegionInfo>();
                    foreach (ScanBoardRegionInfo board in boards.OrderBy(b => b.SenderIndex).ThenBy(b => b.PortIndex).ThenBy(b => b.ConnectIndex))
                    {
                        var read = TGProtocolParser.ReadScannerWorkState(portName, board.SenderIndex, board.PortIndex, board.ConnectIndex,
                            CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "GetFirstAliveScan", null, null);
                        if (BlockingRequest.Read(_proxy, read) != null)
                        {
                            found = new PackInfo { Com = portName, Sender = board.SenderIndex, Port = board.PortIndex, Scanner = board.ConnectIndex };
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    found = null;
                }
                promise.Resolve(found);
            });
            return promise;
        }

        /// <summary>
        /// Polls the work state of the cards on every port of the screen, every intervalMs, at most
        /// maxTimes rounds, until all report expectedState: Success; TimeOut when they never do;
        /// NoCard when the screen has no port or no card answers at all.
        /// </summary>
        public IPromise<CheckResult> CheckOneScreenScannerState(string portName, byte expectedState, int maxTimes, int intervalMs, ILEDDisplayInfo display)
        {
            var promise = new Promise<CheckResult>();
            Task.Factory.StartNew(() =>
            {
                CheckResult result = CheckResult.NoCard;
                try
                {
                    List<ScreenPortAddrInfo> ports = Ports(display);
                    bool anyAnswer = false;
                    for (int round = 0; ports.Count > 0 && round < Math.Max(1, maxTimes); round++)
                    {
                        bool allReady = true;
                        foreach (ScreenPortAddrInfo port in ports)
                        {
                            var read = TGProtocolParser.ReadScannerWorkState(portName, port.SenderIndex, port.PortIndex,
                                SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "CheckScannerState", null, null);
                            byte[] state = BlockingRequest.Read(_proxy, read);
                            if (state == null || state.Length == 0)
                            {
                                allReady = false;
                                continue;
                            }
                            anyAnswer = true;
                            allReady &= state[0] == expectedState;
                        }
                        if (allReady && anyAnswer)
                        {
                            result = CheckResult.Success;
                            break;
                        }
                        result = anyAnswer ? CheckResult.TimeOut : CheckResult.NoCard;
                        Thread.Sleep(Math.Max(0, intervalMs));
                    }
                }
                catch (Exception)
                {
                    result = CheckResult.Failed;
                }
                promise.Resolve(result);
            });
            return promise;
        }
    }
}

namespace Nova.LCT.GigabitSystem.HWConfigAccessor
{
    /// <summary>A receiving card's function list: every ScannerFunctionListEnum member, supported or not.</summary>
    public class ScannerFunctionInfo
    {
        public ScanBoardPosition Position { get; set; }
        public Dictionary<ScannerFunctionListEnum, bool> ScannerFunctionDic { get; set; } = new Dictionary<ScannerFunctionListEnum, bool>();
    }

    /// <summary>Reads a card's function list: bit n of the bitmap (byte n / 8, bit n % 8) is the member numbered n.</summary>
    public class ScannerFunctionManagmentAccessor
    {
        private readonly ILCTServerBaseProxy _proxy;

        public ScannerFunctionManagmentAccessor(ILCTServerBaseProxy proxy)
        {
            _proxy = proxy;
        }

        /// <summary>Reads the list on a worker thread and hands it to callback (false with an empty list on failure).</summary>
        public void GetSannerFunctionList(string portName, ScanBoardPosition position, Action<bool, ScannerFunctionInfo> callback)
        {
            Task.Factory.StartNew(() =>
            {
                var info = new ScannerFunctionInfo { Position = position };
                byte[] bitmap = null;
                if (position != null)
                {
                    var read = TGProtocolParser.ReadScannerFunctionList(portName, position.SenderIndex, position.PortIndex, (ushort)position.ScanBdIndex,
                        CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "GetSannerFunctionList", null, null);
                    bitmap = BlockingRequest.Read(_proxy, read);
                }
                if (bitmap != null)
                    info.ScannerFunctionDic = Decode(bitmap);
                callback?.Invoke(bitmap != null, info);
            });
        }

        public static Dictionary<ScannerFunctionListEnum, bool> Decode(byte[] bitmap)
        {
            var functions = new Dictionary<ScannerFunctionListEnum, bool>();
            foreach (ScannerFunctionListEnum function in Enum.GetValues(typeof(ScannerFunctionListEnum)))
            {
                int bit = (int)function;
                functions[function] = bit / 8 < bitmap.Length && (bitmap[bit / 8] & (1 << (bit % 8))) != 0;
            }
            return functions;
        }

        public static byte[] Encode(IEnumerable<ScannerFunctionListEnum> supported)
        {
            var bitmap = new byte[AddressMapping.ScannerFunctionListOccupancy];
            foreach (ScannerFunctionListEnum function in supported)
            {
                int bit = (int)function;
                if (bit / 8 < bitmap.Length)
                    bitmap[bit / 8] |= (byte)(1 << (bit % 8));
            }
            return bitmap;
        }
    }
}

namespace Nova.LCT.GigabitSystem.HWConfigAccessor.Accessors
{
    /// <summary>
    /// Sends receiving-card parameters. A parameter file is either a record file ("RCCB": a
    /// 64-byte header with the total size at 4, a CRC-16 of everything after the header at 8
    /// (seed 0x5555) and the type at 10; then records of a 32-byte header - size, kind (1: send),
    /// card address, data length, delay in ms - followed by the data) or a bare parameter image,
    /// which goes to the parameter registers.
    /// </summary>
    public class ScanBoradParamAccessor
    {
        public const int ChunkSize = 1024;
        private readonly ILCTServerBaseProxy _proxy;

        public ScanBoradParamAccessor(ILCTServerBaseProxy proxy)
        {
            _proxy = proxy;
        }

        private class Record
        {
            public uint Address;
            public byte[] Data;
            public int Delay;
        }

        /// <summary>
        /// Writes the file's records to every given card (ScanBdIndex 0xFFFF: every card on that port),
        /// then, when storeToFlash, stores the parameters; false at the first card that fails or
        /// for a damaged file.
        /// </summary>
        public bool SendConfigArray(string portName, List<ScanBoardPosition> positions, byte[] data, bool storeToFlash = true)
        {
            List<Record> records = Parse(data);
            if (records == null || positions == null || positions.Count == 0)
                return false;
            foreach (ScanBoardPosition position in positions)
            {
                foreach (Record record in records)
                {
                    for (int offset = 0; offset < record.Data.Length; offset += ChunkSize)
                    {
                        byte[] chunk = record.Data.Skip(offset).Take(ChunkSize).ToArray();
                        uint address = record.Address + (uint)offset;
                        var write = new PackageRequestWriteData(portName, (byte)ComTransmitType.Normal, position.SenderIndex, (byte)UartFlag.SenderToScanner,
                            position.PortIndex, (ushort)position.ScanBdIndex, address >> 16, (ushort)address, 0, CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT,
                            "SendConfigArray", (ushort)position.ScanBdIndex == SystemAddress.SCANBOARD_BROADCAST_ADDRESS, chunk, chunk.Length, null, null);
                        if (!BlockingRequest.Write(_proxy, write))
                            return false;
                    }
                    if (record.Delay > 0)
                        Thread.Sleep(record.Delay);
                }
                if (storeToFlash)
                {
                    var store = TGProtocolParser.SetParameterStore2SpiFlash(portName, position.SenderIndex, position.PortIndex, (ushort)position.ScanBdIndex,
                        CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT, "SendConfigArray", (ushort)position.ScanBdIndex == SystemAddress.SCANBOARD_BROADCAST_ADDRESS, 0, null, null);
                    if (!BlockingRequest.Write(_proxy, store))
                        return false;
                }
            }
            return true;
        }

        private static List<Record> Parse(byte[] data)
        {
            if (data == null || data.Length == 0)
                return null;
            bool isRecordFile = data.Length >= 64 && data[0] == 'R' && data[1] == 'C' && data[2] == 'C' && data[3] == 'B';
            if (!isRecordFile)
            {
                if (data.Length > AddressMapping.ScanBdParamOccupancy)
                    return null;
                return new List<Record> { new Record { Address = AddressMapping.ScanBdParamAddr, Data = data } };
            }
            int size = BitConverter.ToInt32(data, 4);
            if (size != data.Length)
                return null;
            ushort crc = BitConverter.ToUInt16(data, 8);
            if (crc != CustomTransform.CaculateCRC(data, 64, size - 64, 0x5555))
                return null;
            var records = new List<Record>();
            int at = 64;
            while (at + 32 <= size)
            {
                int recordSize = BitConverter.ToInt32(data, at);
                int kind = BitConverter.ToUInt16(data, at + 4);
                uint address = BitConverter.ToUInt32(data, at + 6);
                int length = BitConverter.ToInt32(data, at + 10);
                int delay = BitConverter.ToUInt16(data, at + 14);
                if (recordSize < 32 || length < 0 || at + 32 + length > size || recordSize != length + 32)
                    return null;
                if (kind == 1)
                {
                    var bytes = new byte[length];
                    Array.Copy(data, at + 32, bytes, 0, length);
                    records.Add(new Record { Address = address, Data = bytes, Delay = delay });
                }
                at += recordSize;
            }
            return records;
        }
    }
}

namespace Nova.LCT.GigabitSystem.Correction
{
    /// <summary>Which card a correction request is about.</summary>
    public class ScreenRequestParam
    {
        public int ScreenIndex { get; set; }
        public string ComPort { get; set; }
        public byte SenderIndex { get; set; }
        public byte Port { get; set; }
        /// <summary>The card on the port; 0xFFFF for every card.</summary>
        public ushort RecvCardIndex { get; set; }
    }

    /// <summary>Reads what correction starts from: a card's parameter image, its gamma tables and chip data.</summary>
    public class CorrectionManager
    {
        private readonly ILCTServerBaseProxy _proxy;

        public CorrectionManager(ILCTServerBaseProxy proxy)
        {
            _proxy = proxy;
        }

        private static bool IsLS99xx(ChipType chip)
        {
            return chip == ChipType.LS9926 || chip == ChipType.LS9929 || chip == ChipType.LS9930 || chip == ChipType.LS9935 || chip == ChipType.FP9830;
        }

        /// <summary>
        /// Reads the card's 512-byte parameter image, the six gamma tables and, for LS99xx-family
        /// chips, their PM block; false (param null) when any read fails.
        /// </summary>
        public bool GetOnlineParamFromHardware(ScreenRequestParam request, out CorrectionEnterParam param)
        {
            param = null;
            if (request == null || _proxy == null)
                return false;
            byte[] image = BlockingRequest.Read(_proxy, TGProtocolParser.ReadOnePackageSBParameters(request.ComPort, request.SenderIndex, request.Port,
                request.RecvCardIndex, CommandTimeOut.SENDER_COMMONCOMMAND_TIMEOUT, "GetOnlineParam", AddressMapping.ScanBdParamOccupancy, null, null));
            if (image == null || image.Length < AddressMapping.ScanBdParamOccupancy)
                return false;
            var tables = new byte[6][];
            for (int i = 0; i < tables.Length; i++)
            {
                tables[i] = BlockingRequest.Read(_proxy, TGProtocolParser.ReadGammaTable(request.ComPort, request.SenderIndex, request.Port,
                    request.RecvCardIndex, i, CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT, "GetOnlineParam", null, null));
                if (tables[i] == null)
                    return false;
            }
            byte[] pm = new byte[0];
            if (IsLS99xx((ChipType)image[ScanBoardProperty.OffsetChipType]))
            {
                pm = BlockingRequest.Read(_proxy, TGProtocolParser.ReadLS99xxPmData(request.ComPort, request.SenderIndex, request.Port,
                    request.RecvCardIndex, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "GetOnlineParam", null, null));
                if (pm == null)
                    return false;
            }
            param = new CorrectionEnterParam
            {
                RecvCardParam = image,
                Red8BitGamma = tables[0],
                Green8BitGamma = tables[1],
                Blue8BitGamma = tables[2],
                ExtendRed8BitGamma = tables[3],
                ExtendGreen8BitGamma = tables[4],
                ExtendBlue8BitGamma = tables[5],
                LS99XXChipPmData = pm,
                GlobalBrightness = image[ScanBoardProperty.OffsetBrightness],
                HDEnableMode = HDEnableMode.On
            };
            return true;
        }
    }
}
