// Stand-in for the maker's monitor client (Nova.LCT.GigabitSystem.MonitorClientManager): the
// controller program's link to the monitoring program (NovaMonitorManager). A plain stand-in: it
// starts the monitoring program by path when it is there, answers the open callbacks with whether
// it is running, and logs the commands it is given.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Nova.Monitoring.Common;

namespace Nova.Monitoring.Common
{
    /// <summary>Command codes the controller program sends to the monitoring program.</summary>
    public static class MonitorCommand
    {
        public enum OtherCommand : byte
        {
            AppExit = 0x20,
            LCTExit = 0x21,
            SetSoftWareRunSign = 0x22
        }

        public enum RefreshCommand
        {
            Update
        }
    }

    /// <summary>Monitoring-card settings of one parameter (temperature, voltage, ...).</summary>
    public partial class ParameterMonitoringConfig
    {
        public int Type { get; set; }
        public int ConfigMode { get; set; }
        public bool MonitoringEnable { get; set; }
        public int GeneralExtendedConfig { get; set; }
        public int ReservedConfig { get; set; }
        public System.Collections.Generic.List<ParameterExtendedConfig> ExtendedConfig { get; set; }
    }

    public partial class ParameterExtendedConfig
    {
        public int ReceiveCardId { get; set; }
        public int ParameterCount { get; set; }
    }

    public partial class MonitoringCardConfig
    {
        public bool MonitoringEnable { get; set; }
        public bool SmartModuleEnable { get; set; }
        public System.Collections.Generic.List<ParameterMonitoringConfig> ParameterConfigTable { get; set; }
    }

    public partial class HWConfigInfo
    {
        public string SN { get; set; }
        public MonitoringCardConfig MonitoringCardConfig { get; set; }
    }

    public partial class AcquisitionConfigInfo
    {
        public int DataPeriod { get; set; }
        public bool IsAutoRefresh { get; set; }
        public int RetryCount { get; set; }
    }

    public partial class SendHWConfigEventArgs : EventArgs
    {
        public HWConfigInfo ConfigInfo { get; set; }
    }

    public partial class SendAcquisitionConfigEventArgs : EventArgs
    {
        public AcquisitionConfigInfo ConfigInfo { get; set; }
    }
}

namespace Nova.LCT.GigabitSystem.MonitorClientManager
{
    public partial class MonitorClient : IDisposable
    {
        public delegate void OpenMonitorHandler(int code, bool result, string msg);

        private const string MONITOR_PROCESS_NAME = "NovaMonitorManager";
        private static readonly MonitorClient _instance = new MonitorClient();
        private readonly object _logLock = new object();
        private int _stopCount;

        public static MonitorClient Instance()
        {
            return _instance;
        }

        public string ApplicationPath { get; set; }

        public event EventHandler ReRegisterMonitorEvent;
        public event Action<string> GetErrorMonitorDataEvent;
        public event EventHandler<SendHWConfigEventArgs> OnSendHWConfig;
        public event EventHandler<SendAcquisitionConfigEventArgs> OnSendAcquisitionConfig;

        /// <summary>Whether monitoring data is currently allowed to go to the monitoring program.</summary>
        public bool IsMonitorDataSending
        {
            get { return _stopCount == 0; }
        }

        public bool IsExistMonitor()
        {
            return Process.GetProcessesByName(MONITOR_PROCESS_NAME).Length > 0;
        }

        /// <summary>Starts the monitoring program from the program folder when it is not running.</summary>
        public bool OpenMonitor(bool isDisplay)
        {
            if (IsExistMonitor())
            {
                return true;
            }
            string exe = Path.Combine(ApplicationPath ?? AppDomain.CurrentDomain.BaseDirectory, MONITOR_PROCESS_NAME, MONITOR_PROCESS_NAME + ".exe");
            if (!File.Exists(exe))
            {
                return false;
            }
            Process.Start(exe, isDisplay ? "show" : "hide");
            return true;
        }

        /// <summary>Opens the monitoring program for a function and reports whether it is there.</summary>
        public void OpenMonitorFunc(bool isDisplay, byte code, string commandText, OpenMonitorHandler callback, int timeout)
        {
            bool result = OpenMonitor(isDisplay);
            SaveFileLog(string.Format("OpenMonitorFunc {0} {1}: {2}", code, commandText, result));
            callback?.Invoke(code, result, result ? commandText : "monitor not found");
        }

        public void SendCommand(byte command, string param = "", object data = null)
        {
            SaveFileLog(string.Format("SendCommand {0} {1}", command, param));
        }

        public void StopMonitorDataSend(string tag)
        {
            System.Threading.Interlocked.Increment(ref _stopCount);
            SaveFileLog("StopMonitorDataSend " + tag);
        }

        public void ResumeMonitorDataSend(string tag)
        {
            if (System.Threading.Interlocked.Decrement(ref _stopCount) < 0)
            {
                System.Threading.Interlocked.Exchange(ref _stopCount, 0);
            }
            SaveFileLog("ResumeMonitorDataSend " + tag);
        }

        public void SaveFileLog(string message)
        {
            WriteLogToFile(message, true);
        }

        public void WriteLogToFile(string message, bool withTime)
        {
            try
            {
                string folder = Path.Combine(ApplicationPath ?? AppDomain.CurrentDomain.BaseDirectory, "Log");
                lock (_logLock)
                {
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, "MonitorClient.log"),
                        (withTime ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") : "") + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            SaveFileLog("Dispose");
        }
    }
}
