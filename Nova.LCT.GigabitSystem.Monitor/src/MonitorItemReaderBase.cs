/*
 * Base class for monitor readers linked in a chain of responsibility. ReadMonitor asks the filter
 * whether an address should be read, runs the subclass's ReadItem, then hands the same address to
 * the next reader. Subclasses build requests with PackageReadPackage, send them through Proxy and
 * publish items through NotifyReadResult.
 */
using Monitor.HWAccesser.Common;
using ServerProxy;
using System;

namespace Nova.LCT.GigabitSystem.Monitor
{
    internal class MonitorItemReaderBase
    {

        /// <summary>
        /// Fetched from the manager on every access rather than cached.
        /// </summary>
        public IServiceProxy Proxy
        {
            get
            {
                return ServiceProxyManager.ProxtManager.GetProxy();
            }
        }

        MonitorItemReaderBase _nextReader;

        public bool IsBroadcast { get; set; }



        public MonitorItemReaderBase(MonitorItemReaderBase nextread)
        {
            _nextReader = nextread;
        }

        public MonitorItemReaderBase SetNextReader { set { this._nextReader = value; } }

        /// <summary>
        /// A rejected address returns false and stops the walk, so later readers never see it.
        /// Otherwise the value returned is the last reader's ReadItem result: if A fails and B
        /// succeeds, A.ReadMonitor returns true.
        /// </summary>
        public bool ReadMonitor(ScanBDReadRegionAddress readaddress)
        {
            if (FilterAddress(readaddress))
            {
                var read = ReadItem(readaddress);
                if (_nextReader != null)
                { return _nextReader.ReadMonitor(readaddress); }

                return read;
            }
            else
                return false;
        }


        /// <summary>
        /// Default reads nothing and reports success.
        /// </summary>
        protected virtual bool ReadItem(ScanBDReadRegionAddress readaddress)
        {
            return true;
        }

        public event Action<ScanBDMonitorItemBase> OnReadResult;
        public event Func<ScanBDReadRegionAddress, bool> OnFilter;

        /// <summary>
        /// With no subscriber every address passes. With several, a multicast Func returns only the
        /// last handler's value.
        /// </summary>
        protected virtual bool FilterAddress(ScanBDReadRegionAddress readaddress)
        {
            if (OnFilter != null)
            {
                return OnFilter(readaddress);
            }

            return true;
        }


        protected virtual void NotifyReadResult(ScanBDMonitorItemBase readresult)
        {
            if (OnReadResult != null)
            {
                OnReadResult(readresult);
            }
        }

        /// <summary>
        /// Logs the register address on each call through the logger resolved from the IoC
        /// container, then builds a request aimed at DeviceType.Large for the address's COM,
        /// sender, port and connect indices.
        /// </summary>
        protected virtual SdkReadRequestData PackageReadPackage(ScanBDReadRegionAddress readaddress, UInt32 address,int length, int timeout = 1000)
        {
            var item=global::Monitor.Ioc.Ioc.Get<Log4NetLibrary.ILogService>();
            item.Info($"PackageReadPackage>>address{address.ToString()}");
            return new SdkReadRequestData()
            {
                Address = address,
                COM = readaddress.COM,
                SenderIndex = readaddress.SenderIndex,
                PortIndex = readaddress.PortIndex,
                ConnextIndex = readaddress.ConnectIndex,
                Device = DeviceType.Large,
                MaxWaitTime = timeout,
                ReadLength = length,
            };
         
        }
    }

    
}
