/*
 * Generic base for services that give each screen serial one Quartz job of type T, fired by one
 * cron trigger per CycleConfig. A single scheduler is created lazily on the first AddJob and
 * shared by all screens of the instance, and a table maps screen serial to job key. AddJob,
 * RemoveJob and RemoveJobs all run under one lock, so their table and scheduler changes do not
 * interleave.
 */
using Monitor.BLL.Service.Cycle;
using Quartz;
using Quartz.Impl;
using System;
using System.Collections.Generic;
using Monitor.BLL.Common;
using Monitor.BLL.Service.CycleEngine;

namespace Monitor.BLL.Service.CycleJobService
{
    public class CycleJobBaseService<T> where T : CycleJob
    {
        IScheduler _spotScheduler;
        Dictionary<string, JobKey> _spotJobTable = new Dictionary<string, JobKey>();
        private readonly object JobObj = new object();

        public CycleJobBaseService()
        {

        }

        /// <summary>
        /// Screens with no entry are ignored; the delete task is not waited on, so removal may
        /// complete after the lock is released.
        /// </summary>
        protected void RemoveJob(string screenSN)
        {
            lock (JobObj)
            {
                // 先关闭重复循环
                if (_spotJobTable.ContainsKey(screenSN) && _spotJobTable[screenSN] != null)
                {
                    if (_spotScheduler != null)
                    {
                        _spotScheduler.DeleteJob(_spotJobTable[screenSN]);
                    }
                    _spotJobTable.Remove(screenSN);
                }
            }
        }

        protected void RemoveJobs()
        {
            lock (JobObj)
            {
                foreach (var item in _spotJobTable)
                {
                    if (item.Value != null && item.Value != null)
                    {
                        if (_spotScheduler != null)
                        {
                            _spotScheduler.DeleteJob(item.Value);
                        }
                    }
                }
                _spotJobTable.Clear();
            }
        }

        /// <summary>
        /// Null or empty configs return before any change, leaving a screen's existing job in
        /// place. A delaySeconds of zero or less starts triggers at once; 30 makes the first firing
        /// no earlier than 30 seconds from the local clock.
        /// </summary>
        protected void AddJob(string screenSN, List<CycleConfig> cycleConfigs, Action<JobDataMap> addJobDataMap, int delaySeconds = -1)
        {
            if (cycleConfigs == null || cycleConfigs.Count == 0)
            {
                return;
            }
            lock (JobObj)
            {
                if (_spotScheduler == null)
                {
                    ISchedulerFactory sf = new StdSchedulerFactory();
                    _spotScheduler = sf.GetScheduler().Result;
                }

                #region 抽检配置

                // Name is the screen serial and group the full name of T, so one screen can hold
                // one job per derived service type.
                JobKey jobKey = GetJobKey(screenSN);

                var job = JobBuilder.Create<T>().WithIdentity(jobKey).Build();

                // The caller fills the data map of the job instance that is about to be scheduled.
                addJobDataMap(job.JobDataMap);

                HashSet<ITrigger> triggers = new HashSet<ITrigger>();
                foreach (var oneCycleConfig in cycleConfigs)
                {
                    // 定义抽检配置
                    var triggerKey = GetTriggerKey(job.Key, oneCycleConfig.JobMark);
                    CronScheduleBuilder shceduleBuilder = CronScheduleBuilderHelper.GetIScheduleBuilder(oneCycleConfig);

                    if (shceduleBuilder != null)
                    {
                        if (delaySeconds <= 0)
                        {
                            ITrigger trigger = TriggerBuilder.Create().WithIdentity(triggerKey).StartNow().WithSchedule(shceduleBuilder).Build();
                            triggers.Add(trigger);
                        }
                        else
                        {
                            ITrigger trigger = TriggerBuilder.Create().WithIdentity(triggerKey).StartAt(new DateTimeOffset(DateTime.Now.AddSeconds(delaySeconds))).WithSchedule(shceduleBuilder).Build();
                            triggers.Add(trigger);
                        }
                    }
                }
                if (_spotJobTable.ContainsKey(screenSN))
                {
                    _spotJobTable[screenSN] = jobKey;
                }
                else
                {

                    _spotJobTable.Add(screenSN, jobKey);
                }
                // Any job under this key is deleted with its triggers before rescheduling; when no
                // config produced a builder, the screen ends with no job although its key stays in
                // the table.
                _spotScheduler.DeleteJob(jobKey).Wait();
                if (triggers.Count != 0)
                {
                    _spotScheduler.ScheduleJob(job, triggers, true).Wait();
                }
                _spotScheduler.Start();
                #endregion
            }
        }

        private JobKey GetJobKey(string screenSN)
        {
            return new JobKey(screenSN, typeof(T).ToString());
        }

        private TriggerKey GetTriggerKey(JobKey key, string jobMark)
        {
            return new TriggerKey(key.Name + "-" + jobMark, key.Group);
        }
    }



}
