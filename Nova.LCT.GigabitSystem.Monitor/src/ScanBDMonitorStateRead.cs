/*
 * Reads the full monitor data block once, parses it into a ScanBDMonitorState when the read
 * succeeds and reports the message with its address through NotifyReadResult.
 */
using Monitor.HWAccesser.Common;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using ServerProxy;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 
    /// 读取扫描板监测状态
    /// 
    /// </summary>
    internal class ScanBDMonitorStateRead : MonitorItemReaderBase
    {
        public ScanBDMonitorStateRead(MonitorItemReaderBase nextread)
            : base(nextread)
        {
        }

        public ScanBDMonitorStateRead()
            : this(null)
        {
        }

        protected override bool ReadItem(ScanBDReadRegionAddress readaddress)
        {
            SdkReadRequestData sendpkg = PackageReadPackage(readaddress, AddressMapping.Scanner_AllMonitorDataAddr, AddressMapping.Scanner_AllMonitorDataOccupancy, 1000);

            SdkReadRequestData recvpkg = ServiceProxyExpansion.ReadDataSynchronize(Proxy, sendpkg);

            ScanBDMonitorState msg = new ScanBDMonitorState();
            // Setting the result first lets a failed read still be reported, with default
            // readings.
            msg.SetResult(recvpkg.Result);
            if (ServiceProxyExpansion.RequestResultVerify(recvpkg.Result))
            {
                msg.FromPackage(recvpkg);
            }

            msg.Address = readaddress;
            NotifyReadResult(msg);

            // The return value mirrors the read outcome, not the parse.
            return ServiceProxyExpansion.RequestResultVerify(recvpkg.Result);
        }
    }
}
