// Stand-in for the maker's screen model (Nova.LCT.GigabitSystem.Common): a screen (LED display) on
// one port is a set of receiving-card regions, each at a sending card, port and connect index, with
// its pixel rectangle on the screen.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Nova.LCT.GigabitSystem.Common
{
    public enum LEDDisplyType
    {
        StandardType,
        ComplexType,
        SimpleType
    }

    /// <summary>One receiving card's place in the chain and its rectangle on the screen.</summary>
    [Serializable]
    public partial class ScanBoardRegionInfo : ICloneable
    {
        public byte SenderIndex { get; set; }
        public byte PortIndex { get; set; }
        public ushort ConnectIndex { get; set; }
        public ushort X { get; set; }
        public ushort Y { get; set; }
        public ushort Width { get; set; }
        public ushort Height { get; set; }
        public int RowIndexInScreen { get; set; }
        public int ColIndexInScreen { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>A sending-card port used by a screen.</summary>
    public partial class ScreenPortAddrInfo
    {
        public byte SenderIndex { get; set; }
        public byte PortIndex { get; set; }
    }

    /// <summary>The top-left receiving card of a screen area per sending card.</summary>
    public partial class ScreenSenderAddrInfo
    {
        public byte SenderIndex { get; set; }
        public byte PortIndex { get; set; }
        public ushort X { get; set; }
        public ushort Y { get; set; }
    }

    /// <summary>The right and bottom edge a sending card's screens reach.</summary>
    public class ScreenMaxInfo
    {
        public byte Senderindex { get; set; }
        public ushort ScreenX { get; set; }
        public ushort ScreenY { get; set; }
    }

    public partial interface ILEDDisplayInfo : ICloneable
    {
        LEDDisplyType Type { get; }
        VirtualModeType VirtualMode { get; set; }
        /// <summary>Every receiving card of the screen.</summary>
        List<ScanBoardRegionInfo> GetAllScanBoards();
        /// <summary>The distinct sending-card ports the screen uses; returns their count.</summary>
        int GetScreenPortAddrInfo(out List<ScreenPortAddrInfo> portAddrList);
        /// <summary>The first card of the chain; returns its index in the list, -1 when there is none.</summary>
        int GetFirstScanBoardInList(out ScanBoardRegionInfo scanBoard);
        Size GetScreenSize();
        int GetScreenSenderAddrInfo(out List<ScreenSenderAddrInfo> senderAddrList);
        List<ScanBoardRegionInfo> GetAreaScanBdList(Rectangle area);
    }

    /// <summary>The shared behaviour of the screen kinds, over their list of regions.</summary>
    [Serializable]
    public abstract class LEDDisplayInfoBase : ILEDDisplayInfo
    {
        public abstract LEDDisplyType Type { get; }
        public VirtualModeType VirtualMode { get; set; }
        public abstract List<ScanBoardRegionInfo> GetAllScanBoards();

        public int GetScreenPortAddrInfo(out List<ScreenPortAddrInfo> portAddrList)
        {
            portAddrList = GetAllScanBoards()
                .Select(s => new { s.SenderIndex, s.PortIndex }).Distinct()
                .Select(p => new ScreenPortAddrInfo { SenderIndex = p.SenderIndex, PortIndex = p.PortIndex }).ToList();
            return portAddrList.Count;
        }

        public int GetFirstScanBoardInList(out ScanBoardRegionInfo scanBoard)
        {
            List<ScanBoardRegionInfo> boards = GetAllScanBoards();
            scanBoard = boards.OrderBy(s => s.SenderIndex).ThenBy(s => s.PortIndex).ThenBy(s => s.ConnectIndex).FirstOrDefault();
            return scanBoard == null ? -1 : boards.IndexOf(scanBoard);
        }

        public Size GetScreenSize()
        {
            List<ScanBoardRegionInfo> boards = GetAllScanBoards();
            if (boards.Count == 0)
            {
                return Size.Empty;
            }
            int left = boards.Min(s => s.X), top = boards.Min(s => s.Y);
            return new Size(boards.Max(s => s.X + s.Width) - left, boards.Max(s => s.Y + s.Height) - top);
        }

        public int GetScreenSenderAddrInfo(out List<ScreenSenderAddrInfo> senderAddrList)
        {
            senderAddrList = GetAllScanBoards().GroupBy(s => s.SenderIndex)
                .Select(g => g.OrderBy(s => s.Y).ThenBy(s => s.X).First())
                .Select(s => new ScreenSenderAddrInfo { SenderIndex = s.SenderIndex, PortIndex = s.PortIndex, X = s.X, Y = s.Y }).ToList();
            return senderAddrList.Count;
        }

        public List<ScanBoardRegionInfo> GetAreaScanBdList(Rectangle area)
        {
            return GetAllScanBoards().Where(s => area.IntersectsWith(new Rectangle(s.X, s.Y, s.Width, s.Height))).ToList();
        }

        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>A regular screen: a grid of receiving cards at an offset on the video source.</summary>
    [Serializable]
    public partial class StandardLEDDisplayInfo : LEDDisplayInfoBase
    {
        private ScanBoardRegionInfo[,] _grid = new ScanBoardRegionInfo[0, 0];

        public override LEDDisplyType Type
        {
            get { return LEDDisplyType.StandardType; }
        }

        public ushort X { get; set; }
        public ushort Y { get; set; }

        /// <summary>The cards row by row.</summary>
        public List<ScanBoardRegionInfo> ScannerRegionList
        {
            get { return GetAllScanBoards(); }
        }

        public ScanBoardRegionInfo this[int col, int row]
        {
            get { return _grid[col, row]; }
            set { _grid[col, row] = value; }
        }

        public void SetScreenSbColsAndRows(ushort cols, ushort rows)
        {
            _grid = new ScanBoardRegionInfo[cols, rows];
            for (int c = 0; c < cols; c++)
            {
                for (int r = 0; r < rows; r++)
                {
                    _grid[c, r] = new ScanBoardRegionInfo { ColIndexInScreen = c, RowIndexInScreen = r };
                }
            }
        }

        public override List<ScanBoardRegionInfo> GetAllScanBoards()
        {
            var list = new List<ScanBoardRegionInfo>();
            for (int r = 0; r < _grid.GetLength(1); r++)
            {
                for (int c = 0; c < _grid.GetLength(0); c++)
                {
                    if (_grid[c, r] != null)
                    {
                        list.Add(_grid[c, r]);
                    }
                }
            }
            return list;
        }

        public override object Clone()
        {
            var copy = (StandardLEDDisplayInfo)MemberwiseClone();
            copy._grid = new ScanBoardRegionInfo[_grid.GetLength(0), _grid.GetLength(1)];
            for (int c = 0; c < _grid.GetLength(0); c++)
            {
                for (int r = 0; r < _grid.GetLength(1); r++)
                {
                    copy._grid[c, r] = _grid[c, r] == null ? null : (ScanBoardRegionInfo)_grid[c, r].Clone();
                }
            }
            return copy;
        }
    }

    /// <summary>An irregular screen: a free list of receiving-card regions.</summary>
    [Serializable]
    public partial class ComplexLEDDisplayInfo : LEDDisplayInfoBase
    {
        public List<ScanBoardRegionInfo> ScanBoardRegionInfoList { get; set; }

        public ComplexLEDDisplayInfo()
        {
            ScanBoardRegionInfoList = new List<ScanBoardRegionInfo>();
        }

        public override LEDDisplyType Type
        {
            get { return LEDDisplyType.ComplexType; }
        }

        public override List<ScanBoardRegionInfo> GetAllScanBoards()
        {
            return ScanBoardRegionInfoList;
        }

        public override object Clone()
        {
            var copy = (ComplexLEDDisplayInfo)MemberwiseClone();
            copy.ScanBoardRegionInfoList = ScanBoardRegionInfoList.Select(s => (ScanBoardRegionInfo)s.Clone()).ToList();
            return copy;
        }
    }

    /// <summary>A screen given only by its size, driven by one sending-card port.</summary>
    [Serializable]
    public partial class SimpleLEDDisplayInfo : ComplexLEDDisplayInfo
    {
        public override LEDDisplyType Type
        {
            get { return LEDDisplyType.SimpleType; }
        }
    }
}
