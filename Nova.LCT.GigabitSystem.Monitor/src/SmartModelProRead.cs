/*
 * Sends a short 10-byte read to the module data address, ignoring the reply, then pauses for a set
 * time; ReadItem always returns true.
 */
using Monitor.HWAccesser.Common;
using Nova.Equipment.Protocol.TGProtocol;
using ServerProxy;
using System.Threading;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 监测智能模组协议
    /// 唤醒前端模组
    /// </summary>
    internal class SmartModelProRead : MonitorItemReaderBase
    {
        public SmartModelProRead()
            : this(1000)
        {
            // Only this constructor enables broadcast; it also sets a 1000 ms pause.
            IsBroadcast = true;
        }

        /// <summary>
        /// This default is overwritten by every constructor.
        /// </summary>
        int _sleepMis = 1000;
        public SmartModelProRead(MonitorItemReaderBase nextread, int sleepMis)
            : base(nextread)
        {
            _sleepMis = sleepMis;
        }

        public SmartModelProRead(int sleepmis)
            : this(null, sleepmis)
        {
            _sleepMis = sleepmis;
        }

        public void SetSleepTime(int time)
        {
            _sleepMis = time;
        }

        protected override bool ReadItem(ScanBDReadRegionAddress readaddress)
        {
            SdkReadRequestData sendpkg = PackageReadPackage(readaddress, AddressMapping.Scanner_AllMonitorModuelDataAddr, 10, 1000);
            ServiceProxyExpansion.ReadDataSynchronize(Proxy, sendpkg);

            // A pause of 0 skips sleeping; SetSleepTime can change the pause between reads.
            if (_sleepMis != 0)
            {
                Thread.Sleep(_sleepMis);
            }

            return true;
        }
    }

    /// <summary>
    /// 智能模组读取配置
    /// </summary>
    public class SmartModelReadConfig
    {
        /// <summary>
        /// 读取间隔
        /// </summary>
        public int WaitMillisecond { get; set; }
    }
}
