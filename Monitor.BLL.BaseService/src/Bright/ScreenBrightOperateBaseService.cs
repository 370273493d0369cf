/*
 * Sets one screen's global brightness, either directly or in timed steps, and sends heartbeats to
 * its sender cards. Init stores the sender and scan board collections and creates the hardware
 * accessor. The first brightness call builds a BrightServiceEnvironment from them and caches it
 * for every later call. That environment holds the deduplicated broadcast port addresses, whether
 * every sender card reports sync adjustment enabled, and one adjust address per COM group.
 * SetScreenBrightValue sends the per-COM screen command when sync adjustment is enabled and
 * otherwise writes each port region, including redundant ones. Init must run before any other
 * public method.
 */
using Monitor.BLL.Common;
using Monitor.HWAccesser;
using Monitor.HWAccesser.Common;
using Monitor.HWAccesser.Common.SmartBright;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Monitor.BLL.BaseService.Bright
{
    public class ScreenBrightOperateBaseService:ServiceBase,IScreenBrightBaseOperate
    {
        #region 成员变量
        /// <summary>
        /// Created in Init; every hardware read and write in this class goes through it.
        /// </summary>
        ISmartBrightAccesser _smartBrightAccesser;
        /// <summary>
        /// Null until the first brightness call builds it. A later Init does not reset it, so it
        /// keeps reflecting the collections used in the first build.
        /// </summary>
        BrightServiceEnvironment _brightService;
        ScreenAddress _address;
        /// <summary>
        /// Sender cards of the screen; read for the sync adjustment check and used directly by the
        /// heartbeat.
        /// </summary>
        SenderAddressCollection _systemSenderInfo;
        /// <summary>
        /// Raw scan board read addresses. Brightness writes go only to the broadcast port addresses
        /// that GetSystemPortInfo derives from them once.
        /// </summary>
        ScanBDReadAddressCollection _systemScanBDInfo;
        #endregion

        #region 构造函数
        /// <summary>
        /// Leaves every field null; Init supplies the collections and the accessor.
        /// </summary>
        public ScreenBrightOperateBaseService()
        {
        }
        #endregion

        #region 公开方法
        public void Init(ScreenAddress address, 
            SenderAddressCollection systemSenderInfo,
            ScanBDReadAddressCollection systemScanBDInfo)
        {
            // A new accessor is made on each Init call and replaces any previous one.
            _smartBrightAccesser = new SmartBrightAccesser();
            _address = address;
            _systemSenderInfo = systemSenderInfo;
            _systemScanBDInfo = systemScanBDInfo;
        }
        #endregion

        #region 成员方法
        /// <summary>
        /// 获取亮度需要的参数
        /// </summary>
        /// <returns></returns>
        private BrightServiceEnvironment GetBrightServiceEnvironment()
        {
            // Built once and reused, so the hardware sync-enable reads in GetIsScreenAdjustEnable
            // happen only on the first brightness call.
            if(_brightService==null)
            {
               _brightService=FormBrightServiceEnvironment(_systemSenderInfo, _systemScanBDInfo);
            }
            return _brightService;
        }
        /// <summary>
        /// 获取系统的每个网口的发送地址
        /// </summary>
        /// <param name="systemScanBDInfo"></param>
        /// <returns></returns>
        private ScanBDReadAddressCollection GetSystemPortInfo(ScanBDReadAddressCollection systemScanBDInfo)
        {
            // Maps each scan board to its broadcast port address and keeps only the first
            // occurrence, so boards that map to equal addresses yield one entry, as far as the
            // type's equality treats them as equal. Boards whose mapping is null are skipped.
            ScanBDReadAddressCollection systemPortInfo = new ScanBDReadAddressCollection();
            systemPortInfo.ScanBDReadAddress = new List<ScanBDReadAddressInfo>();
            for (int i = 0; i < systemScanBDInfo.ScanBDReadAddress.Count; i++)
            {
                var info = SenderAddressExpansion.GetBroadcastPortAddressInfo(systemScanBDInfo.ScanBDReadAddress[i]);
                if ((info == null) || systemPortInfo.ScanBDReadAddress.Contains(info))
                {
                    continue;
                }
                systemPortInfo.ScanBDReadAddress.Add(info);
            }

            return systemPortInfo;
        }

        /// <summary>
        /// 获取屏体是否支持同步调节
        /// </summary>
        /// <param name="systemSenderInfo"></param>
        /// <returns></returns>
        private bool GetIsScreenAdjustEnable(SenderAddressCollection systemSenderInfo)
        {
            // Starts true, so an empty sender list counts as supporting sync adjustment. The first
            // sender that can't be read or reports Enable false ends the loop: with three senders
            // where the second is disabled, the third is never read and the result is false.
            bool isEnable = true;
            for (int i = 0; i < systemSenderInfo.SenderAddresses.Count; i++)
            {
                var info = _smartBrightAccesser.ReadBrightSyncAdjustEnableHW(systemSenderInfo.SenderAddresses[i]);
                if ((info == null)||(!info.Enable))
                {
                    isEnable = false;
                    break;
                }
            }
            return isEnable;
        }
        /// <summary>
        /// 获取 GlobalBrightByScreen 的PORT信息
        /// </summary>
        /// <param name="systemPortInfo"></param>
        /// <returns></returns>
        private List<ScreenAdjustAddress> GetScreenAdjustAddresss(ScanBDReadAddressCollection systemPortInfo)
        {
            // Collects every region a port writes to: always the source region, and the redundant
            // region only when the port has redundancy and that region is set.
            List<ScanBDReadRegionAddress> screenRegionInfo = new List<ScanBDReadRegionAddress>();
            for (int j = 0; j < systemPortInfo.ScanBDReadAddress.Count; j++)
            {
                var port = systemPortInfo.ScanBDReadAddress[j];
                if (port.SrcRegionInfo != null)
                {
                    screenRegionInfo.Add(port.SrcRegionInfo);
                }
                if (port.IsHasRedundancy && (port.ReduRegionInfo != null))
                {
                    screenRegionInfo.Add(port.ReduRegionInfo);
                }
            }

            List<ScreenAdjustAddress> adjustAddresss = new List<ScreenAdjustAddress>();
            // One ScreenAdjustAddress per COM value; GroupBy keeps the COM values in first-seen
            // order.
            var infos = screenRegionInfo.GroupBy(w => w.COM);
            if (infos != null)
            {
                foreach (var screen in infos)
                {
                    ScreenAdjustAddress screenAdjust = new ScreenAdjustAddress();
                    // The sender address is built from the group's COM key and 255, and the ports
                    // for that COM are grouped by sender in GetSendPortsByScreen.
                    screenAdjust.SenderbroadcastAddress = new SenderAddress(screen.Key, 255);
                    screenAdjust.SendPorts = GetSendPortsByScreen(screen.ToList());
                    adjustAddresss.Add(screenAdjust);
                }
            }
            return adjustAddresss;
        }

        /// <summary>
        /// 得到一个发送卡的所有的可用端口
        /// </summary>
        /// <param name="scanBDReadRegionAddresss"></param>
        /// <returns></returns>
        private Dictionary<byte, List<byte>> GetSendPortsByScreen(List<ScanBDReadRegionAddress> scanBDReadRegionAddresss)
        {
            // Groups regions by sender index, then lists each sender's distinct port indexes in
            // first-seen order. Example: regions (sender 0, port 1), (0, 1), (0, 2), (1, 1) give
            // {0: [1, 2], 1: [1]}. The keys come from GroupBy, so Add never meets a duplicate.
            Dictionary<byte, List<byte>> senderPorts = new Dictionary<byte, List<byte>>();
            var sendInfos = scanBDReadRegionAddresss.GroupBy(w => w.SenderIndex);
            if (sendInfos != null)
            { 
                foreach (var send in sendInfos)
                {
                    List<byte> ports = new List<byte>();
                    var PortInfos = send.GroupBy(port => port.PortIndex);
                    if (PortInfos != null)
                    {
                        foreach (var port in PortInfos)
                        {
                            ports.Add(port.Key);
                        }
                    }
                    senderPorts.Add(send.Key, ports);
                }
            }
            return senderPorts;
        }

        /// <summary>
        /// 构造亮度所需要的基础数据
        /// </summary>
        /// <param name="systemSenderInfo"></param>
        /// <param name="systemScanBDInfo"></param>
        /// <returns></returns>
        private BrightServiceEnvironment FormBrightServiceEnvironment(SenderAddressCollection systemSenderInfo,
            ScanBDReadAddressCollection systemScanBDInfo)
        {
            // SystemPortInfo must be set before GetScreenAdjustAddresss runs, because that method
            // reads it. The sync-enable check is the only step here that talks to hardware.
            BrightServiceEnvironment brightService = new BrightServiceEnvironment();
            brightService.SystemSenderInfo = systemSenderInfo;
            brightService.SystemPortInfo = GetSystemPortInfo(systemScanBDInfo);
            brightService.ScreenAdjustEnvironment = new ScreenAdjustEnvironment();
            brightService.ScreenAdjustEnvironment.IsScreenAdjust = GetIsScreenAdjustEnable(systemSenderInfo);
            brightService.ScreenAdjustEnvironment.ScreenAdjustAddresss= GetScreenAdjustAddresss(brightService.SystemPortInfo);
            return brightService;
        }
        /// <summary>
        /// 设置亮度的渐变
        /// </summary>
        /// <param name="srcBrightnessValue"></param>
        /// <param name="targeBrightnessValue"></param>
        /// <param name="brightnessValueInterval"></param>
        /// <param name="timeInterval"></param>
        /// <returns></returns>
        public bool GraduallySetScreenBrightValue(byte srcBrightnessValue, byte targeBrightnessValue, byte brightnessValueInterval, int timeInterval)
        {
            // Steps from src toward the target by brightnessValueInterval, skipping src itself,
            // and sleeps timeInterval milliseconds after each write. Stepping stops at the first
            // failed write. Example: src 10, target 50 and interval 15 write 25 and 40, then 55
            // exceeds 50 and the loop ends. The interval must be above zero for the loop to end.
            if (srcBrightnessValue < targeBrightnessValue)
            {
                for (int i =srcBrightnessValue+ brightnessValueInterval; i <= targeBrightnessValue; i += brightnessValueInterval)
                {
                    if(!SetScreenBrightValue((byte)i))
                    {
                        break;
                    }
                    Thread.Sleep(timeInterval);
                }
            }
            else if (srcBrightnessValue > targeBrightnessValue)
            {
                // Counts down in an int, so the counter can go below zero without wrapping: src
                // 50, target 0 and interval 20 write 30 and 10, then -10 ends the loop. Each value
                // cast to byte lies between the target and src, so the cast leaves it unchanged.
                for (int i = srcBrightnessValue- brightnessValueInterval; i >= targeBrightnessValue; i -= brightnessValueInterval)
                {
                    if (!SetScreenBrightValue((byte)i))
                    {
                        break;
                    }
                    Thread.Sleep(timeInterval);
                }
            }
            // The target is always written last, also when src equals target or a step failed, and
            // only this write decides the return value. In the ascending example it writes 50.
            return SetScreenBrightValue(targeBrightnessValue);
        }
        /// <summary>
        /// 设置亮度值
        /// </summary>
        /// <param name="brightnessValue"></param>
        /// <returns></returns>
        public bool SetScreenBrightValue(byte brightnessValue)
        {
            // FormBrightServiceEnvironment never returns null, so SystemPortInfo is available for
            // the port path below.
            BrightServiceEnvironment brightService = GetBrightServiceEnvironment();
            // The screen-wide command is used only when every sender reported sync adjustment
            // enabled; otherwise the value is written port by port.
            if ((brightService != null)&&
                (brightService.ScreenAdjustEnvironment != null)&&
                (brightService.ScreenAdjustEnvironment.IsScreenAdjust)&&
                (brightService.ScreenAdjustEnvironment.ScreenAdjustAddresss != null))
            {
                return SetBrgithDirectByScreen(brightnessValue,brightService.ScreenAdjustEnvironment.ScreenAdjustAddresss);
            }
            return SetBrgithDirectByPort(brightnessValue,brightService.SystemPortInfo);
        }

        /// <summary>
        /// 通过GlobalBrightByScreen直接设置
        /// </summary>
        /// <param name="endBrightValue"></param>
        /// <param name="screenAdjustAddresss"></param>
        /// <returns></returns>
        private bool SetBrgithDirectByScreen(byte endBrightValue, List<ScreenAdjustAddress> screenAdjustAddresss)
        {
            // Every COM address is attempted even after a failure, and one failed write makes the
            // result false.
            bool isSet = true;
            for (int i = 0; i < screenAdjustAddresss.Count; i++)
            {
                GlobalBrightByScreenHW brightnessValueInfo = new GlobalBrightByScreenHW(endBrightValue, screenAdjustAddresss[i].SendPorts);
                if (!_smartBrightAccesser.SetBrightByScreen(screenAdjustAddresss[i].SenderbroadcastAddress, brightnessValueInfo))
                {
                    isSet = false;
                }
            }
            return isSet;
        }
        /// <summary>
        /// 通过GlobarBright直接设置
        /// </summary>
        /// <param name="brightValue"></param>
        /// <param name="systemScanBDInfo"></param>
        /// <returns></returns>
        private bool SetBrgithDirectByPort(byte brightValue,ScanBDReadAddressCollection systemScanBDInfo)
        {
            bool isSet = true;
            // One GlobalBrightHW instance is shared by all writes. The caller passes the
            // deduplicated SystemPortInfo, so each broadcast port is written once.
            GlobalBrightHW globalBright = new GlobalBrightHW(brightValue);
            for (int i = 0; i < systemScanBDInfo.ScanBDReadAddress.Count; i++)
            {
                ScanBDReadAddressInfo info = systemScanBDInfo.ScanBDReadAddress[i];
                if(!_smartBrightAccesser.SetBrightValue(info.SrcRegionInfo, globalBright))
                {
                    isSet = false;
                }
                // The redundant region is written only when the port has redundancy. A failure
                // here also makes the result false, but later ports are still written.
                if (info.IsHasRedundancy && (!_smartBrightAccesser.SetBrightValue(info.ReduRegionInfo, globalBright)))
                {
                    isSet = false;
                }
            }
            return isSet;
        }

        /// <summary>
        /// 设置心跳
        /// </summary>
        /// <returns></returns>
        public bool SetScreenBrightHeartbeat()
        {
            // Uses the sender collection from Init directly, not the cached environment. Null
            // input returns false without touching hardware, and an empty list returns true. Every
            // sender is attempted, and any failure makes the result false.
            SenderAddressCollection collect = _systemSenderInfo;
            if ((collect == null) || (collect.SenderAddresses == null))
            {
                return false;
            }
            bool isSetOk = true;
            for (int i = 0; i < collect.SenderAddresses.Count; i++)
            {
                if (!_smartBrightAccesser.SetHWHeartbeat(collect.SenderAddresses[i]))
                {
                    isSetOk = false;
                }
            }
            return isSetOk;
        }
        #endregion

        #region 帮助类
        /// <summary>
        /// 连接屏体的设置环境
        /// </summary>
        public class BrightServiceEnvironment
        {
            /// <summary>
            /// 系统的发送卡的信息
            /// </summary>
            public SenderAddressCollection SystemSenderInfo
            {
                // The sender collection passed to Init.
                get;
                set;
            }
            /// <summary>
            /// 系统的所有发送卡的扫描板的信息
            /// </summary>
            public ScanBDReadAddressCollection SystemPortInfo
            {
                // Holds the deduplicated broadcast port addresses from GetSystemPortInfo, not the
                // raw scan board list.
                get;
                set;
            }
            /// <summary>
            /// 同步调节环境
            /// </summary>
            public ScreenAdjustEnvironment ScreenAdjustEnvironment
            {
                get;
                set;
            }
        }
        /// <summary>
        /// 屏体同步调节环境
        /// </summary>
        public class ScreenAdjustEnvironment
        {
            /// <summary>
            /// 是否支持同步调节
            /// </summary>
            public bool IsScreenAdjust
            {
                // False when any sender card could not be read or reported sync adjustment
                // disabled.
                get;
                set;
            }
            /// <summary>
            /// 同步调节的地址
            /// </summary>
            public List<ScreenAdjustAddress> ScreenAdjustAddresss
            {
                // One entry per COM value found in the port regions.
                get;
                set;
            }
        }
        /// <summary>
        /// 屏体设置用的地址
        /// </summary>
        public class ScreenAdjustAddress
        {
            /// <summary>
            /// 卡的地址信息
            /// </summary>
            public SenderAddress SenderbroadcastAddress;
            /// <summary>
            /// 发送卡所有的端口
            /// </summary>
            public Dictionary<byte, List<byte>> SendPorts
            {
                // Keyed by sender index; each list holds that sender's distinct port indexes.
                get;
                set;
            }
        }
        #endregion
    }
}
