/*
 * Reads the monitor group swap block for one address, wraps the reply in a MonitorDataSwapInfo and
 * notifies subscribers, as one link of a reader chain.
 */
using Monitor.HWAccesser.Common;
using Nova.Equipment.Protocol.TGProtocol;
using ServerProxy;

namespace Nova.LCT.GigabitSystem.Monitor
{
    class MonitorDataSwapInfoMonitorRead : MonitorItemReaderBase
    {

        public MonitorDataSwapInfoMonitorRead(MonitorItemReaderBase nextread) : base(nextread)
        {
        }

        public MonitorDataSwapInfoMonitorRead() : this(null)
        {
        }

        protected override bool ReadItem(ScanBDReadRegionAddress readaddress)
        {
            // Requests 68 bytes with a 1000 ms wait.
            var readrqm = PackageReadPackage(readaddress
                , AddressMapping.MonitorGroupSwapInfoAndEnAddr
                , 68, 1000);
            var result = Proxy.ReadDataSynchronize(readrqm);

            // The item is created and notified even when the read fails; SetResult records the
            // status, and FromPackage runs only on success, so a failed item keeps false and null
            // in its fields.
            var monitorDataSwapInfo = new MonitorDataSwapInfo();
            monitorDataSwapInfo.Address = readaddress;
            monitorDataSwapInfo.SetResult(result.Result);

            if(result.Result.RequestResultVerify())
            {
                monitorDataSwapInfo.FromPackage(result);
            }

            //通知结果
            NotifyReadResult(monitorDataSwapInfo);
            return result.Result.RequestResultVerify();
        }
    }
}
