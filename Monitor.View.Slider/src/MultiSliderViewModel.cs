/*
 * Keeps the thumb values ordered inside Min..Max and derives from them the pixel positions of the
 * thumbs and the left edge and width of each colored segment, which the view binds to. Every
 * change passes through Limit, which clamps and rounds, and ends in Layout, which rewrites all
 * positions and spans and raises change notices for the three wrapper properties. Positions are
 * only ever computed from values.
 */
using Monitor.View.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;

namespace Monitor.View.Slider
{
    /// <summary>
    /// 多滑块：几个滑块把 Min 到 Max 的范围分成几段，每段一种颜色（颜色数 = 滑块数 + 1）。
    /// 滑块按顺序排列，不越过相邻滑块和范围，数值按小数位数取整。
    /// 改变 Min/Max 只重新布局，不改动滑块的值（切换温标时范围和滑块一起换算）。
    /// </summary>
    public class MultiSliderViewModel : ViewModelBase
    {
        private double _min;
        private double _max;
        private readonly int _decimals;

        /// <param name="height">控件高度</param>
        /// <param name="width">滑轨长度</param>
        /// <param name="min">最小值</param>
        /// <param name="max">最大值</param>
        /// <param name="decimals">小数位数</param>
        /// <param name="brushes">各段颜色</param>
        /// <param name="thumbPoints">各滑块的初值</param>
        public MultiSliderViewModel(double height, double width, double min, double max, int decimals, List<SolidColorBrush> brushes, double[] thumbPoints)
        {
            Height = height;
            Width = width;
            _min = min;
            _max = max;
            _decimals = decimals;
            // One thumb per initial point, with Index equal to its array slot; UpdateThumbPoints
            // then fills the values, so initial points are clamped and rounded like later edits.
            Thumbs = new ObservableCollection<SliderThumb>(thumbPoints.Select((point, i) => new SliderThumb { Index = i }));
            Segments = new ObservableCollection<SliderSegment>(brushes.Select(brush => new SliderSegment { Brush = brush }));
            UpdateThumbPoints(thumbPoints);
        }

        public double Height { get; }

        public double Width { get; }

        public ObservableCollection<SliderThumb> Thumbs { get; }

        public ObservableCollection<SliderSegment> Segments { get; }

        public double Min
        {
            get { return _min; }
            set
            {
                // SetProperty reports whether the value changed, so re-layout happens only on a
                // real change; e.g. when Max goes from 100 to 200 on a 400-wide track, a thumb at
                // 50 moves from 200 to 100 pixels.
                if (SetProperty(ref _min, value))
                {
                    Layout();
                }
            }
        }

        public double Max
        {
            get { return _max; }
            set
            {
                if (SetProperty(ref _max, value))
                {
                    Layout();
                }
            }
        }

        public double ThumbFirst
        {
            // The wrappers index Thumbs directly, so each assumes at least that many thumbs exist.
            get { return Thumbs[0].Value; }
            set { SetThumb(0, value); }
        }

        public double ThumbSecond
        {
            get { return Thumbs[1].Value; }
            set { SetThumb(1, value); }
        }

        public double ThumbThird
        {
            get { return Thumbs[2].Value; }
            set { SetThumb(2, value); }
        }

        /// <summary>
        /// 一次设置全部滑块（由小到大），每个滑块不小于前一个，且在范围内
        /// </summary>
        public void UpdateThumbPoints(double[] thumbPoints)
        {
            // low starts at Min and takes each stored value, so a point below its predecessor is
            // raised to it while the upper bound is Max: points {30, 10, 90} with range 0..80
            // become {30, 30, 80}. Surplus points are ignored, and thumbs without a point keep
            // their value.
            double low = Min;
            for (int i = 0; i < Thumbs.Count && i < thumbPoints.Length; i++)
            {
                low = Thumbs[i].Value = Limit(thumbPoints[i], low, Max);
            }
            Layout();
        }

        /// <summary>
        /// 设置一个滑块，限制在相邻滑块（或范围）之间
        /// </summary>
        public void SetThumb(int index, double value)
        {
            // Neighbouring thumbs bound the new value so thumbs never pass each other, with the
            // range ends at either side: thumbs {20, 50, 70} and SetThumb(1, 90) give 70.
            double low = index > 0 ? Thumbs[index - 1].Value : Min;
            double high = index < Thumbs.Count - 1 ? Thumbs[index + 1].Value : Max;
            Thumbs[index].Value = Limit(value, low, high);
            Layout();
        }

        /// <summary>
        /// 滑轨上的位置换算成数值
        /// </summary>
        public double PositionToValue(double position)
        {
            // Linear and unclamped: with Min 0, Max 100 and Width 400, position 150 maps to 37.5;
            // SetThumb does the clamping.
            return Min + position / Width * (Max - Min);
        }

        private double ValueToPosition(double value)
        {
            // An empty or inverted range puts every thumb at 0 instead of dividing by zero.
            return Max > Min ? (value - Min) / (Max - Min) * Width : 0;
        }

        private double Limit(double value, double low, double high)
        {
            // Clamps before rounding, and Math.Round rounds midpoints to even, so 0.125 with two
            // decimals becomes 0.12.
            return Math.Round(Math.Max(low, Math.Min(high, value)), _decimals);
        }

        private void Layout()
        {
            foreach (var thumb in Thumbs)
            {
                thumb.Position = ValueToPosition(thumb.Value);
            }
            for (int i = 0; i < Segments.Count; i++)
            {
                // With thumbs at 100 and 300 on a 400-wide track, the three segments span 0-100,
                // 100-300 and 300-400.
                double left = i > 0 && i <= Thumbs.Count ? Thumbs[i - 1].Position : 0;
                double right = i < Thumbs.Count ? Thumbs[i].Position : Width;
                Segments[i].Left = left;
                Segments[i].Width = Math.Max(0, right - left);
            }
            // Raised on every layout, including Min or Max changes, so bindings to the wrapper
            // properties refresh.
            OnPropertyChanged("ThumbFirst");
            OnPropertyChanged("ThumbSecond");
            OnPropertyChanged("ThumbThird");
        }
    }

    /// <summary>
    /// 一个滑块：数值及其在滑轨上的位置
    /// </summary>
    public class SliderThumb : ViewModelBase
    {
        /// <summary>
        /// Slot of the thumb in Thumbs; the drag handler passes it back to SetThumb to find the
        /// neighbours.
        /// </summary>
        public int Index { get; set; }

        private double _value;
        public double Value
        {
            get { return _value; }
            set { SetProperty(ref _value, value); }
        }

        private double _position;
        public double Position
        {
            get { return _position; }
            set { SetProperty(ref _position, value); }
        }
    }

    /// <summary>
    /// 滑轨的一段及其颜色
    /// </summary>
    public class SliderSegment : ViewModelBase
    {
        public SolidColorBrush Brush { get; set; }

        private double _left;
        public double Left
        {
            get { return _left; }
            set { SetProperty(ref _left, value); }
        }

        private double _width;
        public double Width
        {
            get { return _width; }
            set { SetProperty(ref _width, value); }
        }
    }
}
