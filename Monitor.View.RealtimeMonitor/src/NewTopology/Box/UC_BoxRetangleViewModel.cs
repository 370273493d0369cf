/*
 * Holds the display state of one box rectangle in the box topology: per-sensor readings and alarm
 * levels (power, backup power, fans, smoke, door, humidity, monitor card, temperature) plus the
 * properties the view binds to. The sensor values are plain properties filled from outside, for
 * example by rcvCard.FillBoxViewModel in the topology view model. They reach the screen only when
 * a To...View method copies the chosen sensor into BoxContent, BoxAlarmLevel, BoxContextList,
 * IsTxtView and VAlignment, which are set through SetProperty. Each To...View method returns this
 * and rewrites those shared display properties, so the last one called decides what the rectangle
 * shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using Monitor.BLL.Common;
using Monitor.View.Models;
using Monitor.View.RealtimeMonitor.Control;

namespace Monitor.View.RealtimeMonitor.NewTopology.Box
{
    public class UC_BoxRetangleViewModel : RetangleViewModel
    {
        #region 字段

        /// <summary>
        /// Starts at Gray and keeps that value until a To...View method assigns a level. The
        /// list-layout views force Normal here and leave per-line levels to the BoxContextList
        /// items.
        /// </summary>
        private AlarmConfig.AlarmLevel _boxAlarmLevel = AlarmConfig.AlarmLevel.Gray;
        public AlarmConfig.AlarmLevel BoxAlarmLevel
        {
            get
            {
                return _boxAlarmLevel;
            }
            set
            {
                SetProperty(ref _boxAlarmLevel, value, "BoxAlarmLevel");
            }
        }

        /// <summary>
        /// The sensor inputs from here down to BoxTempurature have internal setters and do not call
        /// SetProperty, so changing them alone raises no change notification. The view sees new
        /// values only after a To...View or RefreshToolTipText call.
        /// </summary>
        public string FansContext { get; internal set; }

        public AlarmConfig.AlarmLevel FansAlarm { get; internal set; }

        public string BoxBackPowerContext { get; internal set; }

        public AlarmConfig.AlarmLevel BoxBackPowerAlarm { get; internal set; }

        public string BoxPowerContext { get; internal set; }

        public AlarmConfig.AlarmLevel BoxPowerAlarm { get; internal set; }

        public AlarmConfig.AlarmLevel MonitorAlarm { get; internal set; }

        public AlarmConfig.AlarmLevel FanSpeedAlarm { get; internal set; }

        /// <summary>
        /// Each tuple is one display line: Item1 is the text and Item2 that line's alarm level.
        /// When this is null or empty, ToFanView falls back to FansContext and FansAlarm.
        /// </summary>
        public List<Tuple<string, AlarmConfig.AlarmLevel>> FanSpeed { get; internal set; }


        public AlarmConfig.AlarmLevel BoxHumidityAlarm { get; internal set; }

        public AlarmConfig.AlarmLevel BoxDoorAlarm { get; internal set; }

        public AlarmConfig.AlarmLevel SmogAlarm { get; internal set; }

        /// <summary>
        /// Uses the same tuple layout as FanSpeed; ToPowerBackupView reads this list and
        /// ToBoxPowerView reads BoxPower.
        /// </summary>
        public List<Tuple<string, AlarmConfig.AlarmLevel>> BoxBackupPower { get; internal set; }

        public List<Tuple<string, AlarmConfig.AlarmLevel>> BoxPower { get; internal set; }
        public AlarmConfig.AlarmLevel BoxTempuratureAlarm { get; internal set; }

        public string BoxTempurature { get; internal set; }

        private string _boxContent;
        public string BoxContent
        {
            get
            {
                return _boxContent;
            }
            set
            {
                SetProperty(ref _boxContent, value, "BoxContent");
            }
        }

        /// <summary>
        /// The To...View methods set this to true when they fill BoxContent and to false when they
        /// fill BoxContextList.
        /// </summary>
        private bool _isTxtView = false;
        public bool IsTxtView
        {
            get
            {
                return _isTxtView;
            }
            set
            {
                SetProperty(ref _isTxtView, value, "IsTxtView");
            }
        }

        /// <summary>
        /// Only the list branches of the To...View methods rebuild this collection; the text
        /// branches leave its earlier items in place.
        /// </summary>
        private ObservableCollection<UC_BoxContextViewModel> _boxContextList = new ObservableCollection<UC_BoxContextViewModel>();
        public ObservableCollection<UC_BoxContextViewModel> BoxContextList
        {
            get
            {
                return _boxContextList;
            }
            set
            {
                SetProperty(ref _boxContextList, value, "BoxContextList");
            }
        }


        private Visibility _boxToolTipVis = Visibility.Hidden;
        public Visibility BoxToolTipVis
        {
            get
            {
                return _boxToolTipVis;
            }
            set
            {
                SetProperty(ref _boxToolTipVis, value, "BoxToolTipVis");
            }
        }

        private string _smog;
        public string Smog
        {
            get
            {
                return _smog;
            }
            set
            {
                SetProperty(ref _smog, value, "Smog");
            }
        }

        private string _boxHumidity;
        public string BoxHumidity
        {
            get
            {
                return _boxHumidity;
            }
            set
            {
                SetProperty(ref _boxHumidity, value, "BoxHumidity");
            }
        }


        private string _BoxdoorStatus;
        public string BoxDoorStatus
        {
            get
            {
                return _BoxdoorStatus;
            }
            set
            {
                SetProperty(ref _BoxdoorStatus, value, "BoxDoorStatus");
            }
        }

        //监控卡工作状态
        private string _monitorWorkStatus;
        public string MonitorWorkStatus
        {
            get
            {
                return _monitorWorkStatus;
            }
            set
            {
                SetProperty(ref _monitorWorkStatus, value, "MonitorWorkStatus");
            }
        }

        /// <summary>
        /// Set to Top for list layouts and Center for single-text layouts, always together with
        /// IsTxtView.
        /// </summary>
        private VerticalAlignment vAlignment;
        public VerticalAlignment VAlignment
        {
            get
            {
                return vAlignment;
            }

            set
            {
                SetProperty(ref vAlignment, value, "VAlignment");
            }
        }

        private string _toopTipText;

        /// <summary>
        /// The text is built lazily on the first read while the backing field is null. Later reads
        /// return the cached text until RefreshToolTipText or the setter replaces it, so sensor
        /// values changed afterwards do not appear on their own.
        /// </summary>
        public string ToolTipText
        {
            get
            {
                if (_toopTipText == null)
                    _toopTipText = GetFormatToopTipText();
                return _toopTipText;
            }

            set
            {
                SetProperty(ref _toopTipText, value, "ToolTipText");
            }
        }


        #endregion

        #region 方法

        /// <summary>
        /// Override of the base-class hook; it rebuilds the tooltip from the current values and
        /// notifies the view through the setter.
        /// </summary>
        protected override void RefreshToolTipText()
        {
            ToolTipText = GetFormatToopTipText();
        }

        private string GetFormatToopTipText()
        {
            // Placeholders 0–19 are filled as follows. {0} is the position header. {1}–{10} are
            // five label/value pairs: sending card, Ethernet port, receiving card, start position
            // and on-load range. {11} is the description header. {12}–{19} are four label/value
            // pairs for humidity, monitor card, door and smoke. Power, backup power, fans and
            // temperature do not appear in the tooltip.
            return string.Format("{0}\r\n" +
"\r\n" +
"     {1} {2}\r\n" +
"     {3} {4}\r\n" +
"     {5} {6}\r\n" +
"     {7} {8}\r\n" +
"     {9} {10}\r\n" +
"\r\n" +
"{11}\r\n" +
"\r\n" +
"     {12} {13}\r\n" +
"     {14} {15}\r\n" +
"     {16} {17}\r\n" +
"     {18} {19}",
             GetResource("PositionInfo"), GetResource("SendingCard"), SenderIndex,
             GetResource("EthernetPort"), PortIndex,
             GetResource("ReceivingCard"), ConnectIndex,
             GetResource("StartPosition"), Position,
             GetResource("OnLoadRange"), OnLoadRange,
             GetResource("Description"),
             GetResource("Humidity"), BoxHumidity,
             GetResource("MonitorCard"), MonitorWorkStatus,
             GetResource("BoxsDoor"), BoxDoorStatus,
             GetResource("Smoke"), Smog);
        }

        /// <summary>
        /// 设置为箱体电源的属性
        /// </summary>
        /// <returns></returns>
        public UC_BoxRetangleViewModel ToBoxPowerView()
        {
            // First resets to list mode with an overall Normal level; the else branch overrides
            // both when there is no per-line data. Example: a BoxPower with two tuples gives two
            // list items, VAlignment Top and BoxAlarmLevel Normal. A null or empty BoxPower shows
            // BoxPowerContext centered, with BoxPowerAlarm as the level.
            this.IsTxtView = false;
            this.BoxAlarmLevel = AlarmConfig.AlarmLevel.Normal;
            if (this.BoxPower != null && this.BoxPower.Count > 0)
            {
                BoxContextList.Clear();
                foreach (var item in BoxPower)
                {
                    // This is assigned inside the loop, so it is set once per item, which gives
                    // the same Top result as setting it once.
                    this.VAlignment = VerticalAlignment.Top;
                    BoxContextList.Add(new UC_BoxContextViewModel()
                    {
                        Context = item.Item1.ToString(),
                        Alarm = item.Item2
                    });
                }
            }
            else
            {
                this.VAlignment = VerticalAlignment.Center;
                this.IsTxtView = true;
                this.BoxAlarmLevel = this.BoxPowerAlarm;
                this.BoxContent = this.BoxPowerContext;
            }
            return this;
        }
        /// <summary>
        /// 设置为箱体备份电源的属性
        /// </summary>
        /// <returns></returns>
        public UC_BoxRetangleViewModel ToPowerBackupView()
        {
            // Uses the same two-mode logic as ToBoxPowerView, reading BoxBackupPower for the list
            // and BoxBackPowerContext with BoxBackPowerAlarm for the fallback text.
            this.IsTxtView = false;
            this.BoxAlarmLevel = AlarmConfig.AlarmLevel.Normal;
            if (this.BoxBackupPower != null && this.BoxBackupPower.Count > 0)
            {
                this.VAlignment = VerticalAlignment.Top;
                BoxContextList.Clear();
                foreach (var item in BoxBackupPower)
                {
                    BoxContextList.Add(new UC_BoxContextViewModel()
                    {
                        Context = item.Item1.ToString(),
                        Alarm = item.Item2
                    });
                }
            }
            else
            {
                this.VAlignment = VerticalAlignment.Center;
                this.IsTxtView = true;
                this.BoxAlarmLevel = this.BoxBackPowerAlarm;
                this.BoxContent = this.BoxBackPowerContext;
            }
            return this;
        }
        /// <summary>
        /// 设置为烟雾传感器属性
        /// </summary>
        /// <returns></returns>
        public UC_BoxRetangleViewModel ToSmokeView()
        {
            // Smoke has no list form, so this method always uses the centered text layout, with
            // SmogAlarm as the level for the whole box.
            this.VAlignment = VerticalAlignment.Center;
            this.IsTxtView = true;
            this.BoxContent = this.Smog;
            this.BoxAlarmLevel = this.SmogAlarm;
            return this;
        }
        /// <summary>
        /// 设置为箱体门属性
        /// </summary>
        /// <returns></returns>
        public UC_BoxRetangleViewModel ToBoxDoorView()
        {
            // Door status has no list form either and follows the same text-only pattern as
            // ToSmokeView.
            this.VAlignment = VerticalAlignment.Center;
            this.IsTxtView = true;
            this.BoxContent = this.BoxDoorStatus;
            this.BoxAlarmLevel = this.BoxDoorAlarm;
            return this;
        }
        /// <summary>
        /// 设置为箱体湿度属性
        /// </summary>
        /// <returns></returns>
        public UC_BoxRetangleViewModel ToHumidityView()
        {
            // Humidity also shows as text only, using BoxHumidity and BoxHumidityAlarm.
            this.VAlignment = VerticalAlignment.Center;
            this.IsTxtView = true;
            this.BoxContent = this.BoxHumidity;
            this.BoxAlarmLevel = this.BoxHumidityAlarm;
            return this;
        }
        /// <summary>
        /// 设置为风扇属性
        /// </summary>
        /// <returns></returns>
        public UC_BoxRetangleViewModel ToFanView()
        {
            // Uses the same two-mode logic as ToBoxPowerView: one list line per FanSpeed tuple,
            // otherwise FansContext with FansAlarm. Example: a FanSpeed with one tuple yields one
            // list item and an overall Normal level.
            this.IsTxtView = false;
            this.BoxAlarmLevel = AlarmConfig.AlarmLevel.Normal;
            if (this.FanSpeed != null && this.FanSpeed.Count > 0)
            {
                this.VAlignment = VerticalAlignment.Top;
                BoxContextList.Clear();
                foreach (var item in FanSpeed)
                {
                    BoxContextList.Add(new UC_BoxContextViewModel()
                    {
                        Context = item.Item1.ToString(),
                        Alarm = item.Item2
                    });
                }
            }
            else
            {
                this.VAlignment = VerticalAlignment.Center;
                this.IsTxtView = true;
                this.BoxAlarmLevel = this.FansAlarm;
                this.BoxContent = this.FansContext;
            }
            return this;
        }
        /// <summary>
        /// 设置为监控卡属性
        /// </summary>
        /// <returns></returns>
        public UC_BoxRetangleViewModel ToMonitorView()
        {
            // Shows the monitor card work status as text. MonitorWorkStatus also feeds the
            // tooltip, but this method does not rebuild the tooltip.
            this.VAlignment = VerticalAlignment.Center;
            this.IsTxtView = true;
            this.BoxContent = this.MonitorWorkStatus;
            this.BoxAlarmLevel = this.MonitorAlarm;
            return this;
        }

        #endregion
    }
}
