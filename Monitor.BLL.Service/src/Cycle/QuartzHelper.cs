/*
 * Static helper that builds Quartz schedulers and jobs and keeps, per job type name, the key and
 * scheduler of the latest interval job. ExecuteInterval schedules a job repeating every given
 * number of seconds and records it, TriggerJobAll fires every recorded job once, and DelectJob
 * pauses, deletes and forgets the recorded job for a type. ExecuteByCron schedules a cron-driven
 * job but does not record it, so the other two methods never reach it.
 */
using System.Collections.Generic;

using Quartz;
using Quartz.Impl;

namespace Monitor.BLL.Service.Cycle
{
    /// <summary>
    /// Quartz帮助类
    /// </summary>
    public class QuartzHelper
    {
        /// <summary>
        /// 立即触发任务(调试用)
        /// </summary>
        public static void TriggerJobAll()
        {
            // The TriggerJob tasks are not waited for, so the firings may still be queued when
            // this returns.
            foreach (var job in jobkeyMap)
            {
                job.Value.JobScheduler.TriggerJob(job.Value.Key);
            }
        }

        /// <summary>
        /// Keyed by the job type's full name, so each job type has at most one recorded entry.
        /// </summary>
        private static Dictionary<string, JobInfo> jobkeyMap = new Dictionary<string, JobInfo>();

        class JobInfo
        {
            public JobKey Key { get; set; }
            public IScheduler JobScheduler { get; set; }
        }

        /// <summary>
        /// 执行一个按一定间隔时间(秒)循环的任务
        /// </summary>
        public static void ExecuteInterval<T>(int seconds) where T : IJob
        {
            //创建一个计划程序  
            IScheduler scheduler = new StdSchedulerFactory().GetScheduler().Result;
            //创建一个作业  
            var jobDetail = JobBuilder.Create<T>().Build();
            //创建一个触发器  
            var trigger = TriggerBuilder.Create()
                .StartNow()
                .WithSimpleSchedule(x =>
                {
                    x.WithIntervalInSeconds(seconds).RepeatForever();
                })
                .Build();

            #region 执行任务此处不同于直接在循环体中thread.sleep，并且间隔时间参数可以随时修改
            //将作业和任务一起添加到调度程序  
            scheduler.ScheduleJob(jobDetail, trigger).Wait();
            scheduler.Start();
            #endregion

            string jobType = typeof(T).ToString();

            // When the type already has an entry, the older job is deleted by its key through the
            // scheduler just obtained, after the new job is scheduled, and the entry is then
            // replaced with the new key and scheduler.
            if (jobkeyMap.ContainsKey(jobType))
            {
                //这边加入这个防止因为线程的问题导致任务重複執行
                scheduler.DeleteJob(jobkeyMap[jobType].Key).Wait();
                jobkeyMap[jobType] = new JobInfo
                {
                    Key = jobDetail.Key,
                    JobScheduler = scheduler
                };
            }
            else
            {
                jobkeyMap.Add(jobType, new JobInfo
                {
                    Key = jobDetail.Key,
                    JobScheduler = scheduler
                });
            }
        }

        /// <summary>
        /// 删除一个按一定间隔时间(秒)循环的任务
        /// </summary>
        public static void DelectJob<T>(int seconds) where T : IJob
        {
            string jobType = typeof(T).ToString();
            if (jobkeyMap.ContainsKey(jobType))
            {
                // A scheduler already shut down is left alone, and its entry stays in the map.
                if (!jobkeyMap[jobType].JobScheduler.IsShutdown)
                {
                    jobkeyMap[jobType].JobScheduler.PauseJob(jobkeyMap[jobType].Key).Wait();
                    jobkeyMap[jobType].JobScheduler.DeleteJob(jobkeyMap[jobType].Key).Wait();
                    jobkeyMap.Remove(jobType);
                }
            }
        }

        /// <summary>
        /// 从当前时间开始执行一个在特定时间循环发送的任务
        /// </summary>
        /// <param name="cornExpression"></param>
        public static void ExecuteByCron<T>(string cornExpression) where T : IJob
        {
            //创建一个计划程序  
            IScheduler scheduler = new StdSchedulerFactory().GetScheduler().Result;
            //创建一个作业  
            var jobDetail = JobBuilder.Create<T>().Build();
            //创建一个触发器  
            ICronTrigger trigger = (ICronTrigger)TriggerBuilder.Create().WithCronSchedule(cornExpression).Build();
            //将作业和任务一起添加到调度程序  
            scheduler.ScheduleJob(jobDetail, trigger).Wait();
            scheduler.Start();
        }
    }


}
