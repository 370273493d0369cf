/*
 * Keeps the scheduled spot-check jobs in line with the config. On each change event from the
 * provider, it deletes every spot-check cycle and schedules one job per config. Every job shares
 * the same notifier, and each config is announced through it. No jobs exist until the first change
 * event, because neither constructor schedules anything. Dispose deletes all cycles.
 * IsSupportSpotCheak checks a single screen with a short-lived service.
 */
using System;
using System.Collections.Generic;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Trigger;
namespace Monitor.BLL.Service.SpotCheak
{
    /// <summary>
    /// 抽检引擎
    /// </summary>
    public class SpotCheakEngine:IDisposable
    {
        #region 成员
        /// <summary>
        /// 当前有效的配置
        /// </summary>
        ISpotCheakConfigProvider _provider;
        ISpotCheakNotify _notify;
        #endregion

        #region 构造
        public SpotCheakEngine()
        {
            _provider = SystemConfigProviderService.Service.GetProvider("SpotCheakConfig") as ISpotCheakConfigProvider;
            // Resolves the concrete SpotCheakMessageNotify type from the container; the same
            // instance is given to every job.
            _notify = Ioc.Ioc.Get<SpotCheakMessageNotify>();

           _provider.OnScreenMonitorConfigChanged += _provider_OnScreenMonitorConfigChanged;
        }
        public SpotCheakEngine(ISpotCheakConfigProvider provider, ISpotCheakNotify notify)
        {
            _provider = provider;
            _notify = notify;

            _provider.OnScreenMonitorConfigChanged += _provider_OnScreenMonitorConfigChanged;
        }

        private void _provider_OnScreenMonitorConfigChanged(object sender, SpotCheckConfigChangeEventArgs e)
        {
            
            // Reads the configs from the provider again instead of using e.SpotConfigs.
            var configs = _provider.GetConfigs();
            InitCycleSpotCheak(configs);
        }
        /// <summary>
        /// 初始化循环抽检
        /// </summary>
        /// <param name="configs"></param>
        void InitCycleSpotCheak(List<SpotCheckConfig> configs)
        {
            // Deleting every cycle first removes jobs for configs that are gone. Example: three
            // configs reduced to two leave exactly two jobs, and a null or empty list leaves none.
            SpotCheckJobService.Service.DeleteALLCycle();
            if (configs!=null && configs.Count>0)
            {
                foreach (var config in configs)
                {
                    SpotCheckJobConfig jobconfig = new SpotCheckJobConfig()
                    {
                        CheckConfig=config,
                         Notify=_notify,
                    };
                    SpotCheckJobService.Service.ConfigCycle(jobconfig);
                    // Each config is announced right after its job has been configured.
                    _notify.NotifySpotCheakConfigMessage(config);
                }
            }
        }
        #endregion

        #region 操作
        /// <summary>
        /// 是否支持抽检
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public bool IsSupportSpotCheak( ScreenAddress address)
        {
            // Uses a new service on each call, separate from the ones the scheduled jobs own.
            var spotCheak = new BaseService.ScreenSpotCheakService();
            spotCheak.InitCheak(address);
            return spotCheak.IsSupportSpotCheak();
        }
        #endregion
        public void Dispose()
        {
         
            SpotCheckJobService.Service.DeleteALLCycle();
        }
    }
}
