/*
 * Runs smart-brightness ticks from the cycle job scheduler. Each execution of CycleSmartBright
 * calls the process-wide CycleSmartBrightTimer, which forwards to the ISmartBrightHWOperate
 * resolved when the timer was first created. SmartBrightEngine configures or deletes this job
 * depending on whether any smart-brightness service exists.
 */
using Monitor.BLL.Service.Cycle;
using System;

namespace Monitor.BLL.Service.Smart
{

    class CycleSmartBright : CycleJob
    {
        public CycleSmartBright()
        {
        }
        public CycleSmartBright(ISmartBrightHWOperate operate, ISmartBrightNotify notify)
        {
        }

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

        /// <summary>
        /// Triggers the tick before the base execution runs.
        /// </summary>
        public override void DoExecute(ref object token)
        {
            CycleSmartBrightTimer.Current.Trigger();
            base.DoExecute(ref token);
        }
    }


    public class CycleSmartBrightTimer
    {
        private static CycleSmartBrightTimer _current;
        private static readonly object _lock = new object();


        /// <summary>
        /// Double-checked lock: the outer check keeps later reads cheap, and the check inside the
        /// lock stops two threads that both saw null from creating two timers.
        /// </summary>
        public static CycleSmartBrightTimer Current
        {
            get
            {
                if (_current == null)
                {
                    lock (_lock)
                    {
                        if (_current == null)
                        {
                            _current = new CycleSmartBrightTimer();
                        }
                    }
                }
                return _current;
            }
        }

        private ISmartBrightHWOperate _brightEngine;

        public void Trigger()
        {
            _brightEngine.ElapsedHandler();
        }
        /// <summary>
        /// Resolves the engine once, so every later Trigger goes to that same instance.
        /// </summary>
        private CycleSmartBrightTimer()
        {
            _brightEngine = Monitor.Ioc.Ioc.Get<ISmartBrightHWOperate>();
        }
    }
}
