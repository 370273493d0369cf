/*
 * Reads a 512-byte property block from one address, wraps it in a ScanBDPropertyItem marked OK or
 * ACKFail and notifies subscribers.
 */
using Monitor.HWAccesser.Common;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using ServerProxy;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 扫描板的状态读取
    /// </summary>
    class ScanBDPropertyRead : MonitorItemReaderBase
    {

        public ScanBDPropertyRead(MonitorItemReaderBase nextread) : base(nextread)
        {
        }

        public ScanBDPropertyRead() : this(null)
        {
        }

        protected override bool ReadItem(ScanBDReadRegionAddress readaddress)
        {
             ScanBDPropertyItem readmonitor = null;

            // The request is built directly instead of through PackageReadPackage, so this read
            // writes no log line; it asks for 512 bytes at the fixed address 0x2000000 with a 1000
            // ms wait.
            var readrq = new SdkReadRequestData()
            {
                
                COM = readaddress.COM,
                SenderIndex = readaddress.SenderIndex,
                PortIndex = readaddress.PortIndex,
                ConnextIndex = readaddress.ConnectIndex,
                Device = DeviceType.Large,
                MaxWaitTime = 1000,
                ReadLength = 512,
                Address = 0x2000000,
            };

            var result = Proxy.ReadDataSynchronize(readrq);

            // The status is written as MonitorReadResult.OK or ACKFail on Result, not through
            // SetResult as the other readers do.
            if (result.Result.RequestResultVerify())
            {
                readmonitor = new ScanBDPropertyItem(result.ReadData);
                readmonitor.Result = MonitorReadResult.OK;
            }
            else
            {
                // On failure an empty item is still published so that subscribers learn this
                // address answered badly.
                readmonitor = new ScanBDPropertyItem();
                readmonitor.Result = MonitorReadResult.ACKFail;//如果回复错误则默认为模组不满足指定条件
            }

            readmonitor.Address = readaddress;
            //通知结果
            NotifyReadResult(readmonitor);

            return result.Result.RequestResultVerify();
        }


    }
}
