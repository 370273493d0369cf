/*
 * Wraps a swappable server proxy object, forwards read and write requests to it, and turns its
 * connection-complete notifications into completion, online and offline events. InitService
 * detaches the handlers from the current proxy, attaches them to the new one and initialises it.
 * For a message proxy it also registers with the server, and if that fails it retries in the
 * background. Each completion notification copies the proxy's equipment table, compares it with
 * the copy kept from the previous pass, and raises events for the sender indices that appeared or
 * vanished. A static flag makes overlapping passes skip rather than queue. Device events are
 * raised on the thread pool, while service errors are raised on the calling thread.
 */
using Nova.LCT.Message.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Threading;
using Nova.Monitoring.MarsMonitorDataReader;
using Nova.LCT.GigabitSystem.Test;

namespace ServerProxy
{
    class ServiceProxy : IServiceProxy
    {

        /// <summary>
        /// Returns a new dictionary filled from the proxy's table on each read. With no proxy set,
        /// temper is null and the loop throws. The catch turns that, like any other failure, into
        /// an empty dictionary, and the next completion pass then reports every known sender
        /// offline.
        /// </summary>
        public Dictionary<string, EquipmentInfo> EquipmentTable
        {
            get
            {
                try
                {
                    Dictionary<string, EquipmentInfo> temper = _proxySub?.EquipmentTable;
                    Dictionary<string, EquipmentInfo> price = new Dictionary<string, EquipmentInfo>();
                    foreach (var item in temper)
                    {
                        price.Add(item.Key, item.Value);
                    }
                    return price;
                }
                catch (Exception ex)
                {
                    return new Dictionary<string, Nova.LCT.Message.Client.EquipmentInfo>();
                }
            }
        }

        /// <summary>
        /// SERVER_NAME is used both as the process name looked up by ReStartMarsService and as the
        /// executable's file name in SERVER_PATH, while SERVER_FORM_NAME is the identifier passed
        /// to Register.
        /// </summary>
        readonly string SERVER_NAME = "MarsServerProvider";
        readonly string SERVER_FORM_NAME = "A7F89E4D-04F4-46a6-9754-A334B3E8FEE5";

        readonly string SERVER_PATH;
        string SERVER_VERSION = string.Empty;

        /// <summary>
        /// Gate checked by every Send method; while false, requests are refused without reaching
        /// the proxy.
        /// </summary>
        bool _proxyIsOk = true;

        #region Variable
        /// <summary>
        /// server proxy
        /// </summary>
        ILCTServerBaseProxy _proxySub;

        /// <summary>
        /// Table seen by the previous completion pass. It starts empty, so the first pass reports
        /// every sender index as online.
        /// </summary>
        Dictionary<string, EquipmentInfo> _lastEquipmentTable = new Dictionary<string, Nova.LCT.Message.Client.EquipmentInfo>();

        /// <summary>
        /// Static, so one guard is shared by every ServiceProxy instance. It holds 1 while a
        /// completion pass runs and 0 otherwise.
        /// </summary>
        static int _readflag;
        #endregion

        #region Public Event

        public event EventHandler<DeviceComplateEventArgs> OnDeviceComplate;

        /// <summary>
        /// Event notification new device connection.
        /// </summary>
        public event EventHandler<DeviceConnectEventArgs> OnNewDeviceOnline;

        /// <summary>
        /// Event notification device offline.
        /// </summary>
        public event EventHandler<DeviceConnectEventArgs> OnDeviceOffline;

        public event EventHandler<ServiceErrorEventArgs> OnServiceError;

        public event EventHandler<ServiceErrorEventArgs> OnServiceOk;

        #endregion

        #region Constructor

        #endregion

        public ServiceProxy()
        {
            // The path begins with a backslash, so it resolves against the root of the current
            // drive rather than the working directory.
            SERVER_PATH = "\\MarsServerProvider\\" + SERVER_NAME + ".exe";
        }

        /// <summary>
        /// The object must implement ILCTServerBaseProxy. Otherwise the as cast yields null, and
        /// InitService throws on its first subscription after the old proxy has already been
        /// detached.
        /// </summary>
        public void SetRealProxy(object proxy)
        {
            InitService(proxy as ILCTServerBaseProxy);
        }

        public void SetDomeModel()
        {
            InitService(new LCTServerProxyTest());
        }

        /// <summary>
        /// Acts only while the test proxy is current, replacing it with a new LCTServerCacheProxy;
        /// a proxy set through SetRealProxy is left in place.
        /// </summary>
        public void ClearDomeModel()
        {
            if (_proxySub is LCTServerProxyTest)
            {
                InitService();
            }
        }

