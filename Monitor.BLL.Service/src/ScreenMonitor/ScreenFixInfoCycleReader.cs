/*
 * A scheduled cycle job that, on every run, passes the constant CyclePeriod to a screen-fix reader
 * obtained from the Ioc container, through SetTimeOutSec. InitReader and StopReader do not
 * schedule or stop this instance directly. Instead they forward to the shared
 * ScreenMonitorCycleJobService, which configures the fix cycle with the given interval or deletes
 * the cycle registered under ScreenFixKey. The remaining overrides only call the CycleJob base.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.Service.Cycle;
using System;

namespace Monitor.BLL.Service.ScreenMonitor
{
    /// <summary>
    /// 屏幕调整信息循环读取
    /// </summary>
     class ScreenFixInfoCycleReader
        : CycleJob
    {
        #region 常量

        /// <summary>
        /// Timeout handed to the reader on every run of DoExecute; changing it changes what every
        /// cycle sets.
        /// </summary>
        public const int CyclePeriod = 180;
        /// <summary>
        /// Key that StopReader passes to DeleteCycle to remove the scheduled fix cycle.
        /// </summary>
        public const string ScreenFixKey = "ScreenFixInfoCycleReader_ALL";
        #endregion
        #region 成员
        /// <summary>
        /// 读取屏幕调整信息
        /// </summary>
        IScreenFixInfoRead _reader;
        #endregion

        #region 构造
        public ScreenFixInfoCycleReader()
        {
            _reader = Ioc.Ioc.Get<IScreenFixInfoRead>();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="second"></param>
        public void InitReader(int second)
        {
           ScreenMonitorCycleJobService.Service.ConfigFixCycle(second);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void StopReader()
        {
            ScreenMonitorCycleJobService.Service.DeleteCycle(ScreenFixKey);
        }
        #endregion
        public override void AfterExecute(ref object token)
        {
            base.AfterExecute(ref token);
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
            // Runs after the base step, so the timeout is set again on each cycle rather than once
            // at construction.
            _reader.SetTimeOutSec(CyclePeriod);
        }

        public override void InitExecutionContext(Quartz.IJobExecutionContext context)
        {
            base.InitExecutionContext(context);
        }
    }
}
