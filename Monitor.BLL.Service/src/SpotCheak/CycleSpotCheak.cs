/*
 * Scheduled job that runs a spot check on one screen. InitExecutionContext reads a
 * SpotCheckJobConfig from the Quartz job data under "SpotCheckConfig", takes its notifier,
 * initializes the check service for the configured screen and subscribes to its start and complete
 * events. DoExecute then runs the check, and those events are forwarded to the notifier.
 * AfterExecute, UnitSpotCheak and Dispose each detach the two handlers, so InitExecutionContext
 * must run before DoExecute.
 */
using System;
using Monitor.BLL.Service.Cycle;
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Quartz;

namespace Monitor.BLL.Service.SpotCheak
{
    class CycleSpotCheak : CycleJob, ICycleSpotCheak, IDisposable
    {
        #region 成员变量
        SpotCheckJobConfig _spotConfig;
        IScreenSpotCheak _spotCheak;
        ISpotCheakNotify _notifyer;
        #endregion
        #region 构造函数
        public CycleSpotCheak()
        {
            // Each job instance owns its own check service, so events from other jobs never reach
            // it.
            _spotCheak = new ScreenSpotCheakService();
        }

      

        public override void InitExecutionContext(IJobExecutionContext context)
        {
            base.InitExecutionContext(context);
            // The as cast yields null when the key is missing or holds another type. The next line
            // then throws.
            _spotConfig = context.JobDetail.JobDataMap.Get("SpotCheckConfig") as SpotCheckJobConfig;
           
            _notifyer =  _spotConfig.Notify;
            _spotCheak.InitCheak(_spotConfig.CheckConfig.Screen);
            // Handlers are only added here, and AfterExecute removes them. Two
            // InitExecutionContext calls without an AfterExecute between them would attach each
            // handler twice and send each message twice.
            _spotCheak.OnScreenCheakComplate += _spotCheak_OnScreenCheakComplate;
            _spotCheak.OnScreenCheakStart += _spotCheak_OnScreenCheakStart;
          
            
        }

        #endregion
        #region 消息响应

        private void _spotCheak_OnScreenCheakStart(object sender, ScreenCheakStartEventArgs e)
        {
            // The notifier comes from the job config and may be null; events are then ignored.
            if (_notifyer != null)
            {
                _notifyer.NotifySpotCheakStartMessage(e.Address);
            }
        }

        private void _spotCheak_OnScreenCheakComplate(object sender, ScreenCheakComplateEventArgs e)
        {
            if (_notifyer != null)
            {
                _notifyer.NotifySpotCheakComplateMessage(e.ScreenSpotCheak);
            }
        }
        #endregion
        #region 任务实现
        public override void AfterExecute(ref object token)
        {
            base.AfterExecute(ref token);
            // Detaches after the base step, so the check service sends no further notifications
            // once the run has finished.
            _spotCheak.OnScreenCheakComplate -= _spotCheak_OnScreenCheakComplate;
            _spotCheak.OnScreenCheakStart -= _spotCheak_OnScreenCheakStart;
        }

        public override void BeforeExecute(ref object token)
        {
            base.BeforeExecute(ref token);
        }

        public override void DoException(Exception ex, ref object token)
        {
            base.DoException(ex, ref token);
        }

        public override void DoExecute(ref object token)
        {
            base.DoExecute(ref token);
            // The start and complete events raised during this call reach the handlers subscribed
            // in InitExecutionContext.
            _spotCheak.CheakScreen();
        }
        #endregion


        public void UnitSpotCheak()
        {
            _spotCheak.OnScreenCheakComplate -= _spotCheak_OnScreenCheakComplate;
            _spotCheak.OnScreenCheakStart -= _spotCheak_OnScreenCheakStart;
        }

        public void Dispose()
        {
            _spotCheak.OnScreenCheakComplate -= _spotCheak_OnScreenCheakComplate;
            _spotCheak.OnScreenCheakStart -= _spotCheak_OnScreenCheakStart;
        }

        /// <summary>
        /// 初始化抽检类
        /// </summary>
        /// <param name="config"></param>
        /// <param name="notify"></param>
        public void InitSpotCheak(SpotCheckConfig config, ISpotCheakNotify notify)
        {
           
        }
      
    }
}
