/*
 * Writes readable request and response lines to the log for device packages sent by the cache
 * proxy. LogPackage hooks each package's begin and complete events; in the default mode it parks
 * the package in a list keyed by serial number and writes the request line only when the begin
 * event is raised, while with IsNewProxy set it writes the request line at once. The complete hook
 * writes the response line. FormatPackageBase builds each line from package fields, a description
 * from PraseService and the reply text from ParsePackageInfo, and LogMessage routes it to the
 * logger. The list is locked because LogPackage and the event handlers both touch it.
 */
using AnalysisThirdGeneration;
using Log4NetLibrary;
using Nova.Message.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Nova.Monitoring.MarsMonitorDataReader
{
    /// <summary>
    /// Tells the cache proxy's worker which base send method to call for a queued request.
    /// </summary>
    internal enum PackageType
    {
        ReadData,
        WirteData,
        ReadFile,
        WirteFile,
        ReadMem,
        WirteMem
    }

    /// <summary>
    /// One queued request: the package, its kind and the time it was queued, with that time's ticks
    /// as SortKey.
    /// </summary>
    class PackageRequestSendInfo
    {
        public long SortKey { get;set;}
        public PackageType PackageType { get;set;}
        public DateTime ReceiveTime { get;set;}
        public PackageBase ReceivePackage { get;set;}
    }

    class PackageLogService
    {
        private ILogService _log = null;
        /// <summary>
        /// False by default, which selects the deferred logging path in LogPackage.
        /// </summary>
        private bool _isNewProxy = false;
        public bool IsNewProxy
        {
            get
            {
                return _isNewProxy;
            }
            set
            {
                _isNewProxy = value;                
            }
        }
        PraseService _prase = new PraseService();
        private object _lockobj = new object();
        /// <summary>
        /// Packages waiting for their begin event, keyed and ordered by SerialNum;
        /// AddSortedListItem keeps it near 100 entries.
        /// </summary>
        private SortedList<uint, PackageBase> _cachePackage = new SortedList<uint, PackageBase>();
        public PackageLogService(ILogService log)
        {
            _log = log;
        }

        public void LogPackage(PackageBase pack)
        {
            if (pack != null)
            {
                // Each handler is removed before it is added, so calling LogPackage twice on one
                // package still leaves one subscription and one log line per event.
                pack.CompleteRequestEvent -= new CompletePackageRequestEventHandler(PackageCompleteHook);
                pack.CompleteRequestEvent += new CompletePackageRequestEventHandler(PackageCompleteHook);
                pack.BeginRequestEvent -= new BeginPackageRequestEventHandler(Pack_BeginRequestEvent);
                pack.BeginRequestEvent += new BeginPackageRequestEventHandler(Pack_BeginRequestEvent);

                // The default mode defers the request line to the begin event; new-proxy mode logs
                // it now, and since nothing is stored, the begin hook's lookup then returns null
                // and ends in the caught-exception message.
                if (!_isNewProxy)
                {
                    AddSortedListItem(pack);
                }
                else
                {
                    LogMessage(FormatPackageBase(pack, 0));
                }
            }
        }

        private void AddSortedListItem(PackageBase pack)
        {
            lock (_lockobj)
            {
                try
                {
                    // Once more than 100 are stored, every entry past the first 100 in ascending
                    // serial order is removed and unhooked, so those packages are never logged.
                    // Example: with 101 stored, the one with the highest serial number goes.
                    if (_cachePackage.Count > 100)//超出区间范围，解除挂载
                    {
                        // The entries past the first 100 are copied out before the loop changes
                        // the list.
                        var queue = _cachePackage.Skip(100).ToList();//可能被没有回复队列
                        if (queue != null && queue.Count() > 0)
                        {
                            foreach (var item in queue)
                            {
                                _cachePackage.Remove(item.Key);
                                item.Value.BeginRequestEvent -= new BeginPackageRequestEventHandler(Pack_BeginRequestEvent);//解除挂载
                                item.Value.CompleteRequestEvent -= new CompletePackageRequestEventHandler(PackageCompleteHook);//解除挂载
                            }
                        }

                    }

                    // A repeated serial number replaces the stored package instead of making Add
                    // throw.
                    if (_cachePackage.ContainsKey(pack.SerialNum))
                    {
                        _cachePackage[pack.SerialNum] = pack;
                    }
                    else
                    {
                        _cachePackage.Add(pack.SerialNum, pack);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Take-and-remove: returns the stored package once, and null for the same serial number
        /// after that.
        /// </summary>
        private PackageBase GetSortedListItem(uint snum)
        {
            lock (_lockobj)
            {
                PackageBase item = null;
                if (_cachePackage.ContainsKey(snum))
                {
                    item = _cachePackage[snum];
                    _cachePackage.Remove(snum);
                }
                return item;
            }
        }


        private void Pack_BeginRequestEvent(object sender, BeginPackageRequestEventArgs e)
        {
            // Unsubscribes first so a package raising the event again logs its request only once.
            e.Request.BeginRequestEvent -= new BeginPackageRequestEventHandler(Pack_BeginRequestEvent);
            try
            {
                // If the serial number is not in the list, the null package makes
                // FormatPackageBase throw, and the catch logs that exception message in place of
                // the request line.
                LogMessage(FormatPackageBase(GetSortedListItem(e.Request.SerialNum), 0));
            }
            catch (Exception ex)
            {
                LogMessage("PackageLogService:LogPackage:" + ex.Message);
            }
        }

        void PackageCompleteHook(object sender, CompletePackageRequestEventArgs e)
        {
            // Response side: logs the package as it stands at completion, with flag 1 selecting
            // the response label.
            e.Request.CompleteRequestEvent -= new CompletePackageRequestEventHandler(PackageCompleteHook);
            try
            {
                LogMessage(FormatPackageBase(e.Request, 1));
            }
            catch (Exception ex)
            {
                LogMessage("PackageLogService:PackageCompleteHook:" + ex.Message);
            }
        }

        private string FormatPackageBase(PackageBase package, int request)
        {
            StringBuilder sb = new StringBuilder();
            // Eight hex digits, high word first: HighAddr 0x0A and LowAddr 0x1234 give 000a1234.
            string addrstr = package.HighAddr.ToString("x4") + package.LowAddr.ToString("x4");
            if (request == 0)
            {
                sb.Append("请求包:");
            }
            else
            {
                sb.Append("响应包:");
            }
             // AckCode 0 prints as 0 and any other value prints with an exception marker after it;
             // the ACK field then shows CommResult after C and PackResult after P.
             sb.AppendFormat("包类型:{7},串口号:{0},寄存器地址:{6},ACK:{11}-C-{13}-P-{14},流水号:{12},源地址:{1},目的地址:{2},设备类型:{3},网口地址:{4}接收卡地址:{5},Tag:{8},超时时间:{9},reserved2:{10},",
                        package.PortName, package.ScrAddr, package.DesAddr, GetDeviceTypeString((AnalysisThirdGeneration.DeviceType)package.DeviceType), package.PortAddr, package.ScanBoardAddr, addrstr, package.PackageType, package.Tag, package.Timeout, package.Reserved2,
                        package.AckCode == 0 ? "0" : (package.AckCode.ToString() + "--异常"), package.SerialNum,package.CommResult,package.PackResult);
            NotifyTypes ptype = NotifyTypes.Null;
            string packInfo=string.Empty;
            ParsePackageInfo(package,out ptype, out packInfo);
            // The request flag (0 or 1) goes to PraseService along with package type, device type
            // and both address words as ints.
            sb.Append(_prase.ParseOneGetPackageDescription(request, (int)package.PackageType, (int)package.DeviceType, (int)package.HighAddr, (int)package.LowAddr)+",");
            // packInfo is read from its end: the last comma field is the data, the fourth-last the
            // requested length and the second-last the actual length. An empty packInfo splits
            // into one item, so the fourth-last index is out of range and this method throws.
            string[] items = packInfo.Split(',');
            string data = items[items.Length - 1];
            if (data != null && data.Length > 0)
            {
                try
                {
                    // Slash-separated decimal values become spaced hex: 1/255/16 gives 01 ff 10.
                    // If any part is not an integer, the catch keeps the field as it was.
                    var listb = data.Split('/');
                    if (listb != null && listb.Length > 0)
                    {
                        data = string.Join(" ", listb.Select(a => { return int.Parse(a).ToString("x2"); }));
                    }
                }
                catch
                {
                }
            }
            sb.AppendFormat("请求长度:{0},实际长度:{1},数据内容:{2},", items[items.Length - 4], items[items.Length - 2], data);
            return sb.ToString();
        }

        private string GetDeviceTypeString(AnalysisThirdGeneration.DeviceType dt)
        {
                   // Every branch assigns, so the initial value never reaches the return; device
                   // types outside the four listed print as the fallback label plus the enum name.
                   string str = "发送卡";
                   if (dt == AnalysisThirdGeneration.DeviceType.Sender)
                   {
                       str = "发送卡";
                   }
                   else if (dt == AnalysisThirdGeneration.DeviceType.ScanDB)
                   {
                       str = "接收卡";
                   }
                   else if (dt == AnalysisThirdGeneration.DeviceType.FunctionCard)
                   {
                       str = "多功能卡";
                   }
                   else if(dt==AnalysisThirdGeneration.DeviceType.Splitter)
                   {
                       str = "分线器";
                   }
                   else
                   {
                       str = "其他-" + dt.ToString();
                   }
                   return str;
        }
        /// <summary>
        /// Level names match case-insensitively, fatel selects Fatal and anything else falls back
        /// to Debug; with no logger nothing is written. Every call in this class uses the default
        /// debug level.
        /// </summary>
        private void LogMessage(string msg, string logLevel = "debug")
        {
            if (this._log != null)
            {
                switch (logLevel.ToLower())
                {
                    case "info":
                        this._log.Info(msg);
                        break;
                    case "debug":
                        this._log.Debug(msg);
                        break;
                    case "warn":
                        this._log.Warn(msg);
                        break;
                    case "error":
                        this._log.Error(msg);
                        break;
                    case "fatel":
                        this._log.Fatal(msg);
                        break;
                    default:
                        this._log.Debug(msg);
                        break;
                }
            }
        }

        private void ParsePackageInfo(PackageBase package,out NotifyTypes type,out string packInfo)
        {
            // These defaults remain when the package is neither Read nor Write or its subtype is
            // unmatched, leaving packInfo empty.
            type = NotifyTypes.Analysis_Along;
            packInfo = "";
            if (package.PackageType == PackTypes.Read)
            {
                // The casts follow the ReadType tag; a package whose runtime type does not match
                // throws InvalidCastException.
                var preq = (PackageRequestRead)package;
                switch (preq.ReadType)
                {
                    case ReadTypes.Data:
                        type = NotifyTypes.Analysis_ReadData;
                        packInfo= ((PackageRequestReadData)preq).MakePackageReply();
                        break;
                    case ReadTypes.File:
                        type = NotifyTypes.Analysis_ReadFile;
                        packInfo = ((PackageRequestReadFile)preq).MakePackageReply();
                        break;
                    case ReadTypes.MemData:
                        type = NotifyTypes.Analysis_ReadMemData;
                        packInfo = ((PackageRequestReadMemData)preq).MakePackageReply();
                        break;
                }
            }
            else if (package.PackageType == PackTypes.Write)
            {
                var preq = (PackageRequestWrite)package;
                switch (preq.WriteType)
                {
                    case WriteTypes.Data:
                        type = NotifyTypes.Analysis_WriteData;
                        packInfo = ((PackageRequestWriteData)preq).MakePackageReply();
                        PackageRequestWriteData pwd = ((PackageRequestWriteData)preq);
                        if (pwd.Data != null && pwd.Data.Length > 0)
                        {
                            // Written bytes are appended as spaced two-digit hex straight after
                            // the reply text with no separator: bytes 0x01 and 0xAB add 01 ab.
                            packInfo += string.Join(" ", pwd.Data.Select(a => { return a.ToString("x2"); }));
                        }
                        break;
                    case WriteTypes.File:
                        type = NotifyTypes.Analysis_WriteFile;
                        packInfo = ((PackageRequestWriteFile)preq).MakePackageReply();
                        PackageRequestWriteFile pwf = ((PackageRequestWriteFile)preq);
                        if (pwf.FileNameWithPath != null)
                        {
                            // The file path is appended the same way, directly after the reply
                            // text.
                            packInfo += (pwf.FileNameWithPath);
                        }
                        break;
                    case WriteTypes.MemData:
                        type = NotifyTypes.Analysis_WriteMemData;
                        packInfo = ((PackageRequestWriteMemData)preq).MakePackageReply();
                        var pref = (PackageRequestWriteMemData)preq;
                        if (pref != null)
                        {
                            // Memory writes get a fixed text instead of their content.
                            packInfo += "MemData无法解析";
                        }
                        break;
                }
            }
        }
    }
}
