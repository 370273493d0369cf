/*
 * Lets the user drag a borderless window and rubber-band select rectangles inside a scroll viewer.
 * A left press in the viewer records the start point and scroll offset, and puts a zero-size blue
 * rectangle on the canvas. Mouse moves resize that rectangle. The release hit-tests it against the
 * view model's RectItems, passes the matches to SelectThem and clears the canvas. The drawing
 * flag, start point and offset are shared by these handlers, so a press must come before the moves
 * and the release.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
namespace Monitor.View.Configure.BasicsControls
{
    /// <summary>
    /// UC_AdvanceSetting.xaml 的交互逻辑
    /// </summary>
    public partial class UC_AdvanceSetting : Window
    {
        public UC_AdvanceSetting()
        {
            InitializeComponent();
        }
        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //左击
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // DragMove only works while the left button is down, which is why the button state
                // is checked first; it moves the whole window with the border.
                DragMove();
            }
        }
        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #region 框选功能

        //标记框选起点坐标
        Point start = new Point();
        //框选状态
        bool drawing = false;
        //框选起点时的滚动偏移
        Vector offset = new Vector();

        /// <summary>
        /// 滚动容器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScrollViewer_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Capturing the source keeps move and release events coming here even when the pointer
            // leaves the element during the drag.
            InitDraw(sender, e);
            ((UIElement)e.Source).CaptureMouse();
        }

        private void StackPanel_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            EndDraw(sender, e);
            ((UIElement)e.Source).ReleaseMouseCapture();
        }

        /// <summary>
        /// 拖拽事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScrollViewer_MouseMove(object sender, MouseEventArgs e)
        {
            var win = (ScrollViewer)sender;
            if (e.LeftButton == MouseButtonState.Pressed && drawing)
            {
                // Assumes the selection rectangle is the canvas's first child, as InitDraw adds
                // it. Negative sizes are clamped to zero, so dragging left or up from the start
                // shows no box.
                var rect = this.canvas.Children[0] as System.Windows.Shapes.Rectangle;
                double newWidth = e.GetPosition(win).X - start.X;
                double newHeight = e.GetPosition(win).Y - start.Y;
                rect.Width = newWidth > 0 ? newWidth : 0;
                rect.Height = newHeight > 0 ? newHeight : 0;
            }
        }

        /// <summary>
        /// 初始化画笔
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InitDraw(object sender, MouseEventArgs e)
        {
            var win = sender as ScrollViewer;
            if (drawing == false)
            {
                drawing = true;
                // The start point is in viewer coordinates; the scroll offset at the press is kept
                // so EndDraw can convert the start point to content coordinates.
                start = e.GetPosition(win);
                offset = new Vector(win.HorizontalOffset, win.VerticalOffset);
            }
            canvas.Children.Add(new System.Windows.Shapes.Rectangle
            {
                Width = 0,
                Height = 0,
                Margin = new Thickness(0, 0, 0, 0),
                Stroke = Brushes.Blue,
                StrokeThickness = 2
            });

            Canvas.SetLeft(canvas.Children[0], start.X);
            // Top is the press Y minus the viewer's ActualHeight; for example, a press at Y=50 in
            // a viewer 400 high gives Top=-350 in canvas coordinates.
            Canvas.SetTop(canvas.Children[0], start.Y - win.ActualHeight);
        }

        /// <summary>
        /// 结束框选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EndDraw(object sender, MouseEventArgs e)
        {
            if (drawing)
            {
                var rect = canvas.Children[0] as System.Windows.Shapes.Rectangle;
                double width = rect.Width;
                double height = rect.Height;
                var p = this.DataContext as UC_AdvanceSettingViewMode;
                // Selection runs in content coordinates, where an item spans X*Pct to
                // X*Pct+RecWidth to match the scaled layout. With Pct=0.5, X=100 and RecWidth=40,
                // the item covers 50..90, so a box from 70 to 120 overlaps it. A zero-size box
                // still selects any item whose span contains the start point. This step requires
                // DataContext to be the view model.
                p.SelectThem(p.RectItems.Where(item =>
                decide(item.X * p.Pct, item.X * p.Pct + item.RecWidth, start.X + offset.X, start.X + offset.X + width) &&
                decide(item.Y * p.Pct, item.Y * p.Pct + item.RecHeight, start.Y + offset.Y, start.Y + offset.Y + height)));
                drawing = false;
                start = new Point();
                // Resetting the flag and clearing the canvas lets the next press start a fresh box
                // at child index 0.
                canvas.Children.Clear();
            }
        }
        #endregion

        #region  前后端比较
        /// <summary>
        /// 这里的s1和e1代表一个矩形在某一坐标轴上的起止位置。
        /// s2和e2代表另一个矩形在同一坐标轴上的起止位置。
        /// 如果这两段区间有相交的部分，那么这个函数返回的结果将是true。反之，这个函数会返回false。
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="e1"></param>
        /// <param name="s2"></param>
        /// <param name="e2"></param>
        /// <returns></returns>
        internal static bool decide(double s1, double e1, double s2, double e2)
        {
            // Both intervals are treated as closed, so touching ends count: decide(50,80,80,120)
            // is true. The first two clauses catch either end of the first interval falling inside
            // the second; the third catches the second interval lying wholly inside the first.
            if ((s1 >= s2 && s1 <= e2) || (e1 >= s2 && e1 <= e2) || (s1 <= s2 && e1 >= e2)) { return true; }
            return false;
        }
        #endregion
    }
}
