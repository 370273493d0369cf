/*
 * Runs one screen's monitoring read. It passes progress from a sender-card reader and a scan-board
 * reader on as its own events, and it stores their results in a ScreenMonitorDataManager, which
 * GetMonitor and the list getters read. InitReader must run before ReadMonitor, because it finds
 * the screen's sender and scan-board addresses and sets up both readers from the requested monitor
 * types. When the sender read finishes, each sender's result, or an offline placeholder, is stored
 * and announced, and a per-sender port link map is pushed to the scan-board reader. Each
 * scan-board result is stored and announced as it arrives, and the final batch raises
 * OnScreenMonitorComplate with the whole screen's data.
 */
using Monitor.BLL.Common;
using Monitor.HWAccesser.Common;
using Nova.LCT.GigabitSystem.Monitor;

using System;
using System.Collections.Generic;



namespace Monitor.BLL.BaseService
{
    /// <summary>
    /// 屏幕监控读取服务
    /// </summary>
    public class ScreenMonitorService : BaseService.ServiceBase, IScreenMonitorReader, IScreenMonitorGet
    {
        SenderInfoService _senderService;
        IScanBDRead _scanbdReader;
        IScreenInfoGet _screenService;
        /// <summary>
        /// Set only by the constructor, and every raised event and data lookup uses it. InitReader
        /// does not change it, even though InitReader resolves addresses from its own config's
        /// Address.
        /// </summary>
        ScreenAddress _saddress;

        #region  接口实现


        /// <summary>
        /// Sender reads fill the item events with port and connect index 0. Scan-board reads fill
        /// in the board's own sender, port and connect index.
        /// </summary>
        public event EventHandler<ScreenMonitorStartReadEventArgs> OnStartRead;
        public event EventHandler<ScreenMonitorReadItemEventArgs> OnReadItemComplate;
        public event EventHandler<ScreenMonitorReadItemEventArgs> OnReadItemStart;
        public event EventHandler<ScreenMonitorReadComplateEventArgs> OnReadComplate;
        public event EventHandler<ScreenMonitorEventArgs> OnScreenMonitorComplate;
        public event EventHandler<OneScreenScanBDMonitorEventArgs> OnOneScanBDMonitorComplate;
        public event EventHandler<OneScreenSenderMonitorEventArgs> OnOneSenderMonitorComplate;
        #endregion

        /// <summary>
        /// Replaced by InitReader. Its ReadConfig goes into every data manager update.
        /// </summary>
        private ScreenMonitorServiceConfig _serviceConfig;
        /// <summary>
        /// Holds the sender and scan-board results. It is cleared by InitReader and at the start of
        /// each ReadMonitor, so results from an earlier read never mix with new ones.
        /// </summary>
        private ScreenMonitorDataManager _dataManager = new ScreenMonitorDataManager();

        public ScreenAddress CurrentAddress { get { return _saddress; } }



        #region 构造函数
        /// <summary>
        /// Handlers are attached here, before any read, so the readers' events drive the order of
        /// all notifications. Dispose detaches the same seven handlers.
        /// </summary>
        public ScreenMonitorService(ScreenMonitorServiceConfig config)
        {
            _saddress = config.Address;
            _serviceConfig = config;
            _screenService = GetInstance<ScreenInfoService>();
            _scanbdReader = new ScanBDInfoService();
            _scanbdReader.OnOneScanBdMonitorComplate += _scanbdReader_OnOneScanBdMonitorComplate;
            _scanbdReader.OnOneScanBDStartRead += _scanbdReader_OnOneScanBDStartRead;
            _scanbdReader.OnALLScanBDMonitorComplate += _scanbdReader_OnALLScanBDMonitorComplate;

            _senderService = GetInstance<SenderInfoService>();
            _senderService.OnReadALLStart += _senderService_OnReadALLStart;
            _senderService.OnOneReadComplate += _senderService_OnOneReadComplate;
            _senderService.OnOneReadStart += _senderService_OnOneReadStart;
            _senderService.OnReadALLComplate += _senderService_OnReadALLComplate;
        }

        private void _senderService_OnReadALLStart(object sender, EventArgs e)
        {
            // A screen-level start is announced when the sender read begins.
            this.NotifyOnStartRead();
        }

