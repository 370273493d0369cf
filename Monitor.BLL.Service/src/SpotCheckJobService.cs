/*
 * Keeps one shared instance that turns a spot-check configuration into a cycle job keyed by the
 * screen's SN, using the base class's AddJob and RemoveJob. ConfigCycle either adds a job that
 * carries the whole config in its job data, or removes the screen's job when no real cycle is set.
 * DeleteCycle and DeleteALLCycle only forward to the base removal calls.
 */
using Monitor.BLL.Service.CycleJobService;
using Monitor.BLL.Service.SpotCheak;

namespace Monitor.BLL.Service
{
    /// <summary>
    /// 巡更任务调度服务
    /// </summary>
    class SpotCheckJobService : CycleJobBaseService<CycleSpotCheak>
    {
        /// <summary>
        /// Created eagerly when the type is first used; the public constructor still allows further
        /// instances.
        /// </summary>
        private static SpotCheckJobService _service = new SpotCheckJobService();
        //返回服务单实例
        public static SpotCheckJobService Service
        {
            get { return _service; }
        }
        public SpotCheckJobService():base()
        {
        }
        /// <summary>
        /// 配置巡更任务
        /// </summary>
        /// <param name="config"></param>
        public void ConfigCycle(SpotCheckJobConfig config)
        {
            // A null config is ignored, so no job is added or removed.
            if (config == null)
            {
                return;
            }
            string code = config.CheckConfig.Screen.SN;
            // No cycles, or a single AnyTime cycle, leaves nothing to schedule, so any job already
            // kept under this SN is removed instead.
            if (config.CheckConfig.CycleConfigs == null || config.CheckConfig.CycleConfigs.Count == 0
                || (config.CheckConfig.CycleConfigs.Count == 1 && config.CheckConfig.CycleConfigs[0].Cycle == Common.PeriodType.AnyTime))
            {
                RemoveJob(code);
                return;
            }
            // The callback stores the config under the key "SpotCheckConfig" so that it travels in
            // the job's data.
            AddJob(code,config.CheckConfig.CycleConfigs, (jobDataMap) => {
                jobDataMap.Put("SpotCheckConfig", config);
            });
        }
        /// <summary>
        /// 删除指定屏体巡更任务
        /// </summary>
        /// <param name="screenSN"></param>
        public void DeleteCycle(string screenSN)
        {
            RemoveJob(screenSN);
        }
        /// <summary>
        /// 删除所有巡更任务
        /// </summary>
        public void DeleteALLCycle()
        {
            RemoveJobs();
        }
    }
}
