/*
 * Reads fixed scan-board data for one address. The board property comes through the SDK's
 * ScannerPropertyReader, and the global brightness through a synchronous read of the
 * GlobalBrightHW block. Both methods report success through an out flag.
 */
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using Nova.LCT.GigabitSystem.HWConfigAccessor;
using Nova.Xml.Serialization;
using System.Threading.Tasks;

namespace Monitor.HWAccesser
{
    public class ScreenFixInfoAccesser: BaseAccesser
    {
        public ScreenFixInfoAccesser() : base()
        {
        }

        public ScanBoardProperty ReadScreenScanBDProperty(Common.ScanBDReadAddressInfo adds, out bool isSucess)
        {
            isSucess = false;

            ScanBoardProperty property = null;

            // This task is never given work and serves only as a signal. The read callback starts
            // it, and Wait below blocks without a timeout until that happens.
            System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() => { });

            ScannerPropertyReader reader = new ScannerPropertyReader(this.Proxy.GetRealProxy() as Nova.LCT.Message.Client.ILCTServerBaseProxy, adds.SrcRegionInfo.COM);

            Nova.LCT.GigabitSystem.Common.ScanBoardPosition location = new Nova.LCT.GigabitSystem.Common.ScanBoardPosition()
            {
                SenderIndex = adds.SrcRegionInfo.SenderIndex,
                PortIndex = adds.SrcRegionInfo.PortIndex,
                ScanBdIndex = adds.SrcRegionInfo.ConnectIndex
            };

            reader.ReadMinScanBdInfo(location, delegate(CompletedReadScanBdPropInfo arg)
                {
                    // 处理扫描板属性，没有相关错误码的子板提示
                    if (arg.ReadRes == ReadConfigRes.kSuccess)
                    {
                        // property stays null on any non-success result, and that null is what
                        // leaves isSucess false below.
                        property = arg.ScanBdProperty;
                    }
                    task.Start();

                }
            );

            task.Wait();

            if (property != null)
            {
                isSucess = true;
            }

            return property;
        }

        public byte ReadBrightValue(Common.ScanBDReadAddressInfo adds, out bool isSucess)
        {
            // isSucess starts true and is cleared on either failure. Because failure also returns
            // 0, a returned 0 means something only together with the flag.
            isSucess = true;

            Common.SmartBright.GlobalBrightHW values = new Common.SmartBright.GlobalBrightHW();

            Common.HWReadDate readData = values.GetReadData();

            // Only the source region of the address is read; its backup region is not consulted.
            ServerProxy.SdkReadRequestData sdkReadRequestData = Common.SenderAddressExpansion.GetSdkReadRequestData(adds.SrcRegionInfo, readData);

            ServerProxy.SdkReadRequestData readResult = ServerProxy.ServiceProxyExpansion.ReadDataSynchronize(Proxy, sdkReadRequestData);

            if (!ServerProxy.ServiceProxyExpansion.RequestResultVerify(readResult.Result))
            {
                isSucess = false;
                return 0;
            }

            if (!values.FromArray(readResult.ReadData))
            {
                isSucess = false;
                return 0;
            }
            return values.GlobalValue;
        }

    }
}
