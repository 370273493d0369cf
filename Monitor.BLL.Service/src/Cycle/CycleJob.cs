/*
 * Quartz job base class that runs a fixed sequence of overridable hooks with timing and logging,
 * plus a singleton that forwards job setup to QuartzHelper and an attribute holding a job mark
 * string. Execute passes a text token by reference through InitExecutionContext, BeforeExecute,
 * DoExecute and AfterExecute, then logs elapsed time; an exception from any of them goes to
 * DoException instead. Log messages resolve ILogService on each call and also go to the console.
 */
using Log4NetLibrary;
using Monitor.BLL.Common;
using Monitor.Ioc;
using Quartz;
using Quartz.Impl;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Monitor.BLL.Service.Cycle
{
    public class CycleJob : IJob
    {
        /// <summary>
        /// The token is passed by ref, so a hook that replaces it changes what later hooks and the
        /// timing line see. A completed task is returned once the hooks or DoException finish, so a
        /// caught exception does not reach Quartz as a job failure.
        /// </summary>
        public Task Execute(IJobExecutionContext context)
        {
            object token = null;
            try
            {
                InitExecutionContext(context);

                token = "CycleJob  " + this.GetType().Name + "   " + context.JobDetail.Key.Name;

                Stopwatch sw = new Stopwatch();

                sw.Start();

                BeforeExecute(ref token);

                DoExecute(ref token);

                AfterExecute(ref token);
                sw.Stop();
                // Integer division of milliseconds by 1000: a 1999 ms run logs 1 and any run under
                // a second logs 0; no timing line is written when a hook throws.
                LogDebugMessage("时间消耗：" + (token != null ? token.ToString() : null) + "   " + (sw.ElapsedMilliseconds / 1000).ToString());
            }
            catch (Exception ex)
            {
                DoException(ex, ref token);
            }
            return Task.CompletedTask;
        }

        public virtual void BeforeExecute(ref object token)
        {
            LogDebugMessage("BeforeExecute:" + token?.ToString());
        }

        public virtual void DoExecute(ref object token)
        {
            LogDebugMessage("DoExecute:" + token?.ToString());
        }
        public virtual void AfterExecute(ref object token)
        {
            LogDebugMessage("AfterExecute:" + token?.ToString());
        }

        public virtual void DoException(Exception ex, ref object token)
        {
            LogErrorMessage(string.Format("{0}-{1}", ex.Message, ex.StackTrace));
        }

        public virtual void InitExecutionContext(IJobExecutionContext context)
        {
            LogDebugMessage("InitExecutionContext " + context);
        }

        protected void LogErrorMessage(string msg)
        {
            ILogService _log = Ioc.Ioc.Get<ILogService>();
            if (_log != null)
            {
                _log.Error(msg);
            }
            Console.WriteLine(msg); 
        }

        protected void LogDebugMessage(string msg)
        {
            ILogService _log = Ioc.Ioc.Get<ILogService>();
            if (_log != null)
            {
                _log.Debug(msg);
            }
            Console.WriteLine(msg);
        }
        
    }


    class JobConfigService
    {
        public static JobConfigService Service { get { return _service; } }

        private JobConfigService() { }



        public void ConfigMonitorJob<TJob>(int second) where TJob : IJob
        {
            QuartzHelper.ExecuteInterval<TJob>(second);
        }

        public void TriggerJobAll()
        {
            QuartzHelper.TriggerJobAll();
        }

        public void DeleteMonitorJob<TJob>(int second) where TJob : IJob
        {
            QuartzHelper.DelectJob<TJob>(second);
        }

        private static JobConfigService _service = new JobConfigService();
    }

    class JobTagAttribute : Attribute
    {
        public JobTagAttribute(string mark)
        {
            JobMark = mark;
        }

        public string JobMark { get; set; }
    }
}