        private void _scanbdReader_OnALLScanBDMonitorComplate(object sender, ALLScanBDComplateEventArgs e)
        {
            // The final scan-board batch is merged before the screen data is fetched, so the
            // OnScreenMonitorComplate payload includes it.
            _dataManager.UpDateScanBDMonitor(e.ScanBDMonitors, _serviceConfig.ReadConfig);
            NotifyScreenMonitorComplate(_dataManager.GetScreenMonitor(_saddress));
        }
        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sconfig"></param>
        /// <returns></returns>
        public bool InitReader(ScreenMonitorServiceConfig sconfig)
        {
            // Earlier results are dropped before the readers are set up again for the new config.
            _dataManager.ClearALLData();
            _serviceConfig = sconfig;


            // Sender addresses come from the screen info service for the config's address, not for
            // _saddress.
            var slist = _screenService.GetSystemSenderInfo(sconfig.Address).SenderAddresses;
            _senderService.InitReader(slist, sconfig.ReadTypes);


            var srlist = _screenService.GetSystemScanBDInfo(sconfig.Address).ScanBDReadAddress;
            HWStatusMonitorConfiguration config = new HWStatusMonitorConfiguration();
            config.FailReadCount = sconfig.FailCount;
            // The requested monitor types are turned into scan-board read types (see
            // GetScanBDReadTypes).
            config.ScanBDReads = GetScanBDReadTypes(sconfig.ReadTypes);
            config.ScanBDRegions = srlist;
            // Port links start empty here. The real map is pushed with SetSenderPortLinks once the
            // sender read completes.
            config.PortLinks = new Dictionary<string, Dictionary<byte, Dictionary<byte, byte>>>();
            // This must follow the ScanBDReads assignment, because the smart-module config depends
            // on it.
            config.SmartReadConfig = GetSmartReadConfig(config.ScanBDReads);

            _scanbdReader.InitService(config);
            return true;
        }

        #region 启动
        readonly int SmartModelMaxLength = 512;
        readonly int SmartModelMaxWaitTime = 1000;
        /// <summary>
        /// Returns a config with a 1000 ms wait only when ReadSmartModel is among the read types,
        /// and null otherwise.
        /// </summary>
        private SmartModelReadConfig GetSmartReadConfig(List<ScanBDReadTypes> readtype)
        {
            if (readtype.Contains(ScanBDReadTypes.ReadSmartModel))
            {
                return new SmartModelReadConfig() { WaitMillisecond=SmartModelMaxWaitTime};
            }
            return null;
        }

