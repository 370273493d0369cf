/*
 * Switches scan boards into and out of the full-red self-test pattern. Each method builds a
 * SetSelfTestMode packet for the source board and hands it to the proxy. When the address has a
 * backup region, it also builds and sends a second packet for the backup board.
 */
using Monitor.HWAccesser.Common;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using Nova.Message.Common;

namespace Monitor.HWAccesser
{
    public class ScanBDScreenTestAccesser : BaseAccesser
    {
        public ScanBDScreenTestAccesser() : base()
        {
        }


        /// <summary>
        /// Sends TestMode_FullRed. The return value is true whatever SendRequestWriteData reports,
        /// because its results are not read.
        /// </summary>
        public bool SendSelfTestModeRed(ScanBDReadAddressInfo address)
        {
            //发送源扫描板的设置
            PackageRequestWriteData writeDataPacket = TGProtocolParser.SetSelfTestMode
                (address.SrcRegionInfo.COM, address.SrcRegionInfo.SenderIndex, address.SrcRegionInfo.PortIndex,
                address.SrcRegionInfo.ConnectIndex, 1000,
                             "SendSelfTestMode", false,
                                                 TestMode.TestMode_FullRed,
                                                   null, null);
            Proxy.SendRequestWriteData(writeDataPacket);


            // The backup board is addressed only when IsHasRedundancy is set and ReduRegionInfo is
            // present. The source board is always written first.
            if (address.IsHasRedundancy && address.ReduRegionInfo != null)
            {
                //发送备份扫描板的设置
                PackageRequestWriteData writeDataPacket2 = TGProtocolParser.SetSelfTestMode
                    (address.ReduRegionInfo.COM, address.ReduRegionInfo.SenderIndex, address.ReduRegionInfo.PortIndex,
                    address.ReduRegionInfo.ConnectIndex, 1000,
                                 "SendSelfTestMode_Rude", false,
                                                 TestMode.TestMode_FullRed,
                                                       null, null);
                Proxy.SendRequestWriteData(writeDataPacket2);
            }

            return true;
        }

        /// <summary>
        /// Mirrors SendSelfTestModeRed but sends TestMode_NoTest, taking both the source and backup
        /// boards out of self-test. It also returns true regardless of the send results.
        /// </summary>
        public bool CancelSelfTestMode(ScanBDReadAddressInfo address)
        {
            //发送源扫描板的设置
            PackageRequestWriteData writeDataPacket = TGProtocolParser.SetSelfTestMode
                (address.SrcRegionInfo.COM, address.SrcRegionInfo.SenderIndex, address.SrcRegionInfo.PortIndex,
                address.SrcRegionInfo.ConnectIndex, 1000,
                             "SendSelfTestMode", false,
                                                 TestMode.TestMode_NoTest,
                                                   null, null);
            Proxy.SendRequestWriteData(writeDataPacket);


            // Uses the same backup condition as the red test, so a backup board put into test mode
            // is released by the same path.
            if (address.IsHasRedundancy && address.ReduRegionInfo != null)
            {
                //发送备份扫描板的设置
                PackageRequestWriteData writeDataPacket2 = TGProtocolParser.SetSelfTestMode
                    (address.ReduRegionInfo.COM, address.ReduRegionInfo.SenderIndex, address.ReduRegionInfo.PortIndex,
                    address.ReduRegionInfo.ConnectIndex, 1000,
                                 "SendSelfTestMode_Rude", false,
                                                 TestMode.TestMode_NoTest,
                                                       null, null);
                Proxy.SendRequestWriteData(writeDataPacket2);
            }

            return true;

        }

    }
}
