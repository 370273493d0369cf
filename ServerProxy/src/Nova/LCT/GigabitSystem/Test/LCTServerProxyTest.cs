/*
 * Simulates the controller link for tests: requests are answered from local data files rather than
 * from hardware. Construction adds one fake sender entry to EquipmentTable per configured count.
 * It can also copy seed data files into the per-user application-data folder, and it points all
 * device files there. A timer raises CompleteConnectAllController every ten seconds. The Send
 * methods only enqueue packages on a concurrent queue. The worker thread started by Initalize
 * dequeues them, reads or writes the device file chosen by the high address, sets AckCode to zero
 * and raises the completion events, so Initalize must run before any queued request is answered.
 */
using Nova.LCT.Message.Client;
using Nova.Message.Common;
using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.IO;
using System.Threading;

namespace Nova.LCT.GigabitSystem.Test
{
    public class LCTServerProxyTest : LCTServerMessageProxy
    {
        /// <summary>
        /// Root of the per-user data folders. After construction, every device read and write uses
        /// the Scanner, Sender and FunCard subfolders directly under it.
        /// </summary>
        public static readonly string APPDATA_PATH = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\NovaLCT 2012\Config\CommonData\Demonstrate\";

        /// <summary>
        /// LCT是否已经注册进入服务器
        /// </summary>
        private bool _isRegisted = false;
        /// <summary>
        /// Reflects only the Register, UnRegister and Terminate calls on this instance; no server
        /// is contacted.
        /// </summary>
        public override bool IsRegisted
        {
            get { return _isRegisted; }
        }

        /// <summary>
        /// These start as relative seed folders. When files are copied they are prefixed with the
        /// application path, and at the end of Initialize all three are replaced by folders under
        /// APPDATA_PATH.
        /// </summary>
        private string ScannerFilePath = @"\CommonData\Demonstrate\Scanner\";
        private string SenderFilePath = @"\CommonData\Demonstrate\Sender\";
        private string FuncardFilePath = @"\CommonData\Demonstrate\FunCard\";

        //测试中,来自异步线程的报文请求序列.
        private ConcurrentQueue<PackageBase> _packageList = new ConcurrentQueue<PackageBase>();
        //测试中,用于模拟MCU上数据读取/写入的线程
        private ManualResetEvent _exitThread = new ManualResetEvent(false);
        /// <summary>
        /// Created by Initalize. It is the only consumer of _packageList, so requests are answered
        /// one at a time in enqueue order.
        /// </summary>
        private Thread _replyThread;

        /// <summary>
        /// Kept in a field so the periodic callback stays referenced for the life of this object.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Raised on a thread-pool thread by the timer, first after ten seconds and then every ten
        /// seconds, whether or not ConnectController or Register was called.
        /// </summary>
        public event EventHandler CompleteConnectAllController;

        /// <summary>
        /// 模拟测试类构造函数.
        /// </summary>
        public LCTServerProxyTest()
        {
            // Uses the executable's folder as the app path but skips copying, so the files already
            // under APPDATA_PATH are used as they are.
            Initialize(false, AppDomain.CurrentDomain.BaseDirectory);
        }

        public LCTServerProxyTest(bool isCopyFile, string AppPath)
        {
            Initialize(isCopyFile, AppPath);
        }


        /// <summary>
        /// The order matters. The equipment table is filled first. Seed files are then copied while
        /// the paths still point at appPath. Only after that are the paths switched to
        /// APPDATA_PATH, so later reads and writes never touch the seed folders.
        /// </summary>
        private void Initialize(bool isCopyFile, string appPath)
        {
            int iSenderCount = GetSenderCount();
            for (int i = 0; i < iSenderCount; i++)
            {
                EquipmentInfo eInfo = new EquipmentInfo();
                eInfo.EquipTypeCount = 1;
                // The loop index is appended to a fixed serial prefix, so each fake sender gets a
                // distinct serial; a SenderCount of 2 gives keys "COM990" and "COM991".
                eInfo.FirstSenderSN = "9912310000999999" + i.ToString();
                eInfo.ModuleID = GetSenderCardModuleID();

                eInfo.EquipmentInfoList.Add(eInfo);

                EquipmentTable.Add("COM99" + i.ToString(), eInfo);
            }

            if (isCopyFile)
            {
                // Each relative folder already begins with a backslash, so appPath is joined
                // without a trailing separator.
                ScannerFilePath = appPath + ScannerFilePath;
                SenderFilePath = appPath + SenderFilePath;
                FuncardFilePath = appPath + FuncardFilePath;
                CreatDataFolder();
            }

            // Reassigned whatever isCopyFile is, so every later device read and write goes to the
            // application-data copies.
            ScannerFilePath = APPDATA_PATH + @"Scanner\";
            SenderFilePath = APPDATA_PATH + @"Sender\";
            FuncardFilePath = APPDATA_PATH + @"FunCard\";

            //暂时写定每隔10S上报一次
            timer = new Timer((obj) =>
            {
                // The handler field is checked on each tick, so handlers attached after
                // construction still receive later ticks.
                if (CompleteConnectAllController != null)
                    CompleteConnectAllController(this, new EventArgs());
            }, null, 10000, 10000);
        }

