/*
 * Hosts the WCF data service that the LCT connects to and bridges DataEngine's LCT events to the
 * OnReceiveCommand event. The constructor opens the service host first, then subscribes to
 * DataEngine. Only received commands are forwarded; received data and composite data points are
 * just logged. Outgoing commands and data go straight to DataEngine. Host startup failures are
 * logged and swallowed, so construction still succeeds without a listening service, and the
 * finalizer closes the host.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Discovery;
using Log4NetLibrary;
using Monitor.RPC.MonitorOldWCF;
using Monitor.RPC.MonitorOldWCF.Factory;
using Monitor.RPC.MonitorOldWCF.Protocol;
using Nova.Monitoring.Common;

namespace Monitor.BLL.Communicate
{
    class WCFCommandReceive : ILCTCommandCommands
    {
        #region console log

        /// <summary>
        /// 日志服务
        /// </summary>
        ILogService _log;

        #endregion
        /// <summary>
        /// 通用，同时链接的最大值
        /// </summary>
        readonly int maxConnections = 1000;
        /// <summary>
        /// 通用，超时
        /// </summary>
        readonly TimeSpan timeout = TimeSpan.FromHours(24);

        /// <summary>
        /// wcf服务
        /// </summary>
        private ServiceHost _host;

        #region ILCTCommandCommands

        /// <summary>
        /// 创建WCFCommandReceive
        /// </summary>
        /// <param name="log">日志服务</param>
        public WCFCommandReceive(ILogService log)
        {
            _log = log;
            // Runs before the DataEngine subscriptions; if it fails, the subscriptions below still
            // happen.
            StartService();
            DataEngine.Current.OnReceiveLCTCommand += new ReceiveLCTCommandDelegate(Current_OnReceiveLCTCommand);
            DataEngine.Current.OnReceiveLCTData += new ReceiveLCTDataDelegate(Current_OnReceiveLCTData);
            DataEngine.Current.OnReceiveLCTCompositeData += new ReceiveLCTCompositeDataDelegate(Current_OnReceiveLCTCompositeData);
        }

        void Current_OnReceiveLCTCompositeData(DataPoint dp)
        {
            _log.Debug("[未实现] DataPoint dp");
        }

        void Current_OnReceiveLCTData(string key, object data)
        {
            _log.Debug(string.Format("[未实现] key=={0},data=={1}", key, data));
        }

        void Current_OnReceiveLCTCommand(Command command)
        {
            // Commands raised while nothing is subscribed are dropped.
            if (OnReceiveCommand != null)
            {
                OnReceiveCommand(this, new CommandEventArgs { Command = command });
            }
        }

        /// <summary>
        /// 启动WCF服务，并监听端口
        /// </summary>
        private void StartService()
        {
            try
            {
                // PipeAddress and PipePort are the host and port of a net.tcp base address (Mono's
                // WCF has no duplex named pipe).
                _host = new ServiceHost(typeof(WCFDataService), new UriBuilder(Uri.UriSchemeNetTcp, MonitorGlobalConfig.PipeAddress, MonitorGlobalConfig.PipePort).Uri);

                // Reuses a throttling behavior already on the description, since the behaviors
                // collection is keyed by type and adding a second one of the same type throws.
                ServiceThrottlingBehavior throttleBehavior = _host.Description.Behaviors.Find<ServiceThrottlingBehavior>();

                if (throttleBehavior != null)
                {
                    throttleBehavior.MaxConcurrentSessions = maxConnections;
                }
                else
                {
                    throttleBehavior = new ServiceThrottlingBehavior();
                    throttleBehavior.MaxConcurrentSessions = maxConnections;
                    _host.Description.Behaviors.Add(throttleBehavior);
                }

                // The announcement endpoint sends UDP Hello when the host opens and Bye when it
                // closes. The discovery endpoint below answers probes from clients. Mono's WCF
                // discovery fails to open, so under Mono the service is not announced.
                if (Type.GetType("Mono.Runtime") == null)
                {
                // Discovery and announcement are only added here; the data endpoint below is added
                // under every runtime.
                ServiceDiscoveryBehavior discoveryBehavior = new ServiceDiscoveryBehavior();
                UdpAnnouncementEndpoint announcementEndpoint = new UdpAnnouncementEndpoint();
                discoveryBehavior.AnnouncementEndpoints.Add(announcementEndpoint);
                _host.Description.Behaviors.Add(discoveryBehavior);
                _host.AddServiceEndpoint(new UdpDiscoveryEndpoint());
                }
                _host.AddServiceEndpoint(typeof(IDataServiceNew),
                                       CommunicationSettingsFactory.CreateDataServicePipeBinding(timeout), "IDataService");

                _host.Open();
            }
            catch (Exception ex)
            {
                // Any failure, including one from Open, is only logged at Debug level; _host may
                // then be set but not open, or still null if the ServiceHost constructor threw.
                _log.Debug("[Host Error] " + ex.Message);
            }
        }

        /// <summary>
        /// 发送命令
        /// </summary>
        /// <param name="command"></param>
        public void SendCommand(Command command)
        {
            // Null commands are ignored; others go to DataEngine unchanged.
            if (command == null)
                return;
            DataEngine.Current.SendCommandToLCT(command);
        }

        public void SendData(string key, object data)
        {
            // Data is passed to DataEngine without checking the key or the data.
            DataEngine.Current.SendDataToLCT(key, data);
        }

        /// <summary>
        /// 通知有命令接收到
        /// </summary>
        /// <param name="command"></param>
        void OnReceiveCommandNotify(Command command)
        {
            if (OnReceiveCommand != null)
            {
                CommandEventArgs cea = new CommandEventArgs();
                cea.Command = command;
                OnReceiveCommand(this, cea);
            }
        }

        /// <summary>
        /// 接收到LCT命令后发布的事件委托
        /// 事件执行时机：从控制中心获得新命令后
        /// 执行后果：切换相应标签，数据处理
        /// </summary>
        public event EventHandler<CommandEventArgs> OnReceiveCommand;

        #endregion

        ~WCFCommandReceive()
        {
            try
            {
                // Close errors, including a null _host after a failed start, are swallowed, since
                // an exception escaping a finalizer ends the process.
                _host.Close();
            }
            catch
            {
            }
        }
    }
}
