/*
 * Keeps three caches built from the original screen information read per COM port: the originals
 * themselves, one system screen per sender output, and the per-port SystemRudeInfo.
 * UpDataScreenInfos rebuilds all three from scratch, and UpDataScreenInfo adds one original. Both
 * then re-apply the current smart-merge list from a CombineDisplayWatcher, which replaces the
 * member output screens with a combined screen whose topology is stitched from theirs. The
 * watcher's change event re-applies or clears that merge. Public reads and updates lock _locker,
 * while the private builders and the two public merge helpers take no lock and rely on the caller.
 */
namespace Monitor.BLL.BaseService
{
    using Monitor.BLL.BaseService.Screen;
    using Monitor.BLL.Common;
    using Monitor.Common;
    using Monitor.HWAccesser;
    using Nova.LCT.GigabitSystem.Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ScreenInfoManager
    {
        /// <summary>
        /// 智能合并相关
        /// </summary>
        private CombineDisplayWatcher _combineDisplayWatcher;

        /// <summary>
        /// Holds one ScreenInfoCacheItem per original screen; items are fetched by the key that
        /// ScreenInfoCacheItem.GetCacheKey derives from a first sender SN.
        /// </summary>
        private CacheManager<ScreenInfoCacheItem> _screenInfoCache = new CacheManager<ScreenInfoCacheItem>();

        /// <summary>
        /// Holds both per-output and combined SystemScreenInfo entries; GetSystemScreen fetches
        /// them by ScreenAddress.SN, and UpdateSupperDisplayInfo by strings of the form
        /// FirstSenderSN-NN.
        /// </summary>
        private CacheManager<SystemScreenCacheItem> _systemScreenCache = new CacheManager<SystemScreenCacheItem>();

        /// <summary>
        /// Holds SystemRudeInfo entries, which GetSystemRude fetches by COM string.
        /// </summary>
        private CacheManager<SystemReduCacheItem> _systemReduCache = new CacheManager<SystemReduCacheItem>();

        /// <summary>
        /// 加锁对象
        /// </summary>
        private object _locker = new object();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ScreenInfoManager()
        {
            // Only this constructor subscribes to CombineDisplayChanged; the other constructor
            // reads the watcher's SuperInfoList but does not hook its event.
            this._combineDisplayWatcher = new Screen.CombineDisplayWatcher();
            this._combineDisplayWatcher.CombineDisplayChanged += this._combineDisplayWatcher_CombineDisplayChanged;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="watcher">智能合并的任务</param>
        public ScreenInfoManager(CombineDisplayWatcher watcher)
        {
            _combineDisplayWatcher = watcher;
        }

        /// <summary>
        /// 获取系统原始的屏幕信息
        /// </summary>
        /// <param name="com">系统屏幕的COM</param>
        /// <returns>返回接收卡读到</returns>
        public OriginalScreenInfo GetScreenInfo(string com)
        {
            // The lock keeps this read from interleaving with a rebuild that clears and refills
            // the caches.
            lock (_locker)
            {
                List<ScreenInfoCacheItem> screensInfo = _screenInfoCache.GetItems();
                if (screensInfo == null || screensInfo.Count == 0)
                {
                    return null;
                }
                // string.Equals compares ordinally and is case-sensitive; if several cached
                // screens share the COM, the first one the cache returns wins.
                ScreenInfoCacheItem infoItem = screensInfo.FirstOrDefault(w => string.Equals(w.Screen.Com, com));
                if (infoItem == null)
                {
                    return null;
                }
                return infoItem.Screen;
            }
        }

        /// <summary>
        /// 获取系统中的所有的屏幕信息
        /// </summary>
        /// <returns>所有屏幕集合</returns>
        public IEnumerable<OriginalScreenInfo> GetALLScreens()
        {
            lock (_locker)
            {
                List<ScreenInfoCacheItem> screensInfo = _screenInfoCache.GetItems();
                // Returns null rather than an empty sequence when nothing is cached, so callers
                // must check for null.
                if (screensInfo == null || screensInfo.Count == 0)
                {
                    return null;
                }
                return screensInfo.Select(w => w.Screen);
            }
        }

        /// <summary>
        /// 获取系统系统所有屏幕
        /// </summary>
        /// <returns>系统屏幕集合</returns>
        public IEnumerable<SystemScreenInfo> GetSystemScreens()
        {
            lock (_locker)
            {
                List<SystemScreenCacheItem> systemScreens = _systemScreenCache.GetItems();
                if (systemScreens == null || systemScreens.Count == 0)
                {
                    return null;
                }
                // Yields per-output screens and combined screens together, because both live in
                // the same cache.
                return systemScreens.Select(w => w.ScreenInfo);
            }
        }

        /// <summary>
        /// Filters system screens by the COM stored in each screen's address; a combined screen
        /// carries the COM of its first member that has one, so it appears under that port.
        /// </summary>
        public IEnumerable<SystemScreenInfo> GetSystemScreens(string com)
        {
            lock (_locker)
            {
                List<SystemScreenCacheItem> systemScreens = _systemScreenCache.GetItems();
                if (systemScreens == null || systemScreens.Count == 0)
                {
                    return null;
                }
                return systemScreens.Where(w => string.Equals(w.ScreenInfo.Address.Com, com)).Select(w1 => w1.ScreenInfo);
            }
        }

        /// <summary>
        /// 获取缓存的所有的系统屏幕的信息
        /// </summary>
        /// <param name="address">屏的地址</param>
        /// <returns>系统屏幕集合</returns>
        public SystemScreenInfo GetSystemScreen(ScreenAddress address)
        {
            lock (_locker)
            {

                // Matches on address.SN only; other address fields such as Com or Name play no
                // part in the lookup.
                SystemScreenCacheItem sc = _systemScreenCache.GetItem(address.SN);
                if (sc == null)
                {
                    return null;
                }
                return sc.ScreenInfo;
            }
        }

        /// <summary>
        /// 获取系统系统所有屏幕
        /// </summary>
        /// <returns>系统屏幕集合</returns>
        public IEnumerable<SystemRudeInfo> GetSystemRudes()
        {
            lock (_locker)
            {
                List<SystemReduCacheItem> systemRude = _systemReduCache.GetItems();
                if (systemRude == null || systemRude.Count == 0)
                {
                    return null;
                }
                // Returns null when no SystemRudeInfo has been cached, for example when no
                // original screen had a non-empty ReduInfoList.
                return systemRude.Select(oneItem => oneItem.RudeInto);
            }
        }

        /// <summary>
        /// 获取最新的系统走线
        /// </summary>
        /// <param name="com">串口号</param>
        /// <returns>系统走线</returns>
        public SystemRudeInfo GetSystemRude(string com)
        {
            lock (_locker)
            {
                // The lookup string is a COM port; GetRudeInfoFromOriginalInfo sets both MasterCom
                // and SlaveCom to that port.
                SystemReduCacheItem sc = _systemReduCache.GetItem(com);
                if (sc == null)
                {
                    return null;
                }
                return sc.RudeInto;
            }
        }

        /// <summary>
        /// 更新一个系统的屏显示信息
        /// </summary>
        /// <param name="sinfo">屏幕信息</param>
        public void UpDataScreenInfo(OriginalScreenInfo sinfo)
        {
            lock (_locker)
            {
                // A null screen is ignored, and the merge step below does not run either.
                if (sinfo == null)
                {
                    return;
                }
                // Adds the original, its per-output screens and its SystemRudeInfo; cached entries
                // for other ports are not cleared.
                this.UpdateOriginalScreenInfo(sinfo);

                //智能合并匹配
                List<SupperDisplayInfo> supperDisplayInfos;
                // Re-applies the watcher's current merge list, so that output screens just
                // re-added are replaced again by their combined screen.
                supperDisplayInfos = this._combineDisplayWatcher.SuperInfoList;
                this.UpdateSupperDisplayInfo(supperDisplayInfos);
            }
        }

        /// <summary>
        /// 更新一个系统的屏显示信息
        /// </summary>
        /// <param name="originalScreenInfos">屏幕信息列表</param>
        public void UpDataScreenInfos(List<OriginalScreenInfo> originalScreenInfos)
        {
            lock (_locker)
            {

                   //清空原有数据
                    _screenInfoCache.Clear();
                    // All three caches are emptied before the rebuild, so any screen missing from
                    // the new list disappears, including combined screens.
                    _systemScreenCache.Clear();
                    _systemReduCache.Clear();
                    // With a null or empty list the caches stay empty and the merge list is not
                    // re-applied.
                    if (originalScreenInfos == null || originalScreenInfos.Count == 0)
                    {
                        return;
                    }

                    for (int sIndex = 0; sIndex < originalScreenInfos.Count; sIndex++)
                    {
                        // Null entries are skipped inside UpdateOriginalScreenInfo.
                        this.UpdateOriginalScreenInfo(originalScreenInfos[sIndex]);
                    }

                    // The merge is applied once, after every original is cached, because building
                    // a combined screen looks up its members' originals in _screenInfoCache.
                    List<SupperDisplayInfo> supperDisplayInfos = this._combineDisplayWatcher.SuperInfoList;
                    this.UpdateSupperDisplayInfo(supperDisplayInfos);
            }
        }

        /// <summary>
        /// 更新对应的原始屏幕
        /// </summary>
        /// <param name="sinfo">原始屏幕需要更新的信息</param>
        private void UpdateOriginalScreenInfo(OriginalScreenInfo sinfo)
        {
            // Order matters: the original is cached first, then its output screens, then its
            // routing info; a null screen adds nothing.
            if (sinfo == null)
            {
                return;
            }
            //添加原始到缓存
            _screenInfoCache.PutItem(new ScreenInfoCacheItem(sinfo));

            //添加输出接口的屏幕信息到缓存
            List<SystemScreenInfo> systemScreenInfos = GetScreenInfosFromOriginalInfo(sinfo, 0);
            // Each output of this original becomes its own SystemScreenInfo, with SubItemIndex 0
            // on every topology entry.
            this.UpdateSystemScreenInfo(systemScreenInfos);

            //添加走线信息到缓存
            SystemRudeInfo rudeInfo = GetRudeInfoFromOriginalInfo(sinfo);
            // An original with no ReduInfoList entries leaves the SystemRudeInfo cache untouched,
            // so any older entry for that port is kept.
            if (rudeInfo == null)
            {
                return;
            }
            _systemReduCache.PutItem(new SystemReduCacheItem(rudeInfo));
        }

        /// <summary>
        /// 更新系统屏幕信息
        /// </summary>
        /// <param name="systemScreenInfos">系统屏幕信息集合</param>
        private void UpdateSystemScreenInfo(List<SystemScreenInfo> systemScreenInfos)
        {

            // Null or empty input does nothing, and null elements are skipped one at a time.
            if (systemScreenInfos == null || systemScreenInfos.Count == 0)
            {
                return;
            }

            for (int index = 0; index < systemScreenInfos.Count; index++)
            {
                SystemScreenInfo systemScreenInfo = systemScreenInfos[index];
                if (systemScreenInfo == null)
                {
                    continue;
                }
                _systemScreenCache.PutItem(new SystemScreenCacheItem(systemScreenInfo));
            }
        }

        /// <summary>
        /// 根据智能合并的结果更新系统中智能合并的屏幕
        /// </summary>
        /// <param name="superInfoList">智能合并的结果</param>
        public void UpdateSupperDisplayInfo(List<SupperDisplayInfo> superInfoList)
        {
            // An empty merge list returns at once and removes nothing; ClearSupperDisplayInfo is
            // the method that removes merged screens.
            if (superInfoList == null || superInfoList.Count == 0)
            {
                return;
            }

            //移除已经不存在的智能合并屏
            List<SystemScreenCacheItem> removeItems = new List<SystemScreenCacheItem>();
            //查找所有属性是智能合并，但当前系统屏没有智能合并屏的显示屏，移除
            List<SystemScreenCacheItem> allItems = _systemScreenCache.GetItems();
            // A cached combined screen is stale when no list entry has a SupperDisplaySN equal to
            // that screen's cache key.
            for (int index = 0; index < allItems.Count; index++)
            {
                if (allItems[index].ScreenInfo.IsCombineDisplay
                    && !superInfoList.Exists(w => string.Equals(w.SupperDisplaySN, allItems[index].GetCacheKey())))
                {
                    removeItems.Add(allItems[index]);
                }
            }

            //查找所有属性是智能合并，但当前系统屏没有智能合并的关联屏，移除关联屏
            for (int index = 0; index < superInfoList.Count; index++)
            {
                // Every member output of every merge is removed from the cache, so only the
                // combined screen built below represents those outputs.
                superInfoList[index].LedScreenInfoList.ForEach(w =>
                    {
                        // The member key uses the screen index with two digits, e.g. FirstSenderSN
                        // S1 with ScreenIndex 3 gives S1-03.
                        SystemScreenCacheItem systemScreenCache = _systemScreenCache.GetItem(string.Format("{0}-{1}", w.FirstSenderSN, w.ScreenIndex.ToString("D2")));
                        if (systemScreenCache != null)
                        {
                            removeItems.Add(systemScreenCache);
                        }
                    });
            }

            // Deletion waits until both scans finish, so the scans see the cache as it was when
            // this call started.
            for (int removeIndex = 0; removeIndex < removeItems.Count; removeIndex++)
            {
                _systemScreenCache.DeleteItem(removeItems[removeIndex]);
            }

            //智能合并屏的信息
            List<SystemScreenInfo> newsStemInfos = new List<SystemScreenInfo>();
            for (int index = 0; index < superInfoList.Count; index++)
            {
                // A combined screen is rebuilt for every entry, including ones already cached, and
                // each rebuild gets a new ScreenGuid; a null entry yields null, which
                // UpdateSystemScreenInfo skips.
                SystemScreenInfo screenInfo = GetScreenInfoFromCombineDisplay(superInfoList[index]);
                newsStemInfos.Add(screenInfo);
            }

            //更新对应的智能合并屏幕信息
            this.UpdateSystemScreenInfo(newsStemInfos);
        }

        /// <summary>
        /// 从原始屏幕信息里获取走线信息
        /// </summary>
        /// <param name="sinfo">原始屏幕信息</param>
        /// <returns>走线信息</returns>
        private SystemRudeInfo GetRudeInfoFromOriginalInfo(OriginalScreenInfo sinfo)
        {
            if (sinfo == null || sinfo.ReduInfoList == null || sinfo.ReduInfoList.Count == 0)
            {
                return null;
            }
            // Master and slave COM are both the screen's own COM, and ReduList refers to the
            // original's list object instead of a copy.
            SystemRudeInfo rude = new SystemRudeInfo() { ReduList = sinfo.ReduInfoList, MasterCom = sinfo.Com, SlaveCom = sinfo.Com };
            return rude;
        }

        /// <summary>
        /// 条件智能合并的时候响应
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">智能合并事件参数</param>
        void _combineDisplayWatcher_CombineDisplayChanged(object sender, CombineDisplayEventArgs e)
        {
            lock (_locker)
            {
                // A null event, a null list or an empty list all mean no merged screens remain, so
                // they are cleared and the member outputs restored.
                if (e == null || e.SuperInfoList == null || e.SuperInfoList.Count == 0)
                {
                    this.ClearSupperDisplayInfo();
                    return;
                }
                // Called under _locker because UpdateSupperDisplayInfo takes no lock of its own.
                this.UpdateSupperDisplayInfo(e.SuperInfoList);
            }

        }

        /// <summary>
        /// 清除所有的智能合并的屏幕信息
        /// </summary>
        public void ClearSupperDisplayInfo()
        {
            // Takes no lock; the change handler calls it while holding _locker.
            List<SystemScreenCacheItem> removeItems = new List<SystemScreenCacheItem>();
            List<SystemScreenCacheItem> allItems = _systemScreenCache.GetItems();
            for (int index = 0; index < allItems.Count; index++)
            {
                // Only combined screens are removed here; the per-output screens are restored
                // below.
                if (allItems[index].ScreenInfo.IsCombineDisplay)
                {
                    removeItems.Add(allItems[index]);
                }
            }

            for (int index = 0; index < removeItems.Count; index++)
            {
                _systemScreenCache.DeleteItem(removeItems[index]);
            }

            //首先更新引起智能合并屏发生变化的情况
            List<OriginalScreenInfo> screenInfos = _screenInfoCache.GetItems().Where(a => a.Screen != null).Select(a => a.Screen).ToList();
            // The originals were copied into a list with ToList before this loop, which writes
            // back into _screenInfoCache. Re-running UpdateOriginalScreenInfo on each of them
            // re-adds the per-output screens that UpdateSupperDisplayInfo had removed as members.
            for (int index = 0; index < screenInfos.Count; index++)
            {
                this.UpdateOriginalScreenInfo(screenInfos[index]);
            }
        }

        /// <summary>
        /// 基于智能合并的屏获取屏的信息
        /// </summary>
        /// <param name="supperDisplayInfo">智能合并的屏的信息</param>
        /// <returns>系统屏的信息</returns>
        private SystemScreenInfo GetScreenInfoFromCombineDisplay(SupperDisplayInfo supperDisplayInfo)
        {
            // Returns null for a null entry, and UpdateSystemScreenInfo then skips it.
            if (supperDisplayInfo == null)
            {
                return null;
            }

            SystemScreenInfo newSystemScreenInfo = new SystemScreenInfo();

            // The combined address is built from SupperDisplaySN, the same value the stale check
            // in UpdateSupperDisplayInfo compares against each cache key.
            ScreenAddress address = new ScreenAddress(supperDisplayInfo.SupperDisplaySN) { Name = supperDisplayInfo.SupperDisplayName, ScreenGuid = Guid.NewGuid().ToString() };

            List<SystemScreenTopology> resultTopologys = new List<SystemScreenTopology>();
            //base on other one
            List<OneScreenInfoOfSupperDisplay> infoPartList = supperDisplayInfo.LedScreenInfoList;
            string com = string.Empty;
            string firstSendSn = string.Empty;
            // Members are processed in list order; the first non-empty COM and FirstSenderSN
            // become the combined screen's, and later members' values are ignored.
            for (int index = 0; index < infoPartList.Count; index++)
            {
                //相同串口，相同发送卡
                if (string.IsNullOrEmpty(com))
                {
                    com = infoPartList[index].CommPortName;
                }

                if (string.IsNullOrEmpty(firstSendSn))
                {
                    firstSendSn = infoPartList[index].FirstSenderSN;
                }

                // The output index is the segment after the first '-' in the member's ScreenSN,
                // e.g. ABC-02 gives 2; a ScreenSN with no '-' or a non-numeric segment throws.
                int outputIndex = int.Parse(infoPartList[index].ScreenSN.Split('-')[1]);

                // A member whose sender has no cached original contributes nothing to the combined
                // topology.
                ScreenInfoCacheItem newSrceen = _screenInfoCache.GetItem(ScreenInfoCacheItem.GetCacheKey(infoPartList[index].FirstSenderSN));

                if (newSrceen == null)
                {
                    continue;
                }

                // Builds only that one output, tagging its topology with the member's position in
                // the list as SubItemIndex.
                List<SystemScreenInfo> rharedSystemScreenInfo = GetScreenInfosFromOriginalInfo(newSrceen.Screen, outputIndex, index);
                if (rharedSystemScreenInfo == null || rharedSystemScreenInfo.Count == 0)
                {
                    continue;
                }

                rharedSystemScreenInfo.ForEach(one =>
                {
                    if (one.Topologys != null && one.Topologys.Count != 0)
                    {
                        foreach (var onetop in one.Topologys)
                        {
                            // A route (COM, sender, port, connect) already taken by an earlier
                            // member is not added again, so the first member keeps it.
                            if (!resultTopologys.Any(a =>
                            {
                                return a.Com == onetop.Com && a.SenderIndex == onetop.SenderIndex && a.PortIndex == onetop.PortIndex && a.ConnectIndex == onetop.ConnectIndex;
                            }))
                            {
                                // Coordinates are shifted by the member's place in the combined
                                // screen, e.g. a board at X 128 in a member placed at ScreenX 1920
                                // ends at X 2048. These topology objects are freshly built, so
                                // cached topologies are not changed.
                                onetop.X += infoPartList[index].ScreenX;
                                onetop.Y += infoPartList[index].ScreenY;
                                resultTopologys.Add(onetop);
                            }
                        }
                    }
                });
            }

            address.FirstSenderSN = firstSendSn;
            address.Com = com;

            newSystemScreenInfo.CombineDisplayInfos = new List<CombineDisplayInfo>();
            newSystemScreenInfo.Address = address;
            newSystemScreenInfo.Topologys = resultTopologys;
            // The flag lets later merge updates and ClearSupperDisplayInfo find and remove this
            // screen.
            newSystemScreenInfo.IsCombineDisplay = true;
            newSystemScreenInfo.IsValid = true;
            return newSystemScreenInfo;
        }

        /// <summary>
        /// 基于系统读到的屏的信息获取屏的数量
        /// </summary>
        /// <param name="sinfo">系统屏信息</param>
        /// <param name="subItemIndex">假设这个接口所在条目的子项</param>
        /// <returns>返回假设的屏的信息</returns>
        private List<SystemScreenInfo> GetScreenInfosFromOriginalInfo(OriginalScreenInfo sinfo, int subItemIndex)
        {
            if (sinfo == null || sinfo.LEDDisplayInfoList == null || sinfo.LEDDisplayInfoList.Count == 0)
            {
                return null;
            }

            List<SystemScreenInfo> resultList = new List<SystemScreenInfo>();

            // One SystemScreenInfo per LEDDisplayInfoList entry; the loop index is the output
            // index, so the third entry on COM3 is named COM3-2.
            for (int outputIndex = 0; outputIndex < sinfo.LEDDisplayInfoList.Count; outputIndex++)
            {
                SystemScreenInfo item = new SystemScreenInfo();

                // The output index is cast to byte for the address, and each build draws a new
                // ScreenGuid.
                item.Address = new ScreenAddress(sinfo.FirstSenderSN, (byte)outputIndex) { ScreenGuid = Guid.NewGuid().ToString(), Com = sinfo.Com, Name = string.Format("{0}-{1}", sinfo.Com, outputIndex) };
                item.CombineDisplayInfos = new List<CombineDisplayInfo>();
                item.Topologys = GetResultTopologysFromLEDDisplayInfo(sinfo.Com, sinfo.LEDDisplayInfoList[outputIndex], subItemIndex);
                item.IsCombineDisplay = false;
                item.IsValid = true;

                resultList.Add(item);
            }

            return resultList;
        }

        /// <summary>
        /// 基于系统读到的屏的信息获取屏的数量
        /// </summary>
        /// <param name="sinfo">系统屏信息</param>
        /// <param name="screenindex">屏幕输出索引</param>
        /// <param name="subItemIndex">假设这个接口所在条目的子项</param>
        /// <returns>返回假设的屏的信息</returns>
        private List<SystemScreenInfo> GetScreenInfosFromOriginalInfo(OriginalScreenInfo sinfo, int screenindex, int subItemIndex)
        {
            if (sinfo == null || sinfo.LEDDisplayInfoList == null || sinfo.LEDDisplayInfoList.Count == 0)
            {
                return null;
            }

            List<SystemScreenInfo> resultList = new List<SystemScreenInfo>();
            // An index past the end gives an empty list rather than null;
            // GetScreenInfoFromCombineDisplay treats the two the same way.
            if (sinfo.LEDDisplayInfoList.Count > screenindex)
            {
                SystemScreenInfo item = new SystemScreenInfo();

                item.Address = new ScreenAddress(sinfo.FirstSenderSN, (byte)screenindex) { ScreenGuid = Guid.NewGuid().ToString(), Com = sinfo.Com, Name = string.Format("{0}-{1}", sinfo.Com, screenindex) };
                item.CombineDisplayInfos = new List<CombineDisplayInfo>();
                item.Topologys = GetResultTopologysFromLEDDisplayInfo(sinfo.Com, sinfo.LEDDisplayInfoList[screenindex], subItemIndex);
                item.IsCombineDisplay = false;
                item.IsValid = true;

                resultList.Add(item);
            }

            return resultList;
        }

        /// <summary>
        /// 基于原始屏信息获取它的走线信息
        /// </summary>
        /// <param name="ledDisplayInfo">LED屏信息</param>
        /// <param name="subItemIndex">子项目索引</param>
        /// <param name="com">串口</param>
        /// <returns>基于一个接口的走线信息</returns>
        private List<SystemScreenTopology> GetResultTopologysFromLEDDisplayInfo(string com, ILEDDisplayInfo ledDisplayInfo, int subItemIndex)
        {
            List<SystemScreenTopology> topologyList = new List<SystemScreenTopology>();

            List<ScanBoardRegionInfo> scanBoardRegionInfoList = GetScanBoardRegionInfoList(ledDisplayInfo);

            // Missing region info yields an empty list, never null, so Topologys can always be
            // iterated.
            if (scanBoardRegionInfoList == null || scanBoardRegionInfoList.Count == 0)
            {
                return topologyList;
            }

            IEnumerable<SystemScreenTopology> topologys = scanBoardRegionInfoList.Where(a =>
            {
                // Region entries whose SenderIndex is 255 are left out of the topology.
                return a.SenderIndex != 255;
            }).Select(w => this.GetTopologyFromScanRegion(com, w, subItemIndex));

            if (topologys == null || topologys.Count() == 0)
            {
                return topologyList;
            }

            return topologys.ToList();
        }

        /// <summary>
        /// 基于原始扫描板屏信息获取走线信息
        /// </summary>
        /// <param name="com">串口</param>
        /// <param name="scanBoardRegionInfo">扫描板信息</param>
        /// <param name="subItemIndex">子项目索引</param>
        /// <returns>走线</returns>
        private SystemScreenTopology GetTopologyFromScanRegion(string com, ScanBoardRegionInfo scanBoardRegionInfo, int subItemIndex)
        {
            // Copies the region's route, position, size, and row and column in the screen.
            // subItemIndex records which member of a combined screen the entry came from, and is 0
            // for a plain output.
            return new SystemScreenTopology
            {
                SubItemIndex = subItemIndex,
                Com = com,
                SenderIndex = scanBoardRegionInfo.SenderIndex,
                PortIndex = scanBoardRegionInfo.PortIndex,
                ConnectIndex = scanBoardRegionInfo.ConnectIndex,
                X = scanBoardRegionInfo.X,
                Y = scanBoardRegionInfo.Y,
                Width = scanBoardRegionInfo.Width,
                Height = scanBoardRegionInfo.Height,
                Row = scanBoardRegionInfo.RowIndexInScreen,
                Column = scanBoardRegionInfo.ColIndexInScreen
            };
        }

        /// <summary>
        /// 获取屏的扫描板区域信息列表
        /// </summary>
        /// <param name="iLEDDisplayInfo">LED屏信息</param>
        /// <returns>扫描板区域信息列表</returns>
        private List<ScanBoardRegionInfo> GetScanBoardRegionInfoList(ILEDDisplayInfo iLEDDisplayInfo)
        {
            // ComplexType reads ScanBoardRegionInfoList; every other type is read as a
            // StandardLEDDisplayInfo through ScannerRegionList.
            switch (iLEDDisplayInfo.Type)
            {
                case LEDDisplyType.ComplexType:
                    return (iLEDDisplayInfo as ComplexLEDDisplayInfo).ScanBoardRegionInfoList;
                default:
                    return (iLEDDisplayInfo as StandardLEDDisplayInfo).ScannerRegionList;
            }
        }
    }
}
