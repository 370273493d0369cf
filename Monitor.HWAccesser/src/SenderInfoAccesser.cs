/*
 * Reads controller (sender) status through the LCT server proxy and turns it into per-Com
 * SenderInfo records, port link lists and display names. The library calls here are
 * callback-based, so ReadALLFunction and ReadPortLinked block the caller on an unstarted Task that
 * the callback starts, which makes each call synchronous. ReadSenderInfos runs a full refresh,
 * then FormatSenderInfo merges the refresh's six per-Com dictionaries into one record per Com, and
 * ReadSenderInfo filters that list. No state is kept between calls, so every read asks the
 * hardware again.
 */
using Monitor.HWAccesser.Common;
using Nova.LCT.GigabitSystem.HWConfigAccessor;
using Nova.LCT.GigabitSystem.Monitor;
using Nova.Message.Common;
using ServerProxy;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Monitor.HWAccesser
{
    /// <summary>
    /// 控制器配置访问器
    /// </summary>
    public class SenderInfoAccesser : BaseAccesser
    {
        public SenderInfoAccesser()
        { }
        /// <summary>
        /// 获取控制器配置信息
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public SenderInfo ReadSenderInfo(SenderAddress sender)
        {
            // Each call triggers a full refresh of every controller, not just the one asked for;
            // null means the refresh failed, and a Com with no entry also yields null.
            var infos = ReadSenderInfos();
            if (infos == null)
                return null;
            return infos.Where(c => c.Com == sender.Com).FirstOrDefault();
        }
        /// <summary>
        /// 获取所有的配置信息
        /// </summary>
        /// <returns></returns>
        public List<SenderInfo> ReadSenderInfos()
        {
            var resultInfo = ReadALLFunction();
            return FormatSenderInfo(resultInfo);
        }

        /// <summary>
        /// Returns one LinkState per link flag reported for the given Com and sender index,
        /// flattened in report order; for example, items with LinkList [true,false] and [true] give
        /// Linked, UnLinked, Linked.
        /// </summary>
        public List<LinkState> ReadPortLinked(SenderAddress sender)
        {
            var senderPortState = new SenderPortLinkStatusAccessor(Proxy.GetRealProxy() as Nova.LCT.Message.Client.ILCTServerBaseProxy);
            // Unstarted task used only as a signal: the callback starts it and the caller waits on
            // it, so the list is complete before it is returned.
            Task task = new Task(() => { });
            var relinkstate = new List<LinkState>();
            bool islvalidate = senderPortState.GetSenderPortLinkStateByComSenderIndex(sender.Com, sender.SenderIndex, (state => {
                if (state != null && state.Count > 0)
                {
                    foreach (var item in state)
                    {
                        foreach (var b in item.LinkList)
                        {
                            relinkstate.Add(b == true ? LinkState.Linked : LinkState.UnLinked);
                        }
                    }
                }
                // Started even when state is null or empty, so the waiting caller is released with
                // an empty list.
                task.Start();
            }));
            // Waits only when the request was accepted; otherwise the callback is not relied on
            // and a fixed list of 16 UnLinked entries is returned instead.
            if (islvalidate)
            {
                task.Wait();
                return relinkstate;
            }
            return new List<LinkState>() { LinkState.UnLinked, LinkState.UnLinked, LinkState.UnLinked, LinkState.UnLinked, LinkState.UnLinked, LinkState.UnLinked, LinkState.UnLinked, LinkState.UnLinked, LinkState.UnLinked, LinkState.UnLinked, LinkState.UnLinked, LinkState.UnLinked, LinkState.UnLinked, LinkState.UnLinked, LinkState.UnLinked, LinkState.UnLinked };
        }

        /// <summary>
        /// Maps a numeric card model id to a display name; several card types share a name, e.g.
        /// DH600_VIF, H323_OLED and H324_OLED all show as E8000.
        /// </summary>
        public string GetSenderName(ushort modeid)
        {
            var cardList = new Dictionary<Nova.LCT.GigabitSystem.Common.NSCardType, string>()
            {
                {Nova.LCT.GigabitSystem.Common.NSCardType.MSD500,"MCTRL500" },{Nova.LCT.GigabitSystem.Common.NSCardType.MSD300,"MCTRL300"},{Nova.LCT.GigabitSystem.Common.NSCardType.MIX700,"MCTRL700"},{Nova.LCT.GigabitSystem.Common.NSCardType.MIX600,"MCTRL600/660"},{Nova.LCT.GigabitSystem.Common.NSCardType.EngineeringCM2B,"J6"},{Nova.LCT.GigabitSystem.Common.NSCardType.MCTRL660_PRO,"MCTRL660 PRO"},
                {Nova.LCT.GigabitSystem.Common.NSCardType.MCTRL660_ROE,"MCTRL660 ROE" },{Nova.LCT.GigabitSystem.Common.NSCardType.DH600_VIF,"E8000"},{Nova.LCT.GigabitSystem.Common.NSCardType.H323_OLED,"E8000"},{Nova.LCT.GigabitSystem.Common.NSCardType.H324_OLED,"E8000"},{Nova.LCT.GigabitSystem.Common.NSCardType.K4_Prime,"4K-Prime"},
                {Nova.LCT.GigabitSystem.Common.NSCardType.NovaPro_UHD,"NovaPro UHD" },{Nova.LCT.GigabitSystem.Common.NSCardType.NovaPro_UHD_Jr,"NovaPro UHD Jr"},{ Nova.LCT.GigabitSystem.Common.NSCardType.Horizon2U_V2,"H series"},{ Nova.LCT.GigabitSystem.Common.NSCardType.Horizon4U_V2,"H series"},{ Nova.LCT.GigabitSystem.Common.NSCardType.VX4s,"VX4S-N"},{ Nova.LCT.GigabitSystem.Common.NSCardType.K4s,"K4S-N"},{ Nova.LCT.GigabitSystem.Common.NSCardType.DH700,"DP 4K 1-3"},
            };
            Nova.LCT.GigabitSystem.Common.NSCardType modetype;
            try
            {
                // Enum.Parse accepts the decimal string of the id; if parsing throws, the id is
                // treated as MSD300 and so shows as MCTRL300.
                modetype = (Nova.LCT.GigabitSystem.Common.NSCardType)Enum.Parse(typeof(Nova.LCT.GigabitSystem.Common.NSCardType), modeid.ToString());
            }
            catch
            {
                modetype = Nova.LCT.GigabitSystem.Common.NSCardType.MSD300;
            }
            if (cardList.ContainsKey(modetype))
            {
                return cardList[modetype];
            }
            // Types not in the table fall back to the enum name, or to the plain number when the
            // id matches no defined member.
            return modetype.ToString();
        }
        /// <summary>
        /// Runs one refresh of all controllers and blocks until CompleteRefreshDviInfoEvent
        /// delivers its result, which is returned as is.
        /// </summary>
        private CompleteRefreshSenderDviEventArgs ReadALLFunction()
        {
            Task task = new Task(() => { });
            CompleteRefreshSenderDviEventArgs reargs = null;
            ReadSenderDviInfo readall = new ReadSenderDviInfo(Proxy.GetRealProxy() as Nova.LCT.Message.Client.ILCTServerBaseProxy);
            // The handler is attached before RefreshSenderDviInfo so that a result raised during
            // that call is still caught.
            readall.CompleteRefreshDviInfoEvent += (sender, args) => {
                reargs = args;
                task.Start();
            };
            readall.RefreshSenderDviInfo();
            task.Wait();
            return reargs;
        }
        /// <summary>
        /// Merges the refresh dictionaries, all keyed by Com, into one SenderInfo per Com; a Com
        /// missing from some dictionaries keeps null for those properties. Example: COM3 appearing
        /// only in StatusDic and RefreshRateDic gives one record with WorkStates and RefreshRate
        /// set. Returns null when the refresh did not succeed.
        /// </summary>
        private List<SenderInfo> FormatSenderInfo(CompleteRefreshSenderDviEventArgs args)
        {
            if (args.IsRefreshSuccess)
            {
                var dics = new Dictionary<string, SenderInfo>();
                // The first dictionary to mention a Com creates its record; later ones only fill
                // their own property, so each Com appears once in the result.
                foreach (var item in args.StatusDic)
                {
                    if (dics.ContainsKey(item.Key))
                    {
                        dics[item.Key].WorkStates = item.Value;
                    }
                    else
                    {
                        dics.Add(item.Key, new SenderInfo() { Com = item.Key, WorkStates = item.Value });
                    }
                }
                foreach (var item in args.RedundantState)
                {
                    if (dics.ContainsKey(item.Key))
                    {
                        dics[item.Key].ReduStates = item.Value;
                    }
                    else
                    {
                        dics.Add(item.Key, new SenderInfo() { Com = item.Key, ReduStates = item.Value });
                    }
                }
                foreach (var item in args.RefreshRateDic)
                {
                    if (dics.ContainsKey(item.Key))
                    {
                        dics[item.Key].RefreshRate = item.Value;
                    }
                    else
                    {
                        dics.Add(item.Key, new SenderInfo() { Com = item.Key, RefreshRate = item.Value });
                    }
                }
                foreach (var item in args.SenderVisionDic)
                {
                    if (dics.ContainsKey(item.Key))
                    {
                        dics[item.Key].Versions = item.Value;
                    }
                    else
                    {
                        dics.Add(item.Key, new SenderInfo() { Com = item.Key, Versions = item.Value });
                    }
                }
                foreach (var item in args.InputSourceDic)
                {
                    if (dics.ContainsKey(item.Key))
                    {
                        dics[item.Key].InputSource = item.Value;
                    }
                    else
                    {
                        dics.Add(item.Key, new SenderInfo() { Com = item.Key, InputSource = item.Value });
                    }
                }
                foreach (var item in args.SenderPCBVersionDic)
                {
                    if (dics.ContainsKey(item.Key))
                    {
                        dics[item.Key].PCBVersion = item.Value;
                    }
                    else
                    {
                        dics.Add(item.Key, new SenderInfo() { Com = item.Key, PCBVersion = item.Value });
                    }
                }
                return dics.Values.ToList();
            }
            return null;
        }
    }

    /// <summary>
    /// Status of one controller, keyed by its Com name; FormatSenderInfo fills every property
    /// except Links.
    /// </summary>
    public class SenderInfo
    {
        /// <summary>
        /// 控制卡名称
        /// </summary>
        public string Com { get; set; }

        /// <summary>
        /// 工作状态
        /// </summary>
        public List<Nova.LCT.GigabitSystem.Common.WorkStatusType> WorkStates { get; set; }
        /// <summary>
        /// 冗余信息
        /// </summary>
        public Dictionary<int, Nova.LCT.GigabitSystem.Common.SenderRedundantStateInfo> ReduStates { get; set; }
        /// <summary>
        /// 版本信息
        /// </summary>
        public List<Nova.LCT.GigabitSystem.Common.VersionItem> Versions { get; set; }
        /// <summary>
        /// 刷新率
        /// </summary>
        public List<Nova.LCT.GigabitSystem.Common.ValueInfo> RefreshRate { get; set; }
        /// <summary>
        /// 端口连接状态
        /// </summary>
        public Dictionary<int, List<int>> Links { get; set; }
        /// <summary>
        /// 输入源
        /// </summary>
        public List<string> InputSource { get; set; }
        /// <summary>
        /// 当前硬件版本
        /// </summary>
        public List<int> PCBVersion { get; set; }


    }
}
