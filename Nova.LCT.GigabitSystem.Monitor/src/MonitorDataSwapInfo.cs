/*
 * Result item for the monitor group swap read: it holds the enable flag and the group data that
 * TGProtocolParser extracts from the reply.
 */
using Monitor.HWAccesser.Common;
using Nova.Equipment.Protocol.TGProtocol;
using ServerProxy;

namespace Nova.LCT.GigabitSystem.Monitor
{
    public class MonitorDataSwapInfo : ScanBDMonitorItemBase
    {



        public MonitorDataSwapInfo() :base(ScanBDReadTypes.MonitorDaraSwap)
        {
        }

        /// <summary>
        /// Always returns true; the reader calls it only after the reply passed
        /// RequestResultVerify.
        /// </summary>
        public override bool FromPackage(SdkReadRequestData pack)
        {
            bool en = false;
            byte[] groupdatas; 
            TGProtocolParser.ParseMonitorDataSwapInfo(pack.BasePackage, out en,out groupdatas);
            MonitorGroupSwapEnable = en;
            MonitorGroupData = groupdatas;
            return true;
        }

        public bool MonitorGroupSwapEnable { get; set; }
        public byte[] MonitorGroupData { get; set; }
    }
}
