/*
 * Turns message-bus notifications about LED screens into .NET events, and keeps the latest
 * brightness, monitor and spot-check data per screen so it can be queried later. RegisterService
 * subscribes the private and public Receive* handlers to named channels on MessageNotifyService.
 * Each handler either updates a cache keyed by the screen SN or saves to IMonitorDBService, or
 * both, and then raises its event when it has subscribers. The Get* queries answer from those
 * caches, from the live IScreenInfoGet source, or from the database as a fallback for spot-check
 * results. Dependencies are resolved from the Ioc container in the constructor, so they must be
 * registered before this class is created.
 */
using Easy.MessageHub;
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Brightness;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.Notify;
using Monitor.BLL.Service.ScreenMonitor;
using Monitor.BLL.Service.SpotCheak;
using Monitor.Common;
using Monitor.HWAccesser.Common;
using Monitor.Ioc;
using Log4NetLibrary;
using Newtonsoft.Json;
using Quartz;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.BLL.Service.MonitorDB
{
    /// <summary>
    /// Acts as the data receiver and the query surface for screen monitoring. Handlers raise events
    /// synchronously on the caller's thread, and most wrap only the event call in try/catch, so
    /// subscriber exceptions are logged rather than passed back to the message service.
    /// </summary>
    public class MonitorDBManagerService : IMonitorDBManagerService, IScreenMonitorDataReceiver, IScreenMessageReceiver
    {
        /// <summary>
        /// Live source for screens, redundancy groups and single-screen lookups; every GetSystem*
        /// query reads through it instead of the database.
        /// </summary>
        private IScreenInfoGet _screenGet;

        /// <summary>
        /// Persistence target for monitor data, screen info, redundancy info and spot-check
        /// results; it is read back only when a spot-check result is not in memory.
        /// </summary>
        private IMonitorDBService _dbService;

        /// <summary>
        /// Supplies connected function cards to GetFunctionFromHWService, which then filters them
        /// by COM port.
        /// </summary>
        private OtherHWService _hwService;

        private Log4NetLibrary.ILogService _log;

        /// <summary>
        /// Latest monitor data per screen, stored under "ScreenMonitorDataCacheItem" plus the
        /// screen SN.
        /// </summary>
        private CacheManager<ScreenMonitorDataCacheItem> _mdataCache = new CacheManager<ScreenMonitorDataCacheItem>();

        /// <summary>
        /// Holds screen and environment brightness together in one item per SN. Each of the two
        /// brightness handlers updates only its own half and keeps the other half as it was.
        /// </summary>
        private CacheManager<ScreenBrightDataCacheItem> _brightCache = new CacheManager<ScreenBrightDataCacheItem>();

        /// <summary>
        /// Items are keyed by COM, sender index and connect index rather than by screen SN.
        /// </summary>
        private CacheManager<ScanBDPropDataCacheItem> _scanDBPropCache = new CacheManager<ScanBDPropDataCacheItem>();

        /// <summary>
        /// Most recent spot-check result per screen SN; GetScreenSpotCheakResultInfo checks it
        /// before going to the database.
        /// </summary>
        private Dictionary<string, ScreenSpotCheakData> _spotCheakDataDICTest = new Dictionary<string, ScreenSpotCheakData>();

        /// <summary>
        /// Every event in this block is raised only after a null check, so a message that arrives
        /// with no subscriber updates state and is otherwise dropped.
        /// </summary>
        public event EventHandler<MonitorDBSenerOffLineEventArgs> OnSenderOffLine;

        public event EventHandler<MonitorDBSenerOnLineEventArgs> OnSenderOnLine;

        public event EventHandler<MonitorDBReceiveSenderMonitorEventArgs> OnReceiveScreenSenderMonitor;

        public event EventHandler<MonitorDBReceiveScanBDMonitorEventArgs> OnReceiveScanBDMonitor;

        public event EventHandler<MonitorDBReceiveScreenMonitorDataEventArgs> OnReceiveScreenMonitor;

        public event EventHandler<MonitorDBScreenChangeEventArgs> OnSystemScreenChange;

        public event EventHandler<MonitorDBScreenReadComplateEventArgs> OnSystemScreenReadComplate;

        public event EventHandler<MonitorBDReduChangeEventArgs> OnSysScreenReduChange;

        public event EventHandler<MonitorDBScreenVaildEventArgs> OnSystemScreenValidChange;

        public event EventHandler<MonitorScreenSpotCheakEventArgs> OnScreenSpotCheakComplate;

        public event EventHandler<MonitorBrightEventArgs> OnMonitorBrightComplate;

        /// <summary>
        /// The log is created under the name "MonitorDBService"; a missing container registration
        /// fails here, not at first use.
        /// </summary>
        public MonitorDBManagerService()
        {
            _screenGet = Ioc.Ioc.Get<IScreenInfoGet>();
            _dbService = Ioc.Ioc.Get<IMonitorDBService>();
            _hwService = Ioc.Ioc.Get<OtherHWService>();
            _log = Ioc.Ioc.Get<Log4NetLibrary.LogFactory>().CreateLog("MonitorDBService");
        }
        /// <summary>
        /// Binds ten channel names to handlers; until this runs, no cache or event in this class is
        /// fed. The spot-check entry uses RegisterScreenSpotCheakMessage, which is a receive
        /// handler despite its name.
        /// </summary>
        public void RegisterService()
        {
            MessageNotifyService.Service.RegisterScreenMonitorMessageReceive("ScreenMonitor", ReceiveScreenMonitor);
            MessageNotifyService.Service.RegisterScreenSenderMessageReceive("ScreenSenderMonitor", ReceiveScreenSenderMonitor);
            MessageNotifyService.Service.RegisterScreenScanBDMessageReceive("ScreenScanBDMonitor", ReceiveScreenScanBDMonitor);
            MessageNotifyService.Service.RegisterScreenReduReceive("ReduChange", ReceiveReduChangeMessage);
            MessageNotifyService.Service.RegisterScreenComplateReceive("ScreenComplate", ReceiveScreenComplateMessage);
            MessageNotifyService.Service.RegisterSenderOfflineReceive("SenderOffLine", ReceiveSenderOffLineMessage);
            MessageNotifyService.Service.RegisterSenderOnlineReceive("SenderOLine", ReceiveSenderOnLineMessage);
            MessageNotifyService.Service.RegisterScreenSpotCheakResultReceive("SpotCheakResult", RegisterScreenSpotCheakMessage);
            MessageNotifyService.Service.RegisterSystemBrightReceive("SystemBright", ReceiveSystemBright);
            MessageNotifyService.Service.RegisterScreenEnvironmentBrightReceive("EnvironmentBright", ReceiveEnvironmentSystemBright);
            
        }

        /// <summary>
        /// Passes the same channel name and method for each of the ten subscriptions made in
        /// RegisterService; any rename must be made in both places.
        /// </summary>
        public void UnRegisterService()
        {
            MessageNotifyService.Service.UnRegisterScreenMonitorMessageReceive("ScreenMonitor", ReceiveScreenMonitor);
            MessageNotifyService.Service.UnRegisterScreenSenderMessageReceive("ScreenSenderMonitor", ReceiveScreenSenderMonitor);
            MessageNotifyService.Service.UnRegisterScreenScanBDMessageReceive("ScreenScanBDMonitor", ReceiveScreenScanBDMonitor);
            MessageNotifyService.Service.UnRegisterScreenReduReceive("ReduChange", ReceiveReduChangeMessage);
            MessageNotifyService.Service.UnRegisterScreenComplateReceive("ScreenComplate", ReceiveScreenComplateMessage);
            MessageNotifyService.Service.UnRegisterSenderOfflineReceive("SenderOffLine", ReceiveSenderOffLineMessage);
            MessageNotifyService.Service.UnRegisterSenderOnlineReceive("SenderOLine", ReceiveSenderOnLineMessage);
            MessageNotifyService.Service.UnRegisterScreenSpotCheakResultReceive("SpotCheakResult", RegisterScreenSpotCheakMessage);
            MessageNotifyService.Service.UnRegisterSystemBrightReceive("SystemBright", ReceiveSystemBright);
            MessageNotifyService.Service.UnRegisterScreenEnvironmentBrightReceive("EnvironmentBright", ReceiveEnvironmentSystemBright);

        }
        /// <summary>
        /// Gets or creates the brightness item, sets only the screen half, puts it back and reports
        /// both halves. For example, the first screen-brightness message for a new SN creates an
        /// item whose environment half still has Brightness -1 and ReadResultState None, so the
        /// event reports -1 for the environment until an environment message arrives.
        /// </summary>
        private void ReceiveSystemBright(ScreenBrightMessage msg)
        {
            _log.LogMethodDebug("屏体亮度:", msg);
            string cachekey = ScreenBrightDataCacheItem.CreateBrightCacheKey(msg.Address);
            //得到缓存值
            ScreenBrightDataCacheItem cacheItem = _brightCache.GetItem(cachekey);
            // Updating the existing item in place is what keeps the EnvironmentBright value from
            // an earlier message.
            if (cacheItem != null)
            {
                cacheItem.ScreenBright = msg.BrightValue;
            }
            else
            {
                cacheItem = new ScreenBrightDataCacheItem(msg.Address)
                {
                    ScreenBright = msg.BrightValue
                };
            }
            // PutItem runs for both new and existing items, so the entry stays stored under the SN
            // key either way.
            _brightCache.PutItem(cacheItem);
            // Unlike the monitor handlers, this event call has no try/catch, so a subscriber
            // exception reaches the message service.
            if (this.OnMonitorBrightComplate != null)
            {
                this.OnMonitorBrightComplate(this, new MonitorBrightEventArgs()
                {
                    Address = msg.Address,
                    ScreenBright=cacheItem.ScreenBright,
                    EnvironmentBright=cacheItem.EnvironmentBright
                });

            }
        }
        /// <summary>
        /// Mirror of ReceiveSystemBright for the environment half. A new item starts with
        /// ScreenBright at BrightnessValue -1 and ReadResultState None.
        /// </summary>
        private void ReceiveEnvironmentSystemBright(ScreenEnvironmentBrightMessage msg)
        {
            _log.LogMethodDebug("环境亮度:", msg);
            string cachekey = ScreenBrightDataCacheItem.CreateBrightCacheKey(msg.Address);
            //得到缓存值
            ScreenBrightDataCacheItem cacheItem = _brightCache.GetItem(cachekey);
            if (cacheItem != null)
            {
                cacheItem.EnvironmentBright = msg.Brightness;
            }
            else
            {
                cacheItem = new ScreenBrightDataCacheItem(msg.Address)
                {
                    EnvironmentBright = msg.Brightness
                };
            }
            _brightCache.PutItem(cacheItem);
            if (this.OnMonitorBrightComplate != null)
            {
                this.OnMonitorBrightComplate(this, new MonitorBrightEventArgs()
                {
                    Address = msg.Address,
                    ScreenBright=cacheItem.ScreenBright,
                    EnvironmentBright=cacheItem.EnvironmentBright
                });
            }
        }
        /// <summary>
        /// Saves to the database, replaces the cached item for the screen, logs, then raises the
        /// event. The save and the cache write sit outside the try, so a failure there propagates
        /// and no event is raised.
        /// </summary>
        public void ReceiveScreenMonitor(ScreenMonitorDataMessage msg)
        {
            _dbService.SaveScreenMonitorData(msg.Monitor);
            // The cache key comes from msg.Monitor.Screen.SN, and the item's Time is set to now.
            _mdataCache.PutItem(new ScreenMonitorDataCacheItem(msg.Monitor));
            _log.LogMethodDebug("监控数据:",msg.Monitor.Screen, msg.Monitor);
            try
            {
                if (this.OnReceiveScreenMonitor != null)
                {
                    this.OnReceiveScreenMonitor(this, new MonitorDBReceiveScreenMonitorDataEventArgs()
                    {
                        Monitor = msg.Monitor
                    });
                }
            }
            catch(Exception exp)
            {
                _log.LogException(exp);
            }
        }

        /// <summary>
        /// Sender-card monitor data is neither cached nor saved here; it is only forwarded along
        /// with the screen address.
        /// </summary>
        public void ReceiveScreenSenderMonitor(ScreenSenderMonitorMessage msg)
        {
            _log.LogMethodDebug(msg.Monitor);
            try
            {
                if (this.OnReceiveScreenSenderMonitor != null)
                {
                    this.OnReceiveScreenSenderMonitor(this, new MonitorDBReceiveSenderMonitorEventArgs()
                    {
                        Monitor = msg.Monitor,
                        ScreenAddress = msg.Address
                    });
                }
            }
            catch(Exception exp)
            {
                _log.LogException(exp);
            }
        }

        /// <summary>
        /// Scan-board monitor data is forwarded as is, without logging, caching or saving.
        /// </summary>
        public void ReceiveScreenScanBDMonitor(ScreenScanBDMonitorMessage msg)
        {
            try
            {
                if (this.OnReceiveScanBDMonitor != null)
                {
                    this.OnReceiveScanBDMonitor(this, new MonitorDBReceiveScanBDMonitorEventArgs()
                    {
                        Monitor = msg.Monitor,
                        ScreenAddress = msg.Address
                    });
                }
            }
            catch(Exception exp)
            {
                _log.LogException(exp);
            }
        }

        /// <summary>
        /// The change list in the message is only logged. The full redundancy list is re-read from
        /// the live source, saved when it is non-empty, and published in every case.
        /// </summary>
        public void ReceiveReduChangeMessage(ScreenReduChangeMessage msg)
        {
            _log.LogMethodDebug("冗余变更 ", msg.Changes);
            try
            {
                var rudes = _screenGet.GetSystemRudes();
                // Skipping the save on null or empty input keeps an empty list out of the
                // database.
                if (rudes != null && rudes.Count() > 0)
                {
                    _dbService.SaveSystemReduInfo(rudes.ToList());
                }
                if (this.OnSysScreenReduChange != null)
                {
                    // Subscribers get null Rudes when the source returned null, and an empty list
                    // when it returned an empty sequence.
                    this.OnSysScreenReduChange(this, new MonitorBDReduChangeEventArgs()
                    {
                        Rudes= rudes != null?rudes.ToList():null
                    });
                }
            }
            catch(Exception exp)
            {
                _log.LogException(exp);
            }
        }

        /// <summary>
        /// Re-reads every screen from the live source, saves each one, then publishes the list. If
        /// the source returns null or nothing, the event still fires with an empty list, so
        /// subscribers never receive null Screens.
        /// </summary>
        public void ReceiveScreenComplateMessage(ScreenReadComplateMessage msg)
        {
            try
            {
                var readScreens = _screenGet.GetSystemScreens();
                _log.LogMethodDebug("显示屏读取完成 ", readScreens);
                if (readScreens != null && readScreens.Count() > 0)
                {
                    foreach (var screen in readScreens)
                    {
                        // Saves one screen at a time; an exception part way through leaves earlier
                        // screens saved, skips the event and is logged by the catch.
                        _dbService.SaveScreenInfo(screen);
                    }
                    if (this.OnSystemScreenReadComplate != null)
                    {
                        this.OnSystemScreenReadComplate(this, new MonitorDBScreenReadComplateEventArgs()
                        {
                            Screens = readScreens.ToList()
                        });
                    }


                }
                else
                {
                    if (this.OnSystemScreenReadComplate != null)
                    {
                        this.OnSystemScreenReadComplate(this, new MonitorDBScreenReadComplateEventArgs()
                        {
                            Screens = new List<SystemScreenInfo>()
                        });
                    }
                }
            }
            catch (Exception exp)
            {
                _log.LogException(exp);
            }
        }
  
        /// <summary>
        /// Forwards only the sender address, taken from msg.Addresss; nothing is cached.
        /// </summary>
        public void ReceiveSenderOffLineMessage(SenderOffLineMessage msg)
        {
            _log.LogMethodDebug("发送卡下线 ", msg);
            try
            {
                if (this.OnSenderOffLine != null)
                {
                    this.OnSenderOffLine(this, new MonitorDBSenerOffLineEventArgs()
                    {
                        Address=msg.Addresss
                    });
                }
            }
            catch (Exception exp)
            {
                _log.LogException(exp);
            }
        }

        /// <summary>
        /// Mirror of ReceiveSenderOffLineMessage for a sender coming online.
        /// </summary>
        public void ReceiveSenderOnLineMessage(SenderOnLineMessage msg)
        {
            _log.LogMethodDebug("发送卡上线 ", msg);
            try
            {
                if (this.OnSenderOnLine != null)
                {
                    this.OnSenderOnLine(this, new MonitorDBSenerOnLineEventArgs()
                    {
                        Address=msg.Addresss
                    });
                }
            }
            catch(Exception exp)
            {
                _log.LogException(exp);
            }
        }

        /// <summary>
        /// Returns null when the live source has no screens or when the cache is empty. Otherwise
        /// it returns one entry per cached item. For example, if two screens are reported but only
        /// one has sent monitor data, the result has one entry; if no screens are reported, it
        /// returns null even when the cache holds data.
        /// </summary>
        public List<ScreenMonitorData> GetALLScreenMonitorDatas()
        {


            var screens = _screenGet.GetSystemScreens();
            if (screens != null && screens.Count() > 0)
            {
                var screenAdds = screens.Select(a => a.Address).ToList();

                var cacheItems = _mdataCache.GetItems();
                if (cacheItems != null && cacheItems.Count > 0)
                {
                    List<ScreenMonitorData> results = new List<ScreenMonitorData>();
                    foreach (var item in cacheItems)
                    {
                        // Builds a new ScreenMonitorData, but the Screen and the two lists are the
                        // cached instances, so changing a returned list changes the cache.
                        results.Add(new ScreenMonitorData()
                        {
                            Screen=item.MonitorData.Screen,
                            ScanBDMonitors=item.MonitorData.ScanBDMonitors,
                            SenderMointors=item.MonitorData.SenderMointors
                        });
                    }
                    return results;

                }


            }
            return null;
        }

        /// <summary>
        /// The address must not be null, because the key builder reads address.SN. The method
        /// returns null when that SN has no cached monitor data.
        /// </summary>
        public ScreenMonitorData GetScreenMonitorData(ScreenAddress address)
        {
            string key = ScreenMonitorDataCacheItem.GetScreenMonitorCacheKey(address);
            var cachedItem = _mdataCache.GetItem(key);
            if(cachedItem!=null)
            {
                return new ScreenMonitorData()
                {
                    Screen = cachedItem.MonitorData.Screen,
                    ScanBDMonitors = cachedItem.MonitorData.ScanBDMonitors,
                    SenderMointors = cachedItem.MonitorData.SenderMointors
                };
            }
            return null;
        }

        /// <summary>
        /// Returns the cached sender list itself, or null when the screen has no cached data.
        /// </summary>
        public List<ScreenSenderMonitor> GetScreenSenderMonitors(ScreenAddress screen)
        {

            var mdata = GetScreenMonitorData(screen);

            if (mdata != null)
            {
                return mdata.SenderMointors;
            }

            return null;
        }

        /// <summary>
        /// Matches with SenderAddress's == operator and returns the first match, or null when
        /// nothing matches or no data is cached.
        /// </summary>
        public ScreenSenderMonitor GetScreenSenderMonitor(ScreenAddress scradd, SenderAddress sendadd)
        {
            var mdatas = GetScreenSenderMonitors(scradd);
            if (mdatas != null && mdatas.Count > 0)
            {
                return mdatas.Where(a => a.Address == sendadd).FirstOrDefault();

            }

            return null;

        }

        /// <summary>
        /// Returns the cached scan-board list itself, or null when the screen has no cached data.
        /// </summary>
        public List<ScreenScanBDMonitor> GetScreenScanBDMonitors(ScreenAddress screen)
        {
            var mdata = GetScreenMonitorData(screen);

            if (mdata != null)
            {
                return mdata.ScanBDMonitors;
            }
            return null;
        }
  

        /// <summary>
        /// Matches with ScanBDReadAddressInfo's == operator and returns the first match, or null.
        /// </summary>
        public ScreenScanBDMonitor GetScreenScanBDMonitor(ScreenAddress scradd, ScanBDReadAddressInfo scanbdadd)
        {
            var scanbdMonitors = GetScreenScanBDMonitors(scradd);
            if (scanbdMonitors != null && scanbdMonitors.Count > 0)
            {
                return scanbdMonitors.Where(a => a.Address == scanbdadd).FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Reads live, not from the database. Both a null source and an exception give null, so
        /// callers cannot tell the two apart.
        /// </summary>
        public List<SystemScreenInfo> GetSystemScreenInfos()
        {
            try
            {
                _log.LogMethodDebug("所有显示屏数据 ", "GetSystemScreenInfos");
                List<SystemScreenInfo> results = GetSystemScreenInfosFromSystem();
                _log.LogReturnDebug(results);
                return results;
            }
            catch (Exception exp)
            {
                _log.LogException(exp);
                return null;
            }

        }

        /// <summary>
        /// Live single-screen lookup; an exception is logged and turned into null.
        /// </summary>
        public SystemScreenInfo GetSystemScreenInfo(ScreenAddress address)
        {
            try
            {
                _log.LogMethodDebug("屏体数据 ", address);
                SystemScreenInfo systemScreenInfo = GetSystemScreenInfoFromSystem(address);
                _log.LogReturnDebug(systemScreenInfo);
                return systemScreenInfo;
            }
            catch (Exception exp)
            {
                _log.LogException(exp);
                return null;
            }
        }

        /// <summary>
        /// Calls _screenGet.GetStstemScreen under that exact name.
        /// </summary>
        private SystemScreenInfo GetSystemScreenInfoFromSystem(ScreenAddress address)
        {
            var stscreen = _screenGet.GetStstemScreen(address);
            return stscreen;
        }

        private List<SystemScreenInfo> GetSystemScreenInfosFromSystem()
        {
            // A null source is passed on as null, and an empty sequence becomes an empty list.
            var screenInfos = _screenGet.GetSystemScreens();
            if (screenInfos == null)
            {
                return null;
            }
            else
            {
                return screenInfos.ToList();
            }
        }

        /// <summary>
        /// Reads the stored copy that ReceiveScreenComplateMessage saved, rather than the live
        /// screen.
        /// </summary>
        private SystemScreenInfo GetSystemScreenInfoFromDB(ScreenAddress address)
        {
            var screen = _dbService.GetScreenInfo(address);
            return screen;
        }
        /// <summary>
        /// Returns every screen stored by the database service, exactly as that service returns it.
        /// </summary>
        private List<SystemScreenInfo> GetSystemScreenInfosFromDB()
        {
            var screens = _dbService.GetALLScreenInfos();
            return screens;
        }

        /// <summary>
        /// Returns null when the source is null and an empty list when it is empty.
        /// </summary>
        public List<SystemRudeInfo> GetSystemRudeInfos()
        {
            var systems = _screenGet.GetSystemRudes();
            if (systems == null)
            {
                return null;
            }
            else
            {
                return systems.ToList();

            }
        }

        /// <summary>
        /// Keeps the redundancy groups whose MasterCom equals the screen's COM port. For example,
        /// with groups on "COM3" and "COM5" and address.Com "COM3", the result has one element. A
        /// non-empty source with no match gives an empty list, while a null or empty source gives
        /// null.
        /// </summary>
        public List<SystemRudeInfo> GetSystemRudeInfo(ScreenAddress address)
        {
            var rudes = _screenGet.GetSystemRudes();
            if (rudes != null && rudes.Count() > 0)
            {
                var results = rudes.Where(a => a.MasterCom == address.Com).Select(a => a);
                if (results == null)
                {
                    return null;
                }
                else
                {

                    return results.ToList();
                }
            }
            return null;

        }

        /// <summary>
        /// The null-conditional operator returns null when the live source does not know the
        /// screen.
        /// </summary>
        public List<SystemSenderInfo> GetSystemScreenSenderInfos(ScreenAddress address)
        {
            var screen = _screenGet.GetStstemScreen(address);
            return screen?.Senders;
        }

        /// <summary>
        /// Function cards come from FunctionCardManager's configuration, not from the hardware
        /// service. ToList forces the deferred filter in GetFunctionFromLCTConfig to run here.
        /// </summary>
        public List<FunctionCardLoction> GetSystemScreenFunction(ScreenAddress address)
        {
            return GetFunctionFromLCTConfig(address).ToList();

        }

        /// <summary>
        /// Returns null, not an empty list, when the hardware service reports no function cards.
        /// </summary>
        private List<FunctionCardLoction> GetFunctionFromHWService(ScreenAddress address)
        {
            var functions = _hwService.GetSystemConnectFunction();
            if (functions != null && functions.Count > 0)
            {
                return functions.Where(a => a.Com == address.Com).ToList();
            }
            return null;
        }

        /// <summary>
        /// mgr.Read() runs at once, but the port filter and the mapping are deferred until the
        /// caller enumerates the result. Cards are matched when their configured PortName equals
        /// address.Com.
        /// </summary>
        private IEnumerable<FunctionCardLoction> GetFunctionFromLCTConfig(ScreenAddress address)
        {
            FunctionCardManager mgr = new FunctionCardManager();
            var fs = mgr.Read().Where(fc => fc.FuncCardConfigInfo.AddrInfo.PortName == address.Com);
            if (fs == null)
            {
                return null;
            }
            return fs.Select(fc =>
            {
                // FuncCardAddr is cast to ushort to fit FunctionIndex; the other address fields
                // are copied as they are.
                return new FunctionCardLoction()
                {
                    Com = fc.FuncCardConfigInfo.AddrInfo.PortName,
                    IsConnetCom = fc.FuncCardConfigInfo.AddrInfo.IsDirectConnectPort,
                    PortIndex = fc.FuncCardConfigInfo.AddrInfo.PortAddr,
                    SenderIndex = fc.FuncCardConfigInfo.AddrInfo.SenderAddr,
                    FunctionIndex = (ushort)fc.FuncCardConfigInfo.AddrInfo.FuncCardAddr
                };
            });

        }

        /// <summary>
        /// Ignores a null message or null data. Otherwise it stores the result under the screen SN,
        /// replacing any earlier one, saves it, then raises the event. The event call has no
        /// try/catch here.
        /// </summary>
        private void RegisterScreenSpotCheakMessage(SpotCheakComplateMessage obj)
        {
            if (obj == null || obj.ScreenSpotCheakData == null)
            {
                return;
            }
            if (_spotCheakDataDICTest.ContainsKey(obj.ScreenSpotCheakData.ScreenAddress.SN))
            {
                _spotCheakDataDICTest[obj.ScreenSpotCheakData.ScreenAddress.SN] = obj.ScreenSpotCheakData;
            }
            else
            {
                _spotCheakDataDICTest.Add(obj.ScreenSpotCheakData.ScreenAddress.SN, obj.ScreenSpotCheakData);

            }
            //检测数据
            _dbService.SaveScreenSpotCheakData(obj.ScreenSpotCheakData);
            if (this.OnScreenSpotCheakComplate != null)
            {
                this.OnScreenSpotCheakComplate(this, new MonitorScreenSpotCheakEventArgs()
                {
                    ScreenSpotCheak = obj.ScreenSpotCheakData
                });

            }
        }

        /// <summary>
        /// Returns null for a null address. An in-memory result wins over the database, so the
        /// database is read only for screens with no result since this instance started.
        /// </summary>
        public ScreenSpotCheakData GetScreenSpotCheakResultInfo(ScreenAddress address)
        {
            if (address != null)
            {
                if (_spotCheakDataDICTest.ContainsKey(address.SN))
                {
                    return _spotCheakDataDICTest[address.SN];
                }
                else
                {
                    return _dbService.GetScreenSpotCheakData(address);
                }
            }
            return null;
        }

        /// <summary>
        /// 是否支持点检，由点检引擎询问屏体
        /// </summary>
        public bool IsSupportSpotCheak(ScreenAddress address)
        {
            // Resolves SpotCheakEngine from the container on every call and forwards the question
            // to it.
            return Ioc.Ioc.Get<SpotCheakEngine>().IsSupportSpotCheak(address);
        }

        /// <summary>
        /// Returns null only when the address is null or no brightness message has arrived for that
        /// SN. If only an environment message has arrived, it returns the default object with
        /// BrightnessValue -1 and ReadResultState None.
        /// </summary>
        public ScanBDBrightness GetSystemScreenBrightness(ScreenAddress address)
        {
            if (address != null)
            {
                string cachekey = ScreenBrightDataCacheItem.CreateBrightCacheKey(address);
                ScreenBrightDataCacheItem cacheItem = _brightCache.GetItem(cachekey);
                if (cacheItem != null)
                {
                    return cacheItem.ScreenBright;
                }
            }
            return null;
        }

        /// <summary>
        /// Mirror of GetSystemScreenBrightness; it returns Brightness -1 when only a
        /// screen-brightness message has arrived.
        /// </summary>
        public EnvironmentBrightness GetSystemScreenEnvironmentBrightness(ScreenAddress address)
        {
            if (address != null)
            {
                string cachekey = ScreenBrightDataCacheItem.CreateBrightCacheKey(address);
                ScreenBrightDataCacheItem cacheItem = _brightCache.GetItem(cachekey);
                if (cacheItem != null)
                {
                    return cacheItem.EnvironmentBright;
                }
            }
            return null;
        }

        /// <summary>
        /// Wraps one screen's monitor data and stamps Time with the creation time.
        /// </summary>
        private class ScreenMonitorDataCacheItem : CacheItem
        {
            public ScreenMonitorData MonitorData { get; set; }

            public ScreenMonitorDataCacheItem(ScreenMonitorData mdata)
            {
                MonitorData = mdata;
                Key = GetScreenMonitorCacheKey(mdata.Screen);
                Time = DateTime.Now;
            }

            /// <summary>
            /// The key uses only the SN, so two addresses with the same SN share one cache entry.
            /// </summary>
            public static string GetScreenMonitorCacheKey(ScreenAddress address)
            {
                return string.Format("ScreenMonitorDataCacheItem{0}", address.SN);
            }
        }

        /// <summary>
        /// Keeps the address alongside the two brightness readings so a single item can answer both
        /// brightness queries.
        /// </summary>
        private class ScreenBrightDataCacheItem : CacheItem
        {
            public ScreenAddress Address { get; set; }

            public ScanBDBrightness ScreenBright { get; set; }

            public EnvironmentBrightness EnvironmentBright { get; set; }

            /// <summary>
            /// Both halves start at -1 with ReadResultState None and alarm level Normal, so
            /// whichever half has not been received yet reads as "not read" rather than null.
            /// </summary>
            public ScreenBrightDataCacheItem(ScreenAddress address)
            {
                Address = address;
                Key = CreateBrightCacheKey(address);
                Time = DateTime.Now;
                ScreenBright = new ScanBDBrightness()
                {
                    AlarmState = new MonitorItemAlarmState()
                    {
                        Level = AlarmConfig.AlarmLevel.Normal
                    },
                    BrightnessValue = -1,
                    ReadResultState = ReadResultStateType.None
                };
                EnvironmentBright = new EnvironmentBrightness()
                {
                    AlarmState = new MonitorItemAlarmState()
                    {
                        Level = AlarmConfig.AlarmLevel.Normal
                    },
                    Brightness = -1,
                    ReadResultState = ReadResultStateType.None
                };
            }

            /// <summary>
            /// Shared by both handlers and both getters so they all reach the same item for a
            /// screen SN.
            /// </summary>
            public static string CreateBrightCacheKey(ScreenAddress address)
            {
                return string.Format("ScreenBrightDataCacheItem{0}", address.SN);
            }
        }

        /// <summary>
        /// Holds a symbol error rate for one scan-board read region.
        /// </summary>
        private class ScanBDPropDataCacheItem : CacheItem
        {
            public ScanBDReadRegionAddress Address { get; set; }

            public int SymbolErrorRate { get; set; }

            public ScanBDPropDataCacheItem(ScanBDReadRegionAddress address)
            {
                Address = address;
                Key = ToCacheKey(address);
                Time = DateTime.Now;
            }

            public static string ToCacheKey(ScanBDReadRegionAddress address)
            {
                // For example, COM "COM3", sender index 0 and connect index 2 give
                // "ScanBDPropDataCacheItemCOM3-0-2".
                return string.Format("ScanBDPropDataCacheItem{0}-{1}-{2}", address.COM, address.SenderIndex, address.ConnectIndex);
            }
        }

    }
}
