/*
 * Holds the state of one clickable rectangle on the screen configuration layout: its placement and
 * size, the sender, port and connection indexes that locate a receiving card, a monitor count
 * entered as text, and display properties. RecHeight, RecWidth, MointorCount, RectangleColor and
 * GridThickness raise change notices through SetProperty, while the other properties are plain.
 * ToParameterAdvanceExtended packs the count and the card location into a ParameterAdvanceExtended
 * record.
 */
using static Monitor.BLL.Common.MonitorReadTypeConfig;
using Monitor.View.Core;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;

namespace Monitor.View.Configure.UC_Config.Models
{
    /// <summary>
    /// 屏体配置点击矩形框之后呈现的窗口物件
    /// </summary>
    public class RectangleItemViewModel : ViewModelBase
    {
        /// <summary>
        /// 上层物件的高度
        /// </summary>
        private int _recHeight;

        /// <summary>
        /// Raises a change notice through SetProperty, unlike the plain Height and Width properties
        /// further down.
        /// </summary>
        public int RecHeight
        {
            get => _recHeight;
            set => SetProperty(ref _recHeight, value);
        }
        /// <summary>
        /// 上层物件的宽度
        /// </summary>
        private int _recWidth;

        public int RecWidth
        {
            get => _recWidth;
            set => SetProperty(ref _recWidth, value);
        }

        /// <summary>
        /// 串口索引
        /// </summary>
        public string ComName { get; set; }

        /// <summary>
        /// 屏序号
        /// </summary>
        public int SenderIndex { get; set; }

        /// <summary>
        /// 端口号
        /// </summary>
        public int PortIndex { get; set; }

        /// <summary>
        /// 模块连接序号
        /// </summary>
        public int ConnectIndex { get; set; }

        /// <summary>
        /// 矩形框的高度
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// 矩形框宽度
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// 矩形框X坐标
        /// </summary>
        public int X { get; set; }

        /// <summary>
        /// 矩形框Y坐标
        /// </summary>
        public int Y { get; set; }

        /// <summary>
        /// 单选按钮选择数据改变的commond
        /// </summary>
        public ICommand SelcetCommand { get; set; }

        /// <summary>
        /// 单选按钮选择
        /// </summary>
        public ICommand SelcetCommandMouseEnter { get; set; }

        /// <summary>
        /// 选择整屏按钮
        /// </summary>
        public ICommand SelectAllCommand { get; set; }

        /// <summary>
        /// 监控数量
        /// </summary>
        private string _mointorCount = "0";

        /// <summary>
        /// Kept as text for binding, but ToParameterAdvanceExtended converts it with
        /// Convert.ToInt32, so it must hold a whole number in Int32 range or that call throws.
        /// </summary>
        public string MointorCount
        {
            get
            {
                return _mointorCount;
            }
            set
            {
                SetProperty(ref _mointorCount, value);
            }
        }

        /// <summary>
        /// 上层物件的颜色
        /// </summary>
        private Brush _rectangleColor;

        public Brush RectangleColor
        {
            get => _rectangleColor;
            set => SetProperty(ref _rectangleColor, value);
        }

        /// <summary>
        /// 线框粗细
        /// </summary>
        private System.Windows.Thickness _gridThickness;

        public System.Windows.Thickness GridThickness
        {
            get => _gridThickness;
            set => SetProperty(ref _gridThickness, value);
        }



        /// <summary>
        /// Builds a parameter record whose only value is the monitor count. Its ReceiveCardId joins
        /// SenderIndex, PortIndex and ConnectIndex with hyphens, so 1, 2 and 0 give "1-2-0".
        /// ComName and the rectangle geometry are not carried over.
        /// </summary>
        public ParameterAdvanceExtended ToParameterAdvanceExtended()
        {
            return new ParameterAdvanceExtended()
            {
                ParameterValues = new List<int>
                {
                    Convert.ToInt32(MointorCount),
                },
                ReceiveCardId = $"{SenderIndex.ToString()}-{PortIndex.ToString()}-{ConnectIndex.ToString()}"
            };
        }


        #region Constructor
        public RectangleItemViewModel()
        {

        }
        #endregion
    }
}
