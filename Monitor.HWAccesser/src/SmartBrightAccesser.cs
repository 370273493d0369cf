/*
 * Reads and writes brightness, gamma and smart-display settings on controllers and scan-board
 * regions through the server proxy. Each operation takes a hardware object that supplies its
 * register data via GetWriteData or GetReadData, wraps it in an SDK request built from a
 * SenderAddress or ScanBDReadRegionAddress, and sends it synchronously. Writes report success
 * through RequestResultVerify; reads also require FromArray to parse the returned bytes. Every
 * method first checks the address with VertifyOK and returns false or null without sending
 * anything when that check fails.
 */
using Monitor.HWAccesser.Common;
using Monitor.HWAccesser.Common.SmartBright;
using ServerProxy;
using System.Collections.Generic;

namespace Monitor.HWAccesser
{
    public class SmartBrightAccesser :BaseAccesser, ISmartBrightAccesser
    {

        /// <summary>
        /// Uses the shared proxy from ServiceProxyManager and a log service named after this class.
        /// </summary>
        public SmartBrightAccesser():base(ServiceProxyManager.ProxtManager.GetProxy(), new Log4NetLibrary.Log4netService("SmartBrightAccesser")) { }
        /// <summary>
        /// 获取智能显示配置
        /// </summary>
        /// <param name="senderAddress"></param>
        /// <returns></returns>
        public SmartBrightConfigHW ReadSmartConfig(SenderAddress senderAddress)
        {
            if (!senderAddress.VertifyOK())
                return null;
            SmartBrightConfigHW result = new SmartBrightConfigHW();
            // The config object calls this delegate for each hardware block it reads, and the
            // delegate returns the raw read result; this method does not check those results, so
            // once the address is valid the returned object is never null.
            result.InitIncreaseHW((HWDate) => {
                SdkReadRequestData sendReadRequestData = senderAddress.GetSdkReadRequestData(HWDate);
                return ServiceProxyExpansion.ReadDataSynchronize(this.Proxy,sendReadRequestData);
            });
            return result;
        }

        public BrightSyncAdjustEnableHW ReadBrightSyncAdjustEnableHW(SenderAddress senderAddress)
        {
            if (!senderAddress.VertifyOK())
                return null;
            // Read pattern: the empty object supplies the register block to read, then parses the
            // returned bytes into itself; a failed request or a failed parse both give null.
            var brightHW = new BrightSyncAdjustEnableHW();
            var readHW = brightHW.GetReadData();
            var requestData = senderAddress.GetSdkReadRequestData(readHW);
            var readResult = ServiceProxyExpansion.ReadDataSynchronize(this.Proxy,requestData);
            if (!ServiceProxyExpansion.RequestResultVerify(readResult.Result))
                return null;
            if (!brightHW.FromArray(readResult.ReadData))
                return null;
            return brightHW;
        }

        public bool SetHWHeartbeat(SenderAddress senderAddress)
        {
            if (!senderAddress.VertifyOK())
                return false;
            // Each call writes the data of a new HeartbeatHW, so nothing is carried over between
            // heartbeats.
            var hwWriteDate = new HeartbeatHW().GetWriteData();
            var writeRequestData = senderAddress.GetSdkWriteRequestData(hwWriteDate);
            return ServiceProxyExpansion.RequestResultVerify(ServiceProxyExpansion.WriteDataSynchronize(this.Proxy, writeRequestData).Result);
        }

