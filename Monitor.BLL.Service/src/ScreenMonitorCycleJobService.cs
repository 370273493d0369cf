/*
 * Keeps one lazily created Quartz scheduler and a table from each screen serial number, or the
 * fixed-info job name, to the jobs scheduled for it. ConfigCycle deletes a screen's earlier jobs
 * and schedules reader jobs for its period type: a repeating interval, or daily, weekly or monthly
 * cron triggers. Each reader job carries its whole config in its job data. ConfigFixCycle does the
 * same for one shared fixed-info job. The delete and trigger methods work from the table. The
 * configure and delete methods run under one lock, while ConfigOnceCycle and the two trigger
 * methods do not take it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monitor.BLL.Common;
using Monitor.BLL.Service.ScreenMonitor;
using Quartz;
using Quartz.Impl;

namespace Monitor.BLL.Service
{
    /// <summary>
    /// 显示屏监控周期任务调度服务
    /// </summary>
    internal class ScreenMonitorCycleJobService
    {
        /// <summary>
        /// Used both as the Quartz job name and as its key in the job table, where it sits beside
        /// screen serial numbers.
        /// </summary>
        private const string FixInfoJobName = "ScreenFixInfoCycleReader_ALL";

        /// <summary>
        /// Created eagerly, and the constructor is private, so every caller shares this one
        /// scheduler and job table.
        /// </summary>
        private static ScreenMonitorCycleJobService _service = new ScreenMonitorCycleJobService();

        /// <summary>
        /// Null until EnsureScheduler first runs, which is why the delete and trigger paths check
        /// it before use.
        /// </summary>
        private IScheduler _spotScheduler;
        /// <summary>
        /// Each serial number maps to all jobs scheduled for that screen: one for Cycle, or one per
        /// daily entry, weekday or month day for Timing. This lets a reconfigure or delete remove
        /// every one of them.
        /// </summary>
        private Dictionary<string, List<IJobDetail>> _spotJobTable = new Dictionary<string, List<IJobDetail>>();
        /// <summary>
        /// Guards the scheduler field and the table in the configure and delete methods.
        /// </summary>
        private object JobObj = new object();

        public static ScreenMonitorCycleJobService Service
        {
            get { return _service; }
        }

        private ScreenMonitorCycleJobService()
        {
        }

        /// <summary>
        /// 按显示屏的周期配置建立读取任务
        /// </summary>
        /// <param name="config"></param>
        public void ConfigCycle(ScreenMonitorCycleConfig config)
        {
            // A null config is ignored; otherwise Address, PeriodConfig and Config must all be
            // non-null, or the reads below throw.
            if (config == null) return;

            lock (JobObj)
            {
                string sn = config.Address.SN;
                ITrigger trigger = null;

                // A None period or disabled monitoring only stops the screen: its old jobs go and
                // nothing new is scheduled. EnsureScheduler is not reached, so no scheduler is
                // created for an idle screen.
                if (config.PeriodConfig.PeriodType == MonitorPeriodType.None || !config.Config.IsMonitorEnable)
                {
                    if (_spotScheduler != null && _spotJobTable.ContainsKey(sn))
                    {
                        RemoveJobs(sn);
                    }
                    return;
                }

                // Earlier jobs are removed first so a reconfigure replaces them; Quartz refuses to
                // schedule a job whose key already exists. The table only gains entries after
                // EnsureScheduler, so the scheduler is non-null here.
                if (_spotJobTable.ContainsKey(sn))
                {
                    RemoveJobs(sn);
                }

                EnsureScheduler();

                // One job named by the serial number fires at once and then every RefreshPeriod
                // seconds; with 30 it runs at 0 s, 30 s, 60 s and so on. The trigger has no
                // identity, so Quartz generates its name.
                if (config.PeriodConfig.PeriodType == MonitorPeriodType.Cycle)
                {
                    trigger = TriggerBuilder.Create()
                        .StartNow()
                        .WithSimpleSchedule(x => x.WithIntervalInSeconds(config.PeriodConfig.RefreshPeriod).RepeatForever())
                        .Build();
                    ScheduleReader(config, sn, trigger);
                }
                else if (config.PeriodConfig.PeriodType == MonitorPeriodType.Timing)
                {
                    // Each CycleConfig entry becomes one or more cron-triggered jobs, all filed
                    // under the same serial number in the table.
                    foreach (CycleConfig cycle in config.PeriodConfig.CycleConfigs)
                    {
                        if (cycle.Cycle == PeriodType.Day)
                        {
                            // Daily identity is serial, space, JobMark; serial "A1" with JobMark
                            // "m" gives "A1 m".
                            string identity = sn + " " + cycle.JobMark;
                            trigger = TriggerBuilder.Create()
                                .WithIdentity(identity)
                                .StartNow()
                                .WithSchedule(CronScheduleBuilder.DailyAtHourAndMinute(cycle.Hour, cycle.Minute))
                                .Build();
                            ScheduleReader(config, identity, trigger);
                        }
                        else
                        {
                            // Each Sign value is a weekday, cast to DayOfWeek where 0 is Sunday,
                            // or a day of the month.
                            foreach (int sign in cycle.Sign)
                            {
                                // Days outside the week or the month are skipped, as the
                                // spot-check schedules do.
                                if ((cycle.Cycle == PeriodType.Week && (sign < 0 || sign > 6)) || (cycle.Cycle == PeriodType.Month && (sign < 1 || sign > 31)))
                                {
                                    continue;
                                }
                                // Serial "A1", sign 3, Week and JobMark "m" give "A1 3Weekm", so
                                // weekday 3 and month day 3 get different names.
                                string identity = sn + " " + sign.ToString() + cycle.Cycle.ToString() + cycle.JobMark;
                                if (cycle.Cycle == PeriodType.Week)
                                {
                                    trigger = TriggerBuilder.Create()
                                        .WithIdentity(identity)
                                        .StartNow()
                                        .WithSchedule(CronScheduleBuilder.WeeklyOnDayAndHourAndMinute((DayOfWeek)sign, cycle.Hour, cycle.Minute))
                                        .Build();
                                }
                                else if (cycle.Cycle == PeriodType.Month)
                                {
                                    // Under cron day-of-month rules a day such as 31 fires only in
                                    // months that have it.
                                    trigger = TriggerBuilder.Create()
                                        .WithIdentity(identity)
                                        .StartNow()
                                        .WithSchedule(CronScheduleBuilder.MonthlyOnDayAndHourAndMinute(sign, cycle.Hour, cycle.Minute))
                                        .Build();
                                }
                                ScheduleReader(config, identity, trigger);
                            }
                        }
                    }
                }

                // Start runs only after all jobs are scheduled. Starting an already running
                // scheduler has no effect, and a shut-down scheduler cannot be started again, so
                // it is skipped.
                if (!_spotScheduler.IsShutdown)
                {
                    _spotScheduler.Start().Wait();
                }
            }
        }

        /// <summary>
        /// 配置固定信息的周期读取，0 表示关闭
        /// </summary>
        /// <param name="sec"></param>
        public void ConfigFixCycle(int sec)
        {
            lock (JobObj)
            {
                // Zero turns the fixed-info read off: its job is deleted if a scheduler exists,
                // and its table entry is dropped.
                if (sec == 0)
                {
                    if (_spotScheduler != null)
                    {
                        DeleteJob(new JobKey(FixInfoJobName));
                    }
                    if (_spotJobTable.ContainsKey(FixInfoJobName))
                    {
                        _spotJobTable.Remove(FixInfoJobName);
                    }
                    return;
                }

                EnsureScheduler();

                // A single shared job runs ScreenFixInfoCycleReader every sec seconds. Unlike the
                // screen readers, it gets no config in its job data.
                ITrigger trigger = TriggerBuilder.Create()
                    .StartNow()
                    .WithSimpleSchedule(x => x.WithIntervalInSeconds(sec).RepeatForever())
                    .Build();
                IJobDetail job = JobBuilder.Create<ScreenFixInfoCycleReader>().WithIdentity(FixInfoJobName).Build();

                // An existing job is deleted directly so the same name can be scheduled again. The
                // table entry is replaced only when Quartz reports a deletion; otherwise the entry
                // keeps the old detail, which has the same key.
                if (_spotJobTable.ContainsKey(FixInfoJobName))
                {
                    if (_spotScheduler.DeleteJob(new JobKey(FixInfoJobName)).Result)
                    {
                        _spotJobTable[FixInfoJobName] = new List<IJobDetail> { job };
                    }
                }
                else
                {
                    _spotJobTable.Add(FixInfoJobName, new List<IJobDetail> { job });
                }

                _spotScheduler.ScheduleJob(job, trigger).Wait();

                if (!_spotScheduler.IsShutdown)
                {
                    _spotScheduler.Start().Wait();
                }
            }
        }

        /// <summary>
        /// 立即执行一次读取
        /// </summary>
        /// <param name="config"></param>
        public void ConfigOnceCycle(ScreenMonitorCycleConfig config)
        {
            // The job is not recorded in the table, so DeleteCycle and the trigger methods never
            // see it. No lock is taken and the scheduler is not started here; the job runs only
            // once a configure call has started the scheduler.
            EnsureScheduler();

            // A repeat count of 0 means one firing right away; the interval is never used.
            ITrigger trigger = TriggerBuilder.Create()
                .StartNow()
                .WithSimpleSchedule(x => x.WithIntervalInSeconds(1).WithRepeatCount(0))
                .Build();
            // Serial, two spaces, "OnceCycle" keeps this name apart from the timed job identities.
            IJobDetail job = JobBuilder.Create<ScreenMonitorCycleReader>().WithIdentity(config.Address.SN + "  OnceCycle").Build();

            // While a one-shot for this screen is still pending, further requests are ignored.
            // After its only trigger fires, Quartz removes the non-durable job, so a later call
            // can schedule it again.
            if (!_spotScheduler.CheckExists(job.Key).Result)
            {
                job.JobDataMap.Put(ScreenMonitorCycleConfig.ScreenCycleConfigTag, config);
                _spotScheduler.ScheduleJob(job, trigger).Wait();
            }
        }

        /// <summary>
        /// 删除指定标记的所有周期任务
        /// </summary>
        /// <param name="configmark"></param>
        public void DeleteCycle(string configmark)
        {
            lock (JobObj)
            {
                // configmark is a table key: a serial number or FixInfoJobName.
                if (_spotScheduler != null && _spotJobTable.ContainsKey(configmark))
                {
                    RemoveJobs(configmark);
                }
            }
        }

        /// <summary>
        /// 删除所有周期任务
        /// </summary>
        public void DeleteALLCycle()
        {
            lock (JobObj)
            {
                // Jobs are deleted only when a scheduler exists, but the table is cleared in
                // either case.
                foreach (KeyValuePair<string, List<IJobDetail>> pair in _spotJobTable)
                {
                    if (_spotScheduler != null)
                    {
                        foreach (IJobDetail job in pair.Value)
                        {
                            DeleteJob(job.Key);
                        }
                    }
                }
                _spotJobTable.Clear();
            }
        }

        /// <summary>
        /// 立即触发名称以指定键开头的周期任务
        /// </summary>
        /// <param name="key"></param>
        public void TriggerCycle(string key)
        {
            if (_spotScheduler == null) return;

            foreach (KeyValuePair<string, List<IJobDetail>> pair in _spotJobTable)
            {
                if (pair.Value != null && pair.Value.Count > 0)
                {
                    // This is a prefix match on job names, so "A1" also matches "A10 m". The first
                    // matching entry in dictionary order wins, and its first job, Value[0], is
                    // fired once.
                    if (pair.Value.Any(job => job.Key.Name.StartsWith(key)))
                    {
                        _spotScheduler.TriggerJob(pair.Value[0].Key).Wait();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 立即触发所有周期任务
        /// </summary>
        public void TriggerALLCycle()
        {
            if (_spotScheduler == null) return;

            foreach (KeyValuePair<string, List<IJobDetail>> pair in _spotJobTable)
            {
                if (pair.Value != null && pair.Value.Count > 0)
                {
                    // Each recorded job fires once right now, apart from its own trigger schedule.
                    foreach (IJobDetail job in pair.Value)
                    {
                        _spotScheduler.TriggerJob(job.Key).Wait();
                    }
                }
            }
        }

        private void EnsureScheduler()
        {
            if (_spotScheduler == null)
            {
                // The factory uses Quartz's default configuration. The scheduler is only created
                // here and is started by the callers after they schedule jobs.
                ISchedulerFactory factory = new StdSchedulerFactory();
                _spotScheduler = factory.GetScheduler().Result;
            }
        }

        /// <summary>
        /// Key must be in the table, or the indexer throws KeyNotFoundException; the callers check
        /// with ContainsKey first.
        /// </summary>
        private void RemoveJobs(string key)
        {
            foreach (IJobDetail job in _spotJobTable[key])
            {
                DeleteJob(job.Key);
            }
            _spotJobTable.Remove(key);
        }

        /// <summary>
        /// The job is filed under the serial number, not its own identity, so RemoveJobs(sn) finds
        /// all timed jobs of a screen. Recording happens before ScheduleJob, so a failed schedule
        /// still leaves the detail in the table.
        /// </summary>
        private void ScheduleReader(ScreenMonitorCycleConfig config, string identity, ITrigger trigger)
        {
            IJobDetail job = JobBuilder.Create<ScreenMonitorCycleReader>().WithIdentity(identity).Build();
            // The reader job reads its screen config back from this key.
            job.JobDataMap.Put(ScreenMonitorCycleConfig.ScreenCycleConfigTag, config);
            AddJobToTable(config.Address.SN, job);
            _spotScheduler.ScheduleJob(job, trigger).Wait();
        }

        private void AddJobToTable(string key, IJobDetail job)
        {
            if (_spotJobTable.ContainsKey(key))
            {
                // A null list stored for a key is replaced before the job is added.
                if (_spotJobTable[key] == null)
                {
                    _spotJobTable[key] = new List<IJobDetail>();
                }
                _spotJobTable[key].Add(job);
            }
            else
            {
                _spotJobTable.Add(key, new List<IJobDetail> { job });
            }
        }

        private void DeleteJob(JobKey key)
        {
            if (_spotScheduler == null) return;

            // All triggers of the job are unscheduled first, then the job itself is deleted; with
            // no scheduler the call does nothing.
            IReadOnlyCollection<ITrigger> triggers = _spotScheduler.GetTriggersOfJob(key).Result;
            if (triggers != null && triggers.Count > 0)
            {
                _spotScheduler.UnscheduleJobs(triggers.Select(t => t.Key).ToList()).Wait();
            }
            _spotScheduler.DeleteJob(key).Wait();
        }
    }
}
