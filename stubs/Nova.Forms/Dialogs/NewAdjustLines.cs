// Stand-in for the maker's quick line adjustment (NewAdjustLines): RunNewAdjust stops the monitoring data sending, shows the adjustment window and resumes the sending when it is closed or StopNewAdjust is called.
using System.Collections.Generic;
using Nova.Forms.Dialogs;

namespace Nova.LCT.GigabitSystem.Common
{
    public delegate void StopMonitorDataSendHandle(string tag);
    public delegate void ResumeMonitorDataSendHandle(string tag);

    public class NewAdjustLines
    {
        private const string MonitorTag = "NewAdjustLines";
        private AdjustWindow _window;

        public event StopMonitorDataSendHandle OnStopMonitorDataSend;
        public event ResumeMonitorDataSendHandle OnResumeMonitorDataSend;

        public void RunNewAdjust()
        {
            if (_window != null && !_window.IsDisposed)
            {
                _window.Activate();
                return;
            }
            OnStopMonitorDataSend?.Invoke(MonitorTag);
            _window = new AdjustWindow();
            _window.FormClosed += (s, e) => OnResumeMonitorDataSend?.Invoke(MonitorTag);
            _window.Show();
        }

        public void StopNewAdjust()
        {
            if (_window != null && !_window.IsDisposed)
            {
                _window.Close();
            }
            _window = null;
        }

        private class AdjustWindow : StandInForm
        {
            public AdjustWindow()
                : base("Quick line adjustment")
            {
            }

            protected override IEnumerable<string> Describe()
            {
                yield return "Monitoring data sending is stopped while this window is open.";
            }
        }
    }
}