        /// <summary>
        /// 写入智能显示配置
        /// </summary>
        /// <param name="senderAddress"></param>
        /// <param name="smartBrightConfigHW"></param>
        /// <returns></returns>
        public bool SetSmartConfig(SenderAddress senderAddress, SmartBrightConfigHW smartBrightConfigHW)
        {
            if (smartBrightConfigHW == null ||!senderAddress.VertifyOK())
                return false;
            // Blocks are written one by one in list order and the loop stops at the first failed
            // write; blocks written before it are not undone, and an empty list returns true.
            List<HWWriteDate> idlist = smartBrightConfigHW.GetWriteData();
            for (var i = 0; i < idlist.Count; i++)
            {
                var writeRequestData = senderAddress.GetSdkWriteRequestData(idlist[i]);
                if (!ServiceProxyExpansion.RequestResultVerify(ServiceProxyExpansion.WriteDataSynchronize(this.Proxy, writeRequestData).Result))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 设置控制卡的亮度信息
        /// </summary>
        /// <param name="senderAddress"></param>
        /// <param name="globalBrightByScreenHW"></param>
        /// <returns></returns>
        public bool SetBrightByScreen(SenderAddress senderAddress, GlobalBrightByScreenHW globalBrightByScreenHW)
        {
            if (!senderAddress.VertifyOK())
                return false;
            // Addressed by controller, unlike the scan-board methods below.
            var hwWriteDate = globalBrightByScreenHW.GetWriteData();
            var writeRequestData = senderAddress.GetSdkWriteRequestData(hwWriteDate);
            return ServiceProxyExpansion.RequestResultVerify(ServiceProxyExpansion.WriteDataSynchronize(this.Proxy, writeRequestData).Result);
        }

        /// <summary>
        /// Rejects a null value before the address check, so nothing is sent.
        /// </summary>
        public bool SetBrightValue(ScanBDReadRegionAddress scanBDReadRegionAddress, GlobalBrightHW globalBrightHW)
        {
            if (globalBrightHW == null || !scanBDReadRegionAddress.VertifyOK())
                return false;
            var hwWriteDate = globalBrightHW.GetWriteData();
            var writeRequestData = scanBDReadRegionAddress.GetSdkWriteRequestData(hwWriteDate);
            return ServiceProxyExpansion.RequestResultVerify(ServiceProxyExpansion.WriteDataSynchronize(this.Proxy, writeRequestData).Result);
        }

        public GlobalBrightHW ReadBrightValue(ScanBDReadRegionAddress scanBDReadRegionAddress)
        {
            if (!scanBDReadRegionAddress.VertifyOK())
                return null;
            // Same read-then-parse steps as ReadBrightSyncAdjustEnableHW, but addressed to a
            // scan-board region.
            var result = new GlobalBrightHW();
            var readHW = result.GetReadData();
            var requestData = scanBDReadRegionAddress.GetSdkReadRequestData(readHW);
            var readResult = ServiceProxyExpansion.ReadDataSynchronize(this.Proxy, requestData);
            if (!ServiceProxyExpansion.RequestResultVerify(readResult.Result))
                return null;
            if (!result.FromArray(readResult.ReadData))
                return null;
            return result;
        }

        public bool SetGamme(ScanBDReadRegionAddress scanBDReadRegionAddress, GammaHW gammaHW)
        {
            if (gammaHW == null || !scanBDReadRegionAddress.VertifyOK())
                return false;
            // A GammaHW yields several write blocks, sent in order by SendScanBDData; the
            // GammaTableHW overload sends a single block.
            var dateList = gammaHW.GetWriteData();
            return SendScanBDData(scanBDReadRegionAddress, dateList);
        }
        /// <summary>
        /// 分布发送，主要用于灰度表
        /// </summary>
        /// <param name="scanBDReadRegionAddress"></param>
        /// <param name="hwWriteDate"></param>
        /// <returns></returns>
        private bool SendScanBDData(ScanBDReadRegionAddress scanBDReadRegionAddress, List<HWWriteDate> hwWriteDate)
        {
            // Stops at the first failed write and returns false; earlier blocks stay written, and
            // an empty list returns true.
            for (int i = 0; i < hwWriteDate.Count; i++)
            {
                var writeRequestData = scanBDReadRegionAddress.GetSdkWriteRequestData(hwWriteDate[i]);
                if (!ServiceProxyExpansion.RequestResultVerify(ServiceProxyExpansion.WriteDataSynchronize(this.Proxy, writeRequestData).Result))
                    return false;
            }
            return true;
        }

        public bool SetGamme(ScanBDReadRegionAddress scanBDReadRegionAddress, GammaTableHW gammaTableHW)
        {
            if (gammaTableHW == null || !scanBDReadRegionAddress.VertifyOK())
                return false;
            // One block in one request; success depends only on that request's result.
            var hwWriteDate = gammaTableHW.GetWriteData();
            var writeRequestData = scanBDReadRegionAddress.GetSdkWriteRequestData(hwWriteDate);
            return ServiceProxyExpansion.RequestResultVerify(ServiceProxyExpansion.WriteDataSynchronize(this.Proxy, writeRequestData).Result);
        }

        public bool SetRGBBrightValue(ScanBDReadRegionAddress scanBDReadRegionAddress, RGBVBrightHW rgbVBrightHW)
        {
            if (rgbVBrightHW == null || !scanBDReadRegionAddress.VertifyOK())
                return false;
            // Single-block write, same as SetBrightValue.
            var hwWriteDate = rgbVBrightHW.GetWriteData();
            var writeRequestData = scanBDReadRegionAddress.GetSdkWriteRequestData(hwWriteDate);
            return ServiceProxyExpansion.RequestResultVerify(ServiceProxyExpansion.WriteDataSynchronize(this.Proxy, writeRequestData).Result);
        }
    }
}