        #region Function
        /// <summary>
        /// Begin communications with the LCT Server Provider module
        /// </summary>
        internal bool InitService(ILCTServerBaseProxy proxy)
        {
            // Every handler is removed from the old proxy before the swap so it can no longer
            // raise events into this instance. A cache proxy is also unregistered, but the old
            // proxy is not terminated here, unlike in UnitService.
            if (_proxySub != null)
            {
                if (_proxySub is LCTServerMessageProxy)
                {
                    ((_proxySub as LCTServerMessageProxy)).ServerProcessChanged -= _proxySub_ServerProcessChanged;
                }
                _proxySub.EquipmentChangeEvent -= _proxySub_EquipmentChangeEvent;
                _proxySub.CompleteConnectEquipment -= _proxySub_CompleteConnectEquipment;
                _proxySub.CompleteConnectAllController -= _proxySub_CompleteConnectAllController;
                // The test proxy's completion event is attached through its own type, so removal
                // is done through the interface and through that type.
                if (_proxySub is LCTServerProxyTest)
                {
                    (_proxySub as LCTServerProxyTest).CompleteConnectAllController -= _proxySub_CompleteConnectAllController;
                }
                _proxySub.NotifyRegisterErrEvent -= _proxySub_NotifyRegisterErrEvent;
                if (_proxySub is LCTServerCacheProxy)
                {
                    (_proxySub as LCTServerCacheProxy).UnRegister();
                }
                _proxySub = null;
            }
            // proxy must be non-null, because the subscriptions below dereference it.
            _proxySub = proxy;
            if (_proxySub is LCTServerMessageProxy)
            {
                ((_proxySub as LCTServerMessageProxy)).ServerProcessChanged += _proxySub_ServerProcessChanged;
            }
            _proxySub.EquipmentChangeEvent += _proxySub_EquipmentChangeEvent;
            _proxySub.CompleteConnectEquipment += _proxySub_CompleteConnectEquipment;
            if (_proxySub is LCTServerProxyTest)
            {
                (_proxySub as LCTServerProxyTest).CompleteConnectAllController += _proxySub_CompleteConnectAllController;
            }
            else
            {
                _proxySub.CompleteConnectAllController += _proxySub_CompleteConnectAllController;
            }
            _proxySub.NotifyRegisterErrEvent += _proxySub_NotifyRegisterErrEvent;
            _proxySub.Initalize();
            _proxySub.HandshakeServerProviderInterval = 10000; // 10 seconds
            // Only a message proxy registers; any proxy that is not an LCTServerMessageProxy ends
            // with false after initialisation.
            if (_proxySub is LCTServerMessageProxy)
            {
                string version = "";
                bool result = (_proxySub as LCTServerMessageProxy).Register(SERVER_FORM_NAME, out version);
                if (result == true)
                {
                    // Each of the three delayed passes diffs against the table left by the pass
                    // before it. Senders that finish connecting within about nine seconds of
                    // registration still produce online events, and unchanged senders produce
                    // none.
                    Task.Run(() =>
                    {
                        Thread.Sleep(3000);
                        _proxySub_CompleteConnectAllController(this, new EventArgs());
                        Thread.Sleep(3000);
                        _proxySub_CompleteConnectAllController(this, new EventArgs());
                        Thread.Sleep(3000);
                        _proxySub_CompleteConnectAllController(this, new EventArgs());
                    });
                    return result;
                }
                // The caller gets false at once, while registration keeps being retried in the
                // background, up to int.MaxValue attempts a second apart.
                Task.Run(() => ReRegisteProxy(int.MaxValue));
                return result;
            }
            return false;
        }

        /// <summary>
        /// Default setup, used by ServiceProxyManager.Init and by ClearDomeModel.
        /// </summary>
        internal bool InitService()
        {
            return InitService(new LCTServerCacheProxy());
        }

        /// <summary>
        /// Detaches the same handlers as InitService and then calls Terminate. With no proxy set it
        /// does nothing and still returns true.
        /// </summary>
        internal bool UnitService()
        {
            if (_proxySub != null)
            {
                if (_proxySub is LCTServerMessageProxy)
                {
                    ((_proxySub as LCTServerMessageProxy)).ServerProcessChanged -= _proxySub_ServerProcessChanged;
                }
                _proxySub.EquipmentChangeEvent -= _proxySub_EquipmentChangeEvent;
                _proxySub.CompleteConnectEquipment -= _proxySub_CompleteConnectEquipment;
                _proxySub.CompleteConnectAllController -= _proxySub_CompleteConnectAllController;
                _proxySub.NotifyRegisterErrEvent -= _proxySub_NotifyRegisterErrEvent;
                if (_proxySub is LCTServerCacheProxy)
                {
                    (_proxySub as LCTServerCacheProxy).UnRegister();
                }
                _proxySub.Terminate();
                _proxySub = null;
            }
            return true;
        }

