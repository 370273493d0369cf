/*
 * Loads the refresh configuration, shows the editor control for its refresh type, and writes the
 * edited values back on save. The three editor controls and their view models are created once and
 * kept in refreshDic. Assigning CurRefreshType swaps RefreshControl and copies the stored values
 * into the matching view model. Save runs FillConfig, which checks the input and copies view model
 * values into the same RefreshConfigModel, then hands that object to RefreshConfigConverter.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Monitor.View.Models.Configure;
using System.Windows;
using System.Windows.Controls;
using Monitor.View.Configure.UC_Config.Models;
using Monitor.View.Configure.UC_Config.Strategy;
using Monitor.View.Core;
using Monitor.View.Dialog;
using Monitor.View.Converter.Config;
using Monitor.BLL.Common;
using Monitor.View.TimeControl;

namespace Monitor.View.Configure.UC_Config
{
    public class UC_RefreshConfigPageViewModel: ConfigViewModelBase
    {
        /// <summary>
        /// Smallest cycle period in seconds that is accepted when hours and minutes are both 0.
        /// </summary>
        readonly int MinSecondOfRefresh  = 30;

        #region Property

        //刷新配置数据
        private RefreshConfigModel  refreshConfig;
		//配置刷新类型的UI
        private UserControl _refreshControl;

        public UserControl RefreshControl
        {
            get { return _refreshControl; }
            set { SetProperty(ref _refreshControl, value); }
        }

		//当前刷新类型
        private RefreshType  _curRefreshType;

        public RefreshType CurRefreshType
        {
            get { return _curRefreshType; }
            // Runs InitRefreshInfo on every assignment, even of the same value. Switching to a
            // type therefore reloads its editor from the stored configuration and replaces any
            // unsaved edits there. The null check skips this until RefreshData has loaded the
            // configuration.
            set
            {
                SetProperty(ref _curRefreshType, value);

                if (refreshConfig != null)
                {
                   InitRefreshInfo(value);
                }
            }
        }

        #endregion

		#region Construtor

		private RefreshConfigConverter configDataCovert = new RefreshConfigConverter();
		public UC_RefreshConfigPageViewModel()
        {
            // The dictionary must be filled first, because RefreshData assigns CurRefreshType and
            // its setter looks the control up in refreshDic.
            InitRereshDic();
            RefreshData();
        }

        #endregion


        #region Method

        /// <summary>
        /// Each type's control is bound to one long-lived view model, so a type's values persist
        /// while the page lives.
        /// </summary>
        Dictionary<RefreshType, UserControl> refreshDic = new Dictionary<RefreshType, UserControl>();
        UC_ManualRefreshViewMode manualRefreshViewModel = new UC_ManualRefreshViewMode();
        UC_CycleRefreshViewMode cycleRefreshViewModel = new UC_CycleRefreshViewMode();
        UC_TimingRefreshViewMode timingRefreshViewModel = new UC_TimingRefreshViewMode();
        /// <summary>
        /// 初始化字典
        /// </summary>
        private void InitRereshDic()
        {
            refreshDic.Add(RefreshType.MANUAL, new Strategy.UC_ManualRefresh(){DataContext = manualRefreshViewModel});
            refreshDic.Add(RefreshType.CYCLE, new Strategy.UC_CycleRefresh() { DataContext = cycleRefreshViewModel });
            refreshDic.Add(RefreshType.TIMING, new Strategy.UC_TimingRefresh(){DataContext = timingRefreshViewModel});
        }
        /// <summary>
        /// 保存屏体配置
        /// </summary>
        /// <param name="obj"></param>
        private bool Save(object obj)
        {
            // A failed check or a false result from SaveScreenConfig returns false, and the
            // success message appears only when both pass.
            if (FillConfig())
            {
                if (new RefreshConfigConverter().SaveScreenConfig(refreshConfig))
                {
                    NovaMessageBox.Show(ViewModelBase.GetResource("SaveSuccess"), DialogTypeEnum.OK);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取刷新数据
        /// </summary>
        private void RefreshData()
        {
            refreshConfig = configDataCovert.GetScreenConfig();
            CurRefreshType = refreshConfig.RefreshCategory;
        }

        /// <summary>
        /// 根据刷新类型初始化数据
        /// </summary>
        /// <param name="refreshType">刷新类型</param>
        private void InitRefreshInfo(RefreshType refreshType)
        {
            // Throws KeyNotFoundException for any RefreshType not added in InitRereshDic.
            // ErrorReadCount is one stored value shared by all three types.
            RefreshControl = refreshDic[refreshType];
            if (refreshType == RefreshType.MANUAL)
            {
                manualRefreshViewModel.RetryTimes = refreshConfig.ErrorReadCount;
            }
            else if(refreshType == RefreshType.CYCLE)
            {
                cycleRefreshViewModel.HourTime = refreshConfig.RefreshPeriodHour;
                cycleRefreshViewModel.MinTime = refreshConfig.RefreshPeriodMin;
                cycleRefreshViewModel.SecondTime = refreshConfig.RefreshPeriodSecond;
                cycleRefreshViewModel.RetryTimes = refreshConfig.ErrorReadCount;
            }
            else if (refreshType == RefreshType.TIMING)
            {
                timingRefreshViewModel.RetryTimes = refreshConfig.ErrorReadCount;
                // Builds a new collection from CycleConfigs, which must not be null here because
                // ConvertToOnDemandItems enumerates it.
                timingRefreshViewModel.TimeSetViewMode.RefreshOnDemandItems = ConvertToOnDemandItems(refreshConfig.CycleConfigs);
            }
        }
        /// <summary>
        /// 填充界面获取的数据到配置结构中
        /// </summary>
        /// <returns></returns>
        private bool FillConfig()
        {
            // With no loaded configuration there is nothing to fill, and true is returned.
            if (refreshConfig == null)
            {
                return true;
            }
            if (CurRefreshType == RefreshType.MANUAL)
            {
                refreshConfig.ErrorReadCount = manualRefreshViewModel.RetryTimes;
            }
            else if (CurRefreshType == RefreshType.CYCLE)
            {
                // Rejects a period under the minimum only when hours and minutes are both 0. So 0h
                // 0m 29s is refused, while 0h 0m 30s and 0h 1m 0s both pass.
                if ((cycleRefreshViewModel.HourTime == 0) && (cycleRefreshViewModel.MinTime == 0) && (cycleRefreshViewModel.SecondTime < MinSecondOfRefresh))
                {
                    NovaMessageBox.Show(string.Format(ViewModelBase.GetResource("RefreshPeroidShouldOvertop"), MinSecondOfRefresh), DialogTypeEnum.OK);
                    return false;
                }
                refreshConfig.RefreshPeriodHour = cycleRefreshViewModel.HourTime;
                refreshConfig.RefreshPeriodMin = cycleRefreshViewModel.MinTime;
                refreshConfig.RefreshPeriodSecond = cycleRefreshViewModel.SecondTime;
                refreshConfig.ErrorReadCount = cycleRefreshViewModel.RetryTimes;
            }
            else if (CurRefreshType == RefreshType.TIMING)
            {
                // The retry count is copied before the edit check, so it is already in
                // refreshConfig even when this method returns false.
                refreshConfig.ErrorReadCount = timingRefreshViewModel.RetryTimes;
                if (!timingRefreshViewModel.TimeSetViewMode.IsEdit())
                {
                    NovaMessageBox.Show(ViewModelBase.GetResource("ItemIsEdit"), DialogTypeEnum.OK);
                    return false;
                }
                var refreshOnList = timingRefreshViewModel.TimeSetViewMode.RefreshOnDemandItems;
                refreshConfig.CycleConfigs =ConvertToConfig(refreshOnList);

            }
            // Reached only after the checks pass, so a refused save leaves the stored refresh type
            // unchanged.
            refreshConfig.RefreshCategory = CurRefreshType;
            return true;
        }

        private ObservableCollection<RefreshOnDemandItem> ConvertToOnDemandItems(List<CycleConfig> cycleConfigs)
        {
            var items = new ObservableCollection<RefreshOnDemandItem>();
            foreach (var config in cycleConfigs)
            {
                RefreshOnDemandItem item = config.ToView();
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Keeps the item order, and a null collection yields null rather than an empty list.
        /// </summary>
        private List<CycleConfig> ConvertToConfig(ObservableCollection<RefreshOnDemandItem> refreshOnList)
        {
            if (refreshOnList == null)
            {
                return null;
            }
            List<CycleConfig> cycleConfigs = new List<CycleConfig>();
            for (int i = 0; i < refreshOnList.Count; i++)
            {
                var item  = refreshOnList[i];
                var cycleConfig = item.ToBll();
                cycleConfigs.Add(cycleConfig);
            }
            return cycleConfigs;
        }

        protected override bool SaveConfig(object o)
        {
            return Save(o);
        }

        protected override bool SaveAllConfig(object o)
        {
            // Saving across all screens is not offered for refresh settings, so callers get
            // NotSupportedException.
            throw new System.NotSupportedException();
        }

        protected override void SelectedScreenChanged()
        {

        }
        #endregion


    }

}
