/*
 * Polls scan boards through a reader chain and reports the results as events. The constructor
 * builds, in this order, the data container, the port-link filter and the item accesser, then
 * subscribes to five accesser events. ReadMonitor resets the container to the configured regions
 * and starts the accesser. Each finished item is added to the container, and the per-card and
 * all-card completion handlers read their results back from it, so _dataContainer is the state all
 * handlers share. Start events are passed on with new argument objects that carry the card
 * address.
 */
using Monitor.HWAccesser.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Monitor.Ioc;
using Nova.LCT.GigabitSystem.Common;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// Settings for one polling setup: the cards to read, the reader types to chain and the port
    /// links used by the filter.
    /// </summary>
    public class HWStatusMonitorConfiguration
    {
        /// <summary>
        /// The same list feeds three places: the container's Init on every poll, the filter's COM
        /// list (one entry per region, repeats kept) and the accesser's address list. A null list
        /// makes the LINQ query in CreateFilter throw.
        /// </summary>
        public List<ScanBDReadAddressInfo> ScanBDRegions { get; set; }

        public int FailReadCount { get; set; }

        /// <summary>
        /// The outer key is a string and the inner two are bytes. It is only handed to the filter
        /// at construction; later changes go through SetPortLinks.
        /// </summary>
        public Dictionary<string, Dictionary<byte, Dictionary<byte, byte>>> PortLinks { get;  set; }

        /// <summary>
        /// Selects the readers in the chain; the version reader is added whatever this holds.
        /// </summary>
        public List<ScanBDReadTypes> ScanBDReads { get;  set; }

        public SmartModelReadConfig SmartReadConfig { get; set; }

    }

    /// <summary>
    /// Builds the container, filter and reader chain once, then turns reader events into per-card
    /// and all-card completion events.
    /// </summary>
    public class HWScanBDReadAccesser : IDisposable
    {
        public event EventHandler<ALLScanBDStartEventArgs> OnALLScanBDStartRead;
        public event EventHandler<OneScanBDStartEventArgs> OnOneScanBDStartRead;

        public event EventHandler<OneScanBDComplateEventArgs> OnOneScanBdMonitorComplate;
        public event EventHandler<ALLScanBDComplateEventArgs> OnALLScanBDMonitorComplate;

        IScanBDMonitorItemsAccesser _readAccesser;
        IScanBDMonitorAccessFilter _readFilter;
        /// <summary>
        /// Written by the item handler and read by both completion handlers; a poll's results stay
        /// until the next ReadMonitor.
        /// </summary>
        ScanBDMonitorDataContainer _dataContainer;
        HWStatusMonitorConfiguration _config;

        public HWScanBDReadAccesser(HWStatusMonitorConfiguration config)
        {
            _config = config;
            // The filter must exist before the accesser, since CreateAccesser hands _readFilter to
            // the accesser config.
            _dataContainer = CreateDataContainer(config);
            _readFilter = CreateFilter(config);
            _readAccesser = CreateAccesser(config);
            _readAccesser.OnReadALLScanBDComplate += _readAccesser_OnReadALLScanBDComplate;
            _readAccesser.OnReadOneScanBDComplate += _readAccesser_OnReadOneScanBDComplate;
            _readAccesser.OnReadOneScanBDItemComplate += _readAccesser_OnReadOneScanBDItemComplate;
            _readAccesser.OnReadALLScanBDStart += _readAccesser_OnReadALLScanBDStart;
            _readAccesser.OnReadOneScanBDStart += _readAccesser_OnReadOneScanBDStart;

        }

        /// <summary>
        /// Subscribers see this object as the sender; the accesser's own sender and arguments are
        /// dropped.
        /// </summary>
        private void _readAccesser_OnReadALLScanBDStart(object sender, EventArgs e)
        {
            if (OnALLScanBDStartRead != null) { OnALLScanBDStartRead(this, new ALLScanBDStartEventArgs()); }
        }

        private void _readAccesser_OnReadOneScanBDStart(object sender, ReadOneScanBDEventArgs e)
        {
            if (OnOneScanBDStartRead != null) { OnOneScanBDStartRead(this, new OneScanBDStartEventArgs() { Address = e.Address }); }
        }

        private void _readAccesser_OnReadOneScanBDItemComplate(object sender, ScanBDItemComplateEventArgs e)
        {
            // Each finished item is stored so the per-card and all-card events can hand back the
            // collected data.
            _dataContainer.AddScanBDMonitorItem(e.MonitorItem);
        }

        private void _readAccesser_OnReadOneScanBDComplate(object sender, ReadOneScanBDEventArgs e)
        {
            // Looks up the container entry for this card, built from the items the item handler
            // has stored so far.
            var info = _dataContainer.GetScanBDMonitorInfo(e.Address);
            NotifyOneScanBDComplate(e.Address, info);
        }

        private void _readAccesser_OnReadALLScanBDComplate(object sender, EventArgs e)
        {

            // Returns the container's entries for the whole poll, as gathered by the item handler.
            var infos = _dataContainer.GetScanBDMonitorInfos();
            NotifyAllScanBDComplate(infos);
        }


        private void NotifyOneScanBDComplate(ScanBDReadAddressInfo address, ScanBDMonitorInfo minfo)
        {
            if (OnOneScanBdMonitorComplate != null) { OnOneScanBdMonitorComplate(this, new OneScanBDComplateEventArgs() { Address = address, ScanBDMonitor = minfo }); }
        }

        private void NotifyAllScanBDComplate(List<ScanBDMonitorInfo> minfos)
        {
            if (OnALLScanBDMonitorComplate != null) { OnALLScanBDMonitorComplate(this, new ALLScanBDComplateEventArgs() { ScanBDMonitors=minfos }); }
        }



        private IScanBDMonitorAccessFilter CreateFilter(HWStatusMonitorConfiguration config)
        {
            var result = new ScanBDMonitorAccessFilter();
            // Takes the COM of each region's source info. Query creation throws on a null
            // ScanBDRegions, and ToList throws on a null region.
            var coms = from a in config.ScanBDRegions select a.SrcRegionInfo.COM;
            result.InitFilter(new FilterInitInfo()
            {
                COMs = coms.ToList(),
                PortLinks = config.PortLinks,
            });
            return result;
        }

        private IScanBDMonitorItemsAccesser CreateAccesser(HWStatusMonitorConfiguration config)
        {
            var accessconfig = new ScanBDMonitorItemConfiguration()
            {
                AddressList = config.ScanBDRegions,
                FailReadCount = config.FailReadCount,
                //可以根据已知的硬件类型选择需要加载的Chain
                Chains = MonitorReadChainsFactory.CreateMonitorReads(config.ScanBDReads),
            };

            // Must run after the chain list is built, because it wires events between readers
            // already in the list.
            MonitorReadChainsCustomFactory.SetMonitorSpecialConfig(accessconfig.Chains);

            // Relies on _readFilter being set first, which the constructor's order guarantees.
            accessconfig.Filter = _readFilter;
            return new ScanBDMonitorItemsAccesser(accessconfig);
        }

        private ScanBDMonitorDataContainer CreateDataContainer(HWStatusMonitorConfiguration config)
        {
            var result = new ScanBDMonitorDataContainer();
            result.Init(config.ScanBDRegions);
            return result;
        }

        public void SetPortLinks(Dictionary<string,Dictionary<byte,Dictionary<byte,byte>>> portLinks)
        {
            // Swaps the links in the live filter, so later reads use them without rebuilding the
            // accesser or the chain.
            _readFilter.UpDateLinks(portLinks);
        }

        public void ReadMonitor()
        {
            // Clears the results of the previous round, so each poll reports only what this round
            // read.
            _dataContainer.Init(_config.ScanBDRegions);
            // Whether StartRead blocks or returns at once is up to the accesser; the completion
            // events arrive through the handlers above.
            _readAccesser.StartRead();
        }

        public void StopRead()
        {
            _readAccesser.StopRead();
        }

        public void Dispose()
        {
        }
    }

    public class OneScanBDStartEventArgs : EventArgs
    {
        public ScanBDReadAddressInfo Address {get; set;}
    }

    public class ALLScanBDStartEventArgs : EventArgs
    { }

    public class OneScanBDComplateEventArgs : EventArgs
    {
        public ScanBDReadAddressInfo Address { get;  set; }

        public ScanBDMonitorInfo ScanBDMonitor { get; set; }
    }

    public class ALLScanBDComplateEventArgs : EventArgs
    {

        public List<ScanBDMonitorInfo> ScanBDMonitors { get; set; }
    }
}
