/*
 * Tracks the sending cards found through a shared service proxy and keeps their latest monitoring
 * data. Each port in the proxy's EquipmentTable yields one address per index below its
 * EquipTypeCount. ReadSenderInfos reads them all through SenderInfoAccesser, merges the per-index
 * values with redundancy roles from the handler set by SetSystemRudeGet, and stores the results in
 * SenderInfoManager, which the getters then serve. Proxy events become online, offline and
 * read-complete events, and offline ones also mark stored work states as errors. Reads are
 * throttled by a time window and by a static busy flag that every instance shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.BLL.BaseService
{
    using Monitor.BLL.Common;
    using Monitor.HWAccesser;
    using Monitor.HWAccesser.Common;

    using Nova.LCT.GigabitSystem.Common;
    using Nova.LCT.Message.Client;

    using ServerProxy;
    using System.Threading;

    public class SenderInfoService : ServiceBase, ISenderRead, ISenderInfoGet
    {
        #region Filed

        /// <summary>
        /// Reads card data, port link states and names by module ID from the hardware layer.
        /// </summary>
        private SenderInfoAccesser _accesser;

        /// <summary>
        /// Process-wide proxy from ServiceProxyManager; supplies the EquipmentTable and the device
        /// events handled below.
        /// </summary>
        private IServiceProxy _proxy;

        private List<SenderAddress> _readList;

        /// <summary>
        /// Cache of SenderMonitor entries per address; filled by ReadSenderInfos and queried by
        /// GetSenderMonitors and GetSenderMonitor.
        /// </summary>
        private SenderInfoManager _senderManager;

        /// <summary>
        /// Returns redundancy info for a port; until SetSystemRudeGet assigns it, every address is
        /// given the Master role.
        /// </summary>
        private Func<string, SystemRudeInfo> _getRudeInfoHandle;

        #endregion

        public SenderInfoService()
        {
            this._senderManager = new SenderInfoManager();
            this._accesser = new SenderInfoAccesser();
            this._proxy = ServiceProxyManager.ProxtManager.GetProxy();
            this.InitProxy();
        }

        private void InitProxy()
        {
            // Removing each handler before adding it keeps one subscription per handler, even if
            // this runs more than once against the shared proxy.
            this._proxy.OnServiceError -= _proxy_OnServiceError;
            this._proxy.OnDeviceComplate -= _proxy_OnDeviceComplate;
            this._proxy.OnDeviceOffline -= this._proxy_OnDeviceOffline;
            this._proxy.OnNewDeviceOnline -= _proxy_OnNewDeviceOnline;

            this._proxy.OnServiceError += _proxy_OnServiceError;
            this._proxy.OnDeviceComplate += _proxy_OnDeviceComplate;
            this._proxy.OnDeviceOffline += this._proxy_OnDeviceOffline;
            this._proxy.OnNewDeviceOnline += _proxy_OnNewDeviceOnline;
        }

        private void _proxy_OnNewDeviceOnline(object sender, DeviceConnectEventArgs e)
        {
            // Events that carry no senders raise nothing.
            if (e.ConnectSenders != null && e.ConnectSenders.Count > 0)
            {
                NotifySenderOnLine(e.ConnectSenders);
            }
        }

        /// <summary>
        /// The address and state lists are built in parallel, so index i of OnLineState describes
        /// index i of Addresss. Nothing is built when no handler is attached.
        /// </summary>
        private void NotifySenderOnLine(List<SenderConnectInfo> coninfs)
        {
            if (this.OnSenderOnLine != null)
            {
                var addrs = new List<SenderAddress>();
                var onlineVs = new List<OnLineState>();

                for (int i = 0; i < coninfs.Count; i++)
                {
                    addrs.Add(new SenderAddress(coninfs[i].Com, (byte)coninfs[i].SenderIndex)
                                                    {
                                                        SlaveModel = this.GetMasterSlaveModel(coninfs[i].Com, (byte)coninfs[i].SenderIndex)
                                                    });
                    onlineVs.Add(OnLineState.Online);
                }

                this.OnSenderOnLine(this, new SenderOnLineEventArgs() { Addresss = addrs, OnLineState = onlineVs });
            }
        }

        /// <summary>
        /// Chooses the redundancy role of one card. With MasterCom and SlaveCom both "COM3", a
        /// ReduList entry with master and slave index 0 makes COM3 index 0 Master_Slave, while an
        /// entry with slave index 1 makes COM3 index 1 Slave. When the ports differ, an address on
        /// SlaveCom is Slave if some entry names its index as slave. Every other case, including no
        /// handler or null info, falls through to Master.
        /// </summary>
        private MasterSlaveModel GetMasterSlaveModel(string com ,int senderindex)
        {
            if (this._getRudeInfoHandle != null)
            {
                var rudeInfo = this._getRudeInfoHandle(com);
                if (rudeInfo != null)
                {
                    if (rudeInfo.MasterCom == com && rudeInfo.SlaveCom == com)//同端口冗余
                    {
                        if (rudeInfo.ReduList.Any(a => a.MasterSenderIndex == senderindex && a.SlaveSenderIndex == senderindex))//同端口同号冗余= 双备份
                        {
                            return MasterSlaveModel.Master_Slave;
                        }
                        else if (rudeInfo.ReduList.Any(a => a.SlaveSenderIndex == senderindex))
                        {
                            return MasterSlaveModel.Slave;
                        }
                    }
                    else if (rudeInfo.SlaveCom == com && rudeInfo.ReduList.Any(a => a.SlaveSenderIndex == senderindex))
                    {
                        return MasterSlaveModel.Slave;
                    }
                }
            }
            return MasterSlaveModel.Master;
        }

        private void _proxy_OnDeviceOffline(object sender, DeviceConnectEventArgs e)
        {
            if (e.ConnectSenders != null && e.ConnectSenders.Count > 0)
            {
                NotifySenderOffLine(e.ConnectSenders);
            }
        }

        /// <summary>
        /// Besides building the event, each card is flagged in the cache with an error work state.
        /// This happens inside the handler check, so with no OnSenderOffLine subscriber the cache
        /// is left unchanged.
        /// </summary>
        private void NotifySenderOffLine(List<SenderConnectInfo> coninfs)
        {
            if (this.OnSenderOffLine != null)
            {
                var addrs = new List<SenderAddress>();
                var offlinevs = new List<OnLineState>();
                for (int i = 0; i < coninfs.Count; i++)
                {
                    var addr = new SenderAddress(coninfs[i].Com, (byte)coninfs[i].SenderIndex);
                    addr.SlaveModel = this.GetMasterSlaveModel(coninfs[i].Com, (byte)coninfs[i].SenderIndex);
                    addrs.Add(addr);
                    offlinevs.Add(OnLineState.Offline);
                    this._senderManager.SetSenderWorkStateError(addr);
                }

                this.OnSenderOffLine(this, new SenderOnLineEventArgs() { Addresss = addrs, OnLineState = offlinevs });
            }
        }

        /// <summary>
        /// Forwards the proxy's completion as OnSenderReadComplate with empty arguments; the
        /// proxy's own event data is not passed on.
        /// </summary>
        private void _proxy_OnDeviceComplate(object sender, DeviceComplateEventArgs e)
        {
            if (this.OnSenderReadComplate != null)
            {
                this.OnSenderReadComplate(this, new EventArgs());
            }
        }

        private void _proxy_OnServiceError(object sender, ServiceErrorEventArgs e)
        {
        }

        /// <summary>
        /// Picks the values for one card out of the read results: the SenderInfo for its port, then
        /// the entry at its SenderIndex in each per-index list. A missing list, or one too short,
        /// gives a default. For example, SenderIndex 2 with a two-entry RefreshRate list yields a
        /// new ValueInfo. The other defaults are a null redundancy state, DISCONNECT, an empty
        /// input source and PCB version 0.
        /// </summary>
        private Tuple<SenderRedundantStateInfo, ValueInfo, VersionItem, WorkStatusType, string ,int> GetRedunState(List<SenderInfo> senders, SenderAddress address)
        {
            // A port the read has no entry for gets the same defaults as one whose entry lacks
            // the values.
            SenderInfo sender = senders.Where(a => a.Com == address.Com).FirstOrDefault() ?? new SenderInfo();
            if (sender != null)
            {
                SenderRedundantStateInfo redunState = null;
                // Redundancy states are keyed by index rather than listed, so presence is tested
                // with ContainsKey.
                if (sender.ReduStates != null && sender.ReduStates.ContainsKey((int)address.SenderIndex))
                {
                    redunState = sender.ReduStates[(int)address.SenderIndex];
                }

                ValueInfo refreshRate = new ValueInfo();
                if (sender.RefreshRate != null && sender.RefreshRate.Count > address.SenderIndex)
                {
                    refreshRate = sender.RefreshRate[(int)address.SenderIndex];
                }

                VersionItem version = new VersionItem();
                if (sender.Versions != null && sender.Versions.Count > address.SenderIndex)
                {
                    version = sender.Versions[(int)address.SenderIndex];
                }
                WorkStatusType workState = WorkStatusType.DISCONNECT;
                if (sender.WorkStates != null && sender.WorkStates.Count > address.SenderIndex)
                {
                    workState = sender.WorkStates[(int)address.SenderIndex];
                }

                string inputSource = string.Empty;
                if (sender.InputSource != null && sender.InputSource.Count > address.SenderIndex)
                {
                    inputSource = sender.InputSource[(int)address.SenderIndex];
                }

                int pcbVersion = 0;
                if (sender.PCBVersion != null && sender.PCBVersion.Count > address.SenderIndex)
                {
                    pcbVersion = sender.PCBVersion[(int)address.SenderIndex];
                }

                return new Tuple<SenderRedundantStateInfo, ValueInfo, VersionItem, WorkStatusType, string ,int>(redunState, refreshRate, version, workState, inputSource ,pcbVersion);
            }
            return null;
        }

        /// <summary>
        /// Expands the equipment table into one address per card. A port whose entry has
        /// EquipTypeCount 2 gives indexes 0 and 1, both mapped to base info built from that same
        /// entry. Returns an empty dictionary when the table is null or empty.
        /// </summary>
        private Dictionary<SenderAddress, SenderBaseInfo> GetALLSenderAddress()
        {
            Dictionary<SenderAddress, SenderBaseInfo> addrs = new Dictionary<SenderAddress, SenderBaseInfo>();
            var equos = this._proxy.EquipmentTable;

            if (equos != null && equos.Count > 0)
            {
                foreach (var item in equos)
                {
                    for (int i = 0; i < item.Value.EquipTypeCount; i++)
                    {
                        var addr = new SenderAddress(item.Key, (byte)i)
                                       {
                                           Com = item.Key, 
                                           SenderIndex = (byte)i, 
                                           SlaveModel =
                                               GetMasterSlaveModel(item.Key, (byte)i), 
                                       };
                        addrs.Add(addr, new SenderBaseInfo
                        {
                            EquipTypeCount = item.Value.EquipTypeCount,
                            SenderName = this._accesser.GetSenderName(item.Value.ModuleID),
                            FirstSenderSN = item.Value.FirstSenderSN,
                            MaxCommuPackageSize = item.Value.MaxCommuPackageSize,
                            ModuleID = item.Value.ModuleID
                        });
                    }
                }
            }

            return addrs;
        }

        #region ISenderInfoService

        /// <summary>
        /// Time of the last read's start and then its finish; compared against the wait window in
        /// ReadSenderInfos.
        /// </summary>
        private DateTime _lastReadTime;

        private object lockobj = new object();

        /// <summary>
        /// Static, so the busy state is shared by all instances; volatile, so the polling loop sees
        /// a change made on another thread.
        /// </summary>
        private static volatile int _readflag = 0;

        private ManualResetEvent _resetevent = new ManualResetEvent(false);

        #region 事件

        public event EventHandler<SenderOnLineEventArgs> OnSenderOnLine;

        public event EventHandler<SenderOnLineEventArgs> OnSenderOffLine;

        #region 批量 一对多读取

        public event EventHandler OnReadALLStart;

        public event EventHandler<ReadSenderStartEventArgs> OnOneReadStart;

        public event EventHandler<ReadSenderComplateEventArgs> OnOneReadComplate;

        public event EventHandler<ReadALLComplateEventArgs> OnReadALLComplate;

        #endregion

        public event EventHandler OnSenderReadComplate;

        private void NotifyReadALLStart()
        {
            if (this.OnReadALLStart != null)
            {
                this.OnReadALLStart(this, new EventArgs());
            }
        }

        private void NotifyReadALLComplate(List<SenderAddress> address)
        {
            if (this.OnReadALLComplate != null)
            {
                this.OnReadALLComplate(this, new ReadALLComplateEventArgs { Addresss = address });
            }
        }

        private void NotifyReadOneStart(SenderAddress address, SystemMonitorType mtype)
        {
            if (this.OnOneReadStart != null)
            {
                this.OnOneReadStart(
                    this, 
                    new ReadSenderStartEventArgs { Address = address, MonitorType = mtype });
            }
        }

        private void NotifyReadOneComplate(SenderAddress address, SystemMonitorType mtype)
        {
            if (this.OnOneReadComplate != null)
            {
                this.OnOneReadComplate(
                    this, 
                    new ReadSenderComplateEventArgs
                        {
                            Address = address, 
                            MonitorType = mtype, 
                            IsSucess = true
                        });
            }
        }

        
        #endregion

        public void InitReader(List<SenderAddress> senders, List<SystemMonitorType> mtypes)
        {
            this._readList = senders;
        }


        /// <summary>
        /// Runs one full read cycle. OnReadALLStart is raised first. The read then happens only if
        /// more than the wait window has passed since the last one; the window is two seconds per
        /// card, or one second with no cards, so 3 cards give 6 seconds. Otherwise the call waits
        /// for a read in progress elsewhere and then reports from the cache. OnReadALLComplate ends
        /// the cycle, unless there are no cards and the cache is empty too.
        /// </summary>
        public void ReadSenderInfos()
        {
            this.NotifyReadALLStart();
            var addrs = this.GetALLSenderAddress();
            int waittimer = 20;
            if (addrs != null && addrs.Count >= 0)
            {
                waittimer = addrs.Count == 0 ? 1 : addrs.Count * 2;
            }

            bool canRead = false;
            // The window check and the claim are made under the lock, so two callers can't both
            // start a read. _lastReadTime starts at its default value, so the first call always
            // reads.
            lock (this.lockobj)
            {
                if ((DateTime.Now.Subtract(_lastReadTime)).TotalSeconds > waittimer)
                {
                    _lastReadTime = DateTime.Now;
                    // Raises the static flag that callers outside the window poll below.
                    Interlocked.Exchange(ref _readflag, 1);
                    canRead = true;
                }
            }


            if (canRead)
            {
                Context.Log.Error("SenderrInfoService 发送卡:此次读取");
                var list = this._accesser.ReadSenderInfos();
                // Restamping after the read makes the next window count from when this read
                // finished rather than when it began.
                _lastReadTime = DateTime.Now;//本次读取完成的时间
                
                // With no read results or no known cards, every cached card is marked as in error
                // instead of being updated.
                if (list == null || addrs == null || list.Count==0 || addrs.Count == 0)
                {
                    this._senderManager.SetALLSenderWorkStateError();
                }
                else
                {
                    foreach (var item in addrs)
                    {
                        // Each card is stored as Online with its port's base info and its
                        // per-index values; Item1 to Item6 follow the tuple order built by
                        // GetRedunState.
                        var redstate = this.GetRedunState(list, item.Key);
                        var mon = new SenderMonitor
                        {
                            Address = item.Key, 
                            SenderName = this._accesser.GetSenderName(item.Value.ModuleID), 
                            EquipTypeCount = item.Value.EquipTypeCount, 
                            FirstSenderSN = item.Value.FirstSenderSN, 
                            MaxCommuPackageSize = item.Value.MaxCommuPackageSize, 
                            ModuleID = item.Value.ModuleID, 
                            OnLineState = OnLineState.Online, 
                            ReduStats = redstate.Item1, 
                            RefreshRate = redstate.Item2, 
                            Version = redstate.Item3, 
                            WorkState = redstate.Item4, 
                            InputSource = redstate.Item5,
                            PCBVersion = redstate.Item6,
                        };
                        // Port link states are read per card and attached before the monitor is
                        // handed to the cache.
                        var link = this._accesser.ReadPortLinked(item.Key);
                        mon.Links = link;
                        this._senderManager.UpDataSenderInfo(mon);
                    }
                }
                // Clearing the flag releases any caller polling in the else branch.
                Interlocked.Exchange(ref _readflag, 0);
            }
            else
            {
                // Polls every 500 ms while another read holds the flag, giving up after 20 polls
                // (about 10 seconds), then carries on with whatever the cache holds.
                for (int i = 0; _readflag != 0 && i < 20; i++)
                {
                    Thread.Sleep(500); 
                }
                Context.Log.Error("SenderrInfoService 发送卡:此次不读取");
            }

            // With no cards in the table, completion reports the addresses of cached monitors; if
            // the cache is empty as well, no completion event is raised.
            if (addrs == null || addrs.Count == 0)
            {
                var means = this.GetSenderMonitors().Select(a => a.Address);
                if (means != null && means.Count() > 0)
                {
                    this.NotifyReadALLComplate(means.ToList());
                    return;
                }
            }
            else
            {
                this.NotifyReadALLComplate(addrs.Keys.ToList());
            }
        }

        public List<SenderMonitor> GetSenderMonitors()
        {
            return this._senderManager.GetALLSenderInfo();
        }

        /// <summary>
        /// Returns base info built from the first table entry whose port equals the address's port,
        /// whatever its SenderIndex; returns null when the port isn't in the table.
        /// </summary>
        public SenderBaseInfo GetSenderBaseInfo(SenderAddress address)
        {
            foreach (var item in _proxy.EquipmentTable)
            {
                if (item.Key == address.Com)
                {
                    return new SenderBaseInfo()
                            {
                                SenderName = this._accesser.GetSenderName(item.Value.ModuleID),
                                FirstSenderSN = item.Value.FirstSenderSN,
                                EquipTypeCount = item.Value.EquipTypeCount,
                                MaxCommuPackageSize = item.Value.MaxCommuPackageSize,
                                ModuleID = item.Value.ModuleID
                            };
                }
            }

            return null;
        }

        public SenderMonitor GetSenderMonitor(SenderAddress address)
        {
            return this._senderManager.GetSenderInfo(address);
        }

        /// <summary>
        /// Set this before reads or device events so that roles come from the redundancy checks in
        /// GetMasterSlaveModel instead of defaulting to Master.
        /// </summary>
        public void SetSystemRudeGet(Func<string, SystemRudeInfo> GetRudes)
        {
            this._getRudeInfoHandle = GetRudes;
        }

        /// <summary>
        /// Counts ports in the equipment table, not cards: a port with EquipTypeCount 4 adds one.
        /// </summary>
        public int GetSenderCount()
        {
           return  this._proxy.EquipmentTable.Count;
        }
        #endregion
    }
}
