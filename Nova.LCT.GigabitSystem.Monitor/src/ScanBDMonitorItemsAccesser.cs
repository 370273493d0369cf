/*
 * Walks the configured scan-board addresses in order on the caller's thread and reads each through
 * one reader chain built from the configured readers. Each region is tried up to FailReadCount
 * times, at least once. If the source region never succeeds and the board has a backup region, the
 * backup is tried the same way. Events mark the round's start, each board's start and end, each
 * item the chain reports, and the round's end; the round's end is skipped once StopRead is called.
 */
using Monitor.HWAccesser.Common;
using System;
using System.Collections.Generic;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 扫描板监控项读取：按读取链逐块读扫描板，报告开始、每项、每块和全部完成
    /// </summary>
    public interface IScanBDMonitorItemsAccesser
    {
        event EventHandler OnReadALLScanBDStart;
        event EventHandler<ReadOneScanBDEventArgs> OnReadOneScanBDStart;
        event EventHandler<ScanBDItemComplateEventArgs> OnReadOneScanBDItemComplate;
        event EventHandler<ReadOneScanBDEventArgs> OnReadOneScanBDComplate;
        event EventHandler OnReadALLScanBDComplate;

        void StartRead();

        void StopRead();
    }

    internal class ScanBDMonitorItemConfiguration
    {
        public List<ScanBDReadAddressInfo> AddressList { get; set; }

        /// <summary>
        /// 一个区域读失败时最多读的次数
        /// </summary>
        public int FailReadCount { get; set; }

        public List<MonitorItemReaderBase> Chains { get; set; }

        public IScanBDMonitorAccessFilter Filter { get; set; }
    }

    public class ReadOneScanBDEventArgs : EventArgs
    {
        public ScanBDReadAddressInfo Address { get; set; }
    }

    public class ScanBDItemComplateEventArgs : EventArgs
    {
        public ScanBDMonitorItemBase MonitorItem { get; set; }
    }

    /// <summary>
    /// 在调用线程上依次读取每块扫描板：源区域读失败时重读到FailReadCount次，仍失败且有备份时再读备份区域
    /// </summary>
    internal class ScanBDMonitorItemsAccesser : IScanBDMonitorItemsAccesser
    {
        public event EventHandler OnReadALLScanBDStart;
        public event EventHandler<ReadOneScanBDEventArgs> OnReadOneScanBDStart;
        public event EventHandler<ScanBDItemComplateEventArgs> OnReadOneScanBDItemComplate;
        public event EventHandler<ReadOneScanBDEventArgs> OnReadOneScanBDComplate;
        public event EventHandler OnReadALLScanBDComplate;

        private ScanBDMonitorItemConfiguration _config;
        private MonitorItemReaderBase _chain;
        /// <summary>
        /// volatile, so a StopRead from another thread is seen by the read loop without a lock.
        /// </summary>
        private volatile bool _isStop;

        public ScanBDMonitorItemsAccesser(ScanBDMonitorItemConfiguration config)
        {
            _config = config;
            // The chain is built once and is given NotifyItemComplate and FilterAddress as
            // callbacks.
            _chain = MonitorReadChainsFactory.CrossChainOfRead(config.Chains, NotifyItemComplate, FilterAddress);
        }

        private bool FilterAddress(ScanBDReadRegionAddress address)
        {
            // With no filter configured, every address is read.
            return _config.Filter == null || _config.Filter.IsAccess(address);
        }

        private void NotifyItemComplate(ScanBDMonitorItemBase item)
        {
            if (OnReadOneScanBDItemComplate != null)
            {
                OnReadOneScanBDItemComplate(this, new ScanBDItemComplateEventArgs() { MonitorItem = item });
            }
        }

        public void StartRead()
        {
            // Clearing the flag here discards a stop requested before this call.
            _isStop = false;
            if (OnReadALLScanBDStart != null)
            {
                OnReadALLScanBDStart(this, EventArgs.Empty);
            }

            foreach (var address in _config.AddressList)
            {
                // Stop is checked between boards. A stop during a board cuts its retries short,
                // but that board's complete event still fires before the loop returns here.
                if (_isStop)
                {
                    return;
                }
                if (OnReadOneScanBDStart != null)
                {
                    OnReadOneScanBDStart(this, new ReadOneScanBDEventArgs() { Address = address });
                }

                // E.g. FailReadCount 3 allows up to three source reads, then up to three backup
                // reads, but only if all three source reads failed and the board has a backup
                // region.
                if (!ReadRegion(address.SrcRegionInfo) && address.IsHasRedundancy && address.ReduRegionInfo != null)
                {
                    ReadRegion(address.ReduRegionInfo);
                }

                if (OnReadOneScanBDComplate != null)
                {
                    OnReadOneScanBDComplate(this, new ReadOneScanBDEventArgs() { Address = address });
                }
            }

            if (OnReadALLScanBDComplate != null)
            {
                OnReadALLScanBDComplate(this, EventArgs.Empty);
            }
        }

        private bool ReadRegion(ScanBDReadRegionAddress region)
        {
            // Math.Max forces one attempt even when FailReadCount is 0 or negative.
            for (int i = 0, c = Math.Max(_config.FailReadCount, 1); i < c && !_isStop; i++)
            {
                if (_chain.ReadMonitor(region))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 停止读取：正在读的扫描板读完后不再读下一块，也不报告全部完成
        /// </summary>
        public void StopRead()
        {
            _isStop = true;
        }
    }
}