        /// <summary>
        /// Reads SenderCardCascadeCount from app settings. A missing, empty or non-numeric value
        /// gives 1: "abc" gives 1 and "3" gives 3. Negative numbers parse and are returned as they
        /// are.
        /// </summary>
        private int GetSenderCardCascadeCount()
        {
            string strNum = "";
            strNum = ConfigurationManager.AppSettings["SenderCardCascadeCount"];
            if (strNum == null || strNum == "")
            {
                strNum = "1";
            }

            int iNum = 1;
            if (!int.TryParse(strNum, out iNum))
            {
                iNum = 1;
            }
            return iNum;
        }

        /// <summary>
        /// Uses the same parsing rules as the cascade count. The result is how many fake senders
        /// Initialize adds, so zero or a negative value adds none.
        /// </summary>
        private int GetSenderCount()
        {
            string strNum = "";
            strNum = ConfigurationManager.AppSettings["SenderCount"];
            if (strNum == null || strNum == "")
            {
                strNum = "1";
            }

            int iNum = 1;
            if (!int.TryParse(strNum, out iNum))
            {
                iNum = 1;
            }
            return iNum;
        }

        /// <summary>
        /// A missing, empty or non-numeric setting falls back to 4355. The parsed int is cast to
        /// ushort without a range check, so 70000 becomes 4464 (70000 − 65536).
        /// </summary>
        private ushort GetSenderCardModuleID()
        {
            string strNum = "";
            strNum = ConfigurationManager.AppSettings["SenderCardModuleID"];
            if (strNum == null || strNum == "")
            {
                strNum = "4355";
            }

            int iNum = 4355;
            if (!int.TryParse(strNum, out iNum))
            {
                iNum = 4355;
            }
            return (ushort)iNum;
        }

