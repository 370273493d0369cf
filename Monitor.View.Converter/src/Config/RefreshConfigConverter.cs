/*
 * Converts the system-wide monitoring period configuration to the page model and back. The period
 * is kept in seconds, split into hours, minutes and seconds on reading and recombined on saving.
 * The period type is cast between two enums by numeric value, so their values must line up. A null
 * cycle list is replaced by an empty one in both directions.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service;
using Monitor.View.Core;
using Monitor.View.Models.Configure;
using System.Collections.Generic;

namespace Monitor.View.Converter.Config
{
    /// <summary>
    /// 系统的刷新配置（监控周期）与刷新配置页面数据的转换；周期以秒存储，页面按时、分、秒编辑
    /// </summary>
    public class RefreshConfigConverter
    {
        private IScreenMonitorConfigGet screenConfigGet = ViewContext.IocContext.GetService<IScreenMonitorConfigGet>();

        public RefreshConfigModel GetScreenConfig()
        {
            // Minutes and seconds come from remainders: 3725 seconds shows as 1 hour, 2 minutes, 5
            // seconds.
            SystemMonitorPeriodConfig config = screenConfigGet.GetDefineScreenConfig();
            return new RefreshConfigModel
            {
                RefreshCategory = (RefreshType)config.PeriodType,
                RefreshPeriodHour = config.RefreshPeriod / 3600,
                RefreshPeriodMin = config.RefreshPeriod % 3600 / 60,
                RefreshPeriodSecond = config.RefreshPeriod % 60,
                ErrorReadCount = config.ErrorReadCount,
                CycleConfigs = config.CycleConfigs ?? new List<CycleConfig>()
            };
        }

        /// <summary>
        /// 保存刷新配置，监控的定时任务随之重建
        /// </summary>
        public bool SaveScreenConfig(RefreshConfigModel model)
        {
            if (model == null)
            {
                return false;
            }
            // The parts are summed without normalising, so 1 hour, 2 minutes, 5 seconds saves
            // 3725, and 0 minutes with 90 seconds saves 90.
            return screenConfigGet.SaveDefineScreenConfig(new SystemMonitorPeriodConfig
            {
                PeriodType = (MonitorPeriodType)model.RefreshCategory,
                RefreshPeriod = model.RefreshPeriodHour * 3600 + model.RefreshPeriodMin * 60 + model.RefreshPeriodSecond,
                ErrorReadCount = model.ErrorReadCount,
                CycleConfigs = model.CycleConfigs ?? new List<CycleConfig>()
            });
        }
    }
}
