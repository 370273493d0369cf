/*
 * Reads 16 bytes of backup power state for one address and publishes them as a PowerWarkState to
 * the chain's result subscribers.
 */
using Monitor.HWAccesser.Common;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using ServerProxy;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 后备电源状态
    /// </summary>
    class PowerWorkStateRead : MonitorItemReaderBase
    {

        public PowerWorkStateRead(MonitorItemReaderBase nextread) : base(nextread)
        {
        }

        public PowerWorkStateRead() : this(null)
        {
        }

        protected override bool ReadItem(ScanBDReadRegionAddress readaddress)
        {
            // No timeout is passed, so the default 1000 ms wait applies.
            var readrqm = PackageReadPackage(readaddress, AddressMapping.PowerWorkStateAddr, 16);
            PowerWarkState result = null;
            var monitorresult = Proxy.ReadDataSynchronize(readrqm);
            // Created and notified whether or not the read succeeds; the bytes are filled in only
            // when RequestResultVerify passes, otherwise PowerState stays null.
            result = new PowerWarkState();
            result.SetResult(monitorresult.Result);
            result.Address = readaddress;
            if(monitorresult.Result.RequestResultVerify())
            {
                result.FromPackage(monitorresult);
            }

            //通知结果
            NotifyReadResult(result);
            return monitorresult.Result.RequestResultVerify();
        }

       
    }


}
