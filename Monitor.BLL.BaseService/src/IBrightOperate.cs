/*
 * Contract for a brightness operation driven by an elapsed-timer callback and switched on or off
 * by SetEnable, reporting reads, sets and errors through events.
 */
using Monitor.BLL.Common;
using Monitor.HWAccesser;
using System;

namespace Monitor.BLL.BaseService
{
    public interface IBrightOperate
    {
        void ElapsedHandler();

        void SetEnable(bool isEnable);

        event EventHandler<ReadBrightEventArgs> OnReadBrightComplate;
        event EventHandler<SetBrightEventArgs> OnSetBrightComplate;
        event EventHandler<BrightException> OnException;
    }
}
