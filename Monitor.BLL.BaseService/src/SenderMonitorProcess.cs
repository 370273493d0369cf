/*
 * Turns a raw sender-card monitor reading into a ScreenSenderMonitor whose SenderMonitorTables
 * hold one entry per SystemMonitorType: port links, redundancy states, work state, refresh rate,
 * hardware version, input source and PCB version. Process is the only public entry. For an offline
 * card it fills the tables with failure placeholders. For an online card it derives port links
 * from the reading, then corrects them against the scan-board layout fetched through
 * IScreenInfoGet. Redundancy states are then corrected in a fixed order: first trimmed and reset
 * from the corrected port links, then adjusted from the icare redundancy table.
 */
using Monitor.HWAccesser;
using Monitor.HWAccesser.Common;
using Monitor.Ioc;
using Monitor.BLL.Common;
using Nova.LCT.GigabitSystem.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ScanBDReadEngine;

namespace Monitor.BLL.BaseService
{
    internal class SenderMonitorProcess : MonitorProcess
    {
        /// <summary>
        /// Resolved once in the constructor and shared by CorrectPortLink and
        /// TryCorrectIcareReduState, which use it to fetch the scan-board layout and the icare
        /// redundancy data.
        /// </summary>
        private IScreenInfoGet _screenGet;

        public SenderMonitorProcess(MonitorReadTypeConfig config)
            : base(config)
        {
            _screenGet = Ioc.Ioc.Get<IScreenInfoGet>();
        }


        /// <summary>
        /// Builds a new result object on every call; no per-reading state is kept in this instance
        /// between calls.
        /// </summary>
        public ScreenSenderMonitor Process(SenderMonitor monitor)
        {
            return FormatScreenSenderMonitor(monitor);
        }


