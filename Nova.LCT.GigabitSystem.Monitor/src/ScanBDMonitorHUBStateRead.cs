/*
 * Reads the hub monitor data block once, builds a ScanBDMonitorHUBState from it and passes it on
 * with its address through NotifyReadResult.
 */
using Monitor.HWAccesser.Common;
using Nova.Equipment.Protocol.TGProtocol;
using ServerProxy;

namespace Nova.LCT.GigabitSystem.Monitor
{
    internal class ScanBDMonitorHUBStateRead : MonitorItemReaderBase
    {
        public ScanBDMonitorHUBStateRead(MonitorItemReaderBase nextread)
            : base(nextread)
        {
        }

        public ScanBDMonitorHUBStateRead()
            : this(null)
        {
        }

        protected override bool ReadItem(ScanBDReadRegionAddress readaddress)
        {
            SdkReadRequestData sendpkg = PackageReadPackage(readaddress, AddressMapping.Scanner_HubMonitorAllDataAddr, AddressMapping.Scanner_HubMonitorDataOccupancy, 1000);

            SdkReadRequestData recvpkg = ServiceProxyExpansion.ReadDataSynchronize(Proxy, sendpkg);

            ScanBDMonitorHUBState msg = new ScanBDMonitorHUBState();
            // The message is reported even on failure, carrying the failed result and its default
            // readings.
            msg.SetResult(recvpkg.Result);
            if (ServiceProxyExpansion.RequestResultVerify(recvpkg.Result))
            {
                msg.FromPackage(recvpkg);
            }

            msg.Address = readaddress;
            NotifyReadResult(msg);

            // Returns whether the read succeeded, independent of how FromPackage parsed it.
            return ServiceProxyExpansion.RequestResultVerify(recvpkg.Result);
        }
    }
}
