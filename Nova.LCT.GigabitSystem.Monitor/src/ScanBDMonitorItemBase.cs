/*
 * Base for one monitored item read from a scan board. It records its type, the region read and the
 * read result, and maps request results onto MonitorReadResult. Parsing of the returned bytes is
 * left to subclasses overriding FormArray.
 */
using Monitor.HWAccesser.Common;
using ServerProxy;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 扫描板监控项：一个读取器读到的一项结果，带读取的地址（源或备份）和读取结果
    /// </summary>
    public class ScanBDMonitorItemBase
    {
        /// <summary>
        /// MonitorType keeps the enum default, Scanner_Monitor.
        /// </summary>
        public ScanBDMonitorItemBase()
        {
        }

        public ScanBDMonitorItemBase(ScanBDReadTypes monitorType)
        {
            MonitorType = monitorType;
        }

        public ScanBDReadTypes MonitorType { get; set; }

        /// <summary>
        /// 读取的扫描板地址
        /// </summary>
        public ScanBDReadRegionAddress Address { get; set; }

        /// <summary>
        /// Until SetResult runs, this holds the enum default, Success.
        /// </summary>
        public MonitorReadResult Result { get; set; }

        /// <summary>
        /// 由请求结果设置读取结果：无应答或超时为Timeout，其他错误为Fail
        /// </summary>
        public void SetResult(RequestResult result)
        {
            if (result == RequestResult.ACK_OK)
            {
                Result = MonitorReadResult.Success;
            }
            else if (result == RequestResult.ACK_TimeOut || result == RequestResult.NoComplateEvent)
            {
                Result = MonitorReadResult.Timeout;
            }
            else
            {
                Result = MonitorReadResult.Fail;
            }
        }

        /// <summary>
        /// 解析读回的包
        /// </summary>
        public virtual bool FromPackage(SdkReadRequestData pack)
        {
            // The package's ReadData bytes go to FormArray, and its bool is returned as the parse
            // outcome.
            return FormArray(pack.ReadData);
        }

        /// <summary>
        /// 解析读回的数据
        /// </summary>
        public virtual bool FormArray(byte[] data)
        {
            // Returns false here, so an item type that does not override FormArray never reports a
            // successful parse.
            return false;
        }
    }
}
