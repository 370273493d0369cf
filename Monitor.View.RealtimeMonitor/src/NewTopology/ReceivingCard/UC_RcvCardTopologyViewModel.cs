/*
 * Keeps the list of receiving-card view models, per-alarm-level counts through the base class's
 * UpdateNum and RefreshNumToUI, and which property colours the cards. The three properties are
 * work status, temperature and voltage. Turning a mode flag on sets the selected label, refreshes
 * the counts for that property, and reapplies visibility and colour to each card. ExceptOnly hides
 * cards at or below lowLevel. Cards added to the list are counted as they arrive, and
 * UpdateWithRcvCard updates an existing card by removing its old counts, refilling it, reapplying
 * the view and adding its counts back.
 */
using Monitor.BLL.Common;
using Monitor.View.Models;
using Monitor.View.RealtimeMonitor.NewTopology.Module;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Monitor.View.RealtimeMonitor.NewTopology.ReceivingCard
{
    public class UC_RcvCardTopologyViewModel: TopologyViewModel
    {
        public UC_RcvCardTopologyViewModel()
        {
            // Hooks the collection created by the field initializer, so cards added to it are
            // counted as they arrive.
            TopologyList.CollectionChanged += _topologyList_CollectionChanged;
        }

        private void _topologyList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions adjust the counts here; removals and resets leave them unchanged.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    UC_RcvRetangleViewModel model = item as UC_RcvRetangleViewModel;
                    if (model != null)
                    {
                        UpdateNumWithModel(model);
                    }
                }
            }
        }

        /// <summary>
        /// Each call adds one count, or removes one when remove is true, for each of the three
        /// properties whatever the current mode. It then pushes the counts to the UI.
        /// </summary>
        private void UpdateNumWithModel(UC_RcvRetangleViewModel model,bool remove=false)
        {
            UpdateNum(PropertyEnum.Rcv_Temperature, model.RecvTempAlarmLevel, remove);
            UpdateNum(PropertyEnum.Rcv_Volage, model.RecvVoltageAlarmLevel, remove);
            UpdateNum(PropertyEnum.Rcv_Workstatus, model.RecvWorkStatusAlarmLevel, remove);
            RefreshNumToUI();
        }
        
        ObservableCollection<UC_RcvRetangleViewModel> _topologyList = new ObservableCollection<UC_RcvRetangleViewModel>();
        /// <summary>
        /// 显示的拓扑图
        /// </summary>
        public ObservableCollection<UC_RcvRetangleViewModel> TopologyList
        {
            get { return _topologyList; }
            set { SetProperty(ref _topologyList, value, () => TopologyList); }
        }

        double _CanvasHeight;
        /// <summary>
        /// 画布的高度
        /// </summary>
        public double CanvasHeight
        {
            get { return _CanvasHeight; }
            set { SetProperty(ref _CanvasHeight, value, () => CanvasHeight); }
        }

        double _CanvasWidth;
        /// <summary>
        /// 画布的宽度
        /// </summary>
        public double CanvasWidth
        {
            get { return _CanvasWidth; }
            set { SetProperty(ref _CanvasWidth, value, () => CanvasWidth); }
        }

        bool _TemperatuerStatus;
        /// <summary>
        /// 是否按照温度状态展示
        /// </summary>
        public bool TemperatuerStatus
        {
            get { return _TemperatuerStatus; }
            set
            {
                SetProperty(ref _TemperatuerStatus, value, () => TemperatuerStatus);
                // Only turning the flag on acts; setting it false changes the stored value and
                // nothing else.
                if (value)
                {
                    SelectedRadioButtonText = base.GetResource("Temperatuer", "温度");
                    RefreshNumWithProp(PropertyEnum.Rcv_Temperature);
                    // ToList iterates over a snapshot of the list, not the live collection.
                    TopologyList.ToList().ForEach(r=>SetTopoVisiable(r,r.RecvTempAlarmLevel,ExceptOnly));
                }
            }
        }

        bool _ReceiveVoltageStatus;
        /// <summary>
        /// 是否按照接收卡电压状态展示
        /// </summary>
        public bool ReceiveVoltageStatus
        {
            get { return _ReceiveVoltageStatus; }
            set {
                SetProperty(ref _ReceiveVoltageStatus, value, () => ReceiveVoltageStatus);
                if (value)
                {
                    SelectedRadioButtonText = base.GetResource("Voltage", "电压");
                    RefreshNumWithProp(PropertyEnum.Rcv_Volage);
                    TopologyList.ToList().ForEach(r=>SetTopoVisiable(r,r.RecvVoltageAlarmLevel,ExceptOnly));
                }
            }
        }

        /// <summary>
        /// Checks temperature first, then voltage, and falls back to Rcv_Workstatus when neither is
        /// set.
        /// </summary>
        protected override PropertyEnum GetCurrentProp()
        {
            if (TemperatuerStatus)
            {
                return PropertyEnum.Rcv_Temperature;
            }
            else if (ReceiveVoltageStatus)
            {
                return PropertyEnum.Rcv_Volage;
            }
            else
            {
                return PropertyEnum.Rcv_Workstatus;
            }
        }


        /// <summary>
        /// Holds the backup toggle's state, while ShowBackupVisiable controls whether the toggle is
        /// shown at all and is set from configuration in Init.
        /// </summary>
        bool _ShowBackupStatus;
        /// <summary>
        /// 是否展示备份卡
        /// </summary>
        public bool ShowBackupStatus
        {
            get { return _ShowBackupStatus; }
            set { SetProperty(ref _ShowBackupStatus , value, () => ShowBackupStatus); }
        }


        public bool _showBackupVisiable;
        /// <summary>
        /// 备份卡控件是否可见
        /// </summary>
        public bool ShowBackupVisiable
        {
            get { return _showBackupVisiable; }
            set { SetProperty(ref _showBackupVisiable, value, () => ShowBackupVisiable); }
        }
        
        bool _rcvWorkStatus;
        public bool RcvWorkStatus
        {
            get { return _rcvWorkStatus; }
            set {
                SetProperty(ref _rcvWorkStatus, value, () => RcvWorkStatus);
                if (value)
                {
                    SelectedRadioButtonText = base.GetResource("WorkState", "工作状态");
                    RefreshNumWithProp(PropertyEnum.Rcv_Workstatus);

                    TopologyList.ToList().ForEach(r => SetTopoVisiable(r, r.RecvWorkStatusAlarmLevel, ExceptOnly));
                }
            }
        }

        bool _exceptOnly;
        /// <summary>
        /// 只看异常状态开关
        /// </summary>
        public bool ExceptOnly
        {
            get { return _exceptOnly; }
            set {
                SetProperty(ref _exceptOnly, value, () => ExceptOnly);
                // Checks work status before temperature here, while GetCurrentProp checks
                // temperature first. The two orders differ only when more than one mode flag is
                // true.
                if (RcvWorkStatus)
                {
                    TopologyList.ToList().ForEach(r=>SetTopoVisiable(r,r.RecvWorkStatusAlarmLevel,value));
                }
                else if (TemperatuerStatus)
                {
                    TopologyList.ToList().ForEach(r => SetTopoVisiable(r, r.RecvTempAlarmLevel, value));
                }
                else if (ReceiveVoltageStatus)
                {
                    TopologyList.ToList().ForEach(r => SetTopoVisiable(r, r.RecvVoltageAlarmLevel, value));
                }
            }
        }

        private void SetTopoVisiable(UC_RcvRetangleViewModel viewModel,AlarmConfig.AlarmLevel alarmLevel,bool except)
        {
            // Trace: with except true and level at or below lowLevel, the comparison is always
            // false in this branch, so the card is hidden and its colour reset to normal. A level
            // above lowLevel, or except false, keeps the card visible with its own level.
            if (except&& alarmLevel <= AlarmConfig.AlarmLevel.lowLevel)
            {
                viewModel.RcvVisiable = alarmLevel > AlarmConfig.AlarmLevel.lowLevel;
                viewModel.RcvAlarmLevel = AlarmConfig.AlarmLevel.normal;
                return;
            }
            else
            {
                viewModel.RcvVisiable = true;
                viewModel.RcvAlarmLevel = alarmLevel;
            }
           
        }
        bool _showTopologyLine;
        /// <summary>
        /// 是否显示接收卡连接
        /// </summary>
        public bool IsShowTopologyLine {
            get { return _showTopologyLine; }
            set { SetProperty(ref _showTopologyLine, value, () => IsShowTopologyLine); }
        }

        /// <summary>
        /// 按照接收卡信息更新
        /// </summary>
        /// <param name="rcvCard"></param>
        public void UpdateWithRcvCard(TopologyRcvCard rcvCard)
        {
            // Matches an existing card through the view model's Equal. When nothing matches, the
            // call does nothing, so new cards are not added here.
            var existedModle = TopologyList.FirstOrDefault(r => r.Equal(rcvCard));

            if (existedModle != null)
            {
                // Old counts must come out before FillRcvViewModel overwrites the alarm levels,
                // and new ones go in afterwards; any other order would leave the totals wrong.
                UpdateNumWithModel(existedModle,true);
                rcvCard.FillRcvViewModel(existedModle);
                // If no mode flag is set, the card is refilled but its view is not reapplied.
                if (RcvWorkStatus)
                {
                    existedModle.ToWorkStatusView(ExceptOnly);
                }
                else if (TemperatuerStatus)
                {
                    existedModle.ToTemperatureView(ExceptOnly);
                }
                else if (ReceiveVoltageStatus)
                {
                    existedModle.ToVoltageView(ExceptOnly);
                }
                UpdateNumWithModel(existedModle);

            }
        }

        internal void Init(double maxX, double maxY,MonitorConfig curMonitorConfig)
        {
            // The canvas size is taken only while it is still zero, so the first Init wins. For
            // example, Init(1920,1080) sets the size and a later Init(800,600) leaves it
            // unchanged.
            if (CanvasHeight == 0)
            {
                CanvasHeight = maxY;
            }

            if (CanvasWidth == 0)
            {
                CanvasWidth = maxX;
            }
            
            ShowBackupVisiable = curMonitorConfig.HasBackupRcvCard;
            // Both values are re-read on every call. Setting RcvWorkStatus to true runs its
            // setter's count refresh and visibility pass.
            RcvWorkStatus = curMonitorConfig.HasRcvWorkStatus;
        }

        /// <summary>
        /// Reapplies the current mode's view to every card using ExceptOnly, checking work status
        /// first. The argument is not used.
        /// </summary>
        protected override void CheckStatusChanged(object obj)
        {
            if (RcvWorkStatus)
            {
                TopologyList.ToList().ForEach(model => model.ToWorkStatusView(ExceptOnly));
            }
            else if(TemperatuerStatus)
            {
                TopologyList.ToList().ForEach(model => model.ToTemperatureView(ExceptOnly));
            }
            else if(ReceiveVoltageStatus)
            {
                TopologyList.ToList().ForEach(model => model.ToVoltageView(ExceptOnly));
            }
            
        }

    }
}
