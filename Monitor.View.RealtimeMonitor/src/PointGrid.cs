/*
 * Draws a grid of 10×10 colored dots lazily. InitRealScreenData wraps each point in a
 * onePointInitInfo with IsInit false and adds one fixed-size row or column per array row or
 * column, but creates no dots. ShowScreen later adds an ellipse only for undrawn cells inside the
 * requested rectangle and marks them, so repeated or overlapping rectangles never add a second
 * ellipse. Until InitRealScreenData has run, ShowScreen does nothing. GridDefinitionFactory
 * supplies the rows, columns and ellipses.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Monitor.View.RealtimeMonitor
{
    public class PointGrid : Grid
    {

        /// <summary>
        /// Has the same dimensions as the input array; each cell's IsInit flag records whether its
        /// ellipse has been added.
        /// </summary>
        private onePointInitInfo[,] _pointInitInfos;

        /// <summary>
        /// 背景色
        /// </summary>
        public PointGrid()
        {
            this.Background = Brushes.Black;
        }

        /// <summary>
        /// 绘制基础屏幕
        /// </summary>
        public void InitRealScreenData(onePointInfo[,] realPointInfos)
        {
            //生成初始化数据
            _pointInitInfos = GetonePointInitInfo(realPointInfos);


            // Each row and column is 10 units, so 300 rows by 400 columns gives a 3000 × 4000 grid
            // before any dot exists.
            int rowCount = realPointInfos.GetLength(0);
            int colCount = realPointInfos.GetLength(1);

            //生成需要的行列定义
            for (int i = 0; i < rowCount; i++)
            {
                this.RowDefinitions.Add(GridDefinitionFactory.GetRowDefinition());
            }
            for (int i = 0; i < colCount; i++)
            {
                this.ColumnDefinitions.Add(GridDefinitionFactory.GetColumnDefinitions());
            }
        }

        /// <summary>
        /// 生成初始化数据
        /// </summary>
        private onePointInitInfo[,] GetonePointInitInfo(onePointInfo[,] realPointInfos)
        {
            int rowCount = realPointInfos.GetLength(0);
            int colCount = realPointInfos.GetLength(1);

            onePointInitInfo[,] output = new onePointInitInfo[rowCount, colCount];

            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < colCount; j++)
                {
                    // Holds the caller's point object itself; its color is read only when
                    // ShowScreen draws the cell.
                    output[i, j] = new onePointInitInfo()
                    {
                        OnePoint = realPointInfos[i, j]
                    };
                }
            }

            return output;
        }

        /// <summary>
        /// 绘制屏幕
        /// </summary>
        public void ShowScreen(Rect initRect)
        {
            if (_pointInitInfos == null)
            {
                return;
            }

            int rowCount = _pointInitInfos.GetLength(0);
            int colCount = _pointInitInfos.GetLength(1);

            // Rect coordinates are in cells, rows on Y and columns on X, and both bounds are
            // truncated to int. For example, Y = 2.7 and Height = 3 visit rows 2 to 4, since the
            // loop runs while i < (int)5.7 = 5.
            for (int i = (int)initRect.Y; i < (int)(initRect.Y + initRect.Height); i++)
            {
                for (int j = (int)initRect.X; j < (int)(initRect.X + initRect.Width); j++)
                {
                    //可视区域内
                    if (i < rowCount && j < colCount && 0 <= i && 0 <= j)
                    {
                        //暂未初始化，则添加
                        if (!_pointInitInfos[i, j].IsInit)
                        {
                            var ellipse = GridDefinitionFactory.GetDefaultEllipse(_pointInitInfos[i, j].OnePoint.PointColors);
                            this.Children.Add(ellipse);
                            Grid.SetRow(ellipse, i);
                            Grid.SetColumn(ellipse, j);

                            // Later calls skip this cell, so scrolling back over it never adds
                            // another ellipse.
                            _pointInitInfos[i, j].IsInit = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pairs one point with whether its ellipse has already been added to the grid.
    /// </summary>
    public class onePointInitInfo
    {
        /// <summary>
        /// 当前一个点信息
        /// </summary>
        public onePointInfo OnePoint { get; set; }

        /// <summary>
        /// 是否初始化
        /// </summary>
        public bool IsInit { get; set; }
    }

    /// <summary>
    /// 单个点信息
    /// </summary>
    public class onePointInfo
    {
        /// <summary>
        /// 点的颜色
        /// </summary>
        public Color PointColors { get; set; }

        public onePointInfo()
        {
            PointColors = Colors.White;
        }
    }

    /// <summary>
    /// 自定义线工厂
    /// </summary>
    internal static class GridDefinitionFactory
    {

        /// <summary>
        /// 默认的行长度
        /// </summary>
        internal static RowDefinition GetRowDefinition()
        {
            // Setting min and max equal to the height pins each row at 10 units whatever space is
            // available.
            RowDefinition rowDefinition=new RowDefinition();

            rowDefinition.Height = new GridLength(10);
            rowDefinition.MinHeight = 10;
            rowDefinition.MaxHeight = 10;

            return rowDefinition;
        }

        /// <summary>
        /// 获取默认的列
        /// </summary>
        internal static ColumnDefinition GetColumnDefinitions()
        {
            ColumnDefinition rowDefinition = new ColumnDefinition();

            rowDefinition.Width = new GridLength(10);
            rowDefinition.MinWidth = 10;
            rowDefinition.MaxWidth = 10;

            return rowDefinition;
        }

        /// <summary>
        /// 获取默认点
        /// </summary>
        internal static Ellipse GetDefaultEllipse(Color colorType)
        {
            // The 10×10 size matches the row height and column width, so each dot fills its cell.
            Ellipse output = new Ellipse()
            {
                Fill=new SolidColorBrush(colorType),
                Height=10,
                Width=10 
            };
            return output;
        }
    }
}
