// Stand-in for the maker's exception handling (Nova.Diagnostics.ExceptionHandle): routes unhandled
// UI-thread and non-UI exceptions to the program's handlers.
using System;
using System.Threading;
using System.Windows.Forms;

namespace Nova.Diagnostics
{
    public delegate void ExceptionEventHandler(object sender, Exception ex, string exText);

    public static class ExceptionHandle
    {
        public static event ExceptionEventHandler UIExceptionEvent;
        public static event ExceptionEventHandler NonUIExceptionEvent;

        public static void InitializeUIThreadExceptionHandler()
        {
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += OnThreadException;
        }

        public static void InitializeNonUIUnhandledExceptionHandler()
        {
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        }

        private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            UIExceptionEvent?.Invoke(sender, e.Exception, e.Exception.ToString());
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = e.ExceptionObject as Exception ?? new Exception(Convert.ToString(e.ExceptionObject));
            NonUIExceptionEvent?.Invoke(sender, ex, ex.ToString());
        }
    }
}