        /// <summary>
        /// Ensures the three destination folders exist, then copies every top-level file from each
        /// seed folder into its matching folder. Subfolders are not copied. Each seed folder must
        /// exist, because GetFiles throws on a missing directory.
        /// </summary>
        private void CreatDataFolder()
        {
            if (!Directory.Exists(APPDATA_PATH + @"Scanner"))
            {
                Directory.CreateDirectory(APPDATA_PATH + @"Scanner");
            }
            if (!Directory.Exists(APPDATA_PATH + @"Sender"))
            {
                Directory.CreateDirectory(APPDATA_PATH + @"Sender");
            }
            if (!Directory.Exists(APPDATA_PATH + @"FunCard"))
            {
                Directory.CreateDirectory(APPDATA_PATH + @"FunCard");
            }

            DirectoryInfo dI1 = new DirectoryInfo(ScannerFilePath);
            FileInfo[] fI1 = dI1.GetFiles();

            foreach (FileInfo f in fI1)
            {
                CopyDirectory(f.FullName, APPDATA_PATH + @"Scanner\");
            }

            DirectoryInfo dI2 = new DirectoryInfo(SenderFilePath);
            FileInfo[] fI2 = dI2.GetFiles();

            foreach (FileInfo f in fI2)
            {
                CopyDirectory(f.FullName, APPDATA_PATH + @"Sender\");
            }

            DirectoryInfo dI3 = new DirectoryInfo(FuncardFilePath);
            FileInfo[] fI3 = dI3.GetFiles();

            foreach (FileInfo f in fI3)
            {
                CopyDirectory(f.FullName, APPDATA_PATH + @"FunCard\");
            }
        }

        /// <summary>
        /// Copies a single file into newFilePath, creating that folder if needed. A file of the
        /// same name that already exists is left untouched, so data written during earlier runs
        /// survives a restart.
        /// </summary>
        private void CopyDirectory(string oldFileName, string newFilePath)
        {
            string fileName = Path.GetFileName(oldFileName);
            if (!Directory.Exists(newFilePath))
            {
                Directory.CreateDirectory(newFilePath);
            }

            if (File.Exists(newFilePath + fileName))
            {
                return;
            }

            File.Copy(oldFileName, newFilePath + fileName, true);

        }
        /// <summary>
        /// MCU相应请求事件(模拟用). 
        /// </summary>
        public event CompletePackageRequestEventHandler BroadcastRecvedReplyEvent1;

        /// <summary>
        /// 重写连接代理服务器方法
        /// </summary>
        /// <returns></returns>
        public override bool ConnectController()
        {
            // Always reports success without opening any connection.
            return true;
        }

        /// <summary>
        /// 重写初始化方法
        /// </summary>
        public override void Initalize()
        {
            // The thread is created once and started only while it is still unstarted. Repeated
            // calls therefore do not throw, and a thread that has already run is not started
            // again.
            if (_replyThread == null)
            {
                _replyThread = new Thread(new ThreadStart(ReplyThreadCallback));
            }
            if (_replyThread.ThreadState == ThreadState.Unstarted)
            {
                _replyThread.Start();
            }
        }

        /// <summary>
        /// 重写控制器进程模拟终止方法
        /// </summary>
        public override void Terminate()
        {
            // Registration is cleared before the worker is stopped.
            _isRegisted = false;

            //终止数据同步模拟线程   
            if (_replyThread != null)
            {
                // Signalling ends the worker loop at its next two-millisecond wait. If the thread
                // has not finished within one second, it is aborted.
                _exitThread.Set();
                if (_replyThread.Join(1000) == false)
                {
                    _replyThread.Abort();
                }
            }
        }

        /// <summary>
        /// 重写控制器注册方法
        /// </summary>
        /// <param name="serverWndName"></param>
        /// <param name="serverVer"></param>
        /// <returns></returns>
        public override bool Register(string serverWndName, out string serverVer)
        {
            // Registration always succeeds and reports the version "test".
            serverVer = "test";
            this._isRegisted = true; //模拟用,注册永远成功.
            return true;
        }

        /// <summary>
        /// 取消注册方法
        /// </summary>
        /// <returns></returns>
        public override bool UnRegister()
        {
            _isRegisted = false;
            return true;
        }

        /// <summary>
        /// 发送读数据报文方法.
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public override bool SendRequestReadData(PackageRequestReadData pack)
        {
            // Each Send method only queues the package and returns true at once. The reply arrives
            // later through the package's completion event, raised on the worker thread.
            _packageList.Enqueue(pack);
            return true;
        }

        /// <summary>
        /// 发送读文件方法.
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public override bool SendRequestReadFile(PackageRequestReadFile pack)
        {
            _packageList.Enqueue(pack);
            return true;
        }

        /// <summary>
        /// 发送读数据报文内存方法
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public override bool SendRequestReadMemData(PackageRequestReadMemData pack)
        {
            _packageList.Enqueue(pack);
            return true;
        }

        /// <summary>
        /// 发送写数据报文方法.
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public override bool SendRequestWriteData(PackageRequestWriteData pack)
        {
            _packageList.Enqueue(pack);
            return true;
        }

        /// <summary>
        /// 发送写文件方法.
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public override bool SendRequestWriteFile(PackageRequestWriteFile pack)
        {
            _packageList.Enqueue(pack);
            return true;
        }

        /// <summary>
        /// 发送写数据内存方法.
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public override bool SendRequestWriteMemData(PackageRequestWriteMemData pack)
        {
            _packageList.Enqueue(pack);
            return true;
        }

        /// <summary>
        /// 重写发送组合请求方法
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public override bool SendCombinationRequest(PackageRequestCombination pack)
        {

            // Each sub-package is queued separately in list order and gets its own begin and
            // completion events. The combination package itself is never completed here.
            for (int i = 0; i < pack.PackageList.Count; i++)
            {
                _packageList.Enqueue(pack.PackageList[i]);
            }
            return true;
        }

        /// <summary>
        /// 重写发送特殊报文方法
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public override bool SendStartRequestSpecialPacke(SpecialPackageRequest pack, out int result)
        {
            // Not queued. Result 1 and success are reported immediately, and no events are raised.
            result = 1;
            return true;
        }

        /// <summary>
        ///将数据写入按设备类型和高地址命名的映射文件.
        /// </summary>
        private void WriteFileMappingAsHW(string pathName, byte deviceType, ushort highAddr, ushort lowAddr,
                        byte[] data, int offset, int len)
        {

            if (!Directory.Exists(pathName))
            {
                Directory.CreateDirectory(pathName);
            }
            // Writes len bytes from data[offset] at position lowAddr in a file named after the
            // device type and the four-digit upper-case hex high address; type 1 with 0x200 gives
            // "1_0200". OpenOrCreate keeps existing bytes outside the written range, and write
            // errors are swallowed.
            using (FileStream fs = new FileStream(pathName + "\\" + deviceType.ToString() + "_" + highAddr.ToString("X4"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read))
            {
                try
                {
                    fs.Seek(lowAddr, SeekOrigin.Begin);
                    fs.Write(data, offset, len);
                }
                catch (Exception)
                {
                    //写数据异常
                }
                finally
                {
                    fs.Close();
                    fs.Dispose();
                }
            }
        }

        /// <summary>
        /// 模拟返回成功工作线程
        /// </summary>
        private void ReplyThreadCallback()
        {
            // WaitOne returns true once Terminate signals _exitThread, which ends the loop;
            // otherwise the queue is checked every two milliseconds.
            while (!_exitThread.WaitOne(2, false))
            {
                if (_packageList.Count > 0)
                {
                    PackageBase value = null;
                    bool isDeqSuc = _packageList.TryDequeue(out value);
                    // Only a package that was dequeued and is not null is processed.
                    // OnBeginRequest stamps its request time.
                    if (value != null && isDeqSuc)
                    {
                        //请求时间属性设为当前时间
                        value.OnBeginRequest(this, new BeginPackageRequestEventArgs(value));

                        // Every handled package is reported as successful. This includes packages
                        // whose kind or device type matches no branch below; those are completed
                        // without touching any file.
                        value.AckCode = 0;//完成前设置为成功:
                        if (value.PackageType == PackTypes.Read)
                        {
                            // The casts assume the concrete class matches PackageType and ReadType
                            // or WriteType. A mismatch throws InvalidCastException, which this
                            // loop does not catch.
                            PackageRequestRead req = (PackageRequestRead)value;
                            if (req.ReadType == ReadTypes.Data)
                            {
                                PackageRequestReadData rdata = (PackageRequestReadData)req;
                                // DataLength takes ReplyDataLength, and each branch copies a
                                // buffer of that size into rdata.Data, which must be at least that
                                // long.
                                rdata.DataLength = rdata.ReplyDataLength;
                                // Device type 1 uses the Scanner files, 0 the Sender files and 2
                                // the FunCard files. The same mapping is used for the other three
                                // request kinds.
                                if (req.DeviceType == 1)//从接收卡读数据
                                {
                                    byte[] data = new byte[rdata.ReplyDataLength];  //读数据包返回的数据最大长度
                                    GetScanBdData(rdata.HighAddr, rdata.LowAddr, ref data, 0, (int)rdata.ReplyDataLength);
                                    Array.Copy(data, rdata.Data, data.Length);
                                }
                                else if (req.DeviceType == 0)//从发送卡读数据
                                {
                                    byte[] data = new byte[rdata.ReplyDataLength];  //读数据包返回的数据最大长度
                                    GetSenderData(rdata.HighAddr, rdata.LowAddr, ref data, 0, (int)rdata.ReplyDataLength);
                                    Array.Copy(data, rdata.Data, data.Length);
                                }
                                else if (req.DeviceType == 2)
                                {
                                    byte[] data = new byte[rdata.ReplyDataLength];  //读数据包返回的数据最大长度
                                    GetFunCardData(rdata.HighAddr, rdata.LowAddr, ref data, 0, (int)rdata.ReplyDataLength);
                                    Array.Copy(data, rdata.Data, data.Length);
                                }
                            }
                            else if (req.ReadType == ReadTypes.File)
                            {
                                PackageRequestReadFile rfile = (PackageRequestReadFile)req;

                                if (req.DeviceType == 1)//从接收卡读
                                {
                                    // A file read fetches ReplyDataLength bytes from the device
                                    // file and saves them into the local file FileNameWithPath.
                                    GetScanBdFile(rfile.HighAddr, rfile.LowAddr, (int)rfile.ReplyDataLength, rfile.FileNameWithPath);
                                    
                                }
                                else if (req.DeviceType == 0)//从发送卡读数据
                                {
                                    GetSenderFile(rfile.HighAddr, rfile.LowAddr, (int)rfile.ReplyDataLength, rfile.FileNameWithPath);
                                }
                                else if (req.DeviceType == 2)
                                {
                                    GetFunCardFile(rfile.HighAddr, rfile.LowAddr, (int)rfile.ReplyDataLength, rfile.FileNameWithPath);
                                }
                            }

                        }
                        else if (value.PackageType == PackTypes.Write)
                        {
                            PackageRequestWrite req = (PackageRequestWrite)value;
                            if (req.WriteType == WriteTypes.Data)
                            {
                                PackageRequestWriteData wdata = (PackageRequestWriteData)req;
                                if (req.DeviceType == 1)//向接收卡写数据
                                {
                                    WriteScanBdData(wdata.HighAddr, wdata.LowAddr, wdata.Data,0,wdata.DataLength);
                                }
                                else if (req.DeviceType == 0)//向发送卡写数据
                                {
                                    WriteSenderData(wdata.HighAddr, wdata.LowAddr, wdata.Data,0,wdata.DataLength);
                                }
                                else if (req.DeviceType == 2)
                                {
                                    WriteFunCardData(wdata.HighAddr, wdata.LowAddr, wdata.Data,0,wdata.DataLength);
                                }
                            }
                            else if (req.WriteType == WriteTypes.File)
                            {
                                PackageRequestWriteFile wfile = (PackageRequestWriteFile)req;

                                if (req.DeviceType == 1)//向接收卡写文件
                                {

                                    // A file write copies the whole local file FileNameWithPath
                                    // into the device file at the requested address.
                                    WriteScanBdFile(wfile.HighAddr, wfile.LowAddr, 0, wfile.FileNameWithPath);
                                
                                }
                                else if (req.DeviceType == 0)//向发送卡写文件
                                {
                                    WriteSenderFile(wfile.HighAddr, wfile.LowAddr, 0, wfile.FileNameWithPath);
                                }
                                else if (req.DeviceType == 2)
                                {
                                    WriteFunCardFile(wfile.HighAddr, wfile.LowAddr, 0, wfile.FileNameWithPath);
                                }
                            }

                        }

                        //触发完成事件
                        value.OnCompletePackageRequest(this, new CompletePackageRequestEventArgs(value));
                        // After the package's own completion handler has run, the shared broadcast
                        // event is raised with a new args object for the same package.
                        if (BroadcastRecvedReplyEvent1 != null)
                        {
                            BroadcastRecvedReplyEvent1(this, new CompletePackageRequestEventArgs(value));
                        }
                    }
                }
                else
                {
                    Thread.Sleep(2);
                }
            }
        }

        /// <summary>
        /// Fills requestLen bytes from data[offset] with the bytes stored at regLow in the scanner
        /// file mapped from regHigh. Bytes past the end of the file stay 0xff, and all of them do
        /// when no file is mapped. For a 100-byte file, regLow 90 and requestLen 20, bytes 90–99 go
        /// into the first 10 slots and the last 10 stay 0xff.
        /// </summary>
        private void GetScanBdData(ushort regHigh, ushort regLow, ref byte[] data, int offset, int requestLen)
        {
            string iType = "";
            iType = GetScanBdFileName(regHigh);
            iType = ScannerFilePath + iType; //北斗100都是该类型的地址
            if (!File.Exists(iType))
            {
                for (int i = 0; i < requestLen; i++)
                {
                    data[offset + i] = 0xff; //保证请求的数据长度是写入的长度
                }
                return;
            }
            FileInfo f = new FileInfo(iType);
            //默认返回0xff
            for (int i = 0; i < requestLen; i++)
            {
                data[offset + i] = 0xff; //保证请求的数据长度是写入的长度
            }

            using (FileStream fs = new FileStream(iType, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                if (f.Length < regLow + requestLen)
                {
                    long iCanRead = f.Length - regLow;
                    // When regLow is at or past the end of the file, nothing is read and the
                    // buffer stays all 0xff.
                    if (iCanRead > 0)
                    {
                        fs.Seek(regLow, SeekOrigin.Begin);
                        fs.Read(data, offset, (int)iCanRead);
                    }


                }
                else
                {
                    fs.Seek(regLow, SeekOrigin.Begin);
                    fs.Read(data, offset, requestLen);
                }
            }
        }

        /// <summary>
        /// Creates the parent folder, fetches requestLen bytes and writes them into fileName at
        /// position regLow. FileMode.Create discards any earlier content of that file.
        /// </summary>
        private void GetScanBdFile(ushort regHigh, ushort regLow, int requestLen, string fileName)
        {
            //判断是否多层子目录
            this.CreatDic(fileName);
            byte[] data = new byte[requestLen];
            GetScanBdData(regHigh, regLow, ref data, 0, requestLen);
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                fs.Seek(regLow, SeekOrigin.Begin);
                fs.Write(data, 0, data.Length);
                
            }
        }

        /// <summary>
        /// Unlike the scanner read, a file too short for the whole range yields all 0xff with no
        /// partial read. A 100-byte file with regLow 90 and requestLen 20 returns twenty 0xff
        /// bytes.
        /// </summary>
        private void GetSenderData(ushort regHigh, ushort regLow, ref byte[] data, int offset, int requestLen)
        {
            string senderCardFile = "";
            senderCardFile = GetSenderCardFile(regHigh);
            senderCardFile = SenderFilePath + senderCardFile;
            if (!File.Exists(senderCardFile))
            {
                for (int i = 0; i < requestLen; i++)
                {
                    data[offset + i] = 0xff;
                }
                return;
            }
            FileInfo f = new FileInfo(senderCardFile);
            if (f.Length < regLow + requestLen)
            {
                for (int i = 0; i < requestLen; i++)
                {
                    data[offset + i] = 0xff;
                }
                return;
            }

            using (FileStream fs = new FileStream(senderCardFile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                fs.Seek(regLow, SeekOrigin.Begin);
                fs.Read(data, offset, requestLen);
            }
        }

        /// <summary>
        /// Works like GetScanBdFile but takes its bytes from the sender mapping.
        /// </summary>
        private void GetSenderFile(ushort regHigh, ushort regLow, int requestLen, string fileName)
        {
            this.CreatDic(fileName);
            byte[] data = new byte[requestLen];
            GetSenderData(regHigh, regLow, ref data, 0, requestLen);

            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                fs.Seek(regLow, SeekOrigin.Begin);
                fs.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Address 0x0000:0x0002 is answered without any file: the first byte is 0x01 and every
        /// later byte is 0x81, so requestLen 3 gives 01 81 81. Other addresses follow the same
        /// all-or-nothing rule as the sender read.
        /// </summary>
        private void GetFunCardData(ushort regHigh, ushort regLow, ref byte[] data, int offset, int requestLen)
        {
            if (regHigh == 0x00 && regLow == 0x02)
            {
                for (int i = 0; i < requestLen; i++)
                {
                    if (i == 0)
                    {
                        data[offset + i] = 0x01;
                    }
                    else
                    {
                        data[offset + i] = 0x81;
                    }

                }
                return;
            }
            string funCardFile = "";
            funCardFile = GetFunCardDataFile(regHigh);
            funCardFile = FuncardFilePath + funCardFile;
            if (!File.Exists(funCardFile))
            {
                for (int i = 0; i < requestLen; i++)
                {
                    data[offset + i] = 0xff;
                }
                return;
            }
            FileInfo f = new FileInfo(funCardFile);
            if (f.Length < regLow + requestLen)
            {
                for (int i = 0; i < requestLen; i++)
                {
                    data[offset + i] = 0xff;
                }
                return;
            }

            using (FileStream fs = new FileStream(funCardFile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                fs.Seek(regLow, SeekOrigin.Begin);
                fs.Read(data, offset, requestLen);
            }
        }

        /// <summary>
        /// Works like GetScanBdFile but takes its bytes from the FunCard mapping, including the
        /// fixed answer for 0x0000:0x0002.
        /// </summary>
        private void GetFunCardFile(ushort regHigh, ushort regLow, int requestLen, string fileName)
        {
            this.CreatDic(fileName);

            byte[] data = new byte[requestLen];
            GetFunCardData(regHigh, regLow, ref data, 0, requestLen);

            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                fs.Seek(regLow, SeekOrigin.Begin);
                fs.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Creates the folder part of fileName so that the callers' FileMode.Create can create a
        /// file in a nested path.
        /// </summary>
        private void CreatDic(string fileName)
        {
            string fileDir = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(fileDir))
            {
                Directory.CreateDirectory(fileDir);
            }
        }

        /// <summary>
        /// Two addresses become a masked update: 0x100:0x19 is redirected to 0x200:0x8D and
        /// 0x100:0x5E to 0x200:0xEA. For both, fewer than 11 data bytes drop the write. Any other
        /// address writes requestLen bytes from data[offset] at regLow, and only into a mapped file
        /// that already exists.
        /// </summary>
        private void WriteScanBdData(ushort regHigh, ushort regLow, byte[] data, int offset, int requestLen)
        {
            bool isMask = false;
            if (regHigh == 0x100 && regLow == 0x19)
            {
                if (data.Length < 11) return;// 11 个字节写入最有效

                regLow = 0x8D; //141
                regHigh = 0x200;
                isMask = true;
            }
            else if (regHigh == 0x100 && regLow == 0x5E)
            {
                if (data.Length < 11) return;// 11 个字节写入最有效

                regLow = 0xEA; //234
                regHigh = 0x200;
                isMask = true;
            }

            string iType = "";
            iType = GetScanBdFileName(regHigh);
            iType = ScannerFilePath + iType; //北斗100都是该类型的地址
            if (!File.Exists(iType))
            {
                return;
            }
            using (FileStream fs = new FileStream(iType, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                fs.Seek(regLow, SeekOrigin.Begin);
                if (isMask)
                {
                    // Reads the 8 stored bytes, keeps the bits the masks do not select and takes
                    // the selected bits from data[3..10]. Even slots use data[1] as their mask and
                    // odd slots use data[2]. Stored slot 0 of 0xAB, with data[1] 0x0F and data[3]
                    // 0x35, gives (0xAB & 0xF0) | (0x35 & 0x0F) = 0xA5.
                    byte[] bYellowGreen = new byte[8];
                    fs.Read(bYellowGreen, offset, bYellowGreen.Length);

                    byte bRMask = (byte)~data[2];
                    byte bGMask = (byte)~data[1];
                    for (int idx = 0; idx < bYellowGreen.Length; idx++)
                    {
                        if (idx % 2 == 0)
                        {
                            bYellowGreen[idx] = (byte)(bYellowGreen[idx] & bGMask);
                        }
                        else
                        {
                            bYellowGreen[idx] = (byte)(bYellowGreen[idx] & bRMask);
                        }
                    }

                    // data[3] lands in byte 0, so with 11 bytes all 8 stored bytes are updated;
                    // any data beyond 11 bytes is ignored.
                    for (int idx = 3; idx < data.Length && idx - 3 < bYellowGreen.Length; idx++)
                    {
                        if (idx % 2 == 0)
                        {
                            bYellowGreen[idx - 3] = (byte)(bYellowGreen[idx - 3] | (data[idx] & data[2]));
                        }
                        else
                        {
                            bYellowGreen[idx - 3] = (byte)(bYellowGreen[idx - 3] | (data[idx] & data[1]));
                        }
                    }
                    // Seeks back because the read above advanced the position by eight bytes.
                    fs.Seek(regLow, SeekOrigin.Begin);
                    fs.Write(bYellowGreen, offset, bYellowGreen.Length);
                }
                else
                {
                    fs.Write(data, offset, requestLen);
                }
            }
        }

        /// <summary>
        /// Copies the whole content of the local file fileName into the mapped scanner file,
        /// starting at regLow. Nothing happens if either file is missing.
        /// </summary>
        private void WriteScanBdFile(ushort regHigh, ushort regLow, int offset, string fileName)
        {
            if (!File.Exists(fileName)) return;
            byte[] data = null;

            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                data = new byte[fs.Length];
                fs.Read(data, offset, data.Length);
            }

            string iType = "";
            iType = GetScanBdFileName(regHigh);
            iType = ScannerFilePath + iType; //北斗100都是该类型的地址
            if (!File.Exists(iType))
            {
                return;
            }
            using (FileStream fs = new FileStream(iType, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                fs.Seek(regLow, SeekOrigin.Begin);
                fs.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Writes the whole data array, without using requestLen, at regLow into an existing mapped
        /// sender file. Any exception during the write is swallowed, and the request is still
        /// reported as successful.
        /// </summary>
        private void WriteSenderData(ushort regHigh, ushort regLow, byte[] data, int offset, int requestLen)
        {
            string senderCardFile = "";
            senderCardFile = GetSenderCardFile(regHigh);
            senderCardFile = SenderFilePath + senderCardFile;
            if (!File.Exists(senderCardFile)) return;
            try
            {
                using (FileStream fs = new FileStream(senderCardFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    fs.Seek(regLow, SeekOrigin.Begin);
                    fs.Write(data, offset, data.Length);
                }
            }
            catch (Exception)
            {
                //不合法的写入文件
            }

        }

        /// <summary>
        /// Copies the whole local file into the mapped sender file at regLow. Nothing happens if
        /// either file is missing, and exceptions are swallowed.
        /// </summary>
        private void WriteSenderFile(ushort regHigh, ushort regLow, int offset, string fileName)
        {
            if (!File.Exists(fileName)) return;
            try
            {
                byte[] data = null;

                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    data = new byte[fs.Length];
                    fs.Read(data, offset, data.Length);
                }

                string senderCardFile = "";
                senderCardFile = GetSenderCardFile(regHigh);
                senderCardFile = SenderFilePath + senderCardFile;
                if (!File.Exists(senderCardFile)) return;

                using (FileStream fs = new FileStream(senderCardFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    fs.Seek(regLow, SeekOrigin.Begin);
                    fs.Write(data, 0, data.Length);
                }
            }
            catch (Exception)
            {
                //不合法的写入文件
            }

        }
        /// <summary>
        /// Works like WriteSenderData but uses the FunCard mapping and folder.
        /// </summary>
        private void WriteFunCardData(ushort regHigh, ushort regLow, byte[] data, int offset, int requestLen)
        {
            string funCardFile = "";
            funCardFile = GetFunCardDataFile(regHigh);
            funCardFile = FuncardFilePath + funCardFile;
            if (!File.Exists(funCardFile)) return;
            try
            {
                using (FileStream fs = new FileStream(funCardFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    fs.Seek(regLow, SeekOrigin.Begin);
                    fs.Write(data, offset, data.Length);
                }
            }
            catch (Exception)
            {
                //不合法的写入文件
            }
        }

        /// <summary>
        /// Works like WriteSenderFile but uses the FunCard mapping and folder.
        /// </summary>
        private void WriteFunCardFile(ushort regHigh, ushort regLow, int offset, string fileName)
        {
            if (!File.Exists(fileName)) return;
            try
            {
                byte[] data = null;

                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    data = new byte[fs.Length];
                    fs.Read(data, offset, data.Length);
                }

                string funCardFile = "";
                funCardFile = GetFunCardDataFile(regHigh);
                funCardFile = FuncardFilePath + funCardFile;
                if (!File.Exists(funCardFile)) return;

                using (FileStream fs = new FileStream(funCardFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    fs.Seek(regLow, SeekOrigin.Begin);
                    fs.Write(data, 0, data.Length);
                }
            }
            catch (Exception)
            {
                //不合法的写入文件
            }

        }

        #region 映射地址到文件

        /// <summary>
        /// Maps the high address to a file named after its 0x100-wide block in lowercase hex: 0x2A5
        /// gives "200" and 0xA10 gives "a00". Addresses below 0x200, from 0xC00 to 0xDFF and from
        /// 0x1100 upward map to no file, so reads there return 0xff and writes are skipped.
        /// </summary>
        private static string GetScanBdFileName(ushort regHigh)
        {
            string iType = "";
            if (regHigh >= 0x200 && regHigh < 0x300)
            {
                iType = "200";
            }
            else if (regHigh >= 0x300 && regHigh < 0x400)
            {
                iType = "300";
            }
            else if (regHigh >= 0x400 && regHigh < 0x500)
            {
                iType = "400";
            }
            else if (regHigh >= 0x500 && regHigh < 0x600)
            {
                iType = "500";
            }
            else if (regHigh >= 0x600 && regHigh < 0x700)
            {
                iType = "600";
            }
            else if (regHigh >= 0x700 && regHigh < 0x800)
            {
                iType = "700";
            }
            else if (regHigh >= 0x800 && regHigh < 0x900)
            {
                iType = "800";
            }
            else if (regHigh >= 0x900 && regHigh < 0xa00)
            {
                iType = "900";
            }
            else if (regHigh >= 0xa00 && regHigh < 0xb00)
            {
                iType = "a00";
            }
            else if (regHigh >= 0xb00 && regHigh < 0xc00)
            {
                iType = "b00";
            }
            else if (regHigh >= 0xe00 && regHigh < 0xf00)
            {
                iType = "e00";
            }
            else if (regHigh >= 0xf00 && regHigh < 0x1000)
            {
                iType = "f00";
            }
            else if (regHigh >= 0x1000 && regHigh < 0x1100)
            {
                iType = "1000";
            }
            return iType;
        }

        /// <summary>
        /// The blocks are uneven. 0x000–0x00F is "0000". 0x220–0x22F has its own "220" file, while
        /// 0x200–0x21F and 0x230–0x2FF share "200". The 0x300 and 0x400 ranges split at 0x310 and
        /// 0x410. So 0x225 gives "220" and 0x235 gives "200", and ranges such as 0x010–0x1FF or
        /// 0x600–0x7FF map to no file.
        /// </summary>
        private static string GetSenderCardFile(ushort regHigh)
        {
            string senderCardFile = "";
            if (regHigh >= 0x000 && regHigh < 0x010)
            {
                senderCardFile = "0000";
            }
            else if (regHigh >= 0x200 && regHigh < 0x220 || (regHigh >= 0x230 && regHigh < 0x300))
            {
                senderCardFile = "200";
            }
            else if (regHigh >= 0x220 && regHigh < 0x230)
            {
                senderCardFile = "220";
            }
            else if (regHigh >= 0x300 && regHigh < 0x310)
            {
                senderCardFile = "300";
            }
            else if (regHigh >= 0x310 && regHigh < 0x400)
            {
                senderCardFile = "310";
            }
            else if (regHigh >= 0x400 && regHigh < 0x410)
            {
                senderCardFile = "400";
            }
            else if (regHigh >= 0x410 && regHigh < 0x500)
            {
                senderCardFile = "410";
            }
            else if (regHigh >= 0x500 && regHigh < 0x600)
            {
                senderCardFile = "500";
            }
            else if (regHigh >= 0x800 && regHigh < 0x900)
            {
                senderCardFile = "800";
            }
            else if (regHigh >= 0x900 && regHigh < 0xa00)
            {
                senderCardFile = "900";
            }
            return senderCardFile;
        }

        /// <summary>
        /// Uses the same layout as the sender mapping, except that 0x200–0x2FF is a single "200"
        /// file and the 0x600 and 0x700 blocks have files of their own.
        /// </summary>
        private static string GetFunCardDataFile(ushort regHigh)
        {
            string senderCardFile = "";
            if (regHigh >= 0x000 && regHigh < 0x010)
            {
                senderCardFile = "0000";
            }
            else if (regHigh >= 0x200 && regHigh < 0x300)
            {
                senderCardFile = "200";
            }
            else if (regHigh >= 0x300 && regHigh < 0x310)
            {
                senderCardFile = "300";
            }
            else if (regHigh >= 0x310 && regHigh < 0x400)
            {
                senderCardFile = "310";
            }
            else if (regHigh >= 0x400 && regHigh < 0x410)
            {
                senderCardFile = "400";
            }
            else if (regHigh >= 0x410 && regHigh < 0x500)
            {
                senderCardFile = "410";
            }
            else if (regHigh >= 0x500 && regHigh < 0x600)
            {
                senderCardFile = "500";
            }
            else if (regHigh >= 0x600 && regHigh < 0x700)
            {
                senderCardFile = "600";
            }
            else if (regHigh >= 0x700 && regHigh < 0x800)
            {
                senderCardFile = "700";
            }
            else if (regHigh >= 0x800 && regHigh < 0x900)
            {
                senderCardFile = "800";
            }
            else if (regHigh >= 0x900 && regHigh < 0xa00)
            {
                senderCardFile = "900";
            }
            return senderCardFile;
        }
        #endregion
    }
}