        private ScreenSenderMonitor FormatScreenSenderMonitor(SenderMonitor monitor)
        {
            ScreenSenderMonitor senderMonitor = new ScreenSenderMonitor();
            senderMonitor.Address = monitor.Address;
            ReadResultStateType result = ReadResultStateType.SUCCESS;
            // Offline branch: entries carry ReadResultState Fail where it is set and hold neutral
            // values, and no scan-board or icare correction is applied.
            if (monitor.OnLineState == OnLineState.Offline)
            {
                result = ReadResultStateType.Fail;
               
                SenderPortLink plinkoff = new SenderPortLink() { ReadResultState = result ,PortLinks = new List<PortLinkState>()};
                // Adds one LostCommunication entry per reported link, so the port list keeps the
                // card's port count even though no link was read.
                foreach (var item in monitor.Links)
                {
                    plinkoff.PortLinks.Add(PortLinkState.LostCommunication);
                }
                senderMonitor.SenderMonitorTables.Add(SystemMonitorType.Link, plinkoff);

                SenderReduState reduState = new SenderReduState() { ReduStates = new List<ReduState>(), ReadResultState = result };
                // Offline redundancy states copy the raw stats without correction; if ReduStats is
                // null the list stays empty.
                if (monitor.ReduStats != null)
                foreach (var item in monitor.ReduStats.RedundantStateTypeList)
                {
                    if (item.Value == RedundantStateType.DMA_REDU_NONE)
                    {
                        reduState.ReduStates.Add(ReduState.Run);
                    }
                    else
                    {
                        reduState.ReduStates.Add(ReduState.Stop);
                    }
                }
                senderMonitor.SenderMonitorTables.Add(SystemMonitorType.Redu, reduState);                
                // Inside this branch the condition is always true, so WorkState is always Close.
                senderMonitor.SenderMonitorTables.Add(SystemMonitorType.BD, new SenderWorkState() { WorkState = monitor.OnLineState == OnLineState.Offline ? DeviceWorkStateType.Close : DeviceWorkStateType.others, ModelID = monitor.ModuleID, ReadResultState=result});
                senderMonitor.SenderMonitorTables.Add(SystemMonitorType.RefreshRate, new DVIStateValue() { DVIRate = 0, IsValid = false,ReadResultState = result });
                senderMonitor.SenderMonitorTables.Add(SystemMonitorType.HardVersion, new SenderVersion() { HardwareVersion = "", ReadResultState=result });
                // The InputSource and PCBVersion entries set no ReadResultState here, unlike the
                // entries above them.
                senderMonitor.SenderMonitorTables.Add(SystemMonitorType.InputSource, new SenderInputSource() { InputSource = "" });
                senderMonitor.SenderMonitorTables.Add(SystemMonitorType.PCBVersion, new SenderPCBVersion() { Version = 0 });
            }
            else
            {
                // Raw mapping: a link reading of None becomes LostCommunication and any other
                // value becomes Linked, e.g. [x, None, y, y] gives [Linked, LostCommunication,
                // Linked, Linked].
                SenderPortLink plink = new SenderPortLink() { ReadResultState = result, PortLinks = new List<PortLinkState>() };
                foreach (var item in monitor.Links)
                {
                    if (item == LinkState.None)
                    {
                        plink.PortLinks.Add(PortLinkState.LostCommunication);
                    }
                    else
                    {
                        plink.PortLinks.Add(PortLinkState.Linked);
                    }
                }
                // CorrectPortLink edits plink in place and returns it, so tempportlink and plink
                // are the same object.
                SenderPortLink tempportlink = CorrectPortLink(monitor.Address,plink);
                senderMonitor.SenderMonitorTables.Add(SystemMonitorType.Link, tempportlink);

                SenderReduState reduState = new SenderReduState() { ReduStates = new List<ReduState>(), ReadResultState = result };
                if (monitor.ReduStats == null)
                {
                    // Without redundancy stats every port defaults to Run, one entry per corrected
                    // port, so the counts line up for CorrectReduState.
                    reduState.ReduStates.AddRange(tempportlink.PortLinks.Select(p => ReduState.Run));
                }
                else
                foreach (var item in monitor.ReduStats.RedundantStateTypeList)
                {
                    if (item.Value == RedundantStateType.DMA_REDU_NONE)
                    {
                        reduState.ReduStates.Add(ReduState.Run);
                    }
                    else
                    {
                        reduState.ReduStates.Add(ReduState.Stop);
                    }
                }
                // Order matters: CorrectReduState reads the Unlinked marks set by CorrectPortLink,
                // and the icare step runs last so its Stop can override the Run forced for lost
                // ports. Example: links [Linked, LostCommunication, Unlinked] and raw redu [Stop,
                // Stop, Stop] give [Stop, Run, Run]; if the icare table lists slave port 1 for
                // this sender, the result is [Stop, Stop, Run].
                SenderReduState tempreduState = CorrectReduState(tempportlink, reduState);
                // The bool result is discarded here; if an exception occurs, the states keep
                // whatever changes were made before it.
                TryCorrectIcareReduState(monitor.Address, tempportlink, ref tempreduState);
                senderMonitor.SenderMonitorTables.Add(SystemMonitorType.Redu, tempreduState);                
                // Here the sender is not Offline, so WorkState is always others.
                senderMonitor.SenderMonitorTables.Add(SystemMonitorType.BD, new SenderWorkState() { WorkState = monitor.OnLineState == OnLineState.Offline ? DeviceWorkStateType.Close : DeviceWorkStateType.others, ModelID = monitor.ModuleID ,ReadResultState=result});
                senderMonitor.SenderMonitorTables.Add(SystemMonitorType.RefreshRate, new DVIStateValue() { DVIRate = (int)monitor.RefreshRate.Value, IsValid = monitor.RefreshRate.IsValid, ReadResultState=result });
                senderMonitor.SenderMonitorTables.Add(SystemMonitorType.HardVersion, new SenderVersion() { HardwareVersion = monitor.Version.VersionName, ReadResultState = result });
                senderMonitor.SenderMonitorTables.Add(SystemMonitorType.InputSource, new SenderInputSource() { InputSource = monitor.InputSource });
                senderMonitor.SenderMonitorTables.Add(SystemMonitorType.PCBVersion, new SenderPCBVersion() { Version = monitor.PCBVersion });
            }
            
            return senderMonitor;
        }

