/*
 * Drives the transfer topology view. It owns the list of card rectangles, the canvas size and the
 * switches for showing error boxes and only abnormal cards. It keeps the base TopologyViewModel's
 * alarm tallies in step with each card's ErrorRateAlarm. Cards added to the list are counted at
 * once. UpdateWithRcvCard later takes a card's old level out of the count, refills the card from
 * fresh data and counts its new level. While ErrorRateStatus is false, the tallies still change
 * but are not pushed to the UI.
 */
using Monitor.View.Models;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using static Monitor.BLL.Common.AlarmConfig;

namespace Monitor.View.RealtimeMonitor.NewTopology.Transfer
{
    public class UC_TransferTopologyViewModel:TopologyViewModel
    {
        private ObservableCollection<UC_TransferRectanleViewModel> _topologyList = new ObservableCollection<UC_TransferRectanleViewModel>();

        public UC_TransferTopologyViewModel()
        {
            // Only the collection created here is subscribed. Each added item is tallied with
            // remove false.
            _topologyList.CollectionChanged += _topologyList_CollectionChanged;
        }


        private void _topologyList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add) {
                // One Add can carry several items in NewItems; each is counted with its current
                // alarm level.
                foreach (var item in e.NewItems) {
                    if (item is UC_TransferRectanleViewModel model)
                        UpdateNumWithModel(model, false);
                }
            }
        }

        public ObservableCollection<UC_TransferRectanleViewModel> TopologyList {
            get => _topologyList;
            set => SetProperty(ref _topologyList, value);
        }

        private double _CanvasHeight;
        public double CanvasHeight {
            get => _CanvasHeight; 
            set => SetProperty(ref _CanvasHeight, value); 
        }
        private double _CanvasWidth;
        public double CanvasWidth {
            get => _CanvasWidth; 
            set => SetProperty(ref _CanvasWidth, value); 
        }

        private bool _ErrorRateStatus;
        /// <summary>
        /// 是否显示误码框
        /// </summary>
        public bool ErrorRateStatus {
            get => _ErrorRateStatus;
            set
            {
                // The new value is stored before the side effects run, so ShowExceptOnly, reached
                // through ExceptOnly further down, already reads the updated ErrorRateStatus.
                SetProperty(ref _ErrorRateStatus, value);
                ExceptOnlyEnable = value;// 显示误码框与否 决定 只显示异常的可用性
                ErrorCodeCheckboxChanged(value);
            }
        }

        // 不允许为了刷新numicon重复调用绑定setter
        private void ErrorCodeCheckboxChanged(bool value)
        {
            // Every card's box follows the checkbox directly, which overrides any earlier
            // except-only filtering.
            foreach (var item in _topologyList) {
                item.ErrorCodeVisiable = value;
            }
            
            if (value) {
                // The label and the counted property are switched together. The second argument is
                // the fallback text passed to GetResource.
                SelectedRadioButtonText = GetResource("ErrorRate", "误码率");

                RefreshNumWithProp(PropertyEnum.Tran_ErrorRate);
            }
            else
            {
                // Turning the boxes off also clears ExceptOnly. ShowExceptOnly(false) then changes
                // no card, because ErrorRateStatus is already false.
                ExceptOnly = false;
                SelectedRadioButtonText = string.Empty;

                RefreshNumWithProp(PropertyEnum.Null);
            }

        }

        private bool _ExceptOnly;
        /// <summary>
        /// 只显示异常设备
        /// </summary>
        public bool ExceptOnly {
            get => _ExceptOnly; 
            set { SetProperty(ref _ExceptOnly, value);
                ShowExceptOnly(value);
            }
        }

        private bool _exceptOnlyEnable;

        public bool ExceptOnlyEnable {
            get => _exceptOnlyEnable;
            set => SetProperty(ref _exceptOnlyEnable, value);
        }
    

        private void ShowExceptOnly(bool value)
        {
            if (value)
            {
                // ToList walks a copy of the collection. A card shows its box when its level is
                // greater than Normal in the enum order; Normal and anything ordered below it hide
                // the box.
                TopologyList.ToList()
                            .ForEach(item =>
                            {
                                // 正常不显示,其他状态都显示
                                if (item.ErrorRateAlarm > AlarmLevel.Normal)
                                    item.ErrorCodeVisiable = true;
                                else
                                    item.ErrorCodeVisiable = false;
                            });
            }
            else
            {
                TopologyList.ToList()
                          .ForEach(item =>
                          {
                              // When the boxes are switched off, nothing is changed here, so every
                              // card keeps the visibility it had.
                              if (ErrorRateStatus)
                              {
                                  item.ErrorCodeVisiable = true;
                              }
                          });
            }
        }
        private bool _showTopologyLine;
        public bool IsShowTopologyLine {
            get => _showTopologyLine; 
            set => SetProperty(ref _showTopologyLine, value);
        }

        internal void Init(double maxX, double maxY, MonitorConfig curMonitorConfig)
        {
            // Each dimension is taken only while it is still zero, so the first call sizes the
            // canvas and later calls keep that size.
            if (CanvasHeight == 0)
                CanvasHeight = maxY;
            if (CanvasWidth == 0)
                CanvasWidth = maxX;
            // Goes through the setter, so every card's visibility and the selected label follow
            // the monitor configuration.
            ErrorRateStatus = curMonitorConfig.HasRcvErrorRate;
        }
        internal void UpdateWithRcvCard(TopologyRcvCard rcvCard)
        {
            // Cards are matched by their Equal method. When no card matches, the update is
            // dropped.
            var model = TopologyList?.FirstOrDefault(r => r.Equal(rcvCard));
            if (model != null)
            {
                // The card's level from before the refill is passed with remove set. After the
                // refill, the new level is counted, so each card contributes once to the tallies.
                UpdateNumWithModel(model, true);
                model = rcvCard.FillTranViewModel(model);
                // This only turns the box on for a card that became abnormal. It never hides the
                // box of a card that has returned to Normal.
                if (model.ErrorRateAlarm > AlarmLevel.Normal &&
                    ErrorRateStatus)
                {
                    model.ErrorCodeVisiable = true;
                }
                UpdateNumWithModel(model);
            }
        }
  
        // num变化时判定
        private void UpdateNumWithModel(UC_TransferRectanleViewModel model,bool remove=false)
        {
            // The tally changes on every call. Pushing it to the UI is skipped while the boxes are
            // off.
            UpdateNum(PropertyEnum.Tran_ErrorRate, model.ErrorRateAlarm,remove);
            if (ErrorRateStatus)
            {
                // ErrorRateStatus为关闭状态的时候不要刷新，因为不显示误码率框
                RefreshNumToUI();
            }
        }

        protected override void CheckStatusChanged(object obj)
        {
        }

        /// <summary>
        /// This view always reports Tran_ErrorRate as its current property.
        /// </summary>
        protected override PropertyEnum GetCurrentProp()
        {
            return PropertyEnum.Tran_ErrorRate;
        }
    }
}