        /// <summary>
        /// Builds a map from Com, to sender index, to port index, to 0 or 1. For example, a sender
        /// on Com "A" with index 2 and Links [On, TurnOff] gives {"A": {2: {0:1, 1:0}}}. A null or
        /// empty list gives an empty map.
        /// </summary>
        private Dictionary<string, Dictionary<byte, Dictionary<byte, byte>>> GetPortLinks(List<SenderMonitor> monitor)
        {
            Dictionary<string, Dictionary<byte, Dictionary<byte, byte>>> result = new Dictionary<string, Dictionary<byte, Dictionary<byte, byte>>>();
            if ((monitor != null) && (monitor.Count > 0))
            {
                foreach (var item in monitor)
                {
                    if (!result.ContainsKey(item.Address.Com))
                    {
                        result.Add(item.Address.Com, new Dictionary<byte, Dictionary<byte, byte>>());
                    }
                    var cominfo = result[item.Address.Com];

                    Dictionary<byte, byte> portlink = new Dictionary<byte, byte>();
                    for (int i = 0; i < item.Links.Count; i++)
                    {
                        // The link's position in the list becomes the port number. TurnOff maps to
                        // 0 and any other state maps to 1.
                        portlink.Add((byte)i, (byte)(item.Links[i] == Monitor.HWAccesser.LinkState.TurnOff ? 0 : 1));
                    }

                    // If the same sender index appears twice under one Com, the later link map
                    // replaces the earlier one.
                    if (cominfo.ContainsKey(item.Address.SenderIndex))
                    {
                        cominfo[item.Address.SenderIndex] = portlink;
                    }
                    else
                    {
                        cominfo.Add(item.Address.SenderIndex, portlink);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Runs after the sender reader finishes all senders. It walks the screen's sender
        /// addresses in order, stores and announces each one, then sends the collected port links
        /// to the scan-board reader.
        /// </summary>
        private void _senderService_OnReadALLComplate(object sender, EventArgs e)
        {
            // The null-conditional makes a missing sender info fall through to the error log, the
            // same as an empty address list.
            var sslist = _screenService.GetSystemSenderInfo(_saddress)?.SenderAddresses;
            List<SenderMonitor> smlist = new List<SenderMonitor>();
            if (sslist != null && sslist.Count > 0)
            {
                foreach (var item in sslist)
                {
                    SenderMonitor sm = _senderService.GetSenderMonitor(item);
                    if (sm != null)
                    {
                        smlist.Add(sm);
                    }
                    else
                    {
                        // A sender with no read result gets an offline placeholder built from its
                        // base info. If the base info is also missing, nothing is added to smlist.
                        SenderMonitor defsm = CreateDefineSenderMonitor(item);
                        if (defsm != null)
                        {
                            smlist.Add(defsm);
                        }
                        sm = defsm;
                    }
                    // The data manager is updated for every address, and the per-sender event
                    // fires only when the manager returns a screen entry for it.
                    _dataManager.UpDateSenderMonitor(sm, _serviceConfig.ReadConfig);
                    ScreenSenderMonitor smon = _dataManager.GetScreenSenderMonitor(item);
                    if (smon != null)
                    {
                        NotifySenderMonitorComplate(smon);
                    }
                }
            }
            else
            {
                Context.Log.Error(" _senderService_OnReadALLComplate  " + _saddress?.ToString() + "    发送卡为空!");
            }

            // A placeholder has an empty Links list, so it adds an empty port map for its sender.
            // If there were no senders at all, an empty map is pushed.
            var plinklist = GetPortLinks(smlist);
            _scanbdReader.SetSenderPortLinks(plinklist);

        }

        /// <summary>
        /// Returns null when the sender service has no base info for the address. Otherwise it
        /// builds a monitor marked Offline with WorkState ERROR. It copies the identity fields from
        /// the base info and has empty links, redundancy, refresh rate and version.
        /// </summary>
        private SenderMonitor CreateDefineSenderMonitor(Monitor.HWAccesser.Common.SenderAddress address)
        {
            var info = _senderService.GetSenderBaseInfo(address);
            if (info != null)
            {
                SenderMonitor sminfo = new SenderMonitor()
                {
                    Address = address,
                    OnLineState = OnLineState.Offline,
                    SenderName = info.SenderName,
                    FirstSenderSN = info.FirstSenderSN,
                    MaxCommuPackageSize = info.MaxCommuPackageSize,
                    ModuleID = info.ModuleID,
                    EquipTypeCount = info.EquipTypeCount,
                    Links = new List<Monitor.HWAccesser.LinkState>(),
                    ReduStats = new Nova.LCT.GigabitSystem.Common.SenderRedundantStateInfo() { RedundantStateTypeList = new Dictionary<int, Nova.LCT.GigabitSystem.Common.RedundantStateType>() },
                    WorkState = Nova.LCT.GigabitSystem.Common.WorkStatusType.ERROR,
                    RefreshRate = new Nova.LCT.GigabitSystem.Common.ValueInfo(),
                    Version = new Nova.LCT.GigabitSystem.Common.VersionItem()
                };
                return sminfo;
            }
            return null;
        }

        private void _senderService_OnOneReadStart(object sender, ReadSenderStartEventArgs e)
        {
            // Sender reads have no port or connect position, so 0 is reported for both.
            NotifyOnReadItemStart(e.Address.SenderIndex, 0, 0, e.MonitorType);
        }

        private void _senderService_OnOneReadComplate(object sender, ReadSenderComplateEventArgs e)
        {
            NotifyOnReadItemComplate(e.IsSucess, e.Address.SenderIndex, 0, 0, e.MonitorType);
        }

        private void _scanbdReader_OnOneScanBDStartRead(object sender, OneScanBDStartEventArgs e)
        {
            NotifyOnReadItemStart(e.Address.SrcRegionInfo.SenderIndex,
                        e.Address.SrcRegionInfo.PortIndex,
                        e.Address.SrcRegionInfo.ConnectIndex,
                        SystemMonitorType.ScanBD);
        }

        /// <summary>
        /// Runs once per scan board. It stores the result first, then announces the item, then
        /// announces the screen-level view of that board.
        /// </summary>
        private void _scanbdReader_OnOneScanBdMonitorComplate(object sender, OneScanBDComplateEventArgs e)
        {


            bool isSucess = false;
            // Success requires both a non-null result and ReadResult Success. Any other outcome is
            // reported as a failure.
            if ((e.ScanBDMonitor != null) && (e.ScanBDMonitor.ReadResult == MonitorReadResult.Success))
            {
                isSucess = true;
            }
            else
            {
                isSucess = false;
            }
            // The result is stored even when it is null or failed, before the item-complete event
            // fires.
            _dataManager.UpDateScanBDMonitor(e.ScanBDMonitor, _serviceConfig.ReadConfig);
            NotifyOnReadItemComplate(isSucess, e.Address.SrcRegionInfo.SenderIndex,
                       e.Address.SrcRegionInfo.PortIndex,
                       e.Address.SrcRegionInfo.ConnectIndex,
                       SystemMonitorType.ScanBD);

            // The screen-level board entry is looked up by the same address the reader reported.
            // If the manager returns nothing, no event is raised.
            var smon = _dataManager.GetScreenScanBDMonitor(e.Address);
            if (smon != null)
            {
                NotifyScanBDMonitorComplate(smon);
            }

        }


        /// <summary>
        /// Detaches all seven handlers so the readers stop calling into this instance, then
        /// disposes the scan-board reader.
        /// </summary>
        public void Dispose()
        {
            _scanbdReader.OnOneScanBdMonitorComplate -= _scanbdReader_OnOneScanBdMonitorComplate;
            _scanbdReader.OnOneScanBDStartRead -= _scanbdReader_OnOneScanBDStartRead;
            _scanbdReader.OnALLScanBDMonitorComplate -= _scanbdReader_OnALLScanBDMonitorComplate;

            _senderService.OnReadALLStart -= _senderService_OnReadALLStart;
            _senderService.OnOneReadComplate -= _senderService_OnOneReadComplate;
            _senderService.OnOneReadStart -= _senderService_OnOneReadStart;
            _senderService.OnReadALLComplate -= _senderService_OnReadALLComplate;
            _scanbdReader.Dispose();
        }

        public ScreenMonitorData GetMonitor()
        {
            return _dataManager.GetScreenMonitor(_saddress);
        }

        public List<ScreenScanBDMonitor> GetScanBDMonitors()
        {
            return _dataManager.GetScreenScanBDMonitors();
        }

        public List<ScreenSenderMonitor> GetSenderMonitors()
        {
            return _dataManager.GetScreenSenderMonitors();
        }

        int _readflag = 0;
        /// <summary>
        /// 启动读取
        /// </summary>
        public bool ReadMonitor()
        {
            // Exchange sets the flag to 1 and returns its previous value. Only a caller that finds
            // 0 goes on to read, and a call made while the flag is 1 returns false at once.
            if (System.Threading.Interlocked.Exchange(ref _readflag, 1) == 0)
            {
                try
                {

                    // Old results are cleared first. The sender read then starts before the
                    // scan-board read.
                    _dataManager.ClearALLData();
                    _senderService.ReadSenderInfos();

                    _scanbdReader.ReadMonitor();
                    System.Threading.Interlocked.Exchange(ref _readflag, 0);
                }
                catch (Exception)
                {
                    // The flag is reset before the exception is rethrown, so a failed read does
                    // not block later calls.
                    System.Threading.Interlocked.Exchange(ref _readflag, 0);
                    throw;
                }
            }
            else
            {
                return false;
            }
            return true;

        }

        public bool StopRead()
        {
            // Only the scan-board reader is asked to stop, and its result is returned as is.
            return _scanbdReader.StopRead();
        }


        /// <summary>
        /// Maps the monitor types to scan-board read types without duplicates. Types not listed in
        /// the switch add nothing.
        /// </summary>
        private List<ScanBDReadTypes> GetScanBDReadTypes(List<SystemMonitorType> smtype)
        {
            List<ScanBDReadTypes> result = new List<ScanBDReadTypes>();

            foreach (var item in smtype)
            {
                switch (item)
                {
                    case SystemMonitorType.TemperatureCurrent:
                        if (!result.Contains(ScanBDReadTypes.ReadTemperature))
                        {
                            result.Add(ScanBDReadTypes.ReadTemperature);
                        }
                        break;
                    case SystemMonitorType.Smart:
                        if (!result.Contains(ScanBDReadTypes.ReadSmartInfo))
                        {
                            result.Add(ScanBDReadTypes.ReadSmartInfo);
                        }
                        break;
                    case SystemMonitorType.SmartModel:
                        if (!result.Contains(ScanBDReadTypes.ReadSmartModelStatus))
                        {
                            result.Add(ScanBDReadTypes.ReadSmartModelStatus);
                        }
                        break;
                    case SystemMonitorType.SmartModelInfo:
                        if (!result.Contains(ScanBDReadTypes.ReadSmartModel))
                        {
                            result.Add(ScanBDReadTypes.ReadSmartModel);
                        }
                        break;
                    case SystemMonitorType.Version:
                        // Version adds ReadChipSN unless a chip SN or chip version read is already
                        // in the list.
                        if (!result.Contains(ScanBDReadTypes.ReadChipSN) && !result.Contains(ScanBDReadTypes.ReadChipVersion))
                        {
                            result.Add(ScanBDReadTypes.ReadChipSN);
                        }
                        break;
                }
            }
            // ReadChipStatus is added as a fallback only when no smart read was chosen. For
            // example, [TemperatureCurrent, Version] gives [ReadTemperature, ReadChipSN,
            // ReadChipStatus], [Smart] gives only [ReadSmartInfo], and an empty list gives
            // [ReadChipStatus].
            if (!result.Contains(ScanBDReadTypes.ReadSmartModel) &&
                !result.Contains(ScanBDReadTypes.ReadSmartModelStatus) &&
                !result.Contains(ScanBDReadTypes.ReadSmartInfo) &&
                !result.Contains(ScanBDReadTypes.ReadChipStatus))
            {
                result.Add(ScanBDReadTypes.ReadChipStatus);
            }

            return result;
        }
        #endregion

        #region 触发事件
        /// <summary>
        /// Each Notify method raises its event only when it has subscribers, and it stamps the
        /// event arguments with _saddress.
        /// </summary>
        private void NotifyOnStartRead()
        {
            if (this.OnStartRead != null)
            {
                this.OnStartRead(this, new ScreenMonitorStartReadEventArgs()
                {
                    Address = _saddress
                });
            }
        }
        private void NotifyOnReadComplate()
        {
            if (this.OnReadComplate != null)
            {
                this.OnReadComplate(this, new ScreenMonitorReadComplateEventArgs()
                {
                    Address = _saddress

                });
            }
        }
        private void NotifyOnReadItemComplate(bool issucess, int senderindex, int portindex, int scanindex, SystemMonitorType mtype)
        {
            if (this.OnReadItemComplate != null)
            {
                this.OnReadItemComplate(this, new ScreenMonitorReadItemEventArgs()
                {
                    Address = _saddress,
                    SenderIndex = senderindex,
                    PortIndex = portindex,
                    ConnectIndex = scanindex,
                    IsSucess = issucess,
                    SMType = mtype
                });
            }
        }

        /// <summary>
        /// IsSucess is left at its default here, because the item has only started.
        /// </summary>
        private void NotifyOnReadItemStart(int senderindex, int portindex, int scanindex, SystemMonitorType mtype)
        {
            if (this.OnReadItemStart != null)
            {
                this.OnReadItemStart(this, new ScreenMonitorReadItemEventArgs()
                {
                    Address = _saddress,
                    SenderIndex = senderindex,
                    PortIndex = portindex,
                    ConnectIndex = scanindex,
                    SMType = mtype
                });
            }
        }

        private void  NotifyScreenMonitorComplate(Monitor.BLL.Common.ScreenMonitorData smdata)
        {
            if (this.OnScreenMonitorComplate!=null)
            {
                this.OnScreenMonitorComplate(this, new ScreenMonitorEventArgs()
                {
                     Address= _saddress,
                      Monitor= smdata
                });
            }
        }

        private void NotifyScanBDMonitorComplate(Monitor.BLL.Common.ScreenScanBDMonitor scaninfo)
        {
            if (this.OnOneScanBDMonitorComplate != null)
            {
                this.OnOneScanBDMonitorComplate(this, new OneScreenScanBDMonitorEventArgs()
                {
                    Address = _saddress,
                    Monitor = scaninfo
                });
            }
        }

        private void NotifySenderMonitorComplate(Monitor.BLL.Common.ScreenSenderMonitor sminfo)
        {
            if (this.OnOneSenderMonitorComplate != null)
            {
                this.OnOneSenderMonitorComplate(this, new OneScreenSenderMonitorEventArgs()
                {
                    Address = _saddress,
                    Monitor = sminfo
                });
            }
        }

        #endregion





    }
}
