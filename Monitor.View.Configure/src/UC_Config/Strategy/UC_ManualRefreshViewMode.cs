/*
 * Holds the single setting of manual refresh, the error retry count, raising change notices
 * through SetProperty.
 */
using Monitor.View.Core;

namespace Monitor.View.Configure.UC_Config.Strategy
{
    public class UC_ManualRefreshViewMode:ViewModelBase
    {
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
