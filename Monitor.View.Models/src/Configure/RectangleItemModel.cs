/*
 * Layout and style of one box rectangle in the advanced settings grid, keyed by port name and by
 * sender, port and connection index, together with its monitor count.
 */
using System.Windows;
using System.Windows.Media;

namespace Monitor.View.Models.Configure
{
    /// <summary>
    /// 高级设置中一个箱体矩形及其监控数量
    /// </summary>
    public class RectangleItemModel
    {
        public string ComName { get; set; }
        public int SenderIndex { get; set; }
        public int PortIndex { get; set; }
        public int ConnectIndex { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>
        /// RecWidth and RecHeight are stored separately from Width and Height, and nothing here
        /// links the two pairs.
        /// </summary>
        public int RecWidth { get; set; }
        public int RecHeight { get; set; }
        public int MointorCount { get; set; }
        public Brush RectangleColor { get; set; }
        public Thickness GridThickness { get; set; }
    }
}
