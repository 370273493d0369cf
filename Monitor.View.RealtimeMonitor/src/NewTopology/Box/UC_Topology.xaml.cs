/*
 * Hosts the box topology control and its view model. The view model keeps the collection of box
 * rectangles, the canvas size, and a set of flags that choose which sensor every box displays.
 * Init takes sensor availability from a MonitorConfig and switches on the first available sensor.
 * When a flag setter turns true, it sets the selected label and calls RefreshNumWithProp, and
 * CheckStatusChanged applies the matching To...View to every box. Per-property alarm counts are
 * kept by UpdateNumWithModel: boxes add their levels when added to TopologyList, and
 * UpdateWithRcvCard subtracts a box's old levels, refills the box, re-applies the view and adds
 * the new levels.
 */
using Monitor.View.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Monitor.View.RealtimeMonitor.NewTopology.Box
{
    /// <summary>
    /// UC_BoxTopology.xaml 的交互逻辑
    /// </summary>
    public partial class UC_BoxTopology : System.Windows.Controls.UserControl
    {
        public UC_BoxTopology()
        {
            InitializeComponent();
        }
    }

    public class UC_BoxTopologyViewModel : TopologyViewModel
    {
        #region 字段

        /// <summary>
        /// CollectionChanged is subscribed on this initial instance in the constructor; a
        /// collection assigned later through the setter does not get that subscription.
        /// </summary>
        private ObservableCollection<UC_BoxRetangleViewModel> _topologyList = new ObservableCollection<UC_BoxRetangleViewModel>();
        public ObservableCollection<UC_BoxRetangleViewModel> TopologyList
        {
            get
            {
                return _topologyList;
            }
            set
            {
                SetProperty(ref _topologyList, value, "TopologyList");
            }
        }

        /// <summary>
        /// Zero means the size is not yet set; Init fills width and height only while they are
        /// still zero.
        /// </summary>
        private double _CanvasHeight;
        public double CanvasHeight
        {
            get
            {
                return _CanvasHeight;
            }
            set
            {
                SetProperty(ref _CanvasHeight, value, "CanvasHeight");
            }
        }
        private double _CanvasWidth;
        public double CanvasWidth
        {
            get
            {
                return _CanvasWidth;
            }
            set
            {
                SetProperty(ref _CanvasWidth, value, "CanvasWidth");
            }
        }


        #region 显示项目

        /// <summary>
        /// The selection flags (the *Status properties, BoxPowerBackup and BoxTempurature) are
        /// independent bools, and nothing here clears the others when one turns true. When several
        /// are true, the if/else order in CheckStatusChanged and UpdateWithRcvCard decides which
        /// one applies, and GetCurrentProp uses its own order.
        /// </summary>
        private bool _HumidityStatus;
        public bool HumidityStatus
        {
            get
            {
                return _HumidityStatus;
            }
            set
            {
                SetProperty(ref _HumidityStatus, value, "HumidityStatus");
                // Only a change to true does any work: the label is looked up by key through
                // GetResource and the counts are refreshed for this property. Setting the flag to
                // false just stores the value.
                if (value)
                {
                    SelectedRadioButtonText = base.GetResource("Humidity", "湿度");
                    RefreshNumWithProp(PropertyEnum.Box_HumidityStatus);
                }
            }
        }

        /// <summary>
        /// The *Visible flags mirror the MonitorConfig availability and are set only by Init in
        /// this class.
        /// </summary>
        private bool _humidityVisible;
        public bool HumidityVisible
        {
            get
            {
                return _humidityVisible;
            }
            set
            {
                SetProperty(ref _humidityVisible, value, "HumidityVisible");
            }
        }

        private bool _FansStatus;
        public bool FansStatus
        {
            get
            {
                return _FansStatus;
            }
            set
            {
                SetProperty(ref _FansStatus, value, "FansStatus");
                if (value)
                {
                    SelectedRadioButtonText = base.GetResource("Fans", "风扇");
                    RefreshNumWithProp(PropertyEnum.Box_FansStatus);
                }
            }
        }

        private bool _fanVisible;
        public bool FanVisible
        {
            get
            {
                return _fanVisible;
            }
            set
            {
                SetProperty(ref _fanVisible, value, "FanVisible");
            }
        }

        private bool _SmogStatus;
        public bool SmogStatus
        {
            get
            {
                return _SmogStatus;
            }
            set
            {
                SetProperty(ref _SmogStatus, value, "SmogStatus");
                if (value)
                {
                    SelectedRadioButtonText = base.GetResource("Smoke", "烟雾");
                    RefreshNumWithProp(PropertyEnum.Box_SmogStatus);
                }
            }
        }

        private bool _smokeVisible;
        public bool SmokeVisible
        {
            get
            {
                return _smokeVisible;
            }
            set
            {
                SetProperty(ref _smokeVisible, value, "SmokeVisible");
            }
        }

        private bool _BoxsDoorStatus;
        public bool BoxsDoorStatus
        {
            get
            {
                return _BoxsDoorStatus;
            }
            set
            {
                SetProperty(ref _BoxsDoorStatus, value, "BoxsDoorStatus");
                if (value)
                {
                    SelectedRadioButtonText = base.GetResource("BoxsDoor", "箱门");
                    RefreshNumWithProp(PropertyEnum.Box_DoorStatus);
                }
            }
        }

        private bool _boxDoorVisible;
        public bool BoxDoorVisible
        {
            get
            {
                return _boxDoorVisible;
            }
            set
            {
                SetProperty(ref _boxDoorVisible, value, "BoxDoorVisible");
            }
        }

        /// <summary>
        /// This public field backs BoxPowerStatus, and the notification name is BoxPowerStatus, so
        /// writing the field directly bypasses change notification.
        /// </summary>
        public bool _BoxVoltageStatus;
        public bool BoxPowerStatus
        {
            get
            {
                return this._BoxVoltageStatus;
            }
            set
            {
                SetProperty(ref _BoxVoltageStatus, value, "BoxPowerStatus");
                if (value)
                {
                    SelectedRadioButtonText = base.GetResource("Power", "供电");
                    RefreshNumWithProp(PropertyEnum.Box_PowerStatus);
                }
            }
        }

        private bool _boxPowerVisible;
        public bool BoxPowerVisible
        {
            get
            {
                return _boxPowerVisible;
            }
            set
            {
                SetProperty(ref _boxPowerVisible, value, "BoxPowerVisible");
            }
        }

        private bool _boxTempurature;
        /// <summary>
        /// Unlike the other selection flags, this setter neither updates the label nor refreshes
        /// counts, and there is no To...View for temperature. The flag only affects GetCurrentProp.
        /// </summary>
        public bool BoxTempurature
        {
            get
            {
                return _boxTempurature;
            }
            set
            {
                SetProperty(ref _boxTempurature, value, "BoxTempurature");
            }
        }

        private bool _boxTempuratureVisible;
        public bool BoxTempuretureVisible
        {
            get
            {
                return _boxTempuratureVisible;
            }
            set
            {
                SetProperty(ref _boxTempuratureVisible, value, "BoxTempuretureVisible");
            }
        }

        private bool _boxPowerBackup;
        public bool BoxPowerBackup
        {
            get
            {
                return _boxPowerBackup;
            }
            set
            {
                SetProperty(ref _boxPowerBackup, value, "BoxPowerBackup");
                if (value)
                {
                    SelectedRadioButtonText = base.GetResource("PowerBackup", "备份电源");
                    RefreshNumWithProp(PropertyEnum.Box_PowerBackup);
                }
            }
        }

        private bool _boxPowerBackupVisible;
        public bool BoxPowerBackupVisible
        {
            get
            {
                return _boxPowerBackupVisible;
            }
            set
            {
                SetProperty(ref _boxPowerBackupVisible, value, "BoxPowerBackupVisible");
            }
        }

        private bool _monitorStatus;
        public bool MonitorStatus
        {
            get
            {
                return _monitorStatus;
            }
            set
            {
                SetProperty(ref _monitorStatus, value, "MonitorStatus");
                if (value)
                {
                    SelectedRadioButtonText = base.GetResource("MonitorCard", "监控卡");
                    RefreshNumWithProp(PropertyEnum.Box_MonitorStatus);
                }
            }
        }

        private bool _monitorVisible;
        public bool MonitorVisible
        {
            get
            {
                return _monitorVisible;
            }
            set
            {
                SetProperty(ref _monitorVisible, value, "MonitorVisible");
            }
        }

        private bool isShowTopologyLine = false;
        public bool IsShowTopologyLine
        {
            get
            {
                return isShowTopologyLine;
            }
            set
            {
                SetProperty(ref isShowTopologyLine, value, "IsShowTopologyLine");
            }
        }
        #endregion
        #endregion

        #region 方法

        public UC_BoxTopologyViewModel()
        {
            // Subscribes so that every box added to the initial collection is counted immediately.
            _topologyList.CollectionChanged += _topologyList_CollectionChanged;
        }

        void _topologyList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add actions update the counts; removals, replacements and Clear pass through
            // without changing them.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    var vModel = item as UC_BoxRetangleViewModel;
                    if (vModel != null)
                        UpdateNumWithModel(vModel);
                }
            }
        }

        /// <summary>
        /// Example: a config with HasBoxPower and HasBoxBackupPower false but HasSmoke and
        /// HasBoxHumidity true sets SmokeVisible and HumidityVisible to true and turns on only
        /// SmogStatus. A config with no sensors turns on no selection flag.
        /// </summary>
        internal void Init(double maxX, double maxY, MonitorConfig curMonitorConfig)
        {
            if (CanvasHeight == 0)
                CanvasHeight = maxY;
            if (CanvasWidth == 0)
                CanvasWidth = maxX;


            BoxPowerVisible = curMonitorConfig.HasBoxPower;
            BoxPowerBackupVisible = curMonitorConfig.HasBoxBackupPower;
            SmokeVisible = curMonitorConfig.HasSmoke;
            BoxDoorVisible = curMonitorConfig.HasBoxDoorStatus;
            HumidityVisible = curMonitorConfig.HasBoxHumidity;
            FanVisible = curMonitorConfig.HasBoxFanSpeed;
            MonitorVisible = curMonitorConfig.HasMonitorCard;
            // Picks the first available sensor in the order power, backup power, smoke, door,
            // humidity, fans, monitor card, then returns so that no later flag is turned on.
            if (curMonitorConfig.HasBoxPower)
            {
                BoxPowerStatus = curMonitorConfig.HasBoxPower;
                return;
            }
            if (curMonitorConfig.HasBoxBackupPower)
            {
                BoxPowerBackup = curMonitorConfig.HasBoxBackupPower;
                return;
            }
            if (curMonitorConfig.HasSmoke)
            {
                SmogStatus = curMonitorConfig.HasSmoke;
                return;
            }
            if (curMonitorConfig.HasBoxDoorStatus)
            {
                BoxsDoorStatus = curMonitorConfig.HasBoxDoorStatus;
                return;
            }
            if (curMonitorConfig.HasBoxHumidity)
            {
                HumidityStatus = curMonitorConfig.HasBoxHumidity;
                return;
            }
            if (curMonitorConfig.HasBoxFanSpeed)
            {
                FansStatus = curMonitorConfig.HasBoxFanSpeed;
                return;
            }
            if (curMonitorConfig.HasMonitorCard)
            {
                MonitorStatus = curMonitorConfig.HasMonitorCard;
            }
        }

        /// <summary>
        /// Re-applies the selected view to every box. The if/else chain uses only the first true
        /// flag, in the order power, backup power, smoke, door, humidity, fans, monitor card. When
        /// no flag is true, the boxes keep their current display.
        /// </summary>
        protected override void CheckStatusChanged(object obj)
        {
            if (BoxPowerStatus)
            {
                // ToList produces a List copy, which provides ForEach; ObservableCollection has no
                // such method.
                TopologyList.ToList().ForEach(model => model.ToBoxPowerView());
            }
            else if (BoxPowerBackup)
            {
                TopologyList.ToList().ForEach(model => model.ToPowerBackupView());
            }
            else if (SmogStatus)
            {
                TopologyList.ToList().ForEach(model => model.ToSmokeView());
            }
            else if (BoxsDoorStatus)
            {
                TopologyList.ToList().ForEach(model => model.ToBoxDoorView());
            }
            else if (HumidityStatus)
            {
                TopologyList.ToList().ForEach(model => model.ToHumidityView());
            }
            else if (FansStatus)
            {
                TopologyList.ToList().ForEach(model => model.ToFanView());
            }
            else if (MonitorStatus)
            {
                TopologyList.ToList().ForEach(model => model.ToMonitorView());
            }
        }

        internal void UpdateWithRcvCard(TopologyRcvCard rcvCard)
        {
            // With the null-conditional, a null TopologyList and a card that matches no box
            // through Equal both end with nothing updated.
            var model = TopologyList?.FirstOrDefault((UC_BoxRetangleViewModel r) =>
            {
                return r.Equal(rcvCard);
            });

            if (model != null)
            {
                // The old alarm levels must be subtracted before FillBoxViewModel overwrites them.
                // The same property set is added back after refilling, so each box is counted once
                // per property.
                UpdateNumWithModel(model, remove: true);

                rcvCard.FillBoxViewModel(model);

                // Uses the same priority chain as CheckStatusChanged, applied to this one box so
                // that it matches the others.
                if (BoxPowerStatus)
                {
                    model.ToBoxPowerView();
                }
                else if (BoxPowerBackup)
                {
                    model.ToPowerBackupView();
                }
                else if (SmogStatus)
                {
                    model.ToSmokeView();
                }
                else if (BoxsDoorStatus)
                {
                    model.ToBoxDoorView();
                }
                else if (HumidityStatus)
                {
                    model.ToHumidityView();
                }
                else if (FansStatus)
                {
                    model.ToFanView();
                }
                else if (MonitorStatus)
                {
                    model.ToMonitorView();
                }
                UpdateNumWithModel(model);
            }
        }

        /// <summary>
        /// Passes all eight alarm levels, including temperature, to the base UpdateNum with the
        /// remove flag, then calls RefreshNumToUI once. As a result, one UpdateWithRcvCard call
        /// refreshes the UI twice.
        /// </summary>
        private void UpdateNumWithModel(UC_BoxRetangleViewModel model, bool remove = false)
        {
            UpdateNum(PropertyEnum.Box_DoorStatus, model.BoxDoorAlarm, remove);
            UpdateNum(PropertyEnum.Box_FansStatus, model.FansAlarm, remove);
            UpdateNum(PropertyEnum.Box_HumidityStatus, model.BoxHumidityAlarm, remove);
            UpdateNum(PropertyEnum.Box_MonitorStatus, model.MonitorAlarm, remove);
            UpdateNum(PropertyEnum.Box_PowerBackup, model.BoxBackPowerAlarm, remove);
            UpdateNum(PropertyEnum.Box_PowerStatus, model.BoxPowerAlarm, remove);
            UpdateNum(PropertyEnum.Box_SmogStatus, model.SmogAlarm, remove);
            UpdateNum(PropertyEnum.Box_Tempurature, model.BoxTempuratureAlarm, remove);

            RefreshNumToUI();
        }


        /// <summary>
        /// Temperature is checked first and is also the result when no flag is set. Fans come
        /// before humidity here, the reverse of CheckStatusChanged, which matters only when both
        /// are true.
        /// </summary>
        protected override PropertyEnum GetCurrentProp()
        {
            if (BoxTempurature)
                return PropertyEnum.Box_Tempurature;
            if (BoxPowerStatus)
                return PropertyEnum.Box_PowerStatus;

            if (BoxPowerBackup)
                return PropertyEnum.Box_PowerBackup;

            if (SmogStatus)
                return PropertyEnum.Box_SmogStatus;

            if (BoxsDoorStatus)
                return PropertyEnum.Box_DoorStatus;

            if (FansStatus)
                return PropertyEnum.Box_FansStatus;

            if (HumidityStatus)
                return PropertyEnum.Box_HumidityStatus;

            if (MonitorStatus)
                return PropertyEnum.Box_MonitorStatus;

            return PropertyEnum.Box_Tempurature;
        }

        #endregion
    }
}
