/*
 * Queues outgoing read and write requests instead of sending them on the caller's thread, then
 * sends them one at a time from a background thread. Each overridden SendRequest method checks
 * registration, wraps the package in a PackageRequestSendInfo and enqueues it. The worker loop
 * started by Initalize dequeues a request, hands the package to PackageLogService for logging, and
 * calls the matching base-class send. SetCacheEnable pauses draining while requests keep
 * accumulating, and SetCacheDisable resumes it. A shared AutoResetEvent wakes the worker whenever
 * a request is queued, the cache flag changes or Terminate is called, and the queue is capped by
 * dropping its oldest entry.
 */
using Log4NetLibrary;
using Nova.LCT.Message.Client;
using Nova.Message.Common;
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Nova.Monitoring.MarsMonitorDataReader
{
    // 服务器传输代理类
    internal class LCTServerCacheProxy : LCTServerMessageProxy
    {
        /// <summary>
        /// While true, the worker takes nothing from the queue and waits on the event, so requests
        /// pile up until SetCacheDisable clears the flag.
        /// </summary>
        private bool _isCache = false;
        /// <summary>
        /// FIFO of pending requests; filled by the SendRequest overrides and drained only by
        /// ThreadSendWork.
        /// </summary>
        private ConcurrentQueue<PackageRequestSendInfo> _requestList = new ConcurrentQueue<PackageRequestSendInfo>();
        /// <summary>
        /// Set by Terminate and cleared by Initalize; the worker checks it once per loop pass.
        /// </summary>
        private bool _isExit = false;
        private Thread _sendThread;
        /// <summary>
        /// Auto-reset, so each Set releases one WaitOne of the worker; a Set with nobody waiting
        /// stays signalled until the next WaitOne, so a signal given between the worker's queue
        /// check and its wait is not lost.
        /// </summary>
        private AutoResetEvent _autoEvent = new AutoResetEvent(false);
        /// <summary>
        /// Trim limit: EnqueueRequest drops one oldest entry when the count is above this, so the
        /// queue peaks at 50001 (count 50001 → drop to 50000 → enqueue back to 50001).
        /// </summary>
        private readonly int MAXQueueCount = 50000;
        /// <summary>
        /// Held by EnqueueRequest's check, trim and enqueue and by the worker's dequeue, so those
        /// steps do not interleave.
        /// </summary>
        private object _queueLockObj = new object();
        private PackageLogService _pservice;
        /// <summary>
        /// Back-off in milliseconds after the worker catches an exception, so a repeating failure
        /// does not spin the loop.
        /// </summary>
        private int _sendSleepMil = 20;
        private Log4netService _log = new Log4netService("CacheServer");
        /// <summary>
        /// 构造函数
        /// </summary>
        public LCTServerCacheProxy()
            : base()
        {
            // The four handlers only write a message or the current equipment table to the debug
            // log.
            this.EquipmentChangeEvent += new EventHandler(LCTServerCacheProxy_EquipmentChangeEvent);
            this.CompleteConnectEquipment += new ConnectEquipmentEventHandler(LCTServerCacheProxy_CompleteConnectEquipment);
            this.CompleteConnectAllController += new EventHandler(LCTServerCacheProxy_CompleteConnectAllController);
            this.ServerProcessChanged += new EventHandler(LCTServerCacheProxy_ServerProcessChanged);
            _log = new Log4netService("CacheServer");
            // Shares this proxy's logger, so package request and response lines land in the same
            // CacheServer log.
            _pservice = new PackageLogService(_log);
            // Set through the type, so this is a static setting shared by the whole process, not
            // just this proxy.
            Nova.LCT.GigabitSystem.Log.SystemLogCtrl.LogEnable = false;
            
        }

        private void LCTServerCacheProxy_ServerProcessChanged(object sender, EventArgs e)
        {
            _log.Debug("LCTServerCacheProxy_ServerProcessChanged:服务进程变更");
        }

        void LCTServerCacheProxy_CompleteConnectAllController(object sender, EventArgs e)
        {
            _log.Debug("LCTServerCacheProxy_CompleteConnectAllController" +
                EquipmentTableHelper.EquipmentTableToString(EquipmentTable));
        }

        void LCTServerCacheProxy_CompleteConnectEquipment(object sender, ConnectEquipmentEventArgs e)
        {
            _log.Debug("LCTServerCacheProxy_CompleteConnectEquipment" +
                 EquipmentTableHelper.EquipmentTableToString(EquipmentTable));
        }

        void LCTServerCacheProxy_EquipmentChangeEvent(object sender, EventArgs e)
        {
            _log.Debug("LCTServerCacheProxy_EquipmentChangeEvent:" + EquipmentTableHelper.EquipmentTableToString(EquipmentTable));
        }

        #region 发送消息线程

        /// <summary>
        /// Runs the base setup first, then starts the sender; the exit flag is cleared so a proxy
        /// started again after Terminate loops again, and IsBackground lets the process exit
        /// without waiting for this thread.
        /// </summary>
        public override void Initalize()
        {
            base.Initalize();
            _isExit = false;
            _sendThread = new Thread(ThreadSendWork);
            _sendThread.IsBackground = true;
            _sendThread.Start();
        }

        public override void Terminate()
        {
            // The flag is set and the event signalled before base.Terminate, so a worker blocked
            // in WaitOne wakes, sees the flag and leaves the loop; Abort runs only if the thread
            // has not stopped by then.
            _isExit = true;
            _autoEvent.Set();
            _log.Debug("LCTServerCacheProxy_Terminate:Terminate");
            base.Terminate();
            if (this._sendThread != null && _sendThread.ThreadState != ThreadState.Stopped)
            {
                _sendThread.Abort();
            }
        }

        //线程方法
        private void ThreadSendWork()
        {
            // Each pass sends at most one request and then pauses 2 ms; with caching on or the
            // queue empty it blocks on the event instead.
            while (!_isExit)
            {
                PackageRequestSendInfo prinfo = null;
                try
                {
                    if (!_isCache && _requestList.Count > 0)
                    {
                        lock (_queueLockObj)
                        {
                            // Taken under the lock so it cannot interleave with the trim in
                            // EnqueueRequest.
                            _requestList.TryDequeue(out prinfo);
                        }
                    }
                    if (prinfo != null)
                    {
                        // Logged before sending so PackageLogService can hook the package's begin
                        // and complete events before they are raised.
                        _pservice.LogPackage(prinfo.ReceivePackage);
                        // Calls the base-class methods directly; calling this class's overrides
                        // would enqueue the package again instead of sending it. The as-casts
                        // yield null when the package's runtime type does not match the
                        // PackageType tag.
                        switch (prinfo.PackageType)
                        {
                            case PackageType.ReadData:
                                base.SendRequestReadData(prinfo.ReceivePackage as PackageRequestReadData);
                                break;
                            case PackageType.ReadFile:
                                base.SendRequestReadFile(prinfo.ReceivePackage as PackageRequestReadFile);
                                break;
                            case PackageType.ReadMem:
                                base.SendRequestReadMemData(prinfo.ReceivePackage as PackageRequestReadMemData);
                                break;
                            case PackageType.WirteData:
                                base.SendRequestWriteData(prinfo.ReceivePackage as PackageRequestWriteData);
                                break;
                            case PackageType.WirteFile:
                                base.SendRequestWriteFile(prinfo.ReceivePackage as PackageRequestWriteFile);
                                break;
                            case PackageType.WirteMem:
                                base.SendRequestWriteMemData(prinfo.ReceivePackage as PackageRequestWriteMemData);
                                break;
                        }

                        // Short pause between consecutive sends.
                        Thread.Sleep(2);
                    }
                    else
                    {
                        // Woken by EnqueueRequest, SetCacheEnable, SetCacheDisable or Terminate.
                        // SetCacheDisable signals, so queued requests are sent once caching is
                        // turned off.
                        _autoEvent.WaitOne();
                    }
                }
                catch(Exception ex)
                {
                    // An exception from logging or sending is traced and that request is not
                    // re-queued; the loop goes on after the back-off.
                    System.Diagnostics.Trace.WriteLine("ThreadSendWork:" + ex.Message+":"+ex.StackTrace);
                    Thread.Sleep(_sendSleepMil);
                    continue;
                }
            }
        }

        /// <summary>
        /// Only sets the flag and wakes the worker; requests already queued stay in the queue.
        /// </summary>
        public void SetCacheEnable()
        {
            _isCache = true;
            _autoEvent.Set();
        }

        /// <summary>
        /// Clearing the flag and signalling lets a worker that is waiting resume draining the
        /// backlog at once.
        /// </summary>
        public void SetCacheDisable()
        {
            _isCache = false;
            _autoEvent.Set();
        }

        /// <summary>
        /// When over the limit, the oldest entry is dropped rather than the new one, and the
        /// dropped value is discarded; the worker is signalled after the lock is released.
        /// </summary>
        private void EnqueueRequest(PackageRequestSendInfo rinfo)
        {
            lock (_queueLockObj)
            {
                if (_requestList.Count > MAXQueueCount)
                {
                    PackageRequestSendInfo msg = new PackageRequestSendInfo(); ;
                   _requestList.TryDequeue(out msg);
                }
                _requestList.Enqueue(rinfo);
            }

            _autoEvent.Set();
        }
        #endregion

        #region 发送请求
        /// <summary>
        /// 发送请求读取数据(ReadData)
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public override bool SendRequestReadData(PackageRequestReadData pack)
        {
            // Returns true when the request was queued, not when it was sent; a request with
            // ReplyDataLength 0, or made before registration, gets false and is never queued.
            if (this.IsRegisted && pack.ReplyDataLength > 0)
            {
                var dtnow = DateTime.Now;
                var msg = new PackageRequestSendInfo()
                {
                    PackageType = PackageType.ReadData,
                    SortKey = dtnow.Ticks,
                    ReceivePackage = pack,
                    ReceiveTime = dtnow,
                };
                EnqueueRequest(msg);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 发送请求读取内存数据(ReadMemData)
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public override bool SendRequestReadMemData(PackageRequestReadMemData pack)
        {
            // Unlike ReadData and WriteData there is no length check; only registration is
            // required.
            if (this.IsRegisted)
            {
                var dtnow = DateTime.Now;
                var msg = new PackageRequestSendInfo()
                {
                    PackageType = PackageType.ReadMem,
                    SortKey = dtnow.Ticks,
                    ReceivePackage = pack,
                    ReceiveTime = dtnow,
                };
                EnqueueRequest(msg);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 发送请求读取文件(ReadFile)
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public override bool SendRequestReadFile(PackageRequestReadFile pack)
        {
            if (this.IsRegisted)
            {
                var dtnow = DateTime.Now;
                var msg = new PackageRequestSendInfo()
                {
                    PackageType = PackageType.ReadFile,
                    SortKey = dtnow.Ticks,
                    ReceivePackage = pack,
                    ReceiveTime = dtnow,
                };
                EnqueueRequest(msg);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 发送请求写数据(WriteData)
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public override bool SendRequestWriteData(PackageRequestWriteData pack)
        {
            // A write with DataLength 0 gets false and is not queued.
            if (this.IsRegisted && pack.DataLength > 0)
            {
                var dtnow = DateTime.Now;
                var msg = new PackageRequestSendInfo()
                {
                    PackageType = PackageType.WirteData,
                    SortKey = dtnow.Ticks,
                    ReceivePackage = pack,
                    ReceiveTime = dtnow,
                };
                EnqueueRequest(msg);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 发送请求写内存数据(WriteMemData)
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public override bool SendRequestWriteMemData(PackageRequestWriteMemData pack)
        {
            if (this.IsRegisted)
            {
                var dtnow = DateTime.Now;
                var msg = new PackageRequestSendInfo()
                {
                    PackageType = PackageType.WirteMem,
                    SortKey = dtnow.Ticks,
                    ReceivePackage = pack,
                    ReceiveTime = dtnow,
                };
                EnqueueRequest(msg);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 发送请求写文件(WriteFile)
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public override bool SendRequestWriteFile(PackageRequestWriteFile pack)
        {
            if (this.IsRegisted)
            {
                // As in the other overrides, the current time is stamped as both ReceiveTime and
                // SortKey ticks before queueing.
                var dtnow = DateTime.Now;
                var msg = new PackageRequestSendInfo()
                {
                    PackageType = PackageType.WirteFile,
                    SortKey = dtnow.Ticks,
                    ReceivePackage = pack,
                    ReceiveTime = dtnow,
                };
                EnqueueRequest(msg);
                return true;
            }
            return false;
        }
        #endregion
    }
}
