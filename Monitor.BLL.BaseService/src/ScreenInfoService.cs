/*
 * Keeps the system's display-screen data current and answers queries on it. ReadALLScreen pulls
 * raw screens from ScreenInfoAccesser and stores them in ScreenInfoManager. It then compares
 * manager snapshots taken before and after the update to raise screen-change and redundancy-change
 * events, and a static flag lets only one read run at a time across instances. Query methods read
 * from the manager, and each screen's sender list is built on demand from its topology and the
 * redundancy configs, then filled in through the injected sender service. The three cache item
 * classes wrap a record with the current time and a key taken from that record.
 */
using Log4NetLibrary;
using Monitor.BLL.Common;
using Monitor.BLL.BaseService.Screen;
using Monitor.HWAccesser;
using Monitor.HWAccesser.Common;
using Monitor.Ioc;
using Nova.LCT.GigabitSystem.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Monitor.BLL.BaseService
{
    /// <summary>
    /// 显示屏原始数据缓存信息
    /// </summary>
    class ScreenInfoCacheItem : Monitor.Common.CacheItem
    {
        public OriginalScreenInfo Screen { get; set; }

        //缓存项
        public ScreenInfoCacheItem(OriginalScreenInfo info)
        {
            this.Screen = info;
            this.Time = DateTime.Now;
            // The key is the first sender's serial number, so info must not be null, and two
            // screens sharing that serial get the same key.
            this.Key = GetCacheKey(info.FirstSenderSN);
        }

        /// <summary>
        /// Returns the serial unchanged, and because it is static a lookup can build the same key
        /// from a serial alone, without an item.
        /// </summary>
        public static string GetCacheKey(string firstSenderSN)
        {
            return firstSenderSN;
        }
    }

    internal class SystemScreenCacheItem : Monitor.Common.CacheItem
    {
        public SystemScreenInfo ScreenInfo { get; set; }

        public SystemScreenCacheItem(SystemScreenInfo systemScreenInfo)
        {
            this.ScreenInfo = systemScreenInfo;
            this.Time = DateTime.Now;
            // Must stay after ScreenInfo is set, because GetCacheKey reads ScreenInfo.Address.SN.
            this.Key = GetCacheKey();
        }

        public string GetCacheKey()
        {
            return ScreenInfo.Address.SN;
        }
    }

    internal  class SystemReduCacheItem : Monitor.Common.CacheItem
    {
       public SystemRudeInfo RudeInto { get; set; }
       public SystemReduCacheItem(SystemRudeInfo rudeInto)
        {
            this.RudeInto = rudeInto;
            this.Time = DateTime.Now;
            // Must stay after RudeInto is set, because the item is keyed by that config's master
            // COM.
            this.Key = GetCacheKey();
        }
        private string GetCacheKey()
        {
            return RudeInto.MasterCom;
        }
    }

    /// <summary>
    /// 显示屏服务
    /// </summary>
    public class ScreenInfoService : ServiceBase, IScreenInfoRead, IScreenInfoGet
    {
        private ScreenInfoAccesser _accesser;
        private ScreenInfoManager _manager;    
        /// <summary>
        /// Static, so every instance of this service shares it: 1 while a ReadALLScreen call is in
        /// progress, 0 otherwise, and Interlocked.Exchange makes the test-and-set a single atomic
        /// step.
        /// </summary>
        private static volatile int _readflag = 0;
        private ISenderInfoGet _senderGet;

        /// <summary>
        /// 叠加屏
        /// </summary>
        private CombineDisplayWatcher _combineDisplayWatcher;


        public event EventHandler<ScreenChangeEventArgs> OnScreenChange;
        public event EventHandler<RudeConfigChangeEventArgs> OnRudeChange;
        public event EventHandler<ScreenReadStateEventArgs> OnScreenReadComplate;
        public event EventHandler<ScreenReadStateEventArgs> OnScreenReadStart;
        public ScreenInfoService() : this(Monitor.Ioc.Ioc.Get<ISenderInfoGet>())
        {
        }
         
        public ScreenInfoService(ISenderInfoGet senderGet)
        {
            // Created first because the manager is constructed with this watcher, and the service
            // subscribes to its change event at the end of the constructor.
            _combineDisplayWatcher = new CombineDisplayWatcher();

            _senderGet = senderGet;
            _accesser = new ScreenInfoAccesser();
            _manager = new ScreenInfoManager(_combineDisplayWatcher);
            // Each -= before its += removes an equal delegate (same method on this instance) if
            // one is already attached, so no handler is attached twice.
            _senderGet.OnSenderOffLine -= new EventHandler<SenderOnLineEventArgs>(_senderGet_OnSenderOffLine);
            _senderGet.OnSenderOffLine += new EventHandler<SenderOnLineEventArgs>(_senderGet_OnSenderOffLine);
            _senderGet.OnSenderOnLine -= new EventHandler<SenderOnLineEventArgs>(_senderGet_OnSenderOnLine);
            _senderGet.OnSenderOnLine += new EventHandler<SenderOnLineEventArgs>(_senderGet_OnSenderOnLine);
            _senderGet.OnSenderReadComplate -= new EventHandler(_senderGet_OnSenderReadComplate);
            _senderGet.OnSenderReadComplate += new EventHandler(_senderGet_OnSenderReadComplate);
            // Gives the sender service a callback into this service's redundancy lookup by COM,
            // which is answered from the manager.
            _senderGet.SetSystemRudeGet(this.GetSystemRude);

            _combineDisplayWatcher.CombineDisplayChanged += _combineDisplayWatcher_CombineDisplayChanged;
        }

        private void _combineDisplayWatcher_CombineDisplayChanged(object sender, CombineDisplayEventArgs e)
        {
            // A null event, a null list or an empty list all mean there are no overlay displays,
            // so the manager's overlay info is cleared. In both branches subscribers then get a
            // successful read-complete notice so they can query again.
            if(e == null || e.SuperInfoList == null || e.SuperInfoList.Count == 0)
            {
                _manager.ClearSupperDisplayInfo();
                this.NotifyScreenReadComplate(true);

                return;
            }

            _manager.UpdateSupperDisplayInfo(e.SuperInfoList);

            this.NotifyScreenReadComplate(true);
        }

        void _senderGet_OnSenderReadComplate(object sender, EventArgs e)
        {
        }

        void _senderGet_OnSenderOnLine(object sender, SenderOnLineEventArgs e)
        {
        }

        void _senderGet_OnSenderOffLine(object sender, SenderOnLineEventArgs e)
        {
        }

        /// <summary>
        /// 读写所有显示屏(详细信息读取，不包含带载能力等信息，后续获取显示屏基本信息自动读取)
        /// </summary>
        public void ReadALLScreen()
        {
            //只允许同时执行一次
            if (Interlocked.Exchange(ref _readflag, 1) == 0)
            {    
                // Only the caller whose Exchange turned 0 into 1 gets here, and concurrent callers
                // return at once without reading or raising events. The flag is reset after the
                // catch, so a thrown exception still releases it.
                try
                {
                    NotifyScreenReadStart();
                    bool complateFlag = true;
                    // The out flag reports whether the read was complete. When it is false the
                    // manager is left untouched and no completion or change events are raised,
                    // although the start event has already gone out.
                    List<OriginalScreenInfo> orginalscreens = _accesser.ReadScreens(out complateFlag);
                  
                    //有超出设定上限的接受卡 读取不完整则不更新
                    if (complateFlag)
                    {
                        // An empty or null result is only logged, and the update below still runs
                        // with it.
                        if (orginalscreens == null || orginalscreens.Count <= 0)
                        {
                            Context.Log.Fatal("原始显示屏为空!" + complateFlag.ToString());
                        }
                        //更新前的显示屏信息以及接收卡的冗余配置信息
                        var oldSystemScreens = _manager.GetSystemScreens();
                        var oldSystemRudes = _manager.GetSystemRudes();
                        //更新显示屏原始数据
                        _manager.UpDataScreenInfos(orginalscreens);

                        // The before and after snapshots are what the two comparisons below
                        // compare.
                        var newSystemScreens = _manager.GetSystemScreens();
                        var newSystemRudes = _manager.GetSystemRudes();

                        // Completion is announced before any change event, so change handlers run
                        // once the new data is already in the manager.
                        NotifyScreenReadComplate(true);


                        //显示屏列表发生变化 通知上层
                        List<ScreenAddress> addcoms = new List<ScreenAddress>();
                        List<ScreenAddress> remcoms = new List<ScreenAddress>();
                        List<ScreenAddress> changecoms = new List<ScreenAddress>();
                        // Null snapshots are passed through as null so CompareScreens can treat a
                        // list that vanished or first appeared as all removed or all added. A
                        // false return means the ref lists hold the differences.
                        if (!CompareScreens(oldSystemScreens == null ? null : oldSystemScreens.ToList(), newSystemScreens == null ? null : newSystemScreens.ToList(), ref addcoms, ref remcoms, ref changecoms))
                        {
                            NotifyScreenChange(addcoms, remcoms, changecoms);
                        }

                        //显示屏冗余配置发生变化通知上层
                        List<string> rudeList = new List<string>();
                        // Same pattern for redundancy configs, and rudeList ends up holding master
                        // COM names.
                        if (!CompareRedus(oldSystemRudes == null ? null : oldSystemRudes.ToList(), newSystemRudes == null ? null : newSystemRudes.ToList(), ref rudeList))
                        {
                            NotifyScreenRudeChange(rudeList);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Context.Log.Fatal("读取显示屏失败异常!");
                    Context.Log.LogException(ex);
                }
                Interlocked.Exchange(ref _readflag, 0);
            }
        }

        #region 显示屏原始数据读取
        /// <summary>
        /// 获取显示屏原始数据
        /// </summary>
        /// <returns></returns>
        public IEnumerable<OriginalScreenInfo> GetOriginalScreens()
        {
            return _manager.GetALLScreens();
        }

        /// <summary>
        /// 根据第一个发送卡串口获取显示屏原始数据
        /// </summary>
        /// <returns></returns>
        public OriginalScreenInfo GetOriginalScreen(string com)
        {
            return _manager.GetScreenInfo(com);
        }
        #endregion
        #region 显示屏数据获取(着重基础信息，包括通话状态，抓屏状态等信息)
        /// <summary>
        /// 获取所有显示屏基本属性
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SystemScreenInfo> GetSystemScreens()
        {
            // Each call rebuilds Senders for every screen through GetBaseSystemSenderInfo, which
            // queries the sender service once per sender. The assignment is made on the items of a
            // materialized copy, and the manager's enumerable itself is what gets returned.
            var screens = _manager.GetSystemScreens();
            if(screens != null)
            {
                var scs = screens.ToList();
                if(scs != null)
                {
                    foreach (var scsitem in scs)
                    {
                        scsitem.Senders = GetBaseSystemSenderInfo(scsitem.Address);
                    }
                }
            }
            return screens;
        }

        /// <summary>
        /// 根据发送卡串口号获取所有的显示屏
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public IEnumerable<SystemScreenInfo> GetSystemScreens(string com)
        {
            // Unlike the parameterless overload, this one does not fill in Senders.
            return _manager.GetSystemScreens(com);
        }

        /// <summary>
        /// 获取某个显示屏信息
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public SystemScreenInfo GetStstemScreen(ScreenAddress address)
        {
            // Senders is recomputed on every call; this method does not read it back from the
            // manager.
            var screenInfo = _manager.GetSystemScreen(address);

            if (screenInfo != null)
                screenInfo.Senders = GetBaseSystemSenderInfo(address);//延迟加载屏体信息
            return screenInfo;
        }

        /// <summary>
        /// 获取所有发送卡的冗余配置信息
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SystemRudeInfo> GetSystemRudes()
        {
            return _manager.GetSystemRudes();
        }

        /// <summary>
        /// 根据发送卡串口获取所对应的冗余配置信息
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public SystemRudeInfo GetSystemRude(string com)
        {
            return _manager.GetSystemRude(com);
        }

        /// <summary>
        /// 获取某个显示屏的所有发送卡信息
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public SenderAddressCollection GetSystemSenderInfo(ScreenAddress address)
        {         
            // Derives the screen's senders from its scan-board addresses. Each distinct non-255
            // sender index per COM among primary regions is added, and each one among redundant
            // regions either upgrades a matching primary entry to DoubleMaster or is added as
            // Slave. Example: primary COM3 senders 0,0,1 with redundant COM3 sender 1 and COM4
            // sender 0 give COM3/0, COM3/1 as DoubleMaster and COM4/0 as Slave. Returns null when
            // the screen is unknown.
            ScanBDReadAddressCollection scanBDReadInfo = GetSystemScanBDInfo(address);
            if (scanBDReadInfo == null || scanBDReadInfo.ScanBDReadAddress == null)
                return null;

            List<SenderAddress> senderAddressList = new List<SenderAddress>();
            List<ScanBDReadAddressInfo> scanBDReadAddressInfo = scanBDReadInfo.ScanBDReadAddress;
            var rsc1 = from a in scanBDReadAddressInfo where a.SrcRegionInfo != null select a.SrcRegionInfo;
            var rsc2 = from a in scanBDReadAddressInfo where a.ReduRegionInfo != null select a.ReduRegionInfo;
            // Grouping by COM and taking Distinct within each group turns several ports on the
            // same sender into one address.
            var rscCom1 = rsc1.GroupBy(a => a.COM, b => b.SenderIndex);
            foreach (var onecom in rscCom1)
            {
                var item = onecom.Distinct();
                foreach (var oneitem in item)
                {
                    if (oneitem != 255)
                    {
                       senderAddressList.Add(new SenderAddress(onecom.Key, oneitem));
                    }
                }
            }
            var rscCom2 = rsc2.GroupBy(a => a.COM, b => b.SenderIndex);
            foreach (var onerude in rscCom2)
            {
                var item = onerude.Distinct();
                foreach (var oneitem in item)
                {
                    if (oneitem != 255)
                    {
                        //接收到的发送卡列表已经存在 则表示是主 修改为双主
                        if (senderAddressList.Exists(a => a.Com == onerude.Key && a.SenderIndex == oneitem))
                        {
                            // Uses the same predicate that Exists just matched, so Find cannot
                            // return null here.
                            senderAddressList.Find(a => a.Com == onerude.Key && a.SenderIndex == oneitem).SlaveModel
                                = MasterSlaveModel.DoubleMaster;
                        }
                        else
                        {
                            //接收到的发送卡列表不存在 则表示是备
                            senderAddressList.Add(new SenderAddress(onerude.Key, oneitem)
                            {
                                SlaveModel = MasterSlaveModel.Slave
                            });
                        }
                    }
                }
            }

            SenderAddressCollection senders = new SenderAddressCollection()
            {
                SenderAddresses = senderAddressList
            };

            return senders;
        } 

        /// <summary>
        /// Builds one scan-board read address for each topology entry of the screen, skipping
        /// sender index 255. An entry gets a redundant region when some redundancy config has the
        /// entry's COM as MasterCom and lists the entry's sender and port as a master pair. Returns
        /// null when the manager has no screen at the address.
        /// </summary>
        public ScanBDReadAddressCollection GetSystemScanBDInfo(ScreenAddress address)
        {
            SystemScreenInfo screenInfo = _manager.GetSystemScreen(address);
            if (screenInfo != null)
            {
                List<ScanBDReadAddressInfo> scanBDReadAddress = new List<ScanBDReadAddressInfo>();

                List<SystemScreenTopology> topologys = screenInfo.Topologys;
                IEnumerable<SystemRudeInfo> rudes = this.GetSystemRudes();

                //获取发送卡扫描板信息（主+冗余）
                foreach (var one in topologys)
                {
                    bool flag = false;
                    SystemRudeInfo matchedRude = null;

                    if (rudes != null)
                    {
                        // If several configs match, FirstOrDefault keeps the first, and the whole
                        // config list is scanned again for every topology entry.
                        matchedRude = rudes.Where(a => a.MasterCom == one.Com && a.ReduList.Any(b => b.MasterSenderIndex == one.SenderIndex && b.MasterPortIndex == one.PortIndex)).FirstOrDefault();
                        flag = matchedRude != null;
                    }

                    SenderRedundancyInfo reduItem = null;
                    if (flag)
                    {
                        // Uses the same sender and port predicate as the match above, so reduItem
                        // is set whenever flag is true.
                        reduItem = matchedRude.ReduList.Where(b => b.MasterSenderIndex == one.SenderIndex && b.MasterPortIndex == one.PortIndex).FirstOrDefault();
                    }

                    if (one.SenderIndex != 255)
                    {
                        // The redundant region takes the slave COM, slave sender and slave port
                        // but keeps the primary entry's connect index.
                        scanBDReadAddress.Add(new ScanBDReadAddressInfo()
                        {
                            SrcRegionInfo = new ScanBDReadRegionAddress(one.Com, (byte)one.SenderIndex, (byte)one.PortIndex, (ushort)one.ConnectIndex),
                            IsHasRedundancy = flag,
                            ReduRegionInfo = flag ? new ScanBDReadRegionAddress(matchedRude.SlaveCom, reduItem.SlaveSenderIndex, reduItem.SlavePortIndex, (ushort)one.ConnectIndex) : null
                        });
                    }
                }

                ScanBDReadAddressCollection scanBDReadInfo = new ScanBDReadAddressCollection()
                {
                    ScanBDReadAddress = scanBDReadAddress
                };

                return scanBDReadInfo;
            }

            return null;
        }

        /// <summary>
        /// 获取某个显示屏基本的所有发送卡信息
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        List<SystemSenderInfo> GetBaseSystemSenderInfo(ScreenAddress address)
        {
            // Senders whose base info the sender service cannot supply are dropped, and the result
            // is an empty list, not null, when nothing is found.
            SenderAddressCollection senders = this.GetSystemSenderInfo(address);

            List<SystemSenderInfo> result = new List<SystemSenderInfo>();
            if (senders != null && senders.SenderAddresses != null)
            {
                foreach (var sender in senders.SenderAddresses)
                {
                    var senderBaseinfo = _senderGet.GetSenderBaseInfo(sender);
                    if (senderBaseinfo != null)
                    {
                        result.Add(new SystemSenderInfo()
                        {
                            Address = sender,
                            ModelID = (int)senderBaseinfo.ModuleID,
                            SenderName = senderBaseinfo.SenderName
                        });
                    }
                }
            }
            return result;
        }
        #endregion
        /// <summary>
        /// Returns true when the two config sets match, and false with redusChangelist filled
        /// otherwise. If exactly one side is null, every MasterCom of the other side is reported,
        /// but an empty other side still counts as unchanged.
        /// </summary>
        private bool CompareRedus(List<SystemRudeInfo> oldRudes, List<SystemRudeInfo> newRudes, ref List<string> redusChangelist)
        {
            if (oldRudes == null && newRudes == null)
                return true;
            else if (oldRudes != null && newRudes == null)
            {
                //原始不为空,比较不为空 但是其中一个为空 表示作了变化
                var list = from w in oldRudes select w.MasterCom;
                if (list != null && list.Count() != 0)
                {
                    redusChangelist = list.ToList();
                    return false;
                }
            }
            else if (oldRudes == null && newRudes != null)
            {
                //原始不为空,比较不为空 但是其中一个为空 表示作了变化
                var list = from w in newRudes select w.MasterCom;
                if (list != null && list.Count() != 0)
                {
                    redusChangelist = list.ToList();
                    return false;
                }
            }
            else
            {
                // A symmetric difference that depends on SystemRudeInfo equality: old {A,B} and
                // new {B,C} give {A,C}. If an edited config compares unequal to its old form, both
                // forms remain and its COM is listed twice.
                var ret = oldRudes.Union(newRudes).Except(oldRudes.Intersect(newRudes));
                if (ret != null && ret.Count() != 0)
                {
                    redusChangelist = (from w in ret select w.MasterCom).ToList();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 比较两个显示屏集合是否存在变化 如果有变化 (通过返回的参数返回增加、(减少)、变化的显示屏)
        /// </summary>
        /// <param name="oldSystemScreens"></param>
        /// <param name="newSystemScreens"></param>
        /// <param name="addlist"></param>
        /// <param name="removelist"></param>
        /// <param name="changelist"></param>
        /// <returns></returns>
        private bool CompareScreens(List<SystemScreenInfo> oldSystemScreens, List<SystemScreenInfo> newSystemScreens,ref List<ScreenAddress> addlist,ref List<ScreenAddress> removelist,ref List<ScreenAddress> changelist)
        {
            //没有变化的通过 状态 是否一致验证
            if (oldSystemScreens == null && newSystemScreens == null)
                return true;

            // Old list present but new list null: every old address is reported as removed and
            // false is returned even when the old list was empty, unlike in CompareRedus.
            if (oldSystemScreens != null && newSystemScreens == null)
            {             
                var list = from w in oldSystemScreens select w.Address;
                if (list != null)
                {
                    removelist = list.ToList();
                }
                return false;
            }

            // The mirror case, where every new address is reported as added.
            if (oldSystemScreens == null && newSystemScreens != null)
            {
                var list = from w in newSystemScreens select w.Address;
                if (list != null)
                {
                    addlist = list.ToList();
                }
                return false;
            }

            // Old screens are matched to new ones by address. An equal screen goes into ISINCLIST,
            // and an unequal screen at the same address goes into changelist. Old {S1,S2} and new
            // {S1 in a different state, S3} give change S1, add S3 and remove S2.
            List<ScreenAddress> ISINCLIST = new List<ScreenAddress>();
            for (int i = 0; i < oldSystemScreens.Count; i++)
            {
                SystemScreenInfo oneOldAddres = oldSystemScreens[i];

                SystemScreenInfo matched = newSystemScreens.Find(w => w.Address.Equals(oneOldAddres.Address));
                if (matched != null)
                {
                    if (matched.Equals(oneOldAddres))
                    {
                        //地址一样 状态信息也一样
                        ISINCLIST.Add(matched.Address);
                    }
                    else
                    {
                        //地址一样 但是状态不完全一样
                        changelist.Add(matched.Address);
                    }
                }
            }

            // Addresses in the new list that matched nothing in the old list are additions.
            foreach (var one in newSystemScreens.Select(w => w.Address))
            {
                if (!ISINCLIST.Contains(one) && !changelist.Contains(one))
                {
                    //新的列表中存在的某一项既不在原始项目列表中 也不在 变化列表中 则为新增项目
                    addlist.Add(one);
                }
            }

            // Old addresses that matched nothing are removals. In this path the ref lists are
            // appended to, while the null branches above replace them.
            foreach (var one in oldSystemScreens.Select(w => w.Address))
            {
                if (!ISINCLIST.Contains(one) && !changelist.Contains(one))
                {
                    //原始列表中存在的某一项既不在原始项目列表中 也不在 变化列表中 则为删除项目
                    removelist.Add(one);
                }
            }

            if (changelist.Count != 0 || addlist.Count != 0 || removelist.Count != 0)
                return false;

            return true;
        }

        #region 事件通知
        /// <summary>
        /// 通知显示屏状态发生了变化
        /// </summary>
        private void NotifyScreenChange(List<ScreenAddress> addcoms, List<ScreenAddress> remcoms, List<ScreenAddress> changecoms)
        {
            // Raised only when there are subscribers, and the args hold the caller's lists
            // themselves, not copies.
            if (this.OnScreenChange != null)
            {
                ScreenChangeEventArgs eargs = new ScreenChangeEventArgs()
                {
                    AddAddress = addcoms,
                    ChangeAddress = changecoms,
                    RemoveAddress = remcoms
                };
                this.OnScreenChange(this, eargs);
            }
        }

        /// <summary>
        /// 通知显示屏冗余配置发生变化
        /// </summary>
        /// <param name="changecoms"></param>
        private void NotifyScreenRudeChange(List<string> changecoms)
        {
            if (this.OnRudeChange != null)
            {
                RudeConfigChangeEventArgs eargs = new RudeConfigChangeEventArgs()
                {
                    ChangeComs = changecoms
                };
                this.OnRudeChange(this, eargs);
            }
        }

        /// <summary>
        /// 通知显示屏读取完毕
        /// </summary>
        /// <param name="isSucess"></param>
        private void NotifyScreenReadComplate(bool isSucess)
        {
            // Every call in this class passes true.
            if (this.OnScreenReadComplate != null)
            {
                ScreenReadStateEventArgs eargs = new ScreenReadStateEventArgs()
                {
                    IsReadSucess = isSucess
                };
                this.OnScreenReadComplate(this, eargs);
            }
        }

        /// <summary>
        /// 通知显示屏开始读取                                       
        /// </summary>
        private void NotifyScreenReadStart()
        {
            // The start notice carries false because the read has not finished yet.
            if (this.OnScreenReadStart != null)
            {
                ScreenReadStateEventArgs eargs = new ScreenReadStateEventArgs()
                {
                    IsReadSucess = false
                };
                this.OnScreenReadStart(this, eargs);
            }
        }   
        #endregion
    }
}
