/*
 * Sends scan-board data through the shared proxy and reads it back. Each call checks the address
 * and asks the interaction object for its write or read description. SenderAddressExpansion turns
 * that description into an SDK request, ServiceProxyExpansion runs it synchronously, and the
 * outcome comes back as a bool. The three send overloads differ only in whether one write block or
 * a list of blocks is sent. The read copies the reply back into the object that was passed in.
 */
using Log4NetLibrary;
using Monitor.HWAccesser.Common;
using ServerProxy;
using System.Collections.Generic;

namespace Monitor.HWAccesser
{
    /// <summary>
    /// 用来访问硬件版本的SDK接口类
    /// </summary>
    public class CommonAccesser : BaseAccesser
    {
        /// <summary>
        /// Unlike the inherited default constructor, this one lets the caller choose the logger
        /// name. The proxy still comes from ServiceProxyManager.
        /// </summary>
        public CommonAccesser(string logname = "CommonAccesser")
            : base(ServiceProxyManager.ProxtManager.GetProxy(),
               new Log4netService(logname))
        {
        }

        #region CommonFunctionSend

        /// <summary>
        /// 只写不读，常用该函数
        /// </summary>
        /// <param name="scanBDReadRegionAddress">屏体信息</param>
        /// <param name="hWInteract">要发送的数据</param>
        /// <returns></returns>
        public bool SendScanBDDataHW(ScanBDReadRegionAddress scanBDReadRegionAddress, IHWInteract hWInteract)
        {
            // A null interaction or an address that fails VertifyOK returns false before any
            // request is built, so nothing is sent.
            if (hWInteract == null || !SenderAddressExpansion.VertifyOK(scanBDReadRegionAddress))
            {
                return false;
            }

            HWWriteDate hwWriteDate = hWInteract.GetWriteData();

            SdkWriteRequestData sdkWriteRequestData = SenderAddressExpansion.GetSdkWriteRequestData(scanBDReadRegionAddress, hwWriteDate);

            // The synchronous write is followed by RequestResultVerify on its Result, and that
            // check alone decides the return value.
            return ServiceProxyExpansion.RequestResultVerify(ServiceProxyExpansion.WriteDataSynchronize(Proxy, sdkWriteRequestData).Result);
        }


        /// <summary>
        /// 只写不读，常用该函数
        /// </summary>
        /// <param name="scanBDReadRegionAddress">屏体信息</param>
        /// <param name="combinedHWInteract">要发送的数据</param>
        /// <returns></returns>
        public bool SendScanBDDataHW(ScanBDReadRegionAddress scanBDReadRegionAddress, ICombinedHWInteract combinedHWInteract)
        {
            if (combinedHWInteract == null || !SenderAddressExpansion.VertifyOK(scanBDReadRegionAddress))
            {
                return false;
            }

            System.Collections.Generic.List<HWWriteDate> hwWriteDate = combinedHWInteract.GetWriteData();

            // Blocks are written in list order. The loop stops at the first failed write and
            // returns false, and blocks already written stay applied. An empty list sends nothing
            // and returns true.
            for (int i = 0; i < hwWriteDate.Count; i++)
            {
                SdkWriteRequestData sdkWriteRequestData = SenderAddressExpansion.GetSdkWriteRequestData(scanBDReadRegionAddress, hwWriteDate[i]);

                if (!ServiceProxyExpansion.RequestResultVerify(ServiceProxyExpansion.WriteDataSynchronize(Proxy, sdkWriteRequestData).Result))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 只写不读，常用该函数
        /// </summary>
        /// <param name="scanBDReadRegionAddress">屏体信息</param>
        /// <param name="increaseHWInteract">要发送的数据</param>
        /// <returns></returns>
        public bool SendScanBDDataHW(ScanBDReadRegionAddress scanBDReadRegionAddress, IIncreaseHWInteract increaseHWInteract)
        {
            if (increaseHWInteract == null || !SenderAddressExpansion.VertifyOK(scanBDReadRegionAddress))
            {
                return false;
            }

            System.Collections.Generic.List<HWWriteDate> hwWriteDate = increaseHWInteract.GetWriteData();

            // Uses the same stop-at-first-failure loop as the combined overload. With three blocks
            // where the second fails, only the first two are sent.
            for (int i = 0; i < hwWriteDate.Count; i++)
            {
                SdkWriteRequestData sdkWriteRequestData = SenderAddressExpansion.GetSdkWriteRequestData(scanBDReadRegionAddress, hwWriteDate[i]);

                if (!ServiceProxyExpansion.RequestResultVerify(ServiceProxyExpansion.WriteDataSynchronize(Proxy, sdkWriteRequestData).Result))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 读取硬件数据
        /// </summary>
        /// <param name="scanBDReadRegionAddress">屏体信息</param>
        /// <param name="hWInteract">接口数据</param>
        /// <returns></returns>
        public bool ReadScanBDDataHW(ScanBDReadRegionAddress scanBDReadRegionAddress, IHWInteract hWInteract)
        {
            HWReadDate hWReadDate = hWInteract.GetReadData();

            SdkReadRequestData sdkReadRequestData = SenderAddressExpansion.GetSdkReadRequestData(scanBDReadRegionAddress, hWReadDate);

            SdkReadRequestData readResult = ServiceProxyExpansion.ReadDataSynchronize(Proxy, sdkReadRequestData);

            // The SDK result is checked first, so FromArray runs only after a successful read. A
            // false from either step means the object may not hold fresh data.
            if (!ServiceProxyExpansion.RequestResultVerify(readResult.Result) ||
                 !hWInteract.FromArray(readResult.ReadData))
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
