/*
 * Holds the cycle refresh settings edited in the view: a period split into hours, minutes and
 * seconds, and an error retry count, each raising change notices through SetProperty.
 */
using Monitor.View.Core;

namespace Monitor.View.Configure.UC_Config.Strategy
{
    public class UC_CycleRefreshViewMode:ViewModelBase
    {
        private int _hourTime;

        /// <summary>
        /// 刷新周期
        /// </summary>
        public  int HourTime
        {
            get => _hourTime;
            set => SetProperty(ref _hourTime, value);
        }
      
        private int _minTime;

        /// <summary>
        /// 刷新周期
        /// </summary>
        public int MinTime
        {
            get => _minTime;
            set => SetProperty(ref _minTime, value);
        }

        /// <summary>
        /// UC_RefreshConfigPageViewModel refuses to save when hours and minutes are both 0 and this
        /// value is below its 30-second minimum.
        /// </summary>
        private int _secondTime;

        /// <summary>
        /// 刷新周期
        /// </summary>
        public int SecondTime
        {
            get
            {
                return _secondTime;
            }
            set
            {
                SetProperty(ref _secondTime, value);
            }
        }

        /// <summary>
        /// 错误重试次数
        /// </summary>
        private int _retryTimes;

        public int RetryTimes
        {
            get=>_retryTimes;
            set => SetProperty(ref _retryTimes, value);
        }
    }
}