        /// <summary>
        /// Makes sure the server process is running, then tries to register, waiting 1 second
        /// between attempts. Each retry jumps back to the start, so a large repeat count does not
        /// grow the stack.
        /// </summary>
        bool ReRegisteProxy(int repeat)
        {
        retry:
            // Check service is ok
            ReStartMarsService();
            if (_proxySub is LCTServerMessageProxy)
            {
                string version = "";
                if ((_proxySub as LCTServerMessageProxy).Register(SERVER_FORM_NAME, out version))
                {
                    // A successful retry schedules a single completion pass after three seconds,
                    // not the three passes InitService schedules.
                    Task.Run(() =>
                    {
                        Thread.Sleep(3000);
                        _proxySub_CompleteConnectAllController(this, new EventArgs());

                    });
                }
                else
                {
                    // repeat counts the remaining retries, so repeat + 1 attempts are made in all.
                    // With 0, the first failure returns false.
                    if (repeat == 0)
                    {
                        return false;
                    }
                    Thread.Sleep(1000);
                    repeat--;
                    goto retry;
                }
                return true;
            }
            // Returns false without retrying when the current proxy is not a message proxy.
            return false;
        }

        /// <summary>
        /// Returns true when a process named SERVER_NAME is running. Otherwise it starts
        /// SERVER_PATH if that file exists and waits three seconds for the process before
        /// registration is tried. It returns false when neither holds.
        /// </summary>
        bool ReStartMarsService()
        {
            Process[] myproc = Process.GetProcessesByName(SERVER_NAME);

            if (myproc != null && myproc.Length > 0)
                return true;
            if (File.Exists(SERVER_PATH))
            {
                Process.Start(SERVER_PATH);
                Thread.Sleep(3000);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Forwarded synchronously on the raising thread, with the fixed reason RegisterErr.
        /// </summary>
        void _proxySub_NotifyRegisterErrEvent(object sender, Nova.LCT.Message.Client.NotifyRegisterErrorEventArgs e)
        {
            if (OnServiceError != null)
                OnServiceError(this, new ServiceErrorEventArgs() { Reason = "RegisterErr" });
        }

        /// <summary>
        /// Runs one diffing pass unless another is in progress. Interlocked.Exchange sets the flag
        /// and returns its old value, so a call that sees 1 returns at once and its notification is
        /// dropped, not queued.
        /// </summary>
        void _proxySub_CompleteConnectAllController(object sender, EventArgs e)
        {
            if (Interlocked.Exchange(ref _readflag, 1) == 0)
            {
                try
                {
                    if (OnDeviceComplate != null)
                    {
                        // The lambda reads EquipmentTable when the task runs, so its key list can
                        // differ from the table diffed below.
                        Task.Run(() => OnDeviceComplate(this, new DeviceComplateEventArgs() { COMS = EquipmentTable.Keys.ToList() }));
                    }

                    Dictionary<string, EquipmentInfo> result = EquipmentTable;
                    List<Tuple<string, int>> comsOn = new List<Tuple<string, int>>();
                    List<Tuple<string, int>> comsOff = new List<Tuple<string, int>>();
                    foreach (var item in result)
                    {
                        // A key not seen before takes every index from 0 to EquipTypeCount - 1
                        // online.
                        if (_lastEquipmentTable.ContainsKey(item.Key) == false)
                        {
                            for (int i = 0; i < item.Value.EquipTypeCount; i++)
                            {
                                comsOn.Add(new Tuple<string, int>(item.Key, i));
                            }
                        }
                        else
                        {
                            // Example with a previous count of 2 and a current count of 4: diff is
                            // -2, and indices 2 and 3 go online. With a previous count of 4 and a
                            // current count of 1, diff is 3, and indices 3, 2 and 1 go offline in
                            // that order. Equal counts add nothing.
                            int diff = _lastEquipmentTable[item.Key].EquipTypeCount - item.Value.EquipTypeCount;
                            if (diff < 0)
                            {
                                for (int i = diff; i < 0; i++)
                                {
                                    comsOn.Add(new Tuple<string, int>(item.Key, item.Value.EquipTypeCount + i));
                                }
                            }
                            else if (diff > 0)
                            {
                                for (int i = diff; i > 0; i--)
                                {
                                    comsOff.Add(new Tuple<string, int>(item.Key, item.Value.EquipTypeCount + i - 1));
                                }
                            }
                        }
                    }
                    // A key missing from the new table takes all of its previous indices offline.
                    foreach (var item in _lastEquipmentTable)
                    {
                        if (result.ContainsKey(item.Key) == false)
                        {
                            for (int i = 0; i < item.Value.EquipTypeCount; i++)
                            {
                                comsOff.Add(new Tuple<string, int>(item.Key, i));
                            }
                        }
                    }
                    // Becomes the baseline that the next pass diffs against.
                    _lastEquipmentTable = result;

                    if (comsOn.Count > 0)
                    {
                        // The list is materialised before Task.Run, so the handler receives this
                        // pass's result even if later passes run meanwhile.
                        List<SenderConnectInfo> onlines = comsOn.Select(a => new SenderConnectInfo() { Com = a.Item1, SenderIndex = a.Item2 }).ToList();
                        if (OnNewDeviceOnline != null)
                        {
                            Task.Run(() => OnNewDeviceOnline(this, new DeviceConnectEventArgs() { ConnectSenders = onlines, Connect = ConnectType.ConnectOn }));
                        }
                    }

                    if (comsOff.Count > 0)
                    {
                        List<SenderConnectInfo> offlines = comsOff.Select(a => new SenderConnectInfo() { Com = a.Item1, SenderIndex = a.Item2 }).ToList();
                        if (OnDeviceOffline != null)
                        {
                            Task.Run(() => OnDeviceOffline(this, new DeviceConnectEventArgs() { ConnectSenders = offlines, Connect = ConnectType.ConnectOff }));
                        }
                    }
                }
                catch
                {
                }
                // Cleared after the try/catch, so an exception in the pass cannot leave the flag
                // at 1 and block every later pass.
                Interlocked.Exchange(ref _readflag, 0);
            }
        }

        void _proxySub_CompleteConnectEquipment(object sender, ConnectEquipmentEventArgs e)
        {

        }

        void _proxySub_EquipmentChangeEvent(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reports ProcessChanged synchronously, then starts a background re-registration loop.
        /// That loop also restarts the server process when no process named SERVER_NAME is found.
        /// </summary>
        void _proxySub_ServerProcessChanged(object sender, EventArgs e)
        {
            if (OnServiceError != null)
            {
                OnServiceError(this, new ServiceErrorEventArgs() { Reason = "ProcessChanged" });
            }

            Task.Run(() => ReRegisteProxy(int.MaxValue));

        }

        #region Send data

        /// <summary>
        /// Returns false without sending when there is no proxy or _proxyIsOk is false; otherwise
        /// it returns the proxy's own result. The three Send methods below follow the same pattern.
        /// </summary>
        public bool SendRequestReadData(Nova.Message.Common.PackageRequestReadData pack)
        {
            if (_proxySub == null || _proxyIsOk == false)
            {
                return false;
            }
            if (_proxySub.SendRequestReadData(pack))
            {
                return true;
            }
            return false;
        }

        public bool SendRequestReadFile(Nova.Message.Common.PackageRequestReadFile pack)
        {
            if (_proxySub == null || _proxyIsOk == false)
            {
                return false;
            }
            if (_proxySub.SendRequestReadFile(pack))
            {
                return true;
            }
            return false;
        }

        public bool SendRequestWriteData(Nova.Message.Common.PackageRequestWriteData pack)
        {
            if (_proxySub == null || _proxyIsOk == false)
            {
                return false;

            }
            if (_proxySub.SendRequestWriteData(pack))
            {
                return true;
            }
            return false;
        }

        public bool SendRequestWriteFile(Nova.Message.Common.PackageRequestWriteFile pack)
        {

            if (_proxySub == null || _proxyIsOk == false)
            {
                return false;
            }
            if (_proxySub.SendRequestWriteFile(pack))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null before any InitService call and after UnitService.
        /// </summary>
        public object GetRealProxy()
        {
            return _proxySub;
        }

        /// <summary>
        /// False when no proxy is set; otherwise the proxy's own IsRegisted flag.
        /// </summary>
        public bool ServiceIsRegister()
        {
            if (_proxySub == null)
            {
                return false;
            }
            return _proxySub.IsRegisted;
        }

        void NotifyServiceError(string reason)
        {
            if (OnServiceError != null)
            {
                OnServiceError(this, new ServiceErrorEventArgs() { Reason = reason });
            }
        }

        /// <summary>
        /// Requires a proxy to be set, because the call goes straight to _proxySub.
        /// </summary>
        public bool ConnectEquipment(string com)
        {
            return _proxySub.ConnectController(com);
        }

        #endregion

        #endregion

        /// <summary>
        /// Has no effect unless the current proxy is an LCTServerCacheProxy; SetCacheDisable below
        /// follows the same rule.
        /// </summary>
        public void SetCacheEnable()
        {
            if (_proxySub is LCTServerCacheProxy)
            {
                (_proxySub as LCTServerCacheProxy).SetCacheEnable();
            }
        }

        public void SetCacheDisable()
        {
            if (_proxySub is LCTServerCacheProxy)
            {
                (_proxySub as LCTServerCacheProxy).SetCacheDisable();
            }
        }
    }

}
