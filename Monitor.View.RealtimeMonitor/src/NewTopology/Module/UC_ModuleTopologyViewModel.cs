/*
 * Drives a module topology view. It holds a list of module rectangle view models, a group of mode
 * flags (temperature, voltage, flexible cable, dead lamp, work time) and an ExceptOnly filter, and
 * re-renders the rectangles when these change. Init picks the model type and a starting mode from
 * the monitor configuration. Setting a mode flag to true pushes the matching alarm level into
 * every inner rectangle. Alarm counts go through the base UpdateNum: each added item is counted,
 * and UpdateWithRcvCard removes a card's old levels before refilling it and then adds the new
 * ones. CheckStatusChanged queues a redraw of all items on the UI dispatcher.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service;
using Monitor.View.Models;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Monitor.View.RealtimeMonitor.NewTopology.Module
{
    public class UC_ModuleTopologyViewModel : TopologyViewModel
    {
        /// <summary>
        /// The handler is attached to the collection created by the field initializer, which runs
        /// before this constructor body, so items added to that collection are counted as they
        /// arrive.
        /// </summary>
        public UC_ModuleTopologyViewModel()
        {
            _topologyList.CollectionChanged += _topologyList_CollectionChanged;
        }

        /// <summary>
        /// Only Add is handled, adding each new rectangle's levels to the counts. Remove, replace
        /// and reset actions change no counts here.
        /// </summary>
        private void _topologyList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var item in e.NewItems)
                    {
                        if (item is UC_ModuleRetangleViewModel model)
                        {
                            UpdateNumWithModel(model);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Passes the rectangle's flexible cable, dead lamp and default alarm levels to UpdateNum
        /// with the same remove flag. It refreshes the displayed numbers once, after all three
        /// updates.
        /// </summary>
        private void UpdateNumWithModel(UC_ModuleRetangleViewModel model, bool remove = false)
        {
            UpdateNum(PropertyEnum.Module_FlexibleCableStatus, model.FlatCableAlarmLevel, remove);
            UpdateNum(PropertyEnum.Module_LamptStatus, model.LamptStatusAlarm, remove);
            UpdateNum(PropertyEnum.Module_DefaultAlarm, model.DefaultAlarmLevel, remove);

            RefreshNumToUI();
        }

        /// <summary>
        /// Chosen in Init: MonitorCard when the configuration has a monitor card, SmartModel when
        /// it has modules but no card, and None otherwise. SetTopologyVisiable uses it to decide
        /// whether inner rectangles or the outer item level are updated.
        /// </summary>
        public enum ModelType
        {
            None,
            SmartModel,
            MonitorCard
        }
        private ObservableCollection<UC_ModuleRetangleViewModel> _topologyList = new ObservableCollection<UC_ModuleRetangleViewModel>();

        public ObservableCollection<UC_ModuleRetangleViewModel> TopologyList
        {
            get { return _topologyList; }
            set { SetProperty(ref _topologyList, value); }
        }

        private double _CanvasHeight;
        public double CanvasHeight
        {
            get { return _CanvasHeight; }
            set { SetProperty(ref _CanvasHeight, value); }
        }

        private double _CanvasWidth;
        public double CanvasWidth
        {
            get { return _CanvasWidth; }
            set { SetProperty(ref _CanvasWidth, value); }
        }

        /// <summary>
        /// Plain property with no change notification. In this class it is set only in Init.
        /// </summary>
        public UC_ModuleTopologyViewModel.ModelType UCModelType { get; set; }

        private bool _ModelTemperatuerStatus;
        public bool ModuleTemperatuerStatus
        {
            get { return _ModelTemperatuerStatus; }
            // Acts only when set to true. It selects temperature mode, refreshes the default-alarm
            // counts and sets each inner rectangle from its ModTempAlarm under the current
            // ExceptOnly filter. Setting it to false only stores the value, and the other mode
            // flags are not cleared here.
            set
            {
                SetProperty(ref _ModelTemperatuerStatus, value);
                if (value)
                {
                    SelectedRadioButtonText = base.GetResource("Module", "模组") + base.GetResource("Temperatuer", "温度");
                    // Temperature and voltage modes both show the default-alarm counts, which is
                    // also the fallback in GetCurrentProp.
                    RefreshNumWithProp(PropertyEnum.Module_DefaultAlarm);

                    // ToList takes a copy of each collection, so the ForEach loops walk a
                    // snapshot.
                    TopologyList.ToList().ForEach(r =>
                    {
                        r.ModuleCanvasVM.ModuleRectList.ToList().ForEach(p =>
                        {
                            SetContextVisiable(p, p.ModTempAlarm, ExceptOnly);
                        });
                    });

                    // Point inspection is turned off in temperature, voltage and work-time modes
                    // and turned on in flexible cable and dead lamp modes.
                    IsPointInspectEnable = false;
                }
            }
        }

        private bool _moduleVoltageStatusVisible;
        public bool ModuleVoltageStatusVisible
        {
            get { return _moduleVoltageStatusVisible; }
            set { SetProperty(ref _moduleVoltageStatusVisible, value); }
        }

        private bool _ModuleVoltageStatus;
        public bool ModuleVoltageStatus
        {
            get { return _ModuleVoltageStatus; }
            // Follows the same pattern as the temperature setter but reads each rectangle's
            // ModVoltageAlarm.
            set
            {
                SetProperty(ref _ModuleVoltageStatus, value);
                if (value)
                {
                    SelectedRadioButtonText = base.GetResource("Module", "模组") + base.GetResource("Voltage", "电压");
                    RefreshNumWithProp(PropertyEnum.Module_DefaultAlarm);

                    TopologyList.ToList().ForEach(r =>
                    {
                        r.ModuleCanvasVM.ModuleRectList.ToList().ForEach(p =>
                        {
                            SetContextVisiable(p, p.ModVoltageAlarm, ExceptOnly);
                        });
                    });

                    IsPointInspectEnable = false;
                }
            }
        }

        private bool _FlexibleCableStatus;
        public bool FlexibleCableStatus
        {
            get { return _FlexibleCableStatus; }
            // Reads ModWindingAlarm for the inner rectangles but refreshes the
            // Module_FlexibleCableStatus counts. It also enables point inspection.
            set
            {
                SetProperty(ref _FlexibleCableStatus, value);
                if (value)
                {
                    SelectedRadioButtonText = base.GetResource("FlexibleCable", "排线");
                    RefreshNumWithProp(PropertyEnum.Module_FlexibleCableStatus);

                    TopologyList.ToList().ForEach(r =>
                    {
                        r.ModuleCanvasVM.ModuleRectList.ToList().ForEach(p =>
                        {
                            SetContextVisiable(p, p.ModWindingAlarm, ExceptOnly);
                        });
                    });

                    IsPointInspectEnable = true;
                }
            }
        }

        private bool _LampStatus;
        public bool LamptStatus
        {
            get { return _LampStatus; }
            // Reads LamptStatusAlarm and refreshes the dead lamp counts. Like flexible cable mode,
            // it enables point inspection.
            set
            {
                SetProperty(ref _LampStatus, value);
                if (value)
                {
                    SelectedRadioButtonText = base.GetResource("DeadLamp", "死灯");
                    RefreshNumWithProp(PropertyEnum.Module_LamptStatus);

                    TopologyList.ToList().ForEach(r =>
                    {
                        r.ModuleCanvasVM.ModuleRectList.ToList().ForEach(p =>
                        {
                            SetContextVisiable(p, p.LamptStatusAlarm, ExceptOnly);
                        });
                    });
                    IsPointInspectEnable = true;
                }
            }
        }

        private bool _modWorkTime;
        public bool ModWorkTime
        {
            get { return _modWorkTime; }
            // Refreshes no counts. Because false is passed to SetContextVisiable, every rectangle
            // gets SmartModelExcept true whatever ModTempAlarm holds, so ExceptOnly has no effect
            // in this mode.
            set
            {
                SetProperty(ref _modWorkTime, value);
                if (value)
                {
                    //当用户点击工作时间按钮，展示模组工作时间按钮
                    SelectedRadioButtonText = base.GetResource("ModWorkTime", "工作时间");

                    TopologyList.ToList().ForEach(r =>
                    {
                        r.ModuleCanvasVM.ModuleRectList.ToList().ForEach(p =>
                        {
                            SetContextVisiable(p, p.ModTempAlarm, false);
                        });
                    });
                    IsPointInspectEnable = false;
                }
            }
        }

        private bool _flexibleCableStatusVisible;

        public bool FlexibleCableStatusVisible
        {
            get { return _flexibleCableStatusVisible; }
            set { SetProperty(ref _flexibleCableStatusVisible, value); }
        }

        private bool _moduleTemperatuerStatusVisible;

        public bool ModuleTemperatuerStatusVisible
        {
            get { return _moduleTemperatuerStatusVisible; }
            set { SetProperty(ref _moduleTemperatuerStatusVisible, value); }
        }

        private bool _modWorkTimeVisible;

        public bool ModWorkTimeVisible
        {
            get { return _modWorkTimeVisible; }
            set { SetProperty(ref _modWorkTimeVisible, value); }
        }

        private bool _ExceptOnly;
        public bool ExceptOnly
        {
            get { return _ExceptOnly; }
            // Changing the filter reapplies it to every topology item through SetTopologyVisiable,
            // under whichever mode flag is currently true.
            set
            {
                SetProperty(ref _ExceptOnly, value);

                TopologyList.ToList().ForEach(r =>
                {
                    SetTopologyVisiable(r, value);
                });
            }
        }

        /// <summary>
        /// For SmartModel, the first true flag in the order temperature, voltage, flexible cable,
        /// dead lamp, work time chooses the level fed to the inner rectangles, and the returns skip
        /// the rest. For the other model types only flexible cable or dead lamp is handled, and
        /// these set the outer TopologyAlarmLevel instead.
        /// </summary>
        private void SetTopologyVisiable(UC_ModuleRetangleViewModel viewModel, bool value)
        {
            if (UCModelType == ModelType.SmartModel)
            {
                if (ModuleTemperatuerStatus)
                {
                    viewModel.ModuleCanvasVM.ModuleRectList.ToList().ForEach(p =>
                    {
                        SetContextVisiable(p, p.ModTempAlarm, value);
                    });
                    return;
                }

                if (ModuleVoltageStatus)
                {
                    viewModel.ModuleCanvasVM.ModuleRectList.ToList().ForEach(p =>
                    {
                        SetContextVisiable(p, p.ModVoltageAlarm, value);
                    });
                    return;
                }

                if (FlexibleCableStatus)
                {
                    viewModel.ModuleCanvasVM.ModuleRectList.ToList().ForEach(p =>
                    {
                        SetContextVisiable(p, p.ModWindingAlarm, value);
                    });
                    return;
                }

                if (LamptStatus)
                {
                    viewModel.ModuleCanvasVM.ModuleRectList.ToList().ForEach(p =>
                    {
                        SetContextVisiable(p, p.LamptStatusAlarm, value);
                    });
                    return;
                }

                if (ModWorkTime)
                {
                    viewModel.ModuleCanvasVM.ModuleRectList.ToList().ForEach(p =>
                    {
                        SetContextVisiable(p, AlarmConfig.AlarmLevel.Normal, false);
                    });
                    return;
                }
            }
            else if (FlexibleCableStatus)
            {
                // With the filter on, a level above Alarm is kept and anything up to and including
                // Alarm becomes Normal. With the filter off, the raw level is copied. For example,
                // a FlatCableAlarmLevel of Alarm shows Normal when filtering and Alarm when not.
                if (value)
                {
                    if (viewModel.FlatCableAlarmLevel > AlarmConfig.AlarmLevel.Alarm)
                        viewModel.TopologyAlarmLevel = viewModel.FlatCableAlarmLevel;
                    else
                        viewModel.TopologyAlarmLevel = AlarmConfig.AlarmLevel.Normal;
                }
                else
                    viewModel.TopologyAlarmLevel = viewModel.FlatCableAlarmLevel;
            }
            else if (LamptStatus)
            {
                // Applies the same rule to the dead lamp level.
                if (value)
                {
                    if (viewModel.LamptStatusAlarm > AlarmConfig.AlarmLevel.Alarm)
                        viewModel.TopologyAlarmLevel = viewModel.LamptStatusAlarm;
                    else
                        viewModel.TopologyAlarmLevel = AlarmConfig.AlarmLevel.Normal;
                }
                else
                    viewModel.TopologyAlarmLevel = viewModel.LamptStatusAlarm;
            }
        }

        /// <summary>
        /// SmartModelExcept ends up false only when filtering is on and the level is not above
        /// Alarm. For example, value true with modAlarm Alarm gives false, while the same level
        /// with value false gives true.
        /// </summary>
        private void SetContextVisiable(UC_ModuleRectViewModel smartModel, AlarmConfig.AlarmLevel modAlarm, bool value)
        {
            if (value)
            {
                if (modAlarm > AlarmConfig.AlarmLevel.Alarm)
                    smartModel.SmartModelExcept = true;
                else
                    smartModel.SmartModelExcept = false;
            }
            else
            {
                smartModel.SmartModelExcept = true;
            }
        }

        /// <summary>
        /// 是否显示拓扑图连接线
        /// </summary>
        private bool _showTopologyLine;
        /// <summary>
        /// Only stored and notified; nothing in this class reads it.
        /// </summary>
        public bool IsShowTopologyLine
        {
            get { return _showTopologyLine; }
            set
            {
                SetProperty(ref _showTopologyLine, value);
            }
        }

        private bool isPointInspectEnable;
        /// <summary>
        /// 点检是否可用
        /// </summary>
        public bool IsPointInspectEnable
        {
            get
            {
                return isPointInspectEnable;
            }
            set
            {
                SetProperty(ref isPointInspectEnable, value);
            }
        }

        /// <summary>
        /// Each canvas dimension is taken only while it is still zero, so later calls keep the
        /// first size. Switching a mode on here runs that mode's setter, which updates any
        /// rectangles already in TopologyList.
        /// </summary>
        internal void Init(double maxX, double maxY, MonitorConfig curMonitorConfig)
        {
            if (CanvasHeight == 0)
                CanvasHeight = maxY;

            if (CanvasWidth == 0)
                CanvasWidth = maxX;

            // With a monitor card, the temperature, voltage and work-time options are hidden.
            // Flexible cable is the default when module winding exists, otherwise dead lamp.
            if (curMonitorConfig.HasMonitorCard)
            {
                UCModelType = ModelType.MonitorCard;
                ModuleVoltageStatusVisible = false;
                FlexibleCableStatusVisible = curMonitorConfig.HasModWinding;
                ModuleTemperatuerStatusVisible = false;
                ModWorkTimeVisible = false;

                if (curMonitorConfig.HasModWinding)
                    FlexibleCableStatus = true;
                else
                    LamptStatus = true;
            }
            else if (curMonitorConfig.HasModule)
            {
                UCModelType = ModelType.SmartModel;
                ModuleTemperatuerStatusVisible = curMonitorConfig.HasModTempurature;
                ModuleVoltageStatusVisible = curMonitorConfig.HasModVoltage;
                FlexibleCableStatusVisible = curMonitorConfig.HasModWinding;
                ModWorkTimeVisible = curMonitorConfig.HasModWorkTime;
                // The first feature present, in the order temperature, voltage, winding, work
                // time, becomes the active mode. If none is present, no mode flag is set.
                if (curMonitorConfig.HasModTempurature)
                    ModuleTemperatuerStatus = curMonitorConfig.HasModTempurature;
                else if (curMonitorConfig.HasModVoltage)
                    ModuleVoltageStatus = curMonitorConfig.HasModVoltage;
                else if (curMonitorConfig.HasModWinding)
                    FlexibleCableStatus = curMonitorConfig.HasModWinding;
                else if (curMonitorConfig.HasModWorkTime)
                    ModWorkTime = curMonitorConfig.HasModWorkTime;
            }
            else
            {
                // With neither a card nor modules, every option is hidden and dead lamp mode is
                // switched on.
                UCModelType = ModelType.None;

                //其他
                ModuleVoltageStatusVisible = false;
                ModuleTemperatuerStatusVisible = false;
                ModWorkTimeVisible = false;
                FlexibleCableStatusVisible = false;

                LamptStatus = true;
            }
        }

        internal void UpdateWithRcvCard(TopologyRcvCard rcvCard, double slideValue)
        {
            // Finds the existing item that Equal matches to the card. When none matches, or the
            // list is null, nothing happens and no item is added.
            var old = TopologyList?.FirstOrDefault(r => r.Equal(rcvCard));

            if (old is UC_ModuleRetangleViewModel model)
            {
                // The remove call runs before FillModuleViewModel overwrites the levels, so it
                // sees the values as they were before this update. The second call then counts the
                // refreshed values.
                UpdateNumWithModel(model, true);

                rcvCard.FillModuleViewModel(model).FillSmartModule(slideValue);
                // Redraws the item in the current mode before its counts are added back.
                UpdateRactangleView(model);

                UpdateNumWithModel(model);
            }
        }

        protected override PropertyEnum GetCurrentProp()
        {
            // Flexible cable is checked before dead lamp. Temperature, voltage and work time all
            // fall through to the default-alarm property.
            if (FlexibleCableStatus)
                return PropertyEnum.Module_FlexibleCableStatus;
            else if (LamptStatus)
                return PropertyEnum.Module_LamptStatus;
            else
                return PropertyEnum.Module_DefaultAlarm;
        }

        /// <summary>
        /// 当点击下面的模组智能配置参数单选框的时候,执行以下代码
        /// </summary>
        /// <param name="model"></param>
        internal void UpdateRactangleView(UC_ModuleRetangleViewModel model)
        {
            // Applies only the first true flag, in the order temperature, voltage, flexible cable,
            // work time, dead lamp. The work-time view takes no ExceptOnly argument.
            if (ModuleTemperatuerStatus)
            {
                model.ToTemperatureView(UCModelType, ExceptOnly);
            }
            else if (ModuleVoltageStatus)
            {
                model.ToVoltageView(UCModelType, ExceptOnly);
            }
            else if (FlexibleCableStatus)
            {
                model.ToFlexibleCableView(UCModelType, ExceptOnly);
            }
            else if (ModWorkTime)
            {
                model.ToModWorkTimeView(UCModelType);
            }
            else if (LamptStatus)
            {
                model.ToLamptView(UCModelType, ExceptOnly);
            }
        }

        protected override void CheckStatusChanged(object obj)
        {
            // The obj argument is not used. InvokeAsync queues the redraw on the application
            // dispatcher and does not wait for it. The redraw then applies the same priority chain
            // as UpdateRactangleView to every item.
            System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
            {

                if (ModuleTemperatuerStatus)
                {
                    TopologyList.ToList().ForEach(model =>
                    {
                        model.ToTemperatureView(UCModelType, ExceptOnly);
                    });
                }
                else if (ModuleVoltageStatus)
                {
                    TopologyList.ToList().ForEach(model =>
                    {
                        model.ToVoltageView(UCModelType, ExceptOnly);
                    });
                }
                else if (FlexibleCableStatus)
                {
                    TopologyList.ToList().ForEach(model =>
                    {
                        model.ToFlexibleCableView(UCModelType, ExceptOnly);
                    });
                }
                else if (ModWorkTime)
                {
                    TopologyList.ToList().ForEach(model =>
                    {
                        model.ToModWorkTimeView(UCModelType);
                    });
                }
                else if (LamptStatus)
                {
                    TopologyList.ToList().ForEach(model =>
                    {
                        model.ToLamptView(UCModelType, ExceptOnly);
                    });
                }
            });
        }
    }

}
