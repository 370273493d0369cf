// Stand-in for the maker's monitor client (Nova.LCT.GigabitSystem.MonitorClientManager): the
// controller program's link to the monitoring program (NovaMonitorManager). It speaks the monitor
// back end's WCF contract (IDataServiceNew of Monitor.RPC.MonitorOldWCF, declared here again under
// the same names, as a client declares the contract it calls) over TCP on the loopback address:
// it registers, sends the program's commands, and takes the monitor's replies and data through its
// callback. When nothing listens it starts the monitoring program by path when it is there, and
// answers the open callbacks with failure.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using Newtonsoft.Json;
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
    /// <summary>The monitor back end's data service as the client calls it.</summary>
    [ServiceContract(Namespace = "http://Monitor.RPC.MonitorOldWCF", SessionMode = SessionMode.Required, CallbackContract = typeof(IDataServiceNewCallback))]
    public interface IDataServiceNew
    {
        [OperationContract]
        bool Register();

        [OperationContract(IsOneWay = true)]
        void SendCommand(Command command);
    }

    /// <summary>What the monitor back end sends the client.</summary>
    public interface IDataServiceNewCallback
    {
        [OperationContract(IsOneWay = true)]
        void ReceiveCommand(Command command);

        [OperationContract(IsOneWay = true)]
        void ReceiveData(string key, object data);
    }

    public partial class MonitorClient : IDisposable
    {
        public delegate void OpenMonitorHandler(int code, bool result, string msg);

        private const string MONITOR_PROCESS_NAME = "NovaMonitorManager";
        private static readonly MonitorClient _instance = new MonitorClient();
        private readonly object _logLock = new object();
        private readonly object _linkLock = new object();
        private IDataServiceNew _link;
        private bool _wasLinked;
        /// <summary>The tags of the pauses asked for and not yet lifted.</summary>
        private readonly HashSet<string> _stopTags = new HashSet<string>();
        /// <summary>The monitor's screens, by which a port's screen is named to it.</summary>
        private List<LedBasicInfo> _screens = new List<LedBasicInfo>();
        private readonly AutoResetEvent _viewReplied = new AutoResetEvent(false);
        private string _viewReply;

        public static MonitorClient Instance()
        {
            return _instance;
        }

        public string ApplicationPath { get; set; }

        /// <summary>Where the monitor back end listens (Monitor.RPC.MonitorOldWCF's MonitorGlobalConfig).</summary>
        public string MonitorAddress { get; set; } = "net.tcp://127.0.0.1:8733/IDataService";

        public event EventHandler ReRegisterMonitorEvent;
        public event Action<string> GetErrorMonitorDataEvent;
        public event EventHandler<SendHWConfigEventArgs> OnSendHWConfig;
        public event EventHandler<SendAcquisitionConfigEventArgs> OnSendAcquisitionConfig;

        public bool IsExistMonitor()
        {
            return IsLinked() || Process.GetProcessesByName(MONITOR_PROCESS_NAME).Length > 0;
        }

        /// <summary>
        /// Links to the monitor back end; when it does not listen, starts the monitoring program from
        /// the program folder when it is there.
        /// </summary>
        public bool OpenMonitor(bool isDisplay)
        {
            if (Link() != null || IsExistMonitor())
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

        /// <summary>
        /// Opens the monitoring program for a function (the command's text names it) on a worker
        /// thread, and reports whether the monitor answered within the timeout (ms).
        /// </summary>
        public void OpenMonitorFunc(bool isDisplay, byte code, string commandText, OpenMonitorHandler callback, int timeout)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                bool result = false;
                DateTime end = DateTime.Now.AddMilliseconds(timeout);
                if (OpenMonitor(isDisplay))
                {
                    // a monitoring program just started listens a while later
                    while (Link() == null && DateTime.Now < end)
                    {
                        Thread.Sleep(200);
                    }
                    _viewReplied.Reset();
                    result = Send((CommandCode)code, commandText)
                        && _viewReplied.WaitOne(Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds))
                        && string.Equals(_viewReply, "true", StringComparison.OrdinalIgnoreCase);
                }
                SaveFileLog(string.Format("OpenMonitorFunc {0} {1}: {2}", code, commandText, result));
                callback?.Invoke(code, result, result ? commandText : "monitor not found");
            });
        }

        public void SendCommand(byte command, string param = "", object data = null)
        {
            SaveFileLog(string.Format("SendCommand {0} {1}: {2}", command, param, Send((CommandCode)command, param)));
        }

        /// <summary>Asks the monitor to leave the hardware alone until every tag's pause is lifted.</summary>
        public void StopMonitorDataSend(string tag)
        {
            bool first;
            lock (_stopTags)
            {
                first = _stopTags.Count == 0;
                _stopTags.Add(tag);
            }
            SaveFileLog("StopMonitorDataSend " + tag);
            if (first)
            {
                Send(CommandCode.StopMonitorDataSend, tag);
            }
        }

        public void ResumeMonitorDataSend(string tag)
        {
            bool last;
            lock (_stopTags)
            {
                last = _stopTags.Remove(tag) && _stopTags.Count == 0;
            }
            SaveFileLog("ResumeMonitorDataSend " + tag);
            if (last)
            {
                Send(CommandCode.ResumeMonitorDataSend, tag);
            }
        }

        /// <summary>Tells the monitor to start or stop smart brightness of a port's screen, when it lists that screen.</summary>
        private void SendSmartBright(string portName, int screenIndex, bool isEnable)
        {
            LedBasicInfo screen = _screens.FirstOrDefault(s => s.Commport == portName && s.LedIndexOfCom == screenIndex);
            if (screen != null)
            {
                Send(isEnable ? CommandCode.StartSmartBrightness : CommandCode.StopSmartBrightness, screen.Sn);
            }
        }

        private bool IsLinked()
        {
            IDataServiceNew link = _link;
            return link != null && ((ICommunicationObject)link).State == CommunicationState.Opened;
        }

        /// <summary>The open link to the monitor back end, made anew when there is none; null when nothing listens.</summary>
        private IDataServiceNew Link()
        {
            bool relinked;
            lock (_linkLock)
            {
                if (IsLinked())
                {
                    return _link;
                }
                Drop();
                NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
                binding.ReceiveTimeout = TimeSpan.FromHours(24);
                binding.MaxReceivedMessageSize = int.MaxValue;
                binding.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
                var factory = new DuplexChannelFactory<IDataServiceNew>(new InstanceContext(new Callback(this)), binding, new EndpointAddress(MonitorAddress));
                try
                {
                    IDataServiceNew link = factory.CreateChannel();
                    link.Register();
                    _link = link;
                }
                catch (Exception)
                {
                    factory.Abort();
                    return null;
                }
                relinked = _wasLinked;
                _wasLinked = true;
            }
            // the monitor names its screens; one started again is told the program's state again
            Send(CommandCode.LCTGetScreenInfo, "");
            if (relinked)
            {
                ReRegisterMonitorEvent?.Invoke(this, EventArgs.Empty);
            }
            return _link;
        }

        private void Drop()
        {
            var link = (ICommunicationObject)_link;
            _link = null;
            if (link != null)
            {
                link.Abort();
            }
        }

        private bool Send(CommandCode code, string text)
        {
            IDataServiceNew link = Link();
            if (link == null)
            {
                return false;
            }
            try
            {
                link.SendCommand(new Command { Id = Guid.NewGuid().ToString(), Code = code, CommandText = text });
                return true;
            }
            catch (Exception)
            {
                lock (_linkLock)
                {
                    Drop();
                }
                return false;
            }
        }

        /// <summary>What the monitor sends: the answer to an open, its monitoring data, the screens it has.</summary>
        private void Receive(Command command)
        {
            switch (command.Code)
            {
                case CommandCode.ViewMonitoringUI:
                    _viewReply = command.CommandText;
                    _viewReplied.Set();
                    break;
                case CommandCode.GetScreenMonitorInfo:
                    GetErrorMonitorDataEvent?.Invoke(command.CommandText);
                    break;
                case CommandCode.LCTHeartBits:
                    // the monitor is there: its monitoring data is asked for with each heartbeat
                    ThreadPool.QueueUserWorkItem(state => Send(CommandCode.LCTGetMonitorData, ""));
                    break;
                case CommandCode.LCTRefreshScreenMonitorInfo:
                    ReceiveScreens(command.CommandText);
                    break;
            }
        }

        private void ReceiveScreens(string json)
        {
            try
            {
                _screens = JsonConvert.DeserializeObject<List<LedBasicInfo>>(json) ?? new List<LedBasicInfo>();
            }
            catch (JsonException)
            {
            }
        }

        [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
        private class Callback : IDataServiceNewCallback
        {
            private readonly MonitorClient _client;

            public Callback(MonitorClient client)
            {
                _client = client;
            }

            public void ReceiveCommand(Command command)
            {
                if (command != null)
                {
                    _client.Receive(command);
                }
            }

            public void ReceiveData(string key, object data)
            {
                if (key == "ScreenBaseInfoList")
                {
                    _client.ReceiveScreens(data as string);
                }
            }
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
            lock (_linkLock)
            {
                Drop();
            }
        }
    }
}
