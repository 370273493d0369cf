/*
 * Reads smart module status in two steps, sized by a flash topology that arrives through
 * FlashTopology_OnFlashTopologyComplate, whose signature matches FlashTopologyRead's completion
 * event. ReadItem first reads the full monitor data block into a ScanBDMonitorState; only if that
 * succeeds does it wait a delay scaled by module count, read the module data block with a length
 * derived from the topology, and parse it into a ScanBDSmartModelState. Both messages are always
 * reported, and the return value follows the first read only.
 */
using Monitor.HWAccesser.Common;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using ServerProxy;
using System.Threading;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 监测所有智能模组状态
    /// </summary>
    internal class ScanBDSmartModelStateRead : MonitorItemReaderBase
    {
        /// <summary>
        /// Stays null until the handler runs; while null, the module read is 22 bytes long and
        /// parsing msg2 returns false.
        /// </summary>
        private FlashTopology _flashPTopology;

        public ScanBDSmartModelStateRead(MonitorItemReaderBase nextread)
            : base(nextread)
        {
        }

        public ScanBDSmartModelStateRead()
            : this(null)
        {
        }

        /// <summary>
        /// 设置扫描板拓扑信息
        /// </summary>
        public void FlashTopology_OnFlashTopologyComplate(object sender, FlashTopology flashPTopology)
        {
            _flashPTopology = flashPTopology;
        }

        protected override bool ReadItem(ScanBDReadRegionAddress readaddress)
        {
            SdkReadRequestData sendpkg = PackageReadPackage(readaddress, AddressMapping.Scanner_AllMonitorDataAddr, AddressMapping.Scanner_AllMonitorDataOccupancy, 3000);

            SdkReadRequestData recvpkg = ServiceProxyExpansion.ReadDataSynchronize(Proxy, sendpkg);

            ScanBDMonitorState msg = new ScanBDMonitorState();
            ScanBDSmartModelState msg2 = new ScanBDSmartModelState();
            msg.SetResult(recvpkg.Result);
            if (ServiceProxyExpansion.RequestResultVerify(recvpkg.Result))
            {
                msg.FromPackage(recvpkg);

                // Pause between the two reads: 1000 ms without topology, otherwise 20 ms per
                // module.
                Thread.Sleep(GetDelayTime(_flashPTopology));

                SdkReadRequestData sendpkg2 = PackageReadPackage(readaddress, AddressMapping.Scanner_AllMonitorModuelDataAddr, GetReadLength(_flashPTopology), 6000);

                SdkReadRequestData recvpkg2 = ServiceProxyExpansion.ReadDataSynchronize(Proxy, sendpkg2);
                // The topology is handed over before FromPackage, which needs it to split the
                // records.
                msg2.InitFlashTopologyConfig(_flashPTopology);
                msg2.SetResult(recvpkg2.Result);
                if (ServiceProxyExpansion.RequestResultVerify(recvpkg2.Result))
                {
                    msg2.FromPackage(recvpkg2);
                }
            }
            msg.Address = readaddress;
            NotifyReadResult(msg);

            // msg2 is reported even when the first read failed, then with no result set and an
            // empty module list.
            msg2.Address = readaddress;
            NotifyReadResult(msg2);

            return ServiceProxyExpansion.RequestResultVerify(recvpkg.Result);
        }


        /// <summary>
        /// 根据数据返回字节数来计算延迟时间
        /// </summary>
        private int GetDelayTime(FlashTopology flashPTopology)
        {
            if (flashPTopology == null)
            {
                return 1000;
            }

            int delaytime2 = 1000;
            if (flashPTopology != null && flashPTopology.FlashTopologyAndMeaasges != null)
            {
                // E.g. 10 modules give a 200 ms delay; an empty list gives none, while a null list
                // keeps 1000.
                delaytime2 = flashPTopology.FlashTopologyAndMeaasges.Count * 20;
            }

            return delaytime2;
        }

        /// <summary>
        /// 根据拓扑计算读取长度
        /// </summary>
        private int GetReadLength(FlashTopology flashPTopology)
        {
            if (flashPTopology == null)
            {
                return 22;//网线控制卡返回22字节数据
            }

            int sumLength = 0;
            if (flashPTopology != null && flashPTopology.FlashTopologyAndMeaasges != null)
            {
                for (int i = 0; i < flashPTopology.FlashTopologyAndMeaasges.Count; i++)
                {
                    // Same record layout as ScanBDSmartModelState: e.g. modules with 4 and 2
                    // groups need 30 + 26 = 56 bytes. An empty or null module list falls back to
                    // 256.
                    sumLength = sumLength + 22 + 2 * flashPTopology.FlashTopologyAndMeaasges[i].GroupNumInModule;
                }
            }

            if (sumLength == 0)
            {
                return 256;//默认
            }

            return sumLength;
        }
    }
}
