/*
 * Groups a time-setting view model and a retry count as bindable properties, and each setter goes
 * through SetProperty.
 */
using Monitor.View.Core;
using Monitor.View.TimeControl;

namespace Monitor.View.Configure.UC_Config
{
    #region Refresh
    public class UC_TimingRefreshViewMode : ViewModelBase
    {
        /// <summary>
        /// Created when the object is built, so TimeSetViewMode is never null before a binding
        /// reads it.
        /// </summary>
        private UC_TimeSetViewMode _timeSetViewMode = new UC_TimeSetViewMode();

        public UC_TimeSetViewMode TimeSetViewMode { get => _timeSetViewMode; set => SetProperty(ref _timeSetViewMode, value); }

        private int _retryTimes;

        public int RetryTimes { get => _retryTimes; set => SetProperty(ref _retryTimes, value); }
    }


    #endregion
}
