/*
 * Reads the scan board's topology record from flash and publishes it through
 * OnFlashTopologyComplate. ReadItem first reads 256 bytes, checks the header bytes and works out
 * from them how long the whole record is. When the record is longer than what was read, it reads
 * the rest starting at offset 256 and joins both parts before parsing. The event is raised on
 * every call, and the return value reflects only the first read.
 */
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using Monitor.HWAccesser.Common;
using ServerProxy;
using System;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 读取扫描板拓扑Flash信息
    /// 参考Doc/拓扑数据Flash模型-20161109.doc
    /// </summary>
    class FlashTopologyRead:MonitorItemReaderBase
    {
        /// <summary>
        /// 读取扫描板拓扑Flash信息完成事件
        /// </summary>
        public event EventHandler<FlashTopology> OnFlashTopologyComplate;

        public FlashTopologyRead()
            : base(null)
        {

        }

        public FlashTopologyRead(MonitorItemReaderBase nextread)
            : base(nextread)
        {

        }

        protected override bool ReadItem(ScanBDReadRegionAddress readaddress)
        {

            // Stays this empty object unless the header check and any second read succeed, so on a
            // failed read or a header mismatch the event carries it unchanged.
            FlashTopology mFlashTopologyConfig = new FlashTopology();

            SdkReadRequestData sendpkg = PackageReadPackage(readaddress,
                AddressMapping.LightPlankFlashTopologyAddr/*扫描板拓扑Flash信息所在位置*/,
                256, 1000);

            SdkReadRequestData recvpkg = ServiceProxyExpansion.ReadDataSynchronize(Proxy, sendpkg);

            if (ServiceProxyExpansion.RequestResultVerify(recvpkg.Result))
            {
                byte flash_version = recvpkg.ReadData[0];
                byte type = recvpkg.ReadData[1];
                byte scancardnumhd8 = recvpkg.ReadData[2];    //通道数 Flash数据有效判定字节
                byte hd8loadnum = recvpkg.ReadData[3];    //每通道负载驱动芯片数
                // Record length is 16 bytes per driver chip across all channels plus a 16-byte
                // header; e.g. 4 channels with 8 chips each gives 4*8*16+16 = 528 bytes.
                int leng = scancardnumhd8 * hd8loadnum * 16 + 16;

                if (flash_version == 0x02 && type == 0x05)
                {
                    if (leng <= recvpkg.ReadData.Length)//不超过已读取的字节数
                    {
                        mFlashTopologyConfig = FlashTopology.LightPlankFlashTopologyByteChangeValue(recvpkg.ReadData);
                    }
                    else
                    {
                        // The second read is capped at the flash region's occupancy, so the record
                        // is cut short rather than read past the region.
                        if (leng > AddressMapping.LightPlankFlashTopologyOccupancy) //超出最大长度 重设长度
                        {
                            leng = AddressMapping.LightPlankFlashTopologyOccupancy;
                        }
                        //只读256个字节后的拓扑信息
                        SdkReadRequestData sendpkg2 = PackageReadPackage(readaddress,
                                AddressMapping.LightPlankFlashTopologyAddr + 256,
                                leng - 256, 1000);

                        SdkReadRequestData recvpkg2 = ServiceProxyExpansion.ReadDataSynchronize(Proxy, sendpkg2);

                        if (ServiceProxyExpansion.RequestResultVerify(recvpkg2.Result))
                        {
                            //重新拼接完整文件
                            byte[] dataTmp = new byte[leng];
                            // The first 256 bytes come from the first read and the remaining leng
                            // - 256 bytes from the second; for 528 bytes that is 256 + 272.
                            Array.Copy(recvpkg.ReadData, 0, dataTmp, 0, 256);
                            Array.Copy(recvpkg2.ReadData, 0, dataTmp, 256, leng - 256);
                            mFlashTopologyConfig = FlashTopology.LightPlankFlashTopologyByteChangeValue(dataTmp);
                        }
                    }
                }
            }

            if (OnFlashTopologyComplate != null)
            {
                OnFlashTopologyComplate(this, mFlashTopologyConfig);
            }

            // A failed second read does not change this result; it only leaves the event carrying
            // the empty topology.
            return ServiceProxyExpansion.RequestResultVerify(recvpkg.Result);
        }
    }
}
