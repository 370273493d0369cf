/*
 * Holds the state for the advanced-setting window: the rectangles to draw, the current selection,
 * a zoom percentage and a count to apply. DarwRect fills RectItems from screen topology and sets
 * the title and MaxValue by monitor type. The window's box selection calls SelectThem, which
 * recolours items and tracks them in SelectedItems. The set command writes Num into each selected
 * item's MointorCount, and the recovery command resets every item to "0". Moving the slider
 * rescales every item and updates Pct, which the window reads for hit testing.
 */
using Monitor.BLL.Common;
using Monitor.View.Configure.UC_Config.Models;
using Monitor.View.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;

namespace Monitor.View.Configure.BasicsControls
{
    public class UC_AdvanceSettingViewMode : ViewModelBase
    {
        private ObservableCollection<RectangleItemViewModel> _rectItems = new ObservableCollection<RectangleItemViewModel>();
        /// <summary>
        /// 矩形收集
        /// </summary>
        public ObservableCollection<RectangleItemViewModel> RectItems { get => _rectItems; set => SetProperty(ref _rectItems, value); }
        /// <summary>
        /// Starts at 100, so Pct starts at 1 and items are drawn at their own size.
        /// </summary>
        private double _sliderValue = 100;
        private int _num;
        public int Num { get => _num; set => SetProperty(ref _num, value); }
        /// <summary>
        /// This is a public field, not a notifying property; SelectThem and SelectedAll keep it
        /// free of duplicates by checking Contains before adding.
        /// </summary>
        public List<RectangleItemViewModel> SelectedItems = new List<RectangleItemViewModel>();
        /// <summary>
        /// 窗口title
        /// </summary>
        private string _windowTitle;
        public string WindowTitle { get => _windowTitle; set => SetProperty(ref _windowTitle, value); }
        public UC_AdvanceSettingViewMode()
        {
        }
        /// <summary>
        /// 滑动条值（0-100）
        /// </summary>
        public double SliderValue
        {
            get => _sliderValue;
            set
            {
                // Rescaling runs only on an actual change, so setting the same value again does
                // not reposition items.
                if (_sliderValue != value)
                {
                    SetProperty(ref _sliderValue, value);
                    OnSliderValuesChanged(value);
                }
            }
        }
        private System.Windows.Media.Brush _defaultColor = Brushes.AliceBlue;
        private System.Windows.Media.Brush _selectColor = Brushes.LemonChiffon;

        private int _maxValue;

        public int MaxValue { get => _maxValue; set => SetProperty(ref _maxValue, value); }

        private ScreenAddress _screenAddress;

        /// <summary>
        /// Scale factor equal to SliderValue divided by 100. EndDraw multiplies item X and Y by it
        /// so that hit testing matches what is drawn.
        /// </summary>
        public double Pct { get; private set; } = 1;
        #region 按钮事件
        public ICommand SelectAllCommand
        {
            get
            {
                // Each get builds a new command; DarwRect hands this command to every rectangle
                // item it creates.
                return new RelayCommand<Object>(SelectedAll, (arg) => true);
            }
        }
        public ICommand SetCommand
        {
            get
            {
                return new RelayCommand<Object>(Set, (arg) => true);
            }
        }
        public ICommand RecoveryAllCommand
        {
            get
            {
                return new RelayCommand<Object>(RecoveryAllSetting, (arg) => true);
            }
        }
        private void Set(Object obj)
        {
            // Num is stored as text: with Num 3, each selected item gets "3". An empty selection
            // changes nothing.
            SelectedItems?.ForEach(item => 
            { 
                item.MointorCount = Num.ToString(); 
            });
        }
        private void RecoveryAllSetting(Object obj)
        {
            RectItems.ToList().ForEach(item =>
            {
                item.MointorCount = "0";
            });
        }
        #endregion
        /// <summary>
        /// Adds each item not yet selected without clearing first, so it extends any existing
        /// selection.
        /// </summary>
        private void SelectedAll(Object o)
        {
            if (RectItems != null)
            {
                //变色
                foreach (var item in RectItems)
                {
                    if (!SelectedItems.Contains(item))
                    {
                        //改变选择的框框颜色
                        item.RectangleColor = _selectColor;
                        SelectedItems.Add(item);
                    }
                }
            }
        }
        public void DarwRect(List<SystemScreenTopology> topologys, ScreenAddress screenAddress, SystemMonitorType type, List<RectangleItemViewModel> items)
        {
            // Title and MaxValue are set before any items are added. New items are appended to
            // RectItems rather than replacing it, and a null topology list adds nothing.
            _screenAddress = screenAddress;
            SetUIData(type);
            topologys?.ForEach(item =>
             {
                 RectItems.Add(item.ToRectangleItem(SelectAllCommand, items));
             });
        }
        public void SelectThem(IEnumerable<RectangleItemViewModel> selectedItems)
        {
            // Holding Ctrl keeps the earlier selection and adds to it. Otherwise the prior items
            // go back to the default colour and the list is emptied first.
            if (SelectedItems != null && !CtrlPressed())
            {
                //先还原已选择的矩形
                SelectedItems.ForEach(item =>
                {
                    item.RectangleColor = _defaultColor;
                });
                SelectedItems.Clear();
            }
            //变色
            foreach (var item in selectedItems)
            {
                if (!SelectedItems.Contains(item))
                {
                    //改变选择的框框颜色
                    item.RectangleColor = _selectColor;
                    SelectedItems.Add(item);
                }
            }
        }
        /// <summary>
        /// Types not listed here leave the title and MaxValue as they were.
        /// </summary>
        private void SetUIData(SystemMonitorType type)
        {
            switch (type)
            {
                case SystemMonitorType.MonitorCard:
                    WindowTitle = ViewModelBase.GetResource("MonitorAdvanceSetting") + "-" + ViewModelBase.GetResource("MonitorCard");
                    MaxValue = 1;
                    break;
                case SystemMonitorType.Fan:
                    WindowTitle = ViewModelBase.GetResource("MonitorAdvanceSetting") + "-" + ViewModelBase.GetResource("Fans");
                    MaxValue = 4;
                    break;
                case SystemMonitorType.PowerSupply:
                    WindowTitle = ViewModelBase.GetResource("MonitorAdvanceSetting") + "-" + ViewModelBase.GetResource("PowerSupply");
                    MaxValue = 8;
                    break;
                case SystemMonitorType.MultiPowerSupply:
                    WindowTitle = ViewModelBase.GetResource("MonitorAdvanceSetting") + "-" + ViewModelBase.GetResource("MultipPowerBackup");
                    MaxValue = 8;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 滚动条值变化时的事件处理
        /// </summary>
        /// <param name="sliderValue"></param>
        private void OnSliderValuesChanged(double sliderValue)
        {
            lock (this)
            {
                // Example: slider 50 gives Pct 0.5, so an item 101 wide at X 40 gets RecWidth 50
                // and a left margin of 20. Convert.ToInt32 rounds the 50.5 tie to even.
                Pct = sliderValue / 100;
                foreach (var item in RectItems)
                {
                    item.RecHeight = Convert.ToInt32(item.Height * Pct);
                    item.RecWidth = Convert.ToInt32(item.Width * Pct);
                    item.GridThickness = new System.Windows.Thickness(item.X * Pct, item.Y * Pct, 0, 0);
                }
            }
        }
        private bool CtrlPressed()
        {
            return (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
        }
    }
}
