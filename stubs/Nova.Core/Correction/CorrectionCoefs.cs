// Stand-in for the maker's correction libraries (Nova.Database.CoefsAccessor,
// Nova.LCT.CorrectionProtocol, Nova.LCT.GigabitSystem.VideoProcess.Module): the coefficient
// database the lightspot tool loads and saves, the screen/port helpers it sends through, and the
// coefficient upload, which writes each receiving card's brightness coefficients through the LCT
// server proxy and reads them back to check them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using Nova.Correct.CommonEnum;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Message.Common;

namespace Nova.Database.CoefsAccessor
{
    /// <summary>One cabinet in a cabinet coefficient database.</summary>
    public class CainetCorrectInfo
    {
        public string CabinetName { get; set; }
    }

    /// <summary>
    /// The coefficient database: a file holding the 9 coefficients of every pixel (row after row)
    /// of a whole screen, or of each named cabinet laid out at screen size. Layout: "NCOEFDB1",
    /// kind (0 screen, 1 cabinet), columns, rows, entry count, then per entry its name and
    /// columns*rows*9 16-bit coefficients (all little-endian).
    /// </summary>
    public class DataProcess
    {
        private const string Magic = "NCOEFDB1";
        private const int ScreenKind = 0;
        private const int CabinetKind = 1;

        private static readonly DataProcess _instance = new DataProcess();
        private readonly object _lock = new object();
        private string _openFile;
        private int _openKind;

        public static DataProcess getInstance()
        {
            return _instance;
        }

        private class Entry
        {
            public string Name;
            public ushort[] Coefs;
        }

