/*
 * Hosts a PointGrid and feeds it the visible region as the user scrolls, so only dots that come
 * into view get created. InitRealScreenData records the point array's size and passes the array
 * on. The scroll handler converts offsets and viewport size from extent units into cells and asks
 * the grid to draw that rectangle.
 */
using System.Windows;
using System.Windows.Controls;

namespace Monitor.View.RealtimeMonitor
{
    public partial class UC_PointGridScreen : UserControl
    {

        private int _rows;

        private int _cols;

        public UC_PointGridScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 生成真实的屏幕图像的点
        /// </summary>
        public void InitRealScreenData(onePointInfo[,] realPointInfos)
        {
            // For null, _rows and _cols keep their previous values, which are zero at first.
            if (realPointInfos != null)
            {
                _rows = realPointInfos.GetLength(0);
                _cols = realPointInfos.GetLength(1);
            }

            this.PointGridScreen_Main.InitRealScreenData(realPointInfos);
        }

        /// <summary>
        /// 滚动条改变
        /// </summary>
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (e==null)
            {
                return;
            }

            //真实比例
            double xRate = _cols / e.ExtentWidth;
            double yRate = _rows / e.ExtentHeight;


            // With 400 columns over an extent width of 4000, xRate is 0.1. A horizontal offset of
            // 1500 then maps to column 150, and an 800-wide viewport covers 80 + 5 columns. The
            // extra 5 cells cover partly visible edges.
            Rect _rect = new Rect(e.HorizontalOffset * xRate, e.VerticalOffset * yRate, e.ViewportWidth * xRate + 5, e.ViewportHeight * yRate + 5);

            this.PointGridScreen_Main.ShowScreen(_rect);
        }


    }
}