        /// <summary>
        /// 纠正端口连接状态：通过扫描屏幕信息获取连接状态
        /// </summary>
        /// <param name="address"></param>
        /// <param name="plink"></param>
        /// <returns></returns>
        private SenderPortLink CorrectPortLink(SenderAddress address, SenderPortLink plink)
        {
            // Reads the scan-board layout for the whole system at _config.Address, then keeps only
            // regions that name this sender's COM and SenderIndex. Any port index no such region
            // uses is marked Unlinked, while used ports keep their Linked or LostCommunication
            // state.
            var scaninfo = _screenGet.GetSystemScanBDInfo(this._config.Address);
            // In ComPositiveDirection mode only each board's primary SrcRegionInfo counts.
            if (address.SlaveModel == MasterSlaveModel.ComPositiveDirection)
            {
                var portsdv = scaninfo.ScanBDReadAddress.Select(a => a.SrcRegionInfo).Where(a => a.COM == address.Com && a.SenderIndex == address.SenderIndex).GroupBy(a => a.PortIndex);
                if (portsdv!=null && portsdv.Count() > 0)
                {
                    var ports = portsdv.Select(a => a.Key).ToList();
                    for (int i = 0; i < plink.PortLinks.Count; i++)
                    {
                        // Ports are matched by list position, so PortLinks[i] corresponds to
                        // PortIndex i; e.g. boards on ports 0 and 2 of a four-port card leave
                        // ports 1 and 3 Unlinked.
                        if (!ports.Contains((byte)i))
                        {
                            plink.PortLinks[i] = PortLinkState.Unlinked;
                        }
                    }
                }
                else
                {
                    // No board uses this sender at all, so every port becomes Unlinked.
                    for (int i = 0; i < plink.PortLinks.Count; i++)
                    {
                        plink.PortLinks[i] = PortLinkState.Unlinked;
                    }
                }
            }
            else if (address.SlaveModel == MasterSlaveModel.ComReverseDirection)
            {
                // In ComReverseDirection mode only the redundancy region counts, and only for
                // boards that have redundancy and a non-null ReduRegionInfo.
                var portsady = scaninfo.ScanBDReadAddress.Where(a => a != null && a.IsHasRedundancy && a.ReduRegionInfo != null)
                    .Select(a => a.ReduRegionInfo).Where(a => a.COM == address.Com && a.SenderIndex == address.SenderIndex).ToList();
                if (portsady!=null && portsady.Count() > 0)
                {
                    var ports = portsady.GroupBy(a => a.PortIndex).Select(a => a.Key).ToList();
                    for (int i = 0; i < plink.PortLinks.Count; i++)
                    {
                        if (!ports.Contains((byte)i))
                        {
                            plink.PortLinks[i] = PortLinkState.Unlinked;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < plink.PortLinks.Count; i++)
                    {
                        plink.PortLinks[i] = PortLinkState.Unlinked;
                    }
                }
            }
            else
            {
                // Any other mode takes the union of primary and redundancy ports, so a port used
                // by either path stays as read; duplicate indexes in the merged list do not affect
                // Contains.
                var portsdv = scaninfo.ScanBDReadAddress.Select(a => a.SrcRegionInfo).Where(a => a.COM == address.Com && a.SenderIndex == address.SenderIndex).GroupBy(a => a.PortIndex);
                var portsady = scaninfo.ScanBDReadAddress.Where(a => a != null && a.IsHasRedundancy && a.ReduRegionInfo != null)
                    .Select(a => a.ReduRegionInfo).Where(a => a.COM == address.Com && a.SenderIndex == address.SenderIndex).GroupBy(a => a.PortIndex);
                if ((portsdv != null && portsdv.Count() > 0) ||(portsady!=null && portsady.Count()>0))
                {
                    var ports1 = portsdv != null ? portsdv.Select(a => a.Key).ToList() : null;
                    var ports2 = portsady != null ? portsady.Select(a => a.Key).ToList() : null;
                    List<byte> ports = new List<byte>();
                    if (ports1 != null && ports1.Count > 0)
                    {
                        ports.AddRange(ports1);
                    }
                    if (ports2 != null && ports2.Count > 0)
                    {
                        ports.AddRange(ports2);
                    }
                    for (int i = 0; i < plink.PortLinks.Count; i++)
                    {
                        if (!ports.Contains((byte)i))
                        {
                            plink.PortLinks[i] = PortLinkState.Unlinked;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < plink.PortLinks.Count; i++)
                    {
                        plink.PortLinks[i] = PortLinkState.Unlinked;
                    }
                }
            }
            return plink;
        }

        /// <summary>
        /// 纠正冗余状态
        /// </summary>
        /// <param name="plink"></param>
        /// <param name="rstate"></param>
        /// <returns></returns>
        private SenderReduState CorrectReduState(SenderPortLink plink, SenderReduState rstate)
        {
            // Redundancy entries beyond the port count are dropped so both lists share one index
            // per port; e.g. 8 states for 4 ports keeps the first 4.
            if (rstate.ReduStates.Count > plink.PortLinks.Count)
            {
                var plistre = rstate.ReduStates.Take(plink.PortLinks.Count);
                if (plistre != null)
                {
                    rstate.ReduStates = plistre.ToList();
                }
            }
            for (int i = 0; i < plink.PortLinks.Count; i++)
            {
                // An Unlinked or lost port reports Run whatever the raw stat said.
                if (plink.PortLinks[i] == PortLinkState.Unlinked || plink.PortLinks[i] == PortLinkState.LostCommunication)
                {
                    rstate.ReduStates[i] = ReduState.Run;
                }
            }
            return rstate;
        }

        /// <summary>
        /// 纠正icare的接收卡端口的冗余状态
        /// </summary>
        /// <param name="address"></param>
        /// <param name="tempportlink"></param>
        /// <param name="reduState"></param>
        /// <returns></returns>
        private bool TryCorrectIcareReduState(SenderAddress address, SenderPortLink tempportlink, ref SenderReduState reduState)
        {
            try
            {
                // Fetches the icare redundancy table for this COM; the table is applied only when
                // this COM is its slave COM and its list is present.
                var rude = _screenGet.GetSystemRude(address.Com);//icare专用冗余信息
                if (rude != null && rude.SlaveCom == address.Com && rude.ReduList != null)
                {
                    // Collects the slave port indexes paired with this sender's index.
                    var ports = rude.ReduList.Where(w => w.SlaveSenderIndex == address.SenderIndex)?.Select(w => w.SlavePortIndex)?.ToList();
                    if (ports != null && ports.Count > 0)
                    {
                        foreach (var item in ports)
                        {
                            // Both bounds checks stop an out-of-range port index in the table from
                            // throwing. Only ports still in LostCommunication are set to Stop, so
                            // Linked and Unlinked ports keep the state CorrectReduState gave them.
                            if (item < tempportlink.PortLinks.Count && item < reduState.ReduStates.Count && tempportlink.PortLinks[item] == PortLinkState.LostCommunication)
                            {
                                reduState.ReduStates[item] = ReduState.Stop;
                            }
                        }
                    }
                }
                
                return true;
            }
            catch (Exception)
            {
                // Any exception from fetching or applying the table is swallowed and reported as
                // false.
                return false;
            }          
        }
    }
}
