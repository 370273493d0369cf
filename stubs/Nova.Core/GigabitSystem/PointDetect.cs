// Stand-in for the maker's bad-point detection (Nova.LCT.GigabitSystem.HWPointDetect and Common):
// the detection settings, the timed-check schedule, and the performer that runs a detection on
// each receiving card through the proxy: it writes the settings and the start command to the card
// and reads back the error points the card reports (count per colour, then x/y of each point).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.IO.Port;
using Nova.LCT.GigabitSystem.HWPointDetect;
using Nova.LCT.Message.Client;
using Nova.Message.Common;

namespace Nova.Equipment.Protocol.TGProtocol
{
    public static partial class AddressMapping
    {
        /// <summary>Receiving card: point-detection settings (chip, mode, threshold, gain use, R, G, B, VR gains).</summary>
        public const uint Scanner_PointDetectConfigAddr = 0x04100000;
        /// <summary>Receiving card: writing 1 starts a detection.</summary>
        public const uint Scanner_PointDetectStartAddr = 0x04100010;
        /// <summary>Receiving card: error counts (R, G, B, VR, 2 bytes each) then the points (x, y, 2 bytes each).</summary>
        public const uint Scanner_PointDetectResultAddr = 0x04110000;
    }
}

namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>Point-detection settings of one screen, kept in the program configuration.</summary>
    [Serializable]
    public partial class PointDetectConfig
    {
        public DetectPointType DetectType { get; set; }
        public byte DetectThreshold { get; set; }
        public bool IsUseGain { get; set; }
        public int DetectRedGainStep { get; set; }
        public int DetectGreenGainStep { get; set; }
        public int DetectBlueGainStep { get; set; }

        public static string GetKey(string portName, int screenIndex, ChipType chipType)
        {
            return string.Format("{0}-{1}-{2}", portName, screenIndex, chipType);
        }
    }

    /// <summary>When the timed point check runs and when its result is mailed.</summary>
    [Serializable]
    public partial class TimePointDetectInfo : ICloneable
    {
        public bool OpenTimePointDetect { get; set; }
        public TimePointDetectModel TimePointDetectModelInfo { get; set; }
        public DateTime PointDetectTime { get; set; }
        public DayOfWeek WeekTimeTypeInfo { get; set; }
        public int PointDetectDay { get; set; }
        public ErrPointSendMailType ErrPointPersentType { get; set; }
        public int ErrPointCount { get; set; }
        public float ErrorPointPersent { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public static bool ReadXmlFile(string fileName, out TimePointDetectInfo info)
        {
            info = null;
            try
            {
                using (FileStream stream = File.OpenRead(fileName))
                {
                    info = (TimePointDetectInfo)new XmlSerializer(typeof(TimePointDetectInfo)).Deserialize(stream);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>The error points one receiving card reported, per colour.</summary>
    public partial class RectAllErrorPointInfo
    {
        public int ErrorRedAPointCount { get; set; }
        public int ErrorGreenPointCount { get; set; }
        public int ErrorBluePointCount { get; set; }
        public int ErrorRedBPointCount { get; set; }
        public int PixelCount { get; set; }
        public List<Point> ErrorRedAPointList { get; set; }
        public List<Point> ErrorGreenPointList { get; set; }
        public List<Point> ErrorBluePointList { get; set; }
        public List<Point> ErrorRedBPointList { get; set; }

        public int TotalErrorPointCount
        {
            get { return ErrorRedAPointCount + ErrorGreenPointCount + ErrorBluePointCount + ErrorRedBPointCount; }
        }
    }

    public partial class StartDetectScanBdEventArgs : EventArgs
    {
        public bool IsSuccessful { get; set; }
    }

    public partial class CompletedDetectOneScanBdEventArgs : EventArgs
    {
        public bool IsDetectedSuccessful { get; set; }
        public ScanBoardRegionInfo ScanBdInfo { get; set; }
        public RectAllErrorPointInfo ErrorPointInfo { get; set; }
    }

    public partial class CompletedDetectAllScanBdEventArgs : EventArgs
    {
        public int TotalDetectCount { get; set; }
        public int SucceedCount { get; set; }
    }

    public enum DetectPointError
    {
        None,
        NoServer,
        NoScanBoard
    }

    public partial class DetectPointPerformer
    {
        private readonly string _ramTableFile;

        public ILCTServerBaseProxy ServerProxy { get; set; }
        public string SelectedPortName { get; set; }

        public event EventHandler<StartDetectScanBdEventArgs> StartDetectScanBdEvent;
        public event EventHandler<CompletedDetectOneScanBdEventArgs> CompletedDetectOneScanBdEvent;
        public event EventHandler<CompletedDetectAllScanBdEventArgs> CompletedDetectAllScanBdEvent;

        /// <param name="ramTableFile">The chips' gamma RAM table the detection uses.</param>
        public DetectPointPerformer(string ramTableFile)
        {
            _ramTableFile = ramTableFile;
        }

        public DetectPointError DetectPoint(ILEDDisplayInfo display, DetectConfigParams configParams)
        {
            return display == null ? DetectPointError.NoScanBoard : Detect(display.GetAllScanBoards(), configParams);
        }

        public DetectPointError DetectPoint(ScanBoardRegionInfo scanBoard, DetectConfigParams configParams)
        {
            return scanBoard == null ? DetectPointError.NoScanBoard : Detect(new List<ScanBoardRegionInfo> { scanBoard }, configParams);
        }

        private DetectPointError Detect(List<ScanBoardRegionInfo> boards, DetectConfigParams configParams)
        {
            ILCTServerBaseProxy proxy = ServerProxy;
            if (proxy == null || !proxy.IsRegisted)
            {
                return DetectPointError.NoServer;
            }
            if (boards.Count == 0)
            {
                return DetectPointError.NoScanBoard;
            }
            string port = SelectedPortName;
            Task.Run(() =>
            {
                int succeeded = 0;
                foreach (ScanBoardRegionInfo board in boards)
                {
                    bool started = Send(proxy, Write(port, board, AddressMapping.Scanner_PointDetectConfigAddr, configParams.ToBytes()))
                        && Send(proxy, Write(port, board, AddressMapping.Scanner_PointDetectStartAddr, new byte[] { 1 }));
                    StartDetectScanBdEvent?.Invoke(this, new StartDetectScanBdEventArgs { IsSuccessful = started });
                    RectAllErrorPointInfo result = started ? ReadResult(proxy, port, board) : null;
                    if (result != null)
                    {
                        result.PixelCount = board.Width * board.Height;
                        succeeded++;
                    }
                    CompletedDetectOneScanBdEvent?.Invoke(this, new CompletedDetectOneScanBdEventArgs { IsDetectedSuccessful = result != null, ScanBdInfo = board, ErrorPointInfo = result });
                }
                CompletedDetectAllScanBdEvent?.Invoke(this, new CompletedDetectAllScanBdEventArgs { TotalDetectCount = boards.Count, SucceedCount = succeeded });
            });
            return DetectPointError.None;
        }

        private static PackageRequestWriteData Write(string port, ScanBoardRegionInfo board, uint address, byte[] data)
        {
            return new PackageRequestWriteData(port, 0xFE, board.SenderIndex, 1, board.PortIndex, board.ConnectIndex, address >> 16, (ushort)address, 0,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "DetectPoint", false, data, data.Length, null, null);
        }

        private static byte[] Read(ILCTServerBaseProxy proxy, string port, ScanBoardRegionInfo board, uint address, int length)
        {
            var pack = new PackageRequestReadData(port, 0xFE, board.SenderIndex, 1, board.PortIndex, board.ConnectIndex, address >> 16, (ushort)address, 0,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadDetectResult", length, null, null);
            return Send(proxy, pack) ? pack.Data : null;
        }

        /// <summary>Sends one package and waits for its answer; true when the card acknowledged.</summary>
        private static bool Send(ILCTServerBaseProxy proxy, PackageBase pack)
        {
            var done = new System.Threading.ManualResetEventSlim();
            pack.CompleteRequestEvent += (s, e) => done.Set();
            bool sent = pack is PackageRequestReadData ? proxy.SendRequestReadData((PackageRequestReadData)pack) : proxy.SendRequestWriteData((PackageRequestWriteData)pack);
            return sent && done.Wait(pack.Timeout * 2)
                && pack.AckCode == 0 && pack.CommResult == CommResults.Success && pack.PackResult == PackageResults.Success;
        }

        private static RectAllErrorPointInfo ReadResult(ILCTServerBaseProxy proxy, string port, ScanBoardRegionInfo board)
        {
            byte[] head = Read(proxy, port, board, AddressMapping.Scanner_PointDetectResultAddr, 8);
            if (head == null)
            {
                return null;
            }
            int[] counts = Enumerable.Range(0, 4).Select(i => (int)BitConverter.ToUInt16(head, 2 * i)).ToArray();
            int total = counts.Sum();
            byte[] points = total == 0 ? new byte[0] : Read(proxy, port, board, AddressMapping.Scanner_PointDetectResultAddr + 8, total * 4);
            if (points == null)
            {
                return null;
            }
            var lists = new List<Point>[4];
            int index = 0;
            for (int c = 0; c < 4; c++)
            {
                lists[c] = new List<Point>();
                for (int i = 0; i < counts[c]; i++, index++)
                {
                    lists[c].Add(new Point(BitConverter.ToUInt16(points, 4 * index), BitConverter.ToUInt16(points, 4 * index + 2)));
                }
            }
            return new RectAllErrorPointInfo
            {
                ErrorRedAPointCount = counts[0], ErrorGreenPointCount = counts[1], ErrorBluePointCount = counts[2], ErrorRedBPointCount = counts[3],
                ErrorRedAPointList = lists[0], ErrorGreenPointList = lists[1], ErrorBluePointList = lists[2], ErrorRedBPointList = lists[3]
            };
        }
    }
}

namespace Nova.LCT.GigabitSystem.HWPointDetect
{
    /// <summary>How a receiving card is to detect bad points.</summary>
    public partial class DetectConfigParams
    {
        public Nova.LCT.GigabitSystem.Common.ChipType ChipType { get; set; }
        public bool IsVirtual { get; set; }
        public byte DetectThreshold { get; set; }
        public Nova.LCT.GigabitSystem.Common.HWDetectPointType DetectType { get; set; }
        public bool IsUseGain { get; set; }
        public byte BeginGainR { get; set; }
        public byte BeginGainG { get; set; }
        public byte BeginGainB { get; set; }
        public byte BeginGainVR { get; set; }

        public DetectConfigParams()
        {
        }

        public DetectConfigParams(Nova.LCT.GigabitSystem.Common.ChipType chipType, bool isVirtual, byte detectThreshold, Nova.LCT.GigabitSystem.Common.HWDetectPointType detectType,
            bool isUseGain, byte beginGainR, byte beginGainG, byte beginGainB, byte beginGainVR)
        {
            ChipType = chipType;
            IsVirtual = isVirtual;
            DetectThreshold = detectThreshold;
            DetectType = detectType;
            IsUseGain = isUseGain;
            BeginGainR = beginGainR;
            BeginGainG = beginGainG;
            BeginGainB = beginGainB;
            BeginGainVR = beginGainVR;
        }

        public byte[] ToBytes()
        {
            return new[] { (byte)ChipType, (byte)(IsVirtual ? 1 : 0), DetectThreshold, (byte)DetectType, (byte)(IsUseGain ? 1 : 0), BeginGainR, BeginGainG, BeginGainB, BeginGainVR };
        }
    }
}
