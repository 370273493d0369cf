/*
 * Reads scan board properties for a screen from the hardware and caches them, so later lookups by
 * screen or by scan board need not reach the board again. A screen-level read asks IScreenInfoGet
 * for the screen's scan board addresses and groups them by COM, sender and port. From each group
 * it takes the boards with the lowest and highest connect index, tries them in turn, and caches
 * the first property that reads back. The Get methods check _chipCache first, trigger a read on a
 * miss and then look in the cache again. Screen lookups and screen clears match entries by the key
 * prefix from ScreenScanBDInfoCacheItem.GetStartWithKey.
 */
using Log4NetLibrary;
using Monitor.BLL.Common;
using Monitor.Common;
using Monitor.HWAccesser;
using Monitor.HWAccesser.Common;
using Monitor.Ioc;
using Nova.LCT.GigabitSystem.Common;
using System;
using System.Linq;
using System.Collections.Generic;
using Monitor.BLL.Common.ScreenSupper;

namespace Monitor.BLL.BaseService
{
    /// <summary>
    /// 显示屏固件信息服务
    /// </summary>
    public partial class ScreenFixInfoService : ServiceBase, 
        IScreenFixInfoGet,
        IScreenFixInfoRead
    {
        public ScreenFixInfoService()
        {
            // Resolved from the static container. If it comes back null, GetScreenScanBDAddress
            // returns null and screen-level reads do nothing.
            _screenGet = Ioc.Ioc.Get<IScreenInfoGet>();
            _accesser = new ScreenFixInfoAccesser();
        }

        private IScreenInfoGet _screenGet;
        private ScreenFixInfoAccesser _accesser;

        /// <summary>
        /// Holds every ScreenFixInfo read by either read method. Keys come from
        /// ScreenScanBDInfoCacheItem.GetKey, so all entries of one screen share the
        /// "SN-ScreenIndex-" prefix.
        /// </summary>
        private HttpRuntimeCache<ScreenScanBDInfoCacheItem> _chipCache = new HttpRuntimeCache<ScreenScanBDInfoCacheItem>();

        /// <summary>
        /// Defaults to 60 * 3 = 180. It is passed as the timeout to every PutItem call.
        /// </summary>
        private int _timeoutSec = 60 * 3;

        /// <summary>
        /// 设置超时
        /// </summary>
        /// <param name="timeout"></param>
        public void SetTimeOutSec(int timeout)
        {
            // Only affects items put after this call. The value is not checked.
            _timeoutSec = timeout;
        }

        /// <summary>
        /// 读取定义信息
        /// </summary>
        public void ReadScreenDefineFixInfo(ScreenAddress address)
        {
            //获取该屏的扫描卡地址
            List<ScanBDReadAddressInfo> addresses = GetScreenScanBDAddress(address);
            // A null or empty address list means nothing is read and nothing is cached.
            if (addresses != null && addresses.Count > 0)
            {
                // Candidate boards to try. Each group adds at most two entries, and duplicates are
                // skipped through the type's Equals.
                List<ScanBDReadAddressInfo> can_readAddress = new List<ScanBDReadAddressInfo>();
                //按输出完全相同分类,找出其中接口索引最大和最小值
                var groups = addresses.GroupBy((ScanBDReadAddressInfo a) => { return new Key<string, byte, byte>(a.SrcRegionInfo.COM, a.SrcRegionInfo.SenderIndex, a.SrcRegionInfo.PortIndex); });
                // Example: a group whose boards have connect indices 0, 1, 2 and 3 adds the first
                // board with 3 and then the first with 0. A group holding only index 5 adds just
                // that board.
                foreach (var g in groups)
                {
                    var maxaddress = g.Max((ScanBDReadAddressInfo a) => { return a.SrcRegionInfo.ConnectIndex; });
                    var minaddress = g.Min((ScanBDReadAddressInfo a) => { return a.SrcRegionInfo.ConnectIndex; });

                    // Equal max and min mean every board in the group has the same connect index,
                    // so only one candidate is taken.
                    if(maxaddress != minaddress)
                    {
                        var smaxaddress = g.Where((ScanBDReadAddressInfo a) => { return a.SrcRegionInfo.ConnectIndex == maxaddress; }).FirstOrDefault();
                        var sminaddress = g.Where((ScanBDReadAddressInfo a) => { return a.SrcRegionInfo.ConnectIndex == minaddress; }).FirstOrDefault();

                        if (!can_readAddress.Exists((ScanBDReadAddressInfo a) => { return a.Equals(smaxaddress); }))
                        {
                            can_readAddress.Add(smaxaddress);
                        }
                        if (!can_readAddress.Exists((ScanBDReadAddressInfo a) => { return a.Equals(sminaddress); }))
                        {
                            can_readAddress.Add(sminaddress);
                        }
                    }
                    else
                    {
                        var smaxaddress = g.Where((ScanBDReadAddressInfo a) => { return a.SrcRegionInfo.ConnectIndex == maxaddress; }).FirstOrDefault();
                        if (!can_readAddress.Exists((ScanBDReadAddressInfo a) => { return a.Equals(smaxaddress); }))
                        {
                            can_readAddress.Add(smaxaddress);
                        }
                    }
                }

                // Candidates are tried in collection order, highest connect index before lowest
                // within a group. The loop stops at the first success. If every read fails, the
                // cache is left unchanged and GetScreenDefineFixInfo returns null.
                for (int i = 0; i < can_readAddress.Count; i++)
                {
                    bool isSucess = false;
                    //尝试读取扫描板数据，直到成功返回就终止
                    ScanBoardProperty prop = _accesser.ReadScreenScanBDProperty(can_readAddress[i], out isSucess);
                    // The out flag and a non-null property are both required. Because of this,
                    // cached entries never have a null Property.
                    if (isSucess && prop != null)
                    {
                        ScreenFixInfo info = new ScreenFixInfo()
                        {
                            Address = address,
                            Property = prop,
                            ScanBDAddress = can_readAddress[i]
                        };
                        ScreenScanBDInfoCacheItem citem = new ScreenScanBDInfoCacheItem(info);
                        _chipCache.PutItem(citem, _timeoutSec);
                        break;
                    }
                }

            }
        }

        /// <summary>
        /// 读取所以申明过的位置显示屏固件信息
        /// </summary>
        public void ReadALLScreenDefineFixInfos()
        {

            //获取系统中的所以声明的显示屏
            IEnumerable<SystemScreenInfo> screens =  _screenGet.GetSystemScreens();
            // A null or empty screen list reads nothing.
            if (screens != null && screens.Count() > 0)
            {
                foreach (SystemScreenInfo screen in screens)
                {
                    // ReadScreenDefineFixInfo does not check the cache, so every screen is read
                    // from the hardware again, even one already cached.
                    ReadScreenDefineFixInfo(screen.Address);
                }
            }
        }

        /// <summary>
        /// 读取扫描板上的显示屏固件信息
        /// </summary>
        public void ReadScreenScanBDFixInfo(ScreenAddress address, ScanBDReadAddressInfo scanbdAddress)
        {
            bool isSucess = false;
            // Reads only the given board, with no fallback to other boards. On failure nothing is
            // cached.
            ScanBoardProperty prop = _accesser.ReadScreenScanBDProperty(scanbdAddress, out isSucess);
            if (isSucess && prop != null)
            {
                ScreenFixInfo info = new ScreenFixInfo()
                {
                    Address = address,
                    Property = prop,
                    ScanBDAddress = scanbdAddress
                };
                ScreenScanBDInfoCacheItem citem = new ScreenScanBDInfoCacheItem(info);
                _chipCache.PutItem(citem, _timeoutSec);
            }
        }

        /// <summary>
        /// 获取显示屏固件定义信息
        /// </summary>
        public ScreenFixInfo GetScreenDefineFixInfo(ScreenAddress address)
        {
            // A null result after the read means no candidate board of this screen could be read.
            ScreenFixInfo info = GetDefineFixInfoFromCache(address);
            if (info != null)
            {
                return info;
            }

            ReadScreenDefineFixInfo(address);

            return GetDefineFixInfoFromCache(address);
        }

        /// <summary>
        /// 获取单元板类型
        /// </summary>
        /// <param name="address"></param>
        /// <param name="chiptype"></param>
        /// <returns></returns>
        public bool GetScreenChipType(ScreenAddress address, out ChipType chiptype)
        {
            ScreenFixInfo info = GetScreenDefineFixInfo(address);
            if (info != null)
            {
                // Relies on cached entries always having a non-null Property. Both read paths
                // guarantee this before caching.
                chiptype = info.Property.StandardLedModuleProp.DriverChipType;
                return true;
            }
            // On failure the out value is default(ChipType) and the method returns false.
            chiptype = default(ChipType);
            return false;
        }

        /// <summary>
        /// 获取显示屏固件扫描板信息
        /// </summary>
        public ScreenFixInfo GetScreenScanBDFixInfo(ScreenAddress address, ScanBDReadAddressInfo scanAddress)
        {
            // An exact key for this screen and board pair, unlike the prefix match used for screen
            // lookups.
            string key = ScreenScanBDInfoCacheItem.GetKey(address, scanAddress);
            ScreenScanBDInfoCacheItem sitem =  _chipCache.GetItem(key);
            if (sitem != null)
            {
                return sitem.FixInfo;
            }
            // A failed read leaves the cache empty for this key, so the second lookup returns
            // null.
            ReadScreenScanBDFixInfo(address, scanAddress);

            sitem = _chipCache.GetItem(key);
            if (sitem != null)
            {
                return sitem.FixInfo;
            }
            return null;
        }

        /// <summary>
        /// Returns the first item in GetItems order whose key starts with the screen prefix. That
        /// item may have been stored by either read method.
        /// </summary>
        private ScreenFixInfo GetDefineFixInfoFromCache(ScreenAddress addree)
        {
            var items = _chipCache.GetItems();
            if (items != null && items.Count > 0)
            {
                string findkey = ScreenScanBDInfoCacheItem.GetStartWithKey(addree);
                ScreenScanBDInfoCacheItem sitem = items.Where((ScreenScanBDInfoCacheItem a) => { return a.Key.StartsWith(findkey); }).FirstOrDefault();
                return sitem != null ? sitem.FixInfo : null;
            }
            return null;
        }

        /// <summary>
        /// Returns null when the screen service is missing or it has no collection for this
        /// address.
        /// </summary>
        private List<ScanBDReadAddressInfo> GetScreenScanBDAddress(ScreenAddress address)
        {
            if(_screenGet !=  null)
            {
                ScanBDReadAddressCollection info = _screenGet.GetSystemScanBDInfo(address);
                return info == null ? null : info.ScanBDReadAddress;
            }
            return null;
        }


        public void ClearALLScreenFixInfoCache()
        {
            // Drops every screen's entries. The next Get call reads from the hardware again.
            _chipCache.Clear();
        }


        /// <summary>
        /// 清除显示屏在缓存数据
        /// </summary>
        /// <param name="address"></param>
        public void ClearScreenFixInfoCache(ScreenAddress address)
        {
            // Uses the same prefix as GetDefineFixInfoFromCache, so every board entry of this
            // screen is deleted.
            string findkey = ScreenScanBDInfoCacheItem.GetStartWithKey(address);
            var items = _chipCache.GetItems();
            if(items != null)
            {
                var fitems = items.Where((ScreenScanBDInfoCacheItem a) => { return a.Key.StartsWith(findkey); });
                if(fitems != null)
                {
                    foreach(ScreenScanBDInfoCacheItem item in fitems)
                    {
                        _chipCache.DeleteItem(item);
                    }
                }
            }
        }
    }
}
