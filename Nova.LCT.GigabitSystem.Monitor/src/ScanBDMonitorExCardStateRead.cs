/*
 * Reads the full monitor data block once and reports it twice, as a ScanBDMonitorState and as a
 * ScanBDMonitorExCardState, both parsed from the same reply and stamped with the same address.
 */
using Monitor.HWAccesser.Common;
using Nova.Equipment.Protocol.TGProtocol;
using ServerProxy;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 
    /// 读取扩展子卡监测状态
    /// 
    /// </summary>
    internal class ScanBDMonitorExCardStateRead : MonitorItemReaderBase
    {
        public ScanBDMonitorExCardStateRead(MonitorItemReaderBase nextread)
            : base(nextread)
        {
        }

        public ScanBDMonitorExCardStateRead()
            : this(null)
        {
        }

        protected override bool ReadItem(ScanBDReadRegionAddress readaddress)
        {
            SdkReadRequestData sendpkg = PackageReadPackage(readaddress, AddressMapping.Scanner_AllMonitorDataAddr, AddressMapping.Scanner_AllMonitorDataOccupancy, 1000);

            SdkReadRequestData recvpkg = ServiceProxyExpansion.ReadDataSynchronize(Proxy, sendpkg);

            // The result is recorded before parsing, so a failed read is still reported as an
            // unparsed message carrying the failure.
            ScanBDMonitorState msg = new ScanBDMonitorState();
            msg.SetResult(recvpkg.Result);
            if (ServiceProxyExpansion.RequestResultVerify(recvpkg.Result))
            {
                msg.FromPackage(recvpkg);
            }

            msg.Address = readaddress;
            NotifyReadResult(msg);


            ScanBDMonitorExCardState msg2 = new ScanBDMonitorExCardState();
            msg2.SetResult(recvpkg.Result);
            if (ServiceProxyExpansion.RequestResultVerify(recvpkg.Result))
            {
                msg2.FromPackage(recvpkg);
            }

            msg2.Address = readaddress;
            NotifyReadResult(msg2);


            // Success is judged only by the single shared read, not by either parse.
            return ServiceProxyExpansion.RequestResultVerify(recvpkg.Result);
        }
    }
}
