/*
 * Turns a scan board region address or a sender address, plus an HWReadDate or HWWriteDate, into
 * SDK request objects, and checks that an address has a usable COM. Scan board requests carry
 * DeviceType.ScanBD with the region's port and connect indices; sender requests carry
 * DeviceType.MCTRLv3 with fixed port and connect values. GetBroadcastPortAddressInfo derives a
 * copy of a read address whose connect index is 65535 in each region.
 */
using ServerProxy;

namespace Monitor.HWAccesser.Common
{
    /// <summary>
    /// 操作SDK扩展类
    /// </summary>
    public static class SenderAddressExpansion
    {
        /// <summary>
        /// 检查串口有效性
        /// </summary>
        /// <param name="scanBDReadRegionAddress"></param>
        /// <returns></returns>
        public static bool VertifyOK(this ScanBDReadRegionAddress scanBDReadRegionAddress)
        {
            // A null address, or a COM that is empty or whitespace only, counts as unusable.
            if (scanBDReadRegionAddress == null || string.IsNullOrWhiteSpace(scanBDReadRegionAddress.COM))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 检查串口有效性
        /// </summary>
        /// <param name="senderAddress"></param>
        /// <returns></returns>
        public static bool VertifyOK(this SenderAddress senderAddress)
        {
            // Same test as the scan board overload, applied to SenderAddress.Com.
            if (senderAddress == null || string.IsNullOrWhiteSpace(senderAddress.Com))
            {
                return false;
            }

            return true;
        }

       /// <summary>
       /// WriteLength comes from WriteData.Length, so hWWriteDate.WriteData must not be null; a
       /// default HWWriteDate throws NullReferenceException here. Result is preset to
       /// RequestResult.无应答后返回.
       /// </summary>
       public static SdkWriteRequestData GetSdkWriteRequestData(this ScanBDReadRegionAddress scanBDReadRegionAddress, HWWriteDate hWWriteDate)
        {
            return new SdkWriteRequestData()
            {
                Device = DeviceType.ScanBD,
                Address = hWWriteDate.Address,
                WriteData = hWWriteDate.WriteData,
                WriteLength = hWWriteDate.WriteData.Length,
                COM = scanBDReadRegionAddress.COM,
                SenderIndex = scanBDReadRegionAddress.SenderIndex,
                PortIndex = scanBDReadRegionAddress.PortIndex,
                ConnextIndex = scanBDReadRegionAddress.ConnectIndex,
                MaxWaitTime = hWWriteDate.TimeOut,
                Result = RequestResult.无应答后返回
            };
        }

        /// <summary>
        /// ReadLength widens the UInt16 count to int; COM, sender, port and connect indices come
        /// straight from the region address.
        /// </summary>
        public static SdkReadRequestData GetSdkReadRequestData(this ScanBDReadRegionAddress scanBDReadRegionAddress, HWReadDate hWReadDate)
        {
            return new SdkReadRequestData()
            {
                Device = DeviceType.ScanBD,
                Address = hWReadDate.Address,
                ReadLength = (int)hWReadDate.Readlength,
                COM = scanBDReadRegionAddress.COM,
                SenderIndex = scanBDReadRegionAddress.SenderIndex,
                PortIndex = scanBDReadRegionAddress.PortIndex,
                ConnextIndex = scanBDReadRegionAddress.ConnectIndex,
                MaxWaitTime = hWReadDate.TimeOut,
                Result = RequestResult.无应答后返回
            };
        }

        /// <summary>
        /// Sender writes use PortIndex 255 and ConnextIndex 65535, while the sender read below uses
        /// 0 and 0; keep the two distinct when editing.
        /// </summary>
        public static SdkWriteRequestData GetSdkWriteRequestData(this SenderAddress senderAddress, HWWriteDate hWWriteDate)
        {
            return new SdkWriteRequestData()
            {
                Device = DeviceType.MCTRLv3,
                Address = hWWriteDate.Address,
                WriteData = hWWriteDate.WriteData,
                WriteLength = hWWriteDate.WriteData.Length,
                COM = senderAddress.Com,
                SenderIndex = senderAddress.SenderIndex,
                PortIndex = 255,
                ConnextIndex = 65535,
                MaxWaitTime = hWWriteDate.TimeOut,
                Result = RequestResult.无应答后返回
            };
        }

        /// <summary>
        /// Only Com and SenderIndex come from the sender address; SlaveModel is not passed on.
        /// </summary>
        public static SdkReadRequestData GetSdkReadRequestData(this SenderAddress senderAddress, HWReadDate hWReadDate)
        {
            return new SdkReadRequestData()
            {
                Device = DeviceType.MCTRLv3,
                Address = hWReadDate.Address,
                ReadLength = (int)hWReadDate.Readlength,
                COM = senderAddress.Com,
                SenderIndex = senderAddress.SenderIndex,
                PortIndex = 0,
                ConnextIndex = 0,
                MaxWaitTime = hWReadDate.TimeOut,
                Result = RequestResult.无应答后返回
            };
        }


        public static ScanBDReadAddressInfo GetBroadcastPortAddressInfo(this ScanBDReadAddressInfo scanBDReadAddressInfo)
        {
            // A null input gives null instead of throwing; a null SrcRegionInfo would still throw
            // below.
            if (scanBDReadAddressInfo == null)
            {
                return null;
            }
            ScanBDReadAddressInfo newAddressInfo = new ScanBDReadAddressInfo();
            //源
            ScanBDReadRegionAddress srcRegionInfo = scanBDReadAddressInfo.SrcRegionInfo;
            // COM, sender and port indices are copied; only the connect index is replaced with
            // 65535.
            newAddressInfo.SrcRegionInfo = new ScanBDReadRegionAddress(srcRegionInfo.COM, srcRegionInfo.SenderIndex, srcRegionInfo.PortIndex, 65535);
            // The redundant region is copied the same way only when IsHasRedundancy is set;
            // otherwise ReduRegionInfo is left as the new object's constructor set it.
            if (scanBDReadAddressInfo.IsHasRedundancy)//备
            {
                ScanBDReadRegionAddress reduRegionInfo = scanBDReadAddressInfo.ReduRegionInfo;
                newAddressInfo.ReduRegionInfo = new ScanBDReadRegionAddress(reduRegionInfo.COM, reduRegionInfo.SenderIndex, reduRegionInfo.PortIndex, 65535);
                newAddressInfo.IsHasRedundancy = true;
            }
            else
            {
                newAddressInfo.IsHasRedundancy = false;
            }
            return newAddressInfo;
        }

    }
}