        private static bool Read(string fileName, out int kind, out int cols, out int rows, out List<Entry> entries)
        {
            kind = cols = rows = 0;
            entries = new List<Entry>();
            if (!File.Exists(fileName))
            {
                return false;
            }
            try
            {
                using (var reader = new BinaryReader(File.OpenRead(fileName), Encoding.UTF8))
                {
                    if (Encoding.ASCII.GetString(reader.ReadBytes(Magic.Length)) != Magic)
                    {
                        return false;
                    }
                    kind = reader.ReadInt32();
                    cols = reader.ReadInt32();
                    rows = reader.ReadInt32();
                    int count = reader.ReadInt32();
                    if (cols <= 0 || rows <= 0 || count < 0)
                    {
                        return false;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        var entry = new Entry { Name = reader.ReadString(), Coefs = new ushort[cols * rows * 9] };
                        for (int j = 0; j < entry.Coefs.Length; j++)
                            entry.Coefs[j] = reader.ReadUInt16();
                        entries.Add(entry);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static bool Write(string fileName, int kind, int cols, int rows, List<Entry> entries)
        {
            try
            {
                using (var writer = new BinaryWriter(File.Create(fileName), Encoding.UTF8))
                {
                    writer.Write(Encoding.ASCII.GetBytes(Magic));
                    writer.Write(kind);
                    writer.Write(cols);
                    writer.Write(rows);
                    writer.Write(entries.Count);
                    foreach (Entry entry in entries)
                    {
                        writer.Write(entry.Name ?? string.Empty);
                        foreach (ushort coef in entry.Coefs)
                            writer.Write(coef);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void Open(string fileName, int kind)
        {
            _openFile = fileName;
            _openKind = kind;
        }

        /// <summary>Loads a cabinet database: its cabinets, its size and the first cabinet's coefficients.</summary>
        public bool loadCabinetDataFromDb(string fileName, out List<CainetCorrectInfo> cabinets, ref int cols, ref int rows, ref ushort[] coefs)
        {
            cabinets = null;
            lock (_lock)
            {
                int kind, c, r;
                List<Entry> entries;
                if (!Read(fileName, out kind, out c, out r, out entries) || kind != CabinetKind || entries.Count == 0)
                {
                    return false;
                }
                cabinets = entries.ConvertAll(e => new CainetCorrectInfo { CabinetName = e.Name });
                cols = c;
                rows = r;
                coefs = (ushort[])entries[0].Coefs.Clone();
                Open(fileName, kind);
                return true;
            }
        }

        /// <summary>Loads one cabinet's coefficients; false when it is missing or the size differs.</summary>
        public bool loadCabinetDataFromDb(string fileName, string cabinetName, int cols, int rows, ref ushort[] coefs)
        {
            lock (_lock)
            {
                int kind, c, r;
                List<Entry> entries;
                if (!Read(fileName, out kind, out c, out r, out entries) || kind != CabinetKind || c != cols || r != rows)
                {
                    return false;
                }
                Entry entry = entries.Find(e => e.Name == cabinetName);
                if (entry == null)
                {
                    return false;
                }
                coefs = (ushort[])entry.Coefs.Clone();
                Open(fileName, kind);
                return true;
            }
        }

        public bool loadScreenDataFromDb(string fileName, ref int cols, ref int rows, ref ushort[] coefs)
        {
            lock (_lock)
            {
                int kind, c, r;
                List<Entry> entries;
                if (!Read(fileName, out kind, out c, out r, out entries) || kind != ScreenKind || entries.Count == 0)
                {
                    return false;
                }
                cols = c;
                rows = r;
                coefs = (ushort[])entries[0].Coefs.Clone();
                Open(fileName, kind);
                return true;
            }
        }

        /// <summary>Replaces (or adds) one cabinet's coefficients in the database; a new file is created as a cabinet database.</summary>
        public bool saveCabinetData(string fileName, string cabinetName, int cols, int rows, ushort[] coefs)
        {
            lock (_lock)
            {
                int kind = CabinetKind, c, r;
                List<Entry> entries = new List<Entry>();
                if (coefs == null || coefs.Length != cols * rows * 9 || File.Exists(fileName) && (!Read(fileName, out kind, out c, out r, out entries)
                    || kind != CabinetKind || c != cols || r != rows))
                {
                    return false;
                }
                Entry entry = entries.Find(e => e.Name == cabinetName);
                if (entry == null)
                {
                    entry = new Entry { Name = cabinetName };
                    entries.Add(entry);
                }
                entry.Coefs = (ushort[])coefs.Clone();
                return Write(fileName, kind, cols, rows, entries);
            }
        }

        /// <summary>Writes the screen's coefficients; a new file is created as a screen database.</summary>
        public bool saveScreenData(string fileName, int cols, int rows, ushort[] coefs)
        {
            lock (_lock)
            {
                int kind, c, r;
                List<Entry> entries;
                if (coefs == null || coefs.Length != cols * rows * 9)
                {
                    return false;
                }
                if (File.Exists(fileName) && (!Read(fileName, out kind, out c, out r, out entries) || kind != ScreenKind))
                {
                    return false;
                }
                return Write(fileName, ScreenKind, cols, rows, new List<Entry> { new Entry { Name = string.Empty, Coefs = (ushort[])coefs.Clone() } });
            }
        }

        /// <summary>Forgets the database opened last (of the given kind).</summary>
        public void closeDataBase(bool isCabinet)
        {
            lock (_lock)
            {
                if (_openFile != null && _openKind == (isCabinet ? CabinetKind : ScreenKind))
                {
                    _openFile = null;
                }
            }
        }
    }
}

namespace Nova.LCT.CorrectionProtocol
{
    public enum ScreenOperationMode
    {
        /// <summary>Only the given screen.</summary>
        Single,
        /// <summary>Every screen of the port.</summary>
        All
    }

    public enum ScreenGetPortEnum
    {
        Success,
        ScreenOutOfRange,
        PortIsNull
    }

    public enum CoefType
    {
        BrightnessCoef,
        ChromaCoef
    }

    public delegate void SendPortDataEventHandler(bool isLast, string commPort, ScreenPortAddrInfo screenPort, params object[] param);

    /// <summary>Coefficients to write: the area of the screen and the screen's coefficients (9 per pixel, row after row).</summary>
    public class WriteCoefInfo
    {
        public string PortName { get; set; }
        public Rectangle Area { get; set; }
        public int ScreenCols { get; set; }
        public ushort[] Coefs { get; set; }
    }

    /// <summary>What to upload to one screen.</summary>
    public class UpdateCoefLedInfo
    {
        public int ScreenIndex { get; set; }
        public WriteCoefInfo WriteCoefInfo { get; set; }
    }

    public static class CommonMethod
    {
        /// <summary>The output ports, by port name, of the screen (Single) or of every screen (All).</summary>
        public static ScreenGetPortEnum ScreenPortProcess(ScreenOperationMode mode, int screenIndex, string portName, List<ILEDDisplayInfo> ledDisplayList,
            List<PhysicalDisplayInfo> phyDisplayInfoList, ref Dictionary<string, List<ScreenPortAddrInfo>> dicScreens)
        {
            if (ledDisplayList == null || screenIndex < 0 || screenIndex >= ledDisplayList.Count)
            {
                return ScreenGetPortEnum.ScreenOutOfRange;
            }
            var ports = new List<ScreenPortAddrInfo>();
            for (int i = 0; i < ledDisplayList.Count; i++)
            {
                List<ScreenPortAddrInfo> screenPorts;
                if ((mode == ScreenOperationMode.All || i == screenIndex) && ledDisplayList[i].GetScreenPortAddrInfo(out screenPorts) > 0)
                {
                    foreach (ScreenPortAddrInfo port in screenPorts)
                    {
                        if (!ports.Exists(p => p.SenderIndex == port.SenderIndex && p.PortIndex == port.PortIndex))
                            ports.Add(port);
                    }
                }
            }
            if (ports.Count == 0)
            {
                dicScreens = null;
                return ScreenGetPortEnum.PortIsNull;
            }
            dicScreens = new Dictionary<string, List<ScreenPortAddrInfo>> { { portName, ports } };
            return ScreenGetPortEnum.Success;
        }

        /// <summary>Calls sendHandler once per output port; isLast is true on the very last one.</summary>
        public static void SendPortData(Dictionary<string, List<ScreenPortAddrInfo>> dicScreens, SendPortDataEventHandler sendHandler, object[] param)
        {
            if (dicScreens == null || sendHandler == null)
            {
                return;
            }
            int total = 0;
            foreach (var item in dicScreens)
                total += item.Value.Count;
            int count = 0;
            foreach (var item in dicScreens)
            {
                foreach (ScreenPortAddrInfo port in item.Value)
                {
                    count++;
                    sendHandler(count == total, item.Key, port, param);
                }
            }
        }

        /// <summary>The first receiving card of the screen.</summary>
        public static ScreenGetPortEnum GetFirstScanBoardInList(ScreenOperationMode mode, int screenIndex, string portName, List<ILEDDisplayInfo> ledDisplayList,
            List<PhysicalDisplayInfo> phyDisplayInfoList, out string commPort, out ScanBoardRegionInfo scanBoard)
        {
            commPort = portName;
            scanBoard = null;
            if (ledDisplayList == null || screenIndex < 0 || screenIndex >= ledDisplayList.Count)
            {
                return ScreenGetPortEnum.ScreenOutOfRange;
            }
            if (ledDisplayList[screenIndex].GetFirstScanBoardInList(out scanBoard) < 0)
            {
                return ScreenGetPortEnum.PortIsNull;
            }
            return ScreenGetPortEnum.Success;
        }

        /// <summary>What to upload for the area of the screen (Single) or of every screen (All), from the screen coefficients.</summary>
        public static List<UpdateCoefLedInfo> GetUpdateCoefLedInfos(ScreenOperationMode mode, int screenIndex, string portName, List<ILEDDisplayInfo> ledDisplayList,
            List<PhysicalDisplayInfo> phyDisplayInfoList, ushort[] coefs, Rectangle area)
        {
            var list = new List<UpdateCoefLedInfo>();
            if (ledDisplayList == null)
            {
                return list;
            }
            for (int i = 0; i < ledDisplayList.Count; i++)
            {
                if (mode == ScreenOperationMode.All || i == screenIndex)
                {
                    list.Add(new UpdateCoefLedInfo
                    {
                        ScreenIndex = i,
                        WriteCoefInfo = new WriteCoefInfo { PortName = portName, Area = area, ScreenCols = ledDisplayList[i].GetScreenSize().Width, Coefs = coefs }
                    });
                }
            }
            return list;
        }
    }

    /// <summary>
    /// Uploads brightness coefficients to the receiving cards of a screen: each card gets the
    /// coefficients of its region, one row of pixels per package, and every row is read back and
    /// compared. Progress and the result are reported through the events.
    /// </summary>
    public class DVICoefficientUpload
    {
        private readonly ILCTServerBaseProxy _serverProxy;
        private readonly string _portName;

        public event CoefUploadCompletedEventHandler CoefUploadCompleted;
        public event CoefUploadProcessingEventHandler CoefUploadProcessing;
        public event CoefUploadPercentChangedEventHandler CoefUploadPercentChanged;

        /// <summary>Whether the correction picture is shown on the extended desktop screen.</summary>
        public bool IsUseExtendScreen { get; set; }

        public DVICoefficientUpload(ILCTServerBaseProxy serverProxy, string portName)
        {
            _serverProxy = serverProxy;
            _portName = portName;
        }

        /// <summary>Uploads on the calling thread; CoefUploadCompleted tells the result.</summary>
        public void StartUpload(List<ILEDDisplayInfo> ledDisplayList, int screenIndex, WriteCoefInfo coefInfo, CoefType coefType)
        {
            bool isOK = ledDisplayList != null && screenIndex >= 0 && screenIndex < ledDisplayList.Count && coefInfo != null && coefInfo.Coefs != null;
            if (isOK)
            {
                List<ScanBoardRegionInfo> boards = ledDisplayList[screenIndex].GetAreaScanBdList(coefInfo.Area);
                int rowsTotal = 0;
                foreach (ScanBoardRegionInfo board in boards)
                    rowsTotal += board.Height;
                isOK = Transfer(boards, coefInfo, CoefProcessingType.Write, rowsTotal)
                    && Transfer(boards, coefInfo, CoefProcessingType.ReadBack, rowsTotal);
            }
            CoefUploadCompleted?.Invoke(this, new CoefUploadCompletedEventArgs { Result = isOK ? CoefOperationResult.SUCCESS : CoefOperationResult.FAILED });
        }

        private bool Transfer(List<ScanBoardRegionInfo> boards, WriteCoefInfo coefInfo, CoefProcessingType type, int rowsTotal)
        {
            CoefUploadProcessing?.Invoke(this, new CoefUploadProcessingEventArgs { CoefProcessingType = type });
            string portName = coefInfo.PortName ?? _portName;
            int rowsDone = 0;
            foreach (ScanBoardRegionInfo board in boards)
            {
                for (int row = 0; row < board.Height; row++)
                {
                    ushort[] rowCoefs = new ushort[board.Width * AddressMapping.CoefCountPerPixel];
                    int screenRow = board.Y + row;
                    int firstIndex = (screenRow * coefInfo.ScreenCols + board.X) * AddressMapping.CoefCountPerPixel;
                    if (firstIndex < 0 || firstIndex + rowCoefs.Length > coefInfo.Coefs.Length)
                    {
                        return false;
                    }
                    Array.Copy(coefInfo.Coefs, firstIndex, rowCoefs, 0, rowCoefs.Length);
                    if (type == CoefProcessingType.Write)
                    {
                        PackageRequestWriteData write = TGProtocolParser.WriteBrightnessCoefs(portName, board.SenderIndex, board.PortIndex, board.ConnectIndex,
                            row * board.Width, rowCoefs, CommandTimeOut.SENDER_COMMONCOMMAND_TIMEOUT, "WriteBrightnessCoefs", null, null);
                        if (!BlockingRequest.Wait(write, () => _serverProxy.SendRequestWriteData(write)))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        PackageRequestReadData read = TGProtocolParser.ReadBrightnessCoefs(portName, board.SenderIndex, board.PortIndex, board.ConnectIndex,
                            row * board.Width, board.Width, CommandTimeOut.SENDER_COMMONCOMMAND_TIMEOUT, "ReadBrightnessCoefs", null, null);
                        ushort[] readCoefs;
                        if (!BlockingRequest.Wait(read, () => _serverProxy.SendRequestReadData(read))
                            || !TGProtocolParser.ParseBrightnessCoefs(read, out readCoefs) || !Equal(readCoefs, rowCoefs))
                        {
                            return false;
                        }
                    }
                    rowsDone++;
                    CoefUploadPercentChanged?.Invoke(this, new CoefUploadPercentChangedEventArgs { Percent = rowsTotal == 0 ? 100 : rowsDone * 100 / rowsTotal });
                }
            }
            return true;
        }

        private static bool Equal(ushort[] a, ushort[] b)
        {
            if (a.Length != b.Length)
            {
                return false;
            }
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }
    }
}

namespace Nova.LCT.GigabitSystem.VideoProcess.Module
{
    public partial class CorrectionModule
    {
        /// <summary>The colour being corrected; Color is all three together.</summary>
        public enum SubcolorConstant
        {
            Red = 0,
            Green = 1,
            Blue = 2,
            Color = 3
        }
    }
}
