/*
 * Runs an action synchronously on a WPF Dispatcher's thread once SetDispatcher has supplied one;
 * until then it runs directly on the caller's thread.
 */
using System;
using System.Windows.Threading;

namespace Monitor.Common
{
    public class GlobalDispatcherInvoker
    {
        private Dispatcher _dispatcher;

        public void SetDispatcher(Dispatcher disper)
        {
            _dispatcher = disper;
        }

        public void Invoke(Action handle)
        {
            if (_dispatcher != null)
                _dispatcher.Invoke((Delegate)handle);
            else
                handle.Invoke();
        }

    }
}
