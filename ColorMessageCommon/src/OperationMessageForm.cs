/*
 * Bridges another process and LED receiving cards: numbered requests arrive as WM_COPYDATA on a
 * hidden window, are queued, and run one at a time on a background loop that sends packets through
 * the server proxy and answers with JSON over WM_COPYDATA. OnReceiveMessage queues each request,
 * and SendLoop hands the oldest one to CMDMethod, which picks a handler by the sender's wParam.
 * Write handlers repeat their steps on each output port from GetAllScreenPortList, waiting on an
 * AutoResetEvent after each packet, and the last port's callback replies; read handlers ask only
 * the first receiving card. SetPhysicalDisplay must run before hardware requests, and
 * ReadScreenOrInfo fills the backup that restoring writes back.
 */
using Nova.Equipment.Protocol;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.IO.Port;
using Nova.LCT.GigabitSystem.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using Nova.LCT.Message.Client;
using System.Diagnostics;

using Newtonsoft.Json;
using System.Threading;
using System.Threading.Tasks;
using Nova.Message.Common;
using Nova.LCT.GigabitSystem.SupperDisplayConstruct;


namespace ColorMessageCommon
{
    /// <summary>
    /// One instance owns the hidden window, the request queue and the backup of card settings. The
    /// host calls setters such as SetRGBVGain, AfferentCoefData and SetPhysicalDisplay, and the
    /// queued commands read those fields later on the worker loop.
    /// </summary>
    public class OperationMessageForm
     {
        #region 属性区
        /// <summary>
        /// Holds the most recently marshalled WM_COPYDATA payload. Because it is a struct, it is
        /// copied into each queued Receive, so overwriting it for the next message leaves queued
        /// requests untouched.
        /// </summary>
        private COPYDATASTRUCT _recvCDS;
       

        /// <summary>
        /// Filled from the struct's runtime type just before GetLParam, which needs a Type to
        /// marshal lParam into.
        /// </summary>
        private Type _cdsType;
        public delegate void SetColorGamutTypeHand(ColorGamut colorType);

        /// <summary>
        /// Raised only when every step on every port succeeded. It fires from the completion
        /// callback of the last port's Normal test-mode step, right after the success reply is
        /// sent.
        /// </summary>
        public event SetColorGamutTypeHand SetColorGamutTypeEventHand;

        public delegate void SetColorGamutEnableHand(ColorEnable colorEnable);

        /// <summary>
        /// Raised by UploadNICCinfoCMD once all ports accepted both the coefficient write and the
        /// flash store. The ColorEnable argument carries the per-gamut flags and coverage values
        /// that ImportCofig derived from the file.
        /// </summary>
        public event SetColorGamutEnableHand SetColorGamutEnableEventHand;

        private ColorGamut _colorType;

        private Thread _sendThread = null;

        /// <summary>
        /// Backup of the card's correction switch, brightness and gamma. BackupScreenInfo and
        /// GetGammaArrayCMD create it, and a failed read sets it back to null. InitCMD and
        /// RecoverCMD only write stored values back when it is present.
        /// </summary>
        private InitScreenInfo _initScreenInfo = null;

        private string _gammaSetFile = ConstValue.TEMP_FOLDER + "TempGammaAdjustLines1.tmp";

        /// <summary>
        /// Address of the parameter block read by BackupScreenInfo. It is split into two 16-bit
        /// halves: 33554432 &gt;&gt; 16 gives 512 for the high word, and the low word is 0.
        /// </summary>
        private uint PARAMS_ADDR = 33554432u;

        /// <summary>
        /// Address of the gamma table read by GetGammaArrayCMD. It is split the same way: 83886080
        /// &gt;&gt; 16 gives 1280, and the low word is 0.
        /// </summary>
        private uint Gamma_ADDR = 83886080u;

        /// <summary>
        /// Byte count of the gamma read. ConvertoUint16 turns these 512 bytes into 256 int values.
        /// </summary>
        private int GammaLen = 512;

        private enum Result
        {
            Ok = 0,
            Fail = 1,
        }
        #endregion 属性区

        #region 接收消息
        /// <summary>
        /// 窗口类名和窗口名 （从win32查找 WIN32）
        /// </summary>
        /// <param name="lpClassName"></param>
        /// <param name="lpWindowName"></param>
        /// <returns></returns>
        private static IntPtr FindWindow(string lpClassName, string lpWindowName)
        {
            // Matches on window title only, because the class name passed is null. Win32 returns a
            // zero handle when no window matches.
            return Nova.Windows.Native.User32.FindWindow(lpClassName, lpWindowName);
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="Msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        private static int SendMessage(IntPtr hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam)
        {
            // WM_COPYDATA is delivered synchronously. The call returns only after the target
            // window has handled the message, so the thread that sends a reply is blocked for that
            // time.
            return Nova.Windows.Native.User32.SendMessage(hWnd, Msg, wParam, ref lParam);
        }


        /// <summary>
        /// 接收消息的窗口
        /// </summary>
        private MessageReceiveForm _msgRecvFrm = new MessageReceiveForm();

        /// <summary>
        /// 用锁，防止数据错乱
        /// </summary>
        private object _cdsObj = new object();
        #endregion 发送消息

        #region 获取Model操作模块数据
        /// <summary>
        /// _serverProxy字段是ILCTServerBaseProxy类型的变量，是与服务端通信的核心变量
        /// </summary>
        private ILCTServerBaseProxy _serverProxy = null;

        /// <summary>
        /// Null until SetPhysicalDisplay runs. Write handlers dereference its LedInfoDic directly,
        /// so a command that arrives before then throws, SendLoop swallows the exception and no
        /// reply is sent. Read handlers instead return quietly through GetFirstScreenInfo.
        /// </summary>
        private PhysicalDisplayInfo _curPhysicalDisplayInfo = null;

        /// <summary>
        /// Only stores the proxy; nothing runs until Initalize. With a null proxy, the hardware
        /// handlers send no reply once their input checks pass, while GetScreenPortCMD still
        /// answers.
        /// </summary>
        public OperationMessageForm(ILCTServerBaseProxy serverProxy)
        {
            _serverProxy = serverProxy;
        }
        #endregion 获取Model操作模块数据

        #region 自测试界面启动
        
        /// <summary>
        /// Each call starts another SendLoop task and subscribes OnReceiveMessage again, so calling
        /// it twice gives two consumers and two handlers.
        /// </summary>
        public void Initalize(string formText)
        {

            // The worker loop starts before the receive window exists, and it keeps polling the
            // queue for the lifetime of the process.
            Task.Factory.StartNew(() => SendLoop());
            if (_msgRecvFrm == null)
            {
          
                _msgRecvFrm = new MessageReceiveForm();
            }
            // SendMessageInfo finds this window by its title. formText must therefore be unique
            // among top-level windows, or replies can carry the wrong handle.
            _msgRecvFrm.Text = formText;
            _msgRecvFrm.ShowInTaskbar = false;
            // The window has to be shown to get a handle for WM_COPYDATA. Opacity 0 and hiding it
            // keep it invisible.
            _msgRecvFrm.Opacity = 0;
            _msgRecvFrm.Show();
            // Hiding after Show keeps the window handle, because hiding a form does not destroy
            // its native window. FindWindow and WM_COPYDATA therefore still reach it.
            _msgRecvFrm.Visible = false;

            // The handler is subscribed after Show, so messages that arrive before this line are
            // not handled.
            _msgRecvFrm.ReceiveMessage += OnReceiveMessage;
        }
        #endregion 自测试界面启动

        #region 处理消息
        /// <summary>
        /// Runs for each message the receive window passes on. Only message 74 is turned into a
        /// queued request.
        /// </summary>
        private int OnReceiveMessage(object sender, ReceiveMessageEventArgs e)
        {
            try
            {
                switch (e.M.Msg)
                {
                    case 74:
                        // 74 is WM_COPYDATA. The payload is marshalled from lParam into a
                        // COPYDATASTRUCT using the field's own type.
                        _cdsType = _recvCDS.GetType();
                        // GetLParam copies the struct out of the sender's memory, including the
                        // lpData string, so the queued request stays valid after the sender's
                        // SendMessage returns.
                        _recvCDS = (COPYDATASTRUCT)e.M.GetLParam(_cdsType);
                        // A handled message always returns 1. The request is only queued here, and
                        // the actual reply is sent later by SendLoop.
                        return ReceivedMessage(e.M.Msg, (int)e.M.WParam, _recvCDS, (int)e.M.LParam);

                    default:
                        // Every other window message returns 0 and is left alone.
                        return 0;
                }
            }
            catch
            {
                // A failure while reading lParam drops the message. Nothing is queued, so the
                // sender receives no reply for it.
                return 0;
            }
        }

        /// <summary>
        /// 处理收到的消息
        /// </summary>
        /// <param name="msgID">消息ID</param>
        /// <param name="msgPara">消息参数</param>
        /// <param name="cds">消息的结构体</param>
        /// <returns>处理是否成功</returns>
        private int ReceivedMessage(int msgID, int msgPara, COPYDATASTRUCT cds, int lParam)
        {
            // Fixed at 1. The value returned to the sender only means the request was queued,
            // never that the hardware step worked.
            int res = 1;
            // SendLoop removes packets under this lock too, so adding and removing are mutually
            // excluded.
            lock (_cdsObj)
            {
                // The wParam command number and the payload struct are all a handler needs later;
                // CMDMethod switches on ReceiveID.
                Receive receivePack = new Receive
                {
                    ReceiveID = msgPara,
                    Cds = cds
                };

                // Packets are queued in arrival order; SendLoop runs and removes each in turn, so
                // every request gets its own reply.
                _packList.Add(receivePack);
                return res;
            }
        }


        #endregion 处理消息

        #region 构建消息线程
        /// <summary>
        /// The gains default to 255 and are only echoed back in the GetLEDInfoCMD reply. No handler
        /// here writes them to the cards.
        /// </summary>
        private byte _rGain = 255;
        private byte _gGain = 255;
        private byte _bGain = 255;

        /// <summary>
        /// Previous coefficient block, null until AfferentCoefData is called. ImportCofig keeps its
        /// bytes 128..159 and then replaces it with the block it builds.
        /// </summary>
        private byte[] _coefData = null;

        /// <summary>
        /// 传入数据
        /// </summary>
        /// <param name="R"></param>
        /// <param name="G"></param>
        /// <param name="B"></param>
        public void SetRGBVGain(byte R,byte G, byte B)
        {
            _rGain = R;
            _gGain = G;
            _bGain = B;
        }
        public void AfferentCoefData(byte[] arryData)
        {
            // The array is stored by reference. ImportCofig only reads from it and then points the
            // field at a new array, so this class never writes to the caller's array.
            _coefData = arryData;
        }
        /// <summary>
        /// Blocks the calling thread for up to one 4000 ms wait while BackupScreenInfo reads the
        /// card. It runs on the caller's thread, so it can overlap a command that SendLoop is
        /// running.
        /// </summary>
        public void ReadScreenOrInfo(ColorGamut colorGamut)
        {
            _colorType = colorGamut;
            BackupScreenInfo();
        }

        /// <summary>
        /// 设置物理屏
        /// </summary>
        /// <param name="curPhysicalDisplayInf"></param>
        public void SetPhysicalDisplay(PhysicalDisplayInfo curPhysicalDisplayInf)
        {
            // Takes effect for the next command. Each handler builds its port list when it starts,
            // so a command that is already running keeps the list it built.
            _curPhysicalDisplayInfo = curPhysicalDisplayInf;
        }

        /// <summary>
        /// 消息队列
        /// </summary>
        List<Receive> _packList = new List<Receive>();

        /// <summary>
        /// 用来锁list
        /// </summary>
        object _sendPackObj = new object();
        /// <summary>
        ///发送消息的线程实现函数
        /// </summary>
        private void SendLoop()
        {
            // This is a polling consumer that sleeps 5 ms while idle. Each command runs
            // synchronously on this thread, one at a time.
            while (true)
            {
                // The list is checked here without a lock. A packet added right after the empty
                // check is picked up on the next pass of the outer loop.
                while (_packList.Count > 0)
                {
                     
                    // 加锁
                    lock (_sendPackObj)
                    {
                        // Re-checked under the lock. The continue goes back to the while test,
                        // which ends the inner loop if the list is now empty.
                        if (_packList.Count == 0)
                        {
                            continue;
                        }
                        // The oldest packet is read but not removed. It stays at the head, and
                        // Count stays above zero, while its command runs; it is removed only
                        // afterwards.
                        Receive sendPack = _packList[0];

                        if (sendPack != null)
                        {
                            // The command blocks here until each port's request finishes or times
                            // out, at up to 4 s per step. A command that fails (no screen set yet,
                            // say) ends only itself, not the loop.
                            try
                            {
                                CMDMethod(sendPack);
                            }
                            catch (Exception)
                            { }
                            // Only this packet is dropped; one with the same command number that
                            // arrived while it was running is run next.
                            lock (_cdsObj)
                            {
                                _packList.Remove(sendPack);
                            }
                        }
                    }

                }
                if (_packList.Count == 0)
                {
                    Thread.Sleep(5);
                }
            }
            
        }

       /// <summary>
       /// Reply codes: the string "0" marks success and "1" marks failure, whether set through
       /// GetMessage or directly on an LCTReply's Res.
       /// </summary>
       private string _sendFail = "1";
       private string _sendok = "0";
        /// <summary>
        /// This is the per-request wait in milliseconds for every hardware round trip.
        /// </summary>
        private int outTime = 4000;
        /// <summary>
        /// Numbers outside 0..13 hit the default branch, so the packet is removed with no reply of
        /// any kind.
        /// </summary>
        private void CMDMethod(Receive sendPack)
        {
            // The command number comes from the sender's wParam. The same number is echoed back as
            // the reply's wParam in SendMessageInfo.
            switch (sendPack.ReceiveID)
            {
                // 0 shows a solid colour. Its payload is JSON such as {"R":255,"G":0,"B":0}.
                case 0:
                    DisPlayColorCMD(sendPack);
                    break;
                // 1 loads a colour-management file and writes it to the cards, while 2 only stores
                // what the cards already hold to flash.
                case 1:
                    UploadNICCinfoCMD(sendPack);
                    break;
                case 2:
                    SaveNICCtoFlashCMD(sendPack);
                    break;
                case 3:
                    GetNICCInfoCMD(sendPack);
                    break;
                case 4:
                    SetLEDColorGamutCMD(sendPack);
                    break;
                case 5:
                    OpenCorrectCMD(sendPack);
                    break;
                case 6:
                    GetLEDInfoCMD(sendPack);
                    break;
                case 7:
                    GetNICCStateCMD(sendPack);
                    break;
                case 8:
                    RecoverScreenCMD(sendPack);
                    break;
                // 9 handles both initialise and restore; the State field in its JSON chooses
                // which.
                case 9:
                    InitScreenStateCMD(sendPack);
                    break;
                case 10:
                    SetBrightnessCMD(sendPack);
                    break;
                case 11:
                    GetGammaArrayCMD(sendPack);
                    break;
                case 12:
                    SetScreenStateCMD(sendPack);
                    break;
                // 13 is the only command that needs no proxy. It answers from the port list alone.
                case 13:
                    GetScreenPortCMD(sendPack);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The reply is JSON of the form {"Res":"0"} for success or {"Res":"1"} for failure, with
        /// ReplyData null.
        /// </summary>
        private string GetMessage(bool isOK)
        {
            LCTReply reply = new LCTReply();
            if (isOK)
            {
                reply.Res = _sendok;
            }
            else
                reply.Res = _sendFail;
            // With default serializer settings the null ReplyData is still written, so the success
            // text is {"Res":"0","ReplyData":null}.
            return JsonConvert.SerializeObject(reply);
        }

        /// <summary>
        /// 显示纯色命令
        /// </summary>
        /// <param name="sendPack"></param>
        private void DisPlayColorCMD(Receive sendPack)
        {
            // Properties missing from the JSON keep 0, so {"R":255} shows pure red.
            RGBColorByte info = GetDeJsonSerialization<RGBColorByte>(sendPack.Cds.lpData);
            // Null here means the text did not parse as JSON or was the literal null. The sender
            // gets one failure reply under number 0.
            if (info==null)
            {
                SendMessageInfo(GetMessage(false), sendPack.Cds, 0);
                return;
            }
            // With no proxy, the method ends without sending anything.
            if (_serverProxy != null)
            {

                // Shared by every callback of this command. Callbacks only ever change it from
                // true to false, so one failed step on any port makes the final reply a failure.
                bool isOk = true;
                // This is the list of every output port of every screen on every comm port. Each
                // command below repeats its steps once per port.
                List<AllPortListInfo> writePortInfoList = GetAllScreenPortList(_curPhysicalDisplayInfo.LedInfoDic);
                // One auto-reset event is shared across all steps. Each callback sets it so the
                // loop can send the next request.
                AutoResetEvent locker = new AutoResetEvent(false);

                // Runs two steps per port, each followed by a wait. With an empty port list
                // nothing is sent and no reply ever goes out. For example, two ports give four
                // packets, and only the colour callback with UserToken 1 sends the final reply.
                for (int i = 0; i < writePortInfoList.Count; i++)
                {
                    // The screen is switched to the test-pattern mode first, and then the colour
                    // is written. The colour write runs even if this step times out.
                    PackageRequestWriteData writerCmd =
     TGProtocolParser.SetSelfTestMode(writePortInfoList[i].CommPort, writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex,
                                 SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "",
                    false, TestMode.DisplayRGBBlack, null,
                     (object sender, CompletePackageRequestEventArgs request) =>
                     {
                         PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;
                         var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);
                         // A failed mode switch sends a failure reply at once and does not set the
                         // event. The loop then waits the full outTime before it writes the colour
                         // to this port.
                         if (!ack)
                         {
                             isOk = ack;
                             SendMessageInfo(GetMessage(false), sendPack.Cds, 0);

                         }
                         else
                             locker.Set();
                     });
                    _serverProxy.SendRequestWriteData(writerCmd);
                    // The return value of WaitOne is ignored, so a timeout just moves on. A
                    // callback that arrives after its wait timed out leaves the AutoResetEvent
                    // signalled, and the next WaitOne then returns at once.
                    locker.WaitOne(outTime, false);
                    // The payload is three bytes, in R, G, B order.
                    byte[] rgbData = { info.R, info.G, info.B };
                    writerCmd = TGProtocolParser.SetScannerRGBColor(writePortInfoList[i].CommPort,
                        writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex, 
                        SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "",
                         false, rgbData, null,
                       (object sender, CompletePackageRequestEventArgs request) =>
                       {
                           PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;
                           var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                           // As in the mode step, a failure sends a reply at once and skips Set.
                           // On the last port, this failure reply is the only answer, because the
                           // final-verdict branch sits in the success path.
                           if (!ack)
                           {
                               isOk = ack;
                               SendMessageInfo(GetMessage(false), sendPack.Cds, 0);

                           }
                           else
                           {
                               // UserToken carries the loop index, so only the last port's
                               // callback sends the final reply. A failure on any earlier port has
                               // already set isOk to false.
                               if ((int)result.UserToken == writePortInfoList.Count - 1)
                               {
                                   // False here means an earlier port, or this port's mode switch,
                                   // failed. Those failures already produced their own failure
                                   // replies, so the sender may receive several replies.
                                   if (isOk)
                                   {
                                       SendMessageInfo(GetMessage(true), sendPack.Cds, 0);

                                   }
                                   else
                                   {
                                       SendMessageInfo(GetMessage(false), sendPack.Cds, 0);
                                   }
                               }
                               locker.Set();
                           }


                       });
                    // The index is stored after the command is built but before it is sent, so the
                    // callback can read it back.
                    writerCmd.UserToken = i;
                    _serverProxy.SendRequestWriteData(writerCmd);
                    locker.WaitOne(outTime, false);


                }
                // Returns without waiting any further. All replies come from the callbacks, and if
                // the last port's colour step never completes, no final reply is sent.
                return;
            }

        }

        /// <summary>
        /// 从配置文件上传
        /// </summary>
        /// <param name="sendPack"></param>
        private void UploadNICCinfoCMD(Receive sendPack)
        {
            // Any exception inside the handler, such as one from reading the file or from a
            // missing display, is swallowed here, so the sender gets no reply in that case.
            try
            {
                // Expects JSON such as {"NICCPATH":"..."} naming a file on this machine.
                NICCPATHINFO info = GetDeJsonSerialization<NICCPATHINFO>(sendPack.Cds.lpData);
                if (info == null || info.NICCPATH == null)
                {
                    SendMessageInfo(GetMessage(false), sendPack.Cds, 1);
                    return;
                }

                // File.Exists also returns false for an empty path or one the process may not
                // read, so all of these get the same failure reply under number 1.
                if (!File.Exists(info.NICCPATH))
                {
                    SendMessageInfo(GetMessage(false), sendPack.Cds, 1);
                    return;
                }
                var colorConfig = ColorManageConfigHelper.GetColorManageConfig(info.NICCPATH);
                // A file that loads but has no target gamut section is rejected before any packet
                // is sent.
                if (colorConfig == null || colorConfig.TargetLEDColorGamnut == null)
                {
                    SendMessageInfo(GetMessage(false), sendPack.Cds, 1);
                    return;
                }
                if (_serverProxy != null)
                {
                    byte[] dataByte = null;
                    // This builds the 172-byte block from the file and returns the per-gamut flags
                    // that the event reports on success.
                    ColorEnable clorEnable = ImportCofig(colorConfig, out dataByte);
                    // Collects failures from both steps on every port. Only the flash-store
                    // callback on the last port reads it.
                    bool isOk = true;
                    // Built once per command from the display that is set at that moment.
                    List<AllPortListInfo> writePortInfoList = GetAllScreenPortList(_curPhysicalDisplayInfo.LedInfoDic);
                    AutoResetEvent locker = new AutoResetEvent(false);
                    for (int i = 0; i < writePortInfoList.Count; i++)
                    {

                        // The write callback never replies, even on failure. It records the
                        // failure and always sets the event, so a failed port costs no extra wait.
                        PackageRequestWriteData writerCmd =
                       TGProtocolParser.SetScanner_ColorManageCoefData(
                           writePortInfoList[i].CommPort,
                           writePortInfoList[i].PortAddrInfo.SenderIndex, 
                           writePortInfoList[i].PortAddrInfo.PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                           CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "WriteColorInfoData", false, 
                           dataByte, null,
                           (object sender, CompletePackageRequestEventArgs request) =>
                           {
                               PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;
                               var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                               if (!ack)
                               {
                                   isOk = ack;
                               }
                               locker.Set();
                           });
                        _serverProxy.SendRequestWriteData(writerCmd);
                        locker.WaitOne(outTime, false);
                        // The coefficients are written to the card first, and then stored to SPI
                        // flash. Only the store's callback, on the last port, replies.
                        writerCmd = TGProtocolParser.
                        SetParameterStore2SpiFlash(writePortInfoList[i].CommPort, writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex,
                                                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "WriteColorInfoData", false, (int)WriteParamType.WriteColorInfoData,
                                                    null,
                                                                   (object sender, CompletePackageRequestEventArgs request) =>
                                                                   {
                                                                       PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;

                                                                       var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                                                                       if (!ack)
                                                                       {
                                                                           isOk = ack;


                                                                       }

                                                                       // The store callback sends the verdict for index
                                                                       // Count - 1 whether or not its own ack succeeded.
                                                                       // With three ports, that is UserToken 2.
                                                                       if ((int)result.UserToken == writePortInfoList.Count - 1)
                                                                       {
                                                                           if (isOk)
                                                                           {
                                                                               SendMessageInfo(GetMessage(true), sendPack.Cds, 1);
                                                                               // Listeners are told which gamuts were enabled only
                                                                               // when every port succeeded.
                                                                               if(SetColorGamutEnableEventHand != null)
                                                                               {
                                                                                    SetColorGamutEnableEventHand(clorEnable);
                                                                               }
                                                                           }
                                                                           else
                                                                               SendMessageInfo(GetMessage(false), sendPack.Cds, 1);
                                                                       }
                                                                       locker.Set();
                                                                   });
                        writerCmd.UserToken = i;
                        _serverProxy.SendRequestWriteData(writerCmd);
                        locker.WaitOne(outTime, false);
                    }
                }
            }
            catch(Exception)
            { }

        }

        /// <summary>
        /// 存入配置文件
        /// </summary>
        /// <param name="sendPack"></param>
        private void SaveNICCtoFlashCMD(Receive sendPack)
        {
            
            // The payload is not read, so any lpData works for this command.
            if (_serverProxy != null)
            {
                bool isOk = true;
                List<AllPortListInfo> writePortInfoList = GetAllScreenPortList(_curPhysicalDisplayInfo.LedInfoDic);
                AutoResetEvent locker = new AutoResetEvent(false);

                // One store request per port, each with its own wait. The request names
                // WriteColorInfoData as the parameter type to persist.
                for (int i = 0; i < writePortInfoList.Count; i++)
                {

                    // This only stores parameters already on the card to flash. Nothing is written
                    // before it.
                    PackageRequestWriteData writerCmd = 
                        TGProtocolParser.SetParameterStore2SpiFlash(writePortInfoList[i].CommPort, 
                        writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex,
                        SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, 
                        "WriteColorInfoData", false, (int)WriteParamType.WriteColorInfoData,
                        null,
                        (object sender, CompletePackageRequestEventArgs request) =>
                        {
                            PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;

                            var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                            if (!ack)
                            {
                                isOk = ack;


                            }

                            // Unlike the handlers that reply early, failures here do not send
                            // their own replies. The single reply comes from the last port and
                            // reflects every port.
                            if ((int)result.UserToken == writePortInfoList.Count - 1)
                            {
                                if (isOk)
                                {
                                    SendMessageInfo(GetMessage(true), sendPack.Cds, 2);
                                }
                                else
                                    SendMessageInfo(GetMessage(false), sendPack.Cds, 2);
                            }
                            locker.Set();
                        });
                    writerCmd.UserToken = i;
                    _serverProxy.SendRequestWriteData(writerCmd);
                    locker.WaitOne(outTime, false);
                }
                return;
            }
        }

        /// <summary>
        /// 从硬件中读取当前屏幕的配置
        /// </summary>
        /// <param name="sendPack"></param>
        private void GetNICCInfoCMD(Receive sendPack)
        {
            // Returns with no reply when there is no proxy.
            if (_serverProxy == null)
                return;
            string commPort = "";
            ILEDDisplayInfo screenInfo = null;
            // Reads use only the first receiving card of the first non-empty comm port, which
            // stands for the whole display.
            bool isScreenInfo = GetFirstScreenInfo(_curPhysicalDisplayInfo, out screenInfo, out commPort);

            LCTReply sendDataLCT = new LCTReply();
            bool ack = true;
            // When no screen is found, the method ends with no reply.
            if (isScreenInfo && screenInfo != null)
            {
                ScanBoardRegionInfo theScanBoard = null;
                screenInfo.GetFirstScanBoardInList(out theScanBoard);
                // All four flags start at 1, meaning absent, and are cleared below from the
                // hardware flags.
                sendDataLCT.ReplyData = new HWtoNICCReply();
                (sendDataLCT.ReplyData as HWtoNICCReply).isHavebt709 = 1;
                (sendDataLCT.ReplyData as HWtoNICCReply).isHavebt2020 = 1;
                (sendDataLCT.ReplyData as HWtoNICCReply).isHaveDCI = 1;
                (sendDataLCT.ReplyData as HWtoNICCReply).isHavebtCustom = 1;
                AutoResetEvent locker = new AutoResetEvent(false);
                // ConnectIndex addresses the single card found above. The write handlers, by
                // contrast, send to the scan-board broadcast address.
                PackageRequestReadData readerTemp =
                    TGProtocolParser.ReadColorManageCoefData(commPort, theScanBoard.SenderIndex, theScanBoard.PortIndex,
                                                theScanBoard.ConnectIndex, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                                                "", null, (object sender, CompletePackageRequestEventArgs request) =>
                                                {
                                                    PackageRequestReadData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestReadData;
                                                    ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);
                                                    
                                                    if (ack)
                                                    {
                                                        byte[] readData = null;

                                                        // A parse failure also ends without any reply. The
                                                        // event is still set, so the wait returns early.
                                                        ack = TGProtocolParser.ParseScanner_ColorManageCoefData(result, out readData);
                                                        if (ack)
                                                        {
                                                            sendDataLCT.Res = _sendok;
                                                            // Bytes 160..163 are the enable flags that
                                                            // ImportCofig writes. A flag of 1 makes the reply
                                                            // field 0, so isHave* = 0 means the gamut is
                                                            // present. With fewer than 164 bytes, no reply is
                                                            // sent at all.
                                                            if (readData.Length >= 164)
                                                           { 
                                                                // This reply is inverted from what its name
                                                                // suggests: 1 means the gamut is absent, 0 means
                                                                // present.
                                                                if (readData[160] == 1)
                                                                {
                                                                    (sendDataLCT.ReplyData as HWtoNICCReply).isHavebt709 = 0;
                                                                }
                                                                if (readData[161] == 1)
                                                                {
                                                                    (sendDataLCT.ReplyData as HWtoNICCReply).isHavebt2020 = 0;
                                                                }
                                                                if (readData[162] == 1)
                                                                {
                                                                    (sendDataLCT.ReplyData as HWtoNICCReply).isHaveDCI = 0;
                                                                }
                                                                if (readData[163] == 1)
                                                                {
                                                                    (sendDataLCT.ReplyData as HWtoNICCReply).isHavebtCustom = 0;
                                                                }
                                                                // Example: bytes 1, 0, 0, 1 at 160..163 give
                                                                // isHavebt709 0, isHavebt2020 1, isHaveDCI 1 and
                                                                // isHavebtCustom 0.
                                                                SendMessageInfo(JsonConvert.SerializeObject(sendDataLCT), sendPack.Cds, 3);
                                                            }
                                                        }
                                                       
                                                        locker.Set();
                                                    }
                                                    else
                                                    {
                                                        // Res "1" goes out together with the HWtoNICCReply
                                                        // whose four flags are all still 1.
                                                        sendDataLCT.Res = _sendFail;
                                                        SendMessageInfo(JsonConvert.SerializeObject(sendDataLCT), sendPack.Cds, 3);
                                                        locker.Set();
                                                    }

                                                });
                _serverProxy.SendRequestReadData(readerTemp);
                // If the read neither completes nor fails within 4000 ms, the method returns and
                // the sender gets no reply.
                locker.WaitOne(outTime, false);
            }
           
            
        }


        /// <summary>
        /// 调色域
        /// </summary>
        /// <param name="sendPack"></param>
        private void SetLEDColorGamutCMD(Receive sendPack)
        {
            // Expects JSON such as {"ColorGamut":...}. A missing property leaves the enum at its
            // default value.
            ColorGamutType color = GetDeJsonSerialization<ColorGamutType>(sendPack.Cds.lpData);
            if(color == null)
            {
                SendMessageInfo(GetMessage(false), sendPack.Cds, 4);
                return;
            }
            // BT709 is the default, so an unlisted ColorGamut value is sent as BT709.
            byte colorindx = (byte)FrameColorType.BT709;
            switch (color.ColorGamut) {

                case ColorGamut.BT709:
                    colorindx = (byte)FrameColorType.BT709;
                    break;
                case ColorGamut.BT2020:
                    colorindx = (byte)FrameColorType.BT2020;
                    break;
                case ColorGamut.DCIP3:
                    colorindx = (byte)FrameColorType.DCIP3;
                    break;
                case ColorGamut.CUSTOM:
                    colorindx = (byte)FrameColorType.CUSTOM;
                    break;
                case ColorGamut.CLOSE:
                    colorindx = (byte)FrameColorType.CLOSE;
                    break;
                
            }
            if (_serverProxy != null)
            {
                // The gamut index is the only payload byte sent to the card.
                byte[] writeData = { colorindx };
                bool isOk = true;
                List<AllPortListInfo> writePortInfoList = GetAllScreenPortList(_curPhysicalDisplayInfo.LedInfoDic);
                AutoResetEvent locker = new AutoResetEvent(false);

                // Three steps per port, each with a 4000 ms wait, so a display with n ports can
                // take up to 12 times n seconds before the reply. Four ports, for example, can
                // take 48 s.
                for (int i = 0; i < writePortInfoList.Count; i++)
                {

                    // The sequence is: select the gamut index, then make the card reload
                    // coefficients (SetReadColorCoef 1), then return to normal display. The final
                    // reply comes from the last step on the last port.
                    PackageRequestWriteData writerCmd = TGProtocolParser.SetScannerColorInfo(writePortInfoList[i].CommPort,
                        writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex, 
                        SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                        "WriteColorInfoData", false, writeData, null,
                        (object sender, CompletePackageRequestEventArgs request) =>
                        {
                            PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;
                         
                            var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                            if (!ack)
                            {
                                isOk = ack;


                            }

                            locker.Set();
                        });
                    // The first two steps never reply. They only record a failure and set the
                    // event.
                    _serverProxy.SendRequestWriteData(writerCmd);
                    locker.WaitOne(outTime, false);
                    writerCmd = TGProtocolParser.SetReadColorCoef(writePortInfoList[i].CommPort,
                        writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex, 
                        SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                        "WriteColorInfoData", false, 1, null,
                        (object sender, CompletePackageRequestEventArgs request) =>
                        {
                            PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;
                           
                            var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                            if (!ack)
                            {
                                isOk = ack;
                            }
                            


                            locker.Set();
                        });
                    _serverProxy.SendRequestWriteData(writerCmd);
                    locker.WaitOne(outTime, false);
                    // Sets TestMode.Normal, the same mode RecoverScreenCMD sets, which replaces
                    // the test mode that command 0 selects.
                    writerCmd = TGProtocolParser.SetSelfTestMode(writePortInfoList[i].CommPort,
                        writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex,
                                SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "",
                                           false, TestMode.Normal, null,
                                           (object sender, CompletePackageRequestEventArgs request) =>
                                           {
                                               PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;
                                               var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                                               if (!ack)
                                               {
                                                   isOk = ack;
                                               }

                                               // The verdict covers all three steps on all ports.
                                               // With two ports, the callback carrying UserToken 1
                                               // sends it.
                                               if ((int)result.UserToken == writePortInfoList.Count - 1)
                                               {
                                                   if (isOk)
                                                   {
                                                       SendMessageInfo(GetMessage(true), sendPack.Cds, 4);
                                                       // The host is notified of the new gamut only after
                                                       // all ports succeed.
                                                       if(SetColorGamutTypeEventHand != null)
                                                       {
                                                           SetColorGamutTypeEventHand(color.ColorGamut);
                                                       }
                                                   }

                                                   else
                                                       SendMessageInfo(GetMessage(false), sendPack.Cds, 4);

                                               }
                                               locker.Set();

                                           });
                    writerCmd.UserToken = i;
                    _serverProxy.SendRequestWriteData(writerCmd);
                    locker.WaitOne(outTime, false);
                }
                return;
            }
        }


        /// <summary>
        /// 打开/关闭校正
        /// </summary>
        /// <param name="sendPack"></param>
        private void OpenCorrectCMD(Receive sendPack)
        {
            // No payload is read. Each port gets one request, and the last port's callback replies
            // under number 5.
            if (_serverProxy != null)
            {

                bool isOk = true;
                List<AllPortListInfo> writePortInfoList = GetAllScreenPortList(_curPhysicalDisplayInfo.LedInfoDic);
                AutoResetEvent locker = new AutoResetEvent(false);

                for (int i = 0; i < writePortInfoList.Count; i++)
                {
                    // This always turns correction on. The request carries no payload.
                    PackageRequestWriteData writerCmd =
             TGProtocolParser.SetCorrectionOn(writePortInfoList[i].CommPort, writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex,
                                 SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "",
                    false, true, null,
                     (object sender, CompletePackageRequestEventArgs request) =>
                     {
                         PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;
                         var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                         if (!ack)
                         {
                             isOk = ack;
                         }
                         if ((int)result.UserToken == writePortInfoList.Count - 1)
                         {
                             if (isOk)
                             {
                                 SendMessageInfo(GetMessage(true), sendPack.Cds, 5);

                             }
                             else
                                 SendMessageInfo(GetMessage(false), sendPack.Cds, 5);

                         }
                         locker.Set();


                     });
                    writerCmd.UserToken = i;
                    _serverProxy.SendRequestWriteData(writerCmd);
                    locker.WaitOne(outTime, false);


                }
            }
        }
        /// <summary>
        /// 获取屏参接收卡
        /// </summary>
        /// <param name="sendPack"></param>
        private void GetLEDInfoCMD(Receive sendPack)
        {
            // Without a proxy, nothing is read and nothing is sent back.
            if (_serverProxy == null)
                return;
            string commPort = "";
            ILEDDisplayInfo screenInfo = null;
            bool isScreenInfo = GetFirstScreenInfo(_curPhysicalDisplayInfo, out screenInfo, out commPort);

            LCTReply sendDataLCT = new LCTReply();
            if (isScreenInfo && screenInfo != null)
            {
                ScanBoardRegionInfo theScanBoard = null;
                screenInfo.GetFirstScanBoardInList(out theScanBoard);
                // The reply is built before the read. On a timeout, Res stays null but the gains
                // and a reply are still sent below.
                sendDataLCT.ReplyData = new ScreenInfo();
                bool isGetOK = true;
                AutoResetEvent locker = new AutoResetEvent(false);
                // Reads the brightness block from the first card only, addressed by its
                // ConnectIndex.
                PackageRequestReadData readerTemp = TGProtocolParser.ReadAllBrightnessInfo(commPort, theScanBoard.SenderIndex,
                                                    theScanBoard.PortIndex, theScanBoard.ConnectIndex, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                                                    "", null, (object sender, CompletePackageRequestEventArgs request) =>
                                                    {
                                                        PackageRequestReadData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestReadData;
                                                        bool ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);
                                                                                            
                                                        if (ack)
                                                       
                                                        {
                                                           
                                                                // There are five slots because the parser returns
                                                                // five values; the fifth is discarded.
                                                                int[] temp = new int[5];
                                                                // ParseAllBrightnessInfo gives five values. Only the
                                                                // first four (global, R, G, B) are reported.
                                                                isGetOK = TGProtocolParser.ParseAllBrightnessInfo(result, out temp[0], out temp[1], out temp[2], out temp[3], out temp[4]);
                                                                if (isGetOK)
                                                                {
                                                                    sendDataLCT.Res = _sendok;
                                                                    (sendDataLCT.ReplyData as ScreenInfo).Lum = temp[0];
                                                                    (sendDataLCT.ReplyData as ScreenInfo).RLum = temp[1];
                                                                    (sendDataLCT.ReplyData as ScreenInfo).GLum = temp[2];
                                                                    (sendDataLCT.ReplyData as ScreenInfo).BLum = temp[3];
                                                                }
                                                                else
                                                                {

                                                                    // A parse failure sets Res to "1" without replying
                                                                    // here. The one reply is sent after the wait.
                                                                    sendDataLCT.Res = _sendFail;
                                                                }
                                                                locker.Set();
                                                       
                                                        }
                                                        else
                                                        {
                                                            sendDataLCT.Res = _sendFail;
                                                            // On a failed read, one failure reply is sent here
                                                            // and a second reply is sent after the wait.
                                                            SendMessageInfo(JsonConvert.SerializeObject(sendDataLCT), sendPack.Cds, 6);
                                                            locker.Set();
                                                        }

                                                    });
                _serverProxy.SendRequestReadData(readerTemp);
                locker.WaitOne(outTime, false);
                (sendDataLCT.ReplyData as ScreenInfo).RedGain = _rGain;
                (sendDataLCT.ReplyData as ScreenInfo).GreenGain = _gGain;
                (sendDataLCT.ReplyData as ScreenInfo).BlueGain = _bGain;
                // Success example: {"Res":"0","ReplyData":{"Lum":...,"RedGain":255,...}}, with the
                // gains from SetRGBVGain, which are 255 each by default.
                SendMessageInfo(JsonConvert.SerializeObject(sendDataLCT), sendPack.Cds, 6);
            }
        }

        /// <summary>
        /// 获取NICC调色域状态
        /// </summary>
        /// <param name="sendPack"></param>
        private void GetNICCStateCMD(Receive sendPack)
        {
            // Without a proxy, nothing is read and nothing is sent back.
            if (_serverProxy == null)
                return;
            string commPort = "";
            ILEDDisplayInfo screenInfo = null;
            bool isScreenInfo = GetFirstScreenInfo(_curPhysicalDisplayInfo, out screenInfo, out commPort);

            LCTReply sendDataLCT = new LCTReply();
            if (isScreenInfo && screenInfo != null)
            {
                ScanBoardRegionInfo theScanBoard = null;
                screenInfo.GetFirstScanBoardInList(out theScanBoard);
                // This is a fallback value. If parsing fails, the reply carries the enum with Res
                // null.
                sendDataLCT.ReplyData = ColorGamut.BT709;
                bool isGetOK = true;
                AutoResetEvent locker = new AutoResetEvent(false);
                // Reads the current gamut index from the first card only.
                PackageRequestReadData readerTemp = TGProtocolParser.ReadScannerColorInfo(commPort, theScanBoard.SenderIndex,
                                                    theScanBoard.PortIndex, theScanBoard.ConnectIndex, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                                                    "", null, (object sender, CompletePackageRequestEventArgs request) =>
                                                    {
                                                        PackageRequestReadData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestReadData;
                                                        bool ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);
                                                                                           
                                                        if (ack)
                                                        {
                                                            
                                                                byte temp = 0;
                                                                isGetOK = TGProtocolParser.ParseScannerColorInfo(result, out temp);
                                                                if (isGetOK)
                                                                {
                                                                    sendDataLCT.Res = _sendok;
                                                                    // On success, ReplyData is the enum name as a
                                                                    // string, such as "BT2020", whereas the fallback set
                                                                    // earlier is the enum value itself.
                                                                    if (temp == (byte)FrameColorType.BT709)
                                                                    {
                                                                        sendDataLCT.ReplyData = ColorGamut.BT709.ToString();
                                                                    }
                                                                    else if (temp == (byte)FrameColorType.BT2020)
                                                                    {
                                                                        sendDataLCT.ReplyData = ColorGamut.BT2020.ToString();
                                                                    }
                                                                    else if (temp == (byte)FrameColorType.DCIP3)
                                                                    {
                                                                        sendDataLCT.ReplyData = ColorGamut.DCIP3.ToString();
                                                                    }
                                                                    else if (temp == (byte)FrameColorType.CUSTOM)
                                                                    {
                                                                        sendDataLCT.ReplyData = ColorGamut.CUSTOM.ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        // Any other index, including CLOSE's own value, is
                                                                        // reported as "CLOSE".
                                                                        sendDataLCT.ReplyData = ColorGamut.CLOSE.ToString();
                                                                    }

                                                                }
                                                                SendMessageInfo(JsonConvert.SerializeObject(sendDataLCT), sendPack.Cds, 7);
                                                                locker.Set();
                                                        
                                                        }
                                                        else
                                                        {
                                                            sendDataLCT.Res = _sendFail;
                                                            SendMessageInfo(JsonConvert.SerializeObject(sendDataLCT), sendPack.Cds, 7);
                                                            locker.Set();
                                                        }

                                                    });
                _serverProxy.SendRequestReadData(readerTemp);
                // A timeout ends the method with no reply.
                locker.WaitOne(outTime, false);
            }
        }


        /// <summary>
        /// 恢复屏参
        /// </summary>
        /// <param name="sendPack"></param>
        private void RecoverScreenCMD(Receive sendPack)
        {
            // Only switches each port back to TestMode.Normal. Gamut and brightness are left as
            // they are.
            if (_serverProxy != null)
            {

                bool isOk = true;
                List<AllPortListInfo> writePortInfoList = GetAllScreenPortList(_curPhysicalDisplayInfo.LedInfoDic);
                AutoResetEvent locker = new AutoResetEvent(false);

                for (int i = 0; i < writePortInfoList.Count; i++)
                {
                    PackageRequestWriteData writerCmd =
             TGProtocolParser.SetSelfTestMode(writePortInfoList[i].CommPort, writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex,
                                 SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "WriteColorInfoData",
                    false, TestMode.Normal, null,
                     (object sender, CompletePackageRequestEventArgs request) =>
                     {
                         PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;
                         var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                        if (!ack)
                         {
                             isOk = ack;
                         }

                         // The verdict comes from the last port and covers every port; failures do
                         // not send early replies.
                         if ((int)result.UserToken == writePortInfoList.Count - 1)
                         {
                             if (isOk)
                             {
                                 SendMessageInfo(GetMessage(true), sendPack.Cds, 8);
                             }

                             else
                                 SendMessageInfo(GetMessage(false), sendPack.Cds, 8);
                         }
                         locker.Set();
                     });
                    writerCmd.UserToken = i;
                    _serverProxy.SendRequestWriteData(writerCmd);
                    locker.WaitOne(outTime, false);
                }
            }
        }

        /// <summary>
        /// 初始化或还原屏幕状态
        /// </summary>
        /// <param name="sendPack"></param>
        private void InitScreenStateCMD(Receive sendPack)
        {
            // Expects JSON such as {"State":0,"IsQC":0,"ColorGamut":...}. Missing properties are
            // 0, which selects initialise with isQC true.
            InitScreenType info = GetDeJsonSerialization<InitScreenType>(sendPack.Cds.lpData);
            if (info==null)
            {
                SendMessageInfo(GetMessage(false), sendPack.Cds, 9);
                return;
            }
            // State 0 initialises the screen and any other value restores it. IsQC 0 passes true
            // as isQC, so the flag is inverted when passed on.
            if(info.State==0)
            {
                // Example: State 0 and IsQC 1 call InitCMD with isQC false, so the gamut index
                // written is 0 whatever ColorGamut says.
                if(info.IsQC==0)
                {
                    InitCMD(sendPack, true, info.ColorGamut);
                }
                else
                    InitCMD(sendPack, false, info.ColorGamut);
            
            }
            else
                RecoverCMD(sendPack, info);

        }

        /// <summary>
        /// 设置流明
        /// </summary>
        /// <param name="sendPack"></param>
        private void SetBrightnessCMD(Receive sendPack)
        {
            // Expects JSON such as {"Lum":128}. Lum is a byte, so the value sent is always 0..255.
            InitScreenBrightness info = GetDeJsonSerialization<InitScreenBrightness>(sendPack.Cds.lpData);
            if (info == null)
            {
                SendMessageInfo(GetMessage(false), sendPack.Cds, 10);
                return;
            }
            if (_serverProxy != null)
            {

                bool isOk = true;
                List<AllPortListInfo> writePortInfoList = GetAllScreenPortList(_curPhysicalDisplayInfo.LedInfoDic);
                AutoResetEvent locker = new AutoResetEvent(false);

                for (int i = 0; i < writePortInfoList.Count; i++)
                {
                    // Sets only the global brightness. The per-colour brightness is not touched.
                    PackageRequestWriteData writerCmd =
             TGProtocolParser.SetGlobalBrightness(writePortInfoList[i].CommPort, writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex,
                                 SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "",
                    false, info.Lum, null,
                     (object sender, CompletePackageRequestEventArgs request) =>
                     {
                         PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;
                         var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                         if (!ack)
                         {
                             isOk = ack;
                         }

                         if ((int)result.UserToken == writePortInfoList.Count - 1)
                         {
                             if (isOk)
                             {
                                 SendMessageInfo(GetMessage(true), sendPack.Cds, 10);
                             }
                             
                             else
                                 SendMessageInfo(GetMessage(false), sendPack.Cds, 10);
                         }
                         locker.Set();
                     });
                    writerCmd.UserToken = i;
                    _serverProxy.SendRequestWriteData(writerCmd);
                    locker.WaitOne(outTime, false);
                }
            }
        }

        /// <summary>
        /// 获取Gamma
        /// </summary>
        /// <param name="sendPack"></param>
        
        private void GetGammaArrayCMD(Receive sendPack)
        {
            if (_serverProxy == null)
                return;
            string commPort = "";
            ILEDDisplayInfo screenInfo = null;
            bool isScreenInfo = GetFirstScreenInfo(_curPhysicalDisplayInfo, out screenInfo, out commPort);
            bool ack = true;
            LCTReply sendDataLCT = new LCTReply();
            if (isScreenInfo && screenInfo != null)
            {
                ScanBoardRegionInfo theScanBoard = null;
                screenInfo.GetFirstScanBoardInList(out theScanBoard);
                AutoResetEvent locker = new AutoResetEvent(false);
                // Builds the read directly instead of through a parser helper. It asks the first
                // card for GammaLen bytes starting at Gamma_ADDR, given as high word 1280 and low
                // word 0.
                PackageRequestReadData reader = new PackageRequestReadData(commPort, (byte)254,
              theScanBoard.SenderIndex, (byte)1, theScanBoard.PortIndex, theScanBoard.ConnectIndex,
              (ushort)(Gamma_ADDR >> 16), (ushort)(Gamma_ADDR), 0, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "",
              GammaLen, null, (object sender, CompletePackageRequestEventArgs request) =>
              {
                  PackageRequestReadData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestReadData;
                   ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);
                  
                  if (ack)
                  {
                      // The copy uses the length the card returned, which may differ from
                      // GammaLen. The converted array has half as many entries.
                      byte[] gammaData = new byte[result.DataLength];
                      Array.Copy(result.Data, gammaData, gammaData.Length);
                      // The gamma read is kept in _initScreenInfo. On failure the whole backup is
                      // cleared, including the parameters from BackupScreenInfo.
                      if (_initScreenInfo == null)
                      {
                          // Created here with IsRead left false, so a gamma read alone does not
                          // turn on the restore steps in RecoverCMD.
                          _initScreenInfo = new InitScreenInfo();
                      }
                      _initScreenInfo.Gamma = gammaData;
                      sendDataLCT.Res = _sendok;
                      sendDataLCT.ReplyData = new  GammaArr();
                      (sendDataLCT.ReplyData as GammaArr).GammaData = ConvertoUint16(gammaData);

                      // Success example: {"Res":"0","ReplyData":{"GammaData":[...]}} with 256
                      // values for a full 512-byte read.
                      SendMessageInfo(JsonConvert.SerializeObject(sendDataLCT), sendPack.Cds, 11);
                      locker.Set();
                  }
                  else
                  {
                      sendDataLCT.Res = _sendFail;
                      _initScreenInfo = null;
                      SendMessageInfo(JsonConvert.SerializeObject(sendDataLCT), sendPack.Cds, 11);
                      locker.Set();
                  }

              });
              
               
              _serverProxy.SendRequestReadData(reader);
                // This waits 40 × 4000 ms = 160 s, because a 512-byte gamma read takes far longer
                // than a simple command.
                locker.WaitOne(outTime*40, false);
            }
            
        }

        /// <summary>
        /// 更改演示屏调色域状态
        /// </summary>
        /// <param name="sendPack"></param>
        private void SetScreenStateCMD(Receive sendPack)
        {
            // Expects JSON such as {"State":...,"NetPort":[0],"OtherNetPort":[1]}. The State
            // property fills ColorGamut.
            DemoNICCState screenType = GetDeJsonSerialization<DemoNICCState>(sendPack.Cds.lpData);
            if (screenType == null)
            {
                SendMessageInfo(GetMessage(false), sendPack.Cds, 12);
                return;
            }
            SetDemoNICCTypeCMD(sendPack, screenType);
           
                
            

        }

        /// <summary>
        /// 获取指定屏接收卡的端口
        /// </summary>
        /// <param name="sendPack"></param>
        private void GetScreenPortCMD(Receive sendPack)
        {
            // This command does not check the proxy, but it still needs SetPhysicalDisplay to have
            // run, because the dictionary is read directly.
            List<AllPortListInfo> writePortInfoList = GetAllScreenPortList(_curPhysicalDisplayInfo.LedInfoDic);
            LCTReply sendDataLCT = new LCTReply();
            List<int> portList = new List<int>();
            // Port indices are deduplicated, because several comm ports or screens can share the
            // same index.
            if(writePortInfoList!=null&&writePortInfoList.Count>0)
            {
                for (int i = 0; i < writePortInfoList.Count; i++)
                {
                    if(writePortInfoList[i].PortAddrInfo!=null)
                    {
                        int port = writePortInfoList[i].PortAddrInfo.PortIndex;
                        // Example: two comm ports whose screens use port indices 0, 1 and 0, 1
                        // give the list [0, 1].
                        if (!portList.Contains(port))
                        {
                            portList.Add(port);
                        }
                    }

                }
            }

            sendDataLCT.ReplyData = portList;
            sendDataLCT.Res = _sendok;
            // The reply is always a success, for example {"Res":"0","ReplyData":[0,1]}, or an
            // empty list when there are no ports.
            SendMessageInfo(JsonConvert.SerializeObject(sendDataLCT), sendPack.Cds, 13);
        }
        /// <summary>
        /// 设置演示网口调色域状态
        /// </summary>
        /// <param name="sendPack"></param>
        /// <param name="screenType"></param>
        private void SetDemoNICCTypeCMD(Receive sendPack, DemoNICCState screenType)
        {
            if (_serverProxy != null)
            {
                // Stays {0} when ColorGamut matches none of the five cases.
                byte[] writeData=new byte[1];

                switch (screenType.ColorGamut)
                {

                    case ColorGamut.BT709:
                        writeData[0] = (byte)FrameColorType.BT709;
                        break;
                    case ColorGamut.BT2020:
                        writeData[0] = (byte)FrameColorType.BT2020;
                        break;
                    case ColorGamut.DCIP3:
                        writeData[0] = (byte)FrameColorType.DCIP3;
                        break;
                    case ColorGamut.CUSTOM:
                        writeData[0] = (byte)FrameColorType.CUSTOM;
                        break;
                    case ColorGamut.CLOSE:
                        writeData[0] = (byte)FrameColorType.CLOSE;
                        break;
                    
                
                }


                bool isOk = true;
                List<AllPortListInfo> writePortInfoList = GetAllScreenPortList(_curPhysicalDisplayInfo.LedInfoDic);
                List<NICCScreenProtocol> writeNICCStatePortList = new List<NICCScreenProtocol>();
                // Ports listed in NetPort get the requested gamut. Ports in OtherNetPort get
                // CLOSE, and any other port is left untouched.
                if (writePortInfoList != null && writePortInfoList.Count > 0&&screenType!=null)
                {
                  

                    foreach (var item in writePortInfoList)
                    {
                        // A port in both lists gets the requested gamut, because NetPort is
                        // checked first. For example, NetPort [0] and OtherNetPort [1] with ports
                        // 0, 1 and 2 give port 0 the gamut, port 1 CLOSE, and port 2 nothing.
                        if(screenType.NetPort!=null&& screenType.NetPort.Count>0 && screenType.NetPort.Contains((int)item.PortAddrInfo.PortIndex))
                        {
                            NICCScreenProtocol netProtocol = new NICCScreenProtocol();
                            netProtocol.ComStr = item.CommPort;
                            netProtocol.SenderIndex = item.PortAddrInfo.SenderIndex;
                            netProtocol.PortIndex = item.PortAddrInfo.PortIndex;
                            // Every NetPort entry shares this same one-byte array.
                            netProtocol.TypeData = writeData;
                            writeNICCStatePortList.Add(netProtocol);
                        }
                       else if(screenType.OtherNetPort != null && screenType.OtherNetPort.Count > 0 && screenType.OtherNetPort.Contains((int)item.PortAddrInfo.PortIndex))
                        {
                            NICCScreenProtocol netProtocol = new NICCScreenProtocol();
                            netProtocol.ComStr = item.CommPort;
                            netProtocol.SenderIndex = item.PortAddrInfo.SenderIndex;
                            netProtocol.PortIndex = item.PortAddrInfo.PortIndex;
                            netProtocol.TypeData = new byte[1] { (byte)FrameColorType.CLOSE };
                            writeNICCStatePortList.Add(netProtocol);
                        }
                    }
                    
                }
                AutoResetEvent locker = new AutoResetEvent(false);
                // Runs once per selected port, not once per display port, so the total wait is
                // 4000 ms times the filtered count.
                for (int i = 0; i < writeNICCStatePortList.Count; i++)
                {
                    PackageRequestWriteData writerCmd = 
                        TGProtocolParser.SetScannerColorInfo(writeNICCStatePortList[i].ComStr,
                                writeNICCStatePortList[i].SenderIndex, writeNICCStatePortList[i].PortIndex, 
                                SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "",
                                            false, writeNICCStatePortList[i].TypeData, null,
                                            (object sender, CompletePackageRequestEventArgs request) =>
                                            {
                                                PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;
                                                var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                                                if (!ack)
                                                {
                                                    isOk = ack;
                                                }

                                                // The final reply depends on the filtered list. If
                                                // no port matches, nothing is sent and the caller
                                                // gets no reply.
                                                if ((int)result.UserToken == writeNICCStatePortList.Count - 1)
                                                {
                                                    if (isOk)
                                                    {
                                                        SendMessageInfo(GetMessage(true), sendPack.Cds, 12);
                                                    }

                                                    else
                                                        SendMessageInfo(GetMessage(false), sendPack.Cds, 12);
                                                }
                                                locker.Set();
                                            });
                    writerCmd.UserToken = i;
                    _serverProxy.SendRequestWriteData(writerCmd);
                    locker.WaitOne(outTime, false);
                }
            }
        }
        /// <summary>
        /// Prepares the screen. The steps run per port in a fixed order, and only the coefficient
        /// reload on the last port replies, under number 9.
        /// </summary>
        private void InitCMD(Receive sendPack, bool isQC, ColorGamut colorGamut)
        {
            if (_serverProxy != null)
            {              
                bool isOk = true;
                // Each port has up to five waits of 4000 ms: correction, RGB brightness (only with
                // a backup), global brightness, gamut and reload. For example, 3 ports with a
                // backup can take up to 60 s.
                List<AllPortListInfo> writePortInfoList = GetAllScreenPortList(_curPhysicalDisplayInfo.LedInfoDic);
                AutoResetEvent locker = new AutoResetEvent(false);

                for (int i = 0; i < writePortInfoList.Count; i++)
                {
                    
                   
                    // During initialisation, correction is forced on, RGB brightness is set to
                    // full, global brightness is set to 255, a gamut is chosen and the
                    // coefficients are reloaded.
                    PackageRequestWriteData writerCmd =
             TGProtocolParser.SetCorrectionOn(writePortInfoList[i].CommPort, writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex,
                                 SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "",
                    false, (byte)1, null,
                     (object sender, CompletePackageRequestEventArgs request) =>
                     {
                         PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;
                         var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                         if (!ack)
                         {
                             isOk = ack;

                         }

                         locker.Set();



                     });
                    _serverProxy.SendRequestWriteData(writerCmd);
                    locker.WaitOne(outTime, false);

                    // RGB brightness is reset only when a parameter backup exists, so that
                    // restoring can put the old values back.
                    if (_initScreenInfo != null && _initScreenInfo.BrightnessInfo != null && _initScreenInfo.BrightnessInfo.Length >= 4)
                    {
                    // All four brightness bytes are set to 255. RecoverCMD later writes the four
                    // backed-up bytes back in the same argument order.
                    writerCmd = TGProtocolParser.SetRGBBrightness(writePortInfoList[i].CommPort, writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", false, 255,255,255,255,
                      null,
                           (object sender, CompletePackageRequestEventArgs request) =>
                           {
                               PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;
                               var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                               if (!ack)
                               {
                                   isOk = ack;
                               }
                               locker.Set();
                           });
                        _serverProxy.SendRequestWriteData(writerCmd);
                        locker.WaitOne(outTime, false);
                    }


                     // Global brightness 255 is sent whether or not a backup exists.
                     writerCmd = TGProtocolParser.SetGlobalBrightness(writePortInfoList[i].CommPort, writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex,
                                 SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "",
                    false, 255, null,
                     (object sender, CompletePackageRequestEventArgs request) =>
                     {
                         PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;
                         var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                         if (!ack)
                         {
                             isOk = ack;
                         }
                         locker.Set();
                     });
                    _serverProxy.SendRequestWriteData(writerCmd);
                    locker.WaitOne(outTime, false);
                    // When isQC is false, writeData stays {0}. This is the byte sent as the gamut
                    // index.
                    byte[] writeData = new byte[1];
                    // The requested gamut is used only when isQC is true. InitScreenStateCMD shows
                    // how IsQC maps onto it.
                    if (isQC)
                    {

                        switch (colorGamut)
                        {

                            case ColorGamut.BT709:
                                writeData[0] = (byte)FrameColorType.BT709;
                                break;
                            case ColorGamut.BT2020:
                                writeData[0] = (byte)FrameColorType.BT2020;
                                break;
                            case ColorGamut.DCIP3:
                                writeData[0] = (byte)FrameColorType.DCIP3;
                                break;
                            case ColorGamut.CUSTOM:
                                writeData[0] = (byte)FrameColorType.CUSTOM;
                                break;
                            case ColorGamut.CLOSE:
                                writeData[0] = (byte)FrameColorType.CLOSE;
                                break;
                            
                           
                        }
                    }

                     writerCmd = TGProtocolParser.SetScannerColorInfo(writePortInfoList[i].CommPort,
                        writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex,
                        SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                        "", false, writeData, null,
                        (object sender, CompletePackageRequestEventArgs request) =>
                        {
                            PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;

                            var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                            if (!ack)
                            {
                                isOk = ack;
                            }



                            locker.Set();
                        });
                    _serverProxy.SendRequestWriteData(writerCmd);
                    locker.WaitOne(outTime, false);
                    // SetReadColorCoef with 1 follows the gamut write, as it does in
                    // SetLEDColorGamutCMD.
                    writerCmd = TGProtocolParser.SetReadColorCoef(writePortInfoList[i].CommPort,
                        writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex,
                        SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                        "", false, 1, null,
                        (object sender, CompletePackageRequestEventArgs request) =>
                        {
                            PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;
                            var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                            if (!ack)
                            {
                                isOk = ack;
                            }

                            if ((int)result.UserToken == writePortInfoList.Count - 1)
                            {
                                if (isOk)
                                {
                                    SendMessageInfo(GetMessage(true), sendPack.Cds, 9);
                                }

                                else
                                {
                                    SendMessageInfo(GetMessage(false), sendPack.Cds, 9);
                                }

                            }
                            locker.Set();


                        });
                    writerCmd.UserToken = i;
                    _serverProxy.SendRequestWriteData(writerCmd);
                    locker.WaitOne(outTime, false);
                   
                }
            }
        }
        private int[] ConvertoUint16(byte[] byteData)
        {
            // The output length is half the byte count. The 512 bytes read from Gamma_ADDR
            // therefore give 256 values.
            int[] buff = new int[byteData.Length / 2];
            // i moves by two and writes buff[i / 2]: bytes 0 and 1 fill buff[0], and bytes 2 and 3
            // fill buff[1].
            for (int i = 0; i < byteData.Length; i += 2)
            {
                // Each pair of bytes is read little-endian, low byte first. For example, bytes
                // {0x10, 0x02} give 0x0210 = 528. With an odd input length, the last iteration
                // reads one past the end and throws.
                buff[i / 2] = (int)(byteData[i] + (byteData[i + 1] << 8));
            }
            return buff;
        }
        

        /// <summary>
        /// Restores the screen after initialisation, using screenType.ColorGamut for the gamut.
        /// Correction and brightness come from the backup when one exists.
        /// </summary>
        private void RecoverCMD(Receive sendPack, InitScreenType screenType)
        {
            if (_serverProxy != null)
            {
                bool isOk = true;
                // Each port also has up to five waits. With no backup, only the gamut and reload
                // steps run, so 3 ports take at most 24 s.
                List<AllPortListInfo> writePortInfoList = GetAllScreenPortList(_curPhysicalDisplayInfo.LedInfoDic);
                AutoResetEvent locker = new AutoResetEvent(false);

                for (int i = 0; i < writePortInfoList.Count; i++)
                {
                    PackageRequestWriteData writerCmd;
                    // The saved correction and brightness are restored only if BackupScreenInfo
                    // succeeded. The gamut and coefficient reload steps always run.
                    if (_initScreenInfo != null && _initScreenInfo.IsRead)
                    {
                        // CorrectionOn is the byte that BackupScreenInfo read at offset 51, passed
                        // back unchanged.
                        writerCmd =
             TGProtocolParser.SetCorrectionOn(writePortInfoList[i].CommPort, writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex,
                                 SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "",
                    false, _initScreenInfo.CorrectionOn, null,
                     (object sender, CompletePackageRequestEventArgs request) =>
                     {
                         PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;

                         var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                         if (!ack)
                         {
                             isOk = ack;

                         }
                         locker.Set();

                     });
                        _serverProxy.SendRequestWriteData(writerCmd);
                        locker.WaitOne(outTime, false);

                        // This is true whenever IsRead is set, because BackupScreenInfo always
                        // allocates four bytes.
                        if (_initScreenInfo.BrightnessInfo != null && _initScreenInfo.BrightnessInfo.Length >= 4)
                        {
                            // Example: a backup of 255, 250, 240, 255 is written back as those
                            // four values, replacing the 255s that InitCMD set.
                            writerCmd = TGProtocolParser.SetRGBBrightness(writePortInfoList[i].CommPort,
                                writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex,
                                SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                                "", false,_initScreenInfo.BrightnessInfo[0],_initScreenInfo.BrightnessInfo[1],
                                _initScreenInfo.BrightnessInfo[2], _initScreenInfo.BrightnessInfo[3],
                                null,
                               (object sender, CompletePackageRequestEventArgs request) =>
                               {
                                   PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;
                                   var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                                   if (!ack)
                                   {
                                       isOk = ack;
                                   }
                                   locker.Set();
                               });
                            _serverProxy.SendRequestWriteData(writerCmd);
                            locker.WaitOne(outTime, false);
                        }
                        // GlobalBrightness is the byte read at offset 1, and it replaces the 255
                        // that InitCMD wrote.
                        writerCmd = TGProtocolParser.SetGlobalBrightness(writePortInfoList[i].CommPort, writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex,
                                 SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "",
                    false, _initScreenInfo.GlobalBrightness, null,
                     (object sender, CompletePackageRequestEventArgs request) =>
                     {
                         PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;
                         var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                         if (!ack)
                         {
                             isOk = ack;
                         }
                         locker.Set();
                     });
                        _serverProxy.SendRequestWriteData(writerCmd);
                        locker.WaitOne(outTime, false);

                    }
                    RGBColorByte info = GetDeJsonSerialization<RGBColorByte>(sendPack.Cds.lpData);
                    // Stays {0} when the gamut matches no case.
                    byte[] writeData = new byte[1];
                    switch (screenType.ColorGamut)
                    {

                        case ColorGamut.BT709:
                            writeData[0] = (byte)FrameColorType.BT709;
                            break;
                        case ColorGamut.BT2020:
                            writeData[0] = (byte)FrameColorType.BT2020;
                            break;
                        case ColorGamut.DCIP3:
                            writeData[0] = (byte)FrameColorType.DCIP3;
                            break;
                        case ColorGamut.CUSTOM:
                            writeData[0] = (byte)FrameColorType.CUSTOM;
                            break;
                        case ColorGamut.CLOSE:
                            writeData[0] = (byte)FrameColorType.CLOSE;
                            break;
                    }

                    PackageRequestWriteData writerCmd1 = TGProtocolParser.SetScannerColorInfo(writePortInfoList[i].CommPort,
                        writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex,
                        SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                        "", false, writeData, null,
                        (object sender, CompletePackageRequestEventArgs request) =>
                        {
                            PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;

                            var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                            if (!ack)
                            {
                                isOk = ack;
                            }

                            locker.Set();
                        });
                    _serverProxy.SendRequestWriteData(writerCmd1);
                    locker.WaitOne(outTime, false);

                    writerCmd = TGProtocolParser.SetReadColorCoef(writePortInfoList[i].CommPort,
                        writePortInfoList[i].PortAddrInfo.SenderIndex, writePortInfoList[i].PortAddrInfo.PortIndex,
                        SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                        "", false, 1, null,
                        (object sender, CompletePackageRequestEventArgs request) =>
                        {
                            PackageRequestWriteData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestWriteData;
                            var ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);

                            if (!ack)
                            {
                                isOk = ack;
                            }

                            // This tests the captured loop variable i rather than UserToken. The
                            // callback sees i's value at the time it runs.
                            if (i == writePortInfoList.Count - 1)
                            {
                                if (isOk)
                                {
                                    SendMessageInfo(GetMessage(true), sendPack.Cds, 9);
                                }

                                else
                                {
                                    SendMessageInfo(GetMessage(false), sendPack.Cds, 9);
                                }

                            }
                            locker.Set();


                        });
                    _serverProxy.SendRequestWriteData(writerCmd);
                    locker.WaitOne(outTime, false);
                }
            }
        }
        /// <summary>
        /// This reads the card's parameter block so the screen can be restored after
        /// initialisation. It is called through ReadScreenOrInfo and blocks for up to 4 s.
        /// </summary>
        private void BackupScreenInfo()
        {
            if (_serverProxy == null)
                return;
            string commPort = "";
            ILEDDisplayInfo screenInfo = null;
            bool isScreenInfo = GetFirstScreenInfo(_curPhysicalDisplayInfo, out screenInfo, out commPort);
            bool ack = true;
            // Without a screen, the method returns at once and the previous backup stays.
            if (isScreenInfo && screenInfo != null)
            {
                ScanBoardRegionInfo theScanBoard = null;
                screenInfo.GetFirstScanBoardInList(out theScanBoard);
                AutoResetEvent locker = new AutoResetEvent(false);
                // Reads 256 bytes from the first card at PARAMS_ADDR, passed as high word 512 and
                // low word 0.
                PackageRequestReadData reader = new PackageRequestReadData(commPort, (byte)254,
                                 theScanBoard.SenderIndex, (byte)1, theScanBoard.PortIndex, theScanBoard.ConnectIndex,
                                 (ushort)(PARAMS_ADDR >> 16), (ushort)PARAMS_ADDR, 0, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "",
                                 256, null, (object sender, CompletePackageRequestEventArgs request) =>
                                 {
                                     PackageRequestReadData result = ((RecvedPackageRequestEventArgs)request).Request as PackageRequestReadData;
                                     ack = IsComplete(((RecvedPackageRequestEventArgs)request).Request);
                                     // A failed read clears the backup, so a later restore skips
                                     // the brightness and correction steps.
                                     if (ack)
                                     {
                                         // Needs a reply of at least 52 bytes, because offset 51
                                         // is the highest one read.
                                         byte[] bufferData = new byte[result.DataLength];
                                         Array.Copy(result.Data, bufferData, bufferData.Length);
                                         // A new object replaces any earlier backup, which also
                                         // drops a gamma array stored by GetGammaArrayCMD.
                                         _initScreenInfo = new InitScreenInfo();
                                         _initScreenInfo.IsRead = true;
                                         // The offsets 51, 1 and 2..5 fix the layout of the
                                         // parameter block. RecoverCMD later writes these saved
                                         // values back.
                                         _initScreenInfo.CorrectionOn = bufferData[51];
                                         // Example: bytes 200, 255, 250, 240, 255 at offsets 1..5
                                         // give GlobalBrightness 200 and BrightnessInfo 255, 250,
                                         // 240, 255.
                                         _initScreenInfo.GlobalBrightness = bufferData[1];
                                        _initScreenInfo.BrightnessInfo = new byte[4];
                                         _initScreenInfo.BrightnessInfo[0] = bufferData[2];
                                         _initScreenInfo.BrightnessInfo[1] = bufferData[3];
                                         _initScreenInfo.BrightnessInfo[2] = bufferData[4];
                                         _initScreenInfo.BrightnessInfo[3] = bufferData[5];


                                         locker.Set();
                                     }
                                     else
                                     {
                                         _initScreenInfo = null;
                                         locker.Set();
                                     }

                                 });
                _serverProxy.SendRequestReadData(reader);
                // A timeout leaves _initScreenInfo exactly as it was before the call.
                locker.WaitOne(outTime, false);
            }
        }

        /// <summary>
        /// 导入配置文件
        /// </summary>
        /// <param name="colorConfig"></param>
        /// <param name="dataByte"></param>
        /// <returns></returns>
        private ColorEnable ImportCofig(ColorManageConfig colorConfig, out byte[] dataByte)
        {
            ColorEnable colorEnable = new ColorEnable();
            // The block is 172 bytes. There are four 32-byte coefficient slots at 0, 32, 64 and
            // 96. Bytes 128..159 are taken from _coefData. Bytes 160..163 are enable flags for
            // BT709, BT2020, DCI-P3 and custom. Bytes 164..171 hold a two-byte coverage value for
            // each gamut, in the same order.
            dataByte= new byte[172];
            // A gamut is written only when its coefficient array has 1 to 9 entries. Otherwise its
            // slot, flag and coverage bytes stay 0, and its ColorEnable flag stays false.
            if (colorConfig.TargetLEDColorGamnut.BT709Config != null)
            {
                if (colorConfig.TargetLEDColorGamnut.BT709Config.Standard != null &&
                    colorConfig.TargetLEDColorGamnut.BT709Config.Standard.Coef != null &&
                     colorConfig.TargetLEDColorGamnut.BT709Config.Standard.Coef.Length > 0 &&
                     colorConfig.TargetLEDColorGamnut.BT709Config.Standard.Coef.Length<10)
                {
                    byte[] testBT709 = ColorManageConvert.ConvertComplementCode(colorConfig.TargetLEDColorGamnut.BT709Config.Standard.Coef);
                    // The converted bytes start at the slot base, which is offset 0 for BT709.
                    Array.Copy(testBT709, 0, dataByte, 0, testBT709.Length);
                    colorEnable.IsBT709Enable = true;
                    dataByte[160] = 1;
                    // The coverage value is converted twice, once for each output byte.
                    dataByte[164] = ColorManageConvert.CovertDoubleToBtye(colorConfig.TargetLEDColorGamnut.BT709Config.SourceGamutCover)[0];
                    dataByte[165] = ColorManageConvert.CovertDoubleToBtye(colorConfig.TargetLEDColorGamnut.BT709Config.SourceGamutCover)[1];
                    // The coverage reported to listeners is decoded back from the two stored
                    // bytes, so it is the value the card receives.
                    colorEnable.ColorBT709Cover = ColorManageConvert.CovertToDouble(dataByte[164], 
                        dataByte[165]);
                }
               
            }
            if (colorConfig.TargetLEDColorGamnut.BT2020Config != null)
            {
                if (colorConfig.TargetLEDColorGamnut.BT2020Config.Standard != null &&
                    colorConfig.TargetLEDColorGamnut.BT2020Config.Standard.Coef != null
                    && colorConfig.TargetLEDColorGamnut.BT2020Config.Standard.Coef.Length > 0&&
                    colorConfig.TargetLEDColorGamnut.BT2020Config.Standard.Coef.Length<10
                    )
                {
                    byte[] testBT2020 = ColorManageConvert.ConvertComplementCode(colorConfig.TargetLEDColorGamnut.BT2020Config.Standard.Coef);
                    // BT2020 uses the slot at offset 32, flag byte 161, and coverage bytes 166 and
                    // 167.
                    Array.Copy(testBT2020, 0, dataByte, 32, testBT2020.Length);
                    colorEnable.IsBT2020Enable = true;
                    dataByte[161] = 1;
                    dataByte[166] = ColorManageConvert.CovertDoubleToBtye(colorConfig.TargetLEDColorGamnut.BT2020Config.SourceGamutCover)[0];
                    dataByte[167] = ColorManageConvert.CovertDoubleToBtye(colorConfig.TargetLEDColorGamnut.BT2020Config.SourceGamutCover)[1];
                    colorEnable.ColorBT2020Cover = ColorManageConvert.CovertToDouble(dataByte[166], 
                        dataByte[167]);
                }
                  
            }
            if (colorConfig.TargetLEDColorGamnut.DPIP3Config != null)
            {
                if (colorConfig.TargetLEDColorGamnut.DPIP3Config.Standard != null &&
                    colorConfig.TargetLEDColorGamnut.DPIP3Config.Standard.Coef != null &&
                    colorConfig.TargetLEDColorGamnut.DPIP3Config.Standard.Coef.Length > 0
                    && colorConfig.TargetLEDColorGamnut.DPIP3Config.Standard.Coef.Length<10)
                {
                    byte[] testDCIP3 = ColorManageConvert.ConvertComplementCode(colorConfig.TargetLEDColorGamnut.DPIP3Config.Standard.Coef);
                    // The DPIP3Config section fills the DCI-P3 slot at offset 64, with flag byte
                    // 162 and coverage bytes 168 and 169.
                    Array.Copy(testDCIP3, 0, dataByte, 64, testDCIP3.Length);
                    colorEnable.IsDCIP3Enable = true;
                    dataByte[162] = 1;
                    dataByte[168] = ColorManageConvert.CovertDoubleToBtye(colorConfig.TargetLEDColorGamnut.DPIP3Config.SourceGamutCover)[0];
                    dataByte[169] = ColorManageConvert.CovertDoubleToBtye(colorConfig.TargetLEDColorGamnut.DPIP3Config.SourceGamutCover)[1];
                    colorEnable.ColorDCPIP3Cover = ColorManageConvert.CovertToDouble(dataByte[168],
                        dataByte[169]);
                }
                   
            }
            if (colorConfig.TargetLEDColorGamnut.UserDefinedConfig != null)
            {
                if (colorConfig.TargetLEDColorGamnut.UserDefinedConfig.Standard != null &&
                    colorConfig.TargetLEDColorGamnut.UserDefinedConfig.Standard.Coef != null &&
                    colorConfig.TargetLEDColorGamnut.UserDefinedConfig.Standard.Coef.Length > 0
                    && colorConfig.TargetLEDColorGamnut.UserDefinedConfig.Standard.Coef.Length<10)
                {
                    byte[] testCustom = ColorManageConvert.ConvertComplementCode(colorConfig.TargetLEDColorGamnut.UserDefinedConfig.Standard.Coef);
                    // The user-defined section fills the custom slot at offset 96, with flag byte
                    // 163 and coverage bytes 170 and 171.
                    Array.Copy(testCustom, 0, dataByte, 96, testCustom.Length);
                    colorEnable.IsCUSTOMEnable = true;
                    dataByte[163] = 1;
                    dataByte[170] = ColorManageConvert.CovertDoubleToBtye(colorConfig.TargetLEDColorGamnut.UserDefinedConfig.SourceGamutCover)[0];
                    dataByte[171] = ColorManageConvert.CovertDoubleToBtye(colorConfig.TargetLEDColorGamnut.UserDefinedConfig.SourceGamutCover)[1];
                    colorEnable.ColorCustomCover = ColorManageConvert.CovertToDouble(dataByte[170],
                        dataByte[171]);
                }
                  
            }


            // The seven values are written in the order Lum, RLum, GLum, BLum, RGain, GGain,
            // BGain, each cast to a byte.
            if (colorConfig.ColorScreenInfo != null)
            {
                // These seven bytes are copied to offset 18 of every slot (18, 50, 82, 114). Each
                // slot therefore carries the screen info at bytes 18..24 after its coefficients.
                byte[] screenInf = {(byte)colorConfig.ColorScreenInfo.Lum, (byte)colorConfig.ColorScreenInfo.RLum, (byte)colorConfig.ColorScreenInfo.GLum,
            (byte)colorConfig.ColorScreenInfo.BLum, (byte)colorConfig.ColorScreenInfo.RGain, (byte)colorConfig.ColorScreenInfo.GGain,
            (byte)colorConfig.ColorScreenInfo.BGain};
                // These copies run after the coefficients, so they overwrite bytes 18..24 of each
                // slot.
                Array.Copy(screenInf,0, dataByte, 18, screenInf.Length);
                Array.Copy(screenInf, 0, dataByte, 50, screenInf.Length);
                Array.Copy(screenInf, 0, dataByte, 82, screenInf.Length);
                Array.Copy(screenInf, 0, dataByte, 114, screenInf.Length);
            }
            // Without earlier data, bytes 128..159 stay zero and _coefData stays null.
            if(_coefData!=null)
            {
                // The 32 bytes at 128..159 are kept from the previous coefficient data. _coefData
                // must therefore be at least 160 bytes long, or Array.Copy throws.
                Array.Copy(_coefData, 128, dataByte, 128, 32);
                // After this, _coefData holds the newly built block, so the next import keeps the
                // same 128..159 region.
                _coefData = dataByte;
            }
            colorEnable.CofigData = dataByte;
            return colorEnable;
        }
        /// <summary>
        /// 所有端口
        /// </summary>
        /// <param name="allComScreenInfoList"></param>
        /// <returns></returns>
        private List<AllPortListInfo> GetAllScreenPortList(Dictionary<string, List<ILEDDisplayInfo>> allComScreenInfoList)
        {
            // Example: {"COM3": [a screen with ports A, B], "COM4": [a screen with port C]} gives
            // COM3/A, COM3/B, COM4/C, in that order. A null dictionary throws at Keys.
            List<AllPortListInfo> writePortInfoList = new List<AllPortListInfo>();

            // This flattens the dictionary of comm port to screens into one entry per output port.
            // The order follows the dictionary keys, then the screens, then the ports.
            foreach (var comPortStr in allComScreenInfoList.Keys)
            {
                List<ILEDDisplayInfo> retInforList = allComScreenInfoList[comPortStr];
                for (int j = 0; j < retInforList.Count; j++)
                {
                    ILEDDisplayInfo screenInfo = retInforList[j];
                    // Null screens are skipped, and an empty list for a comm port adds nothing.
                    if (screenInfo != null)
                    {

                        List<ScreenPortAddrInfo> portInfoList;
                        screenInfo.GetScreenPortAddrInfo(out portInfoList);

                        for (int idx = 0; idx < portInfoList.Count; idx++)
                        {
                            AllPortListInfo allPortList = new AllPortListInfo
                            {
                                CommPort = comPortStr,
                                PortAddrInfo = portInfoList[idx]
                            };
                            writePortInfoList.Add(allPortList);

                        }
                    }
                }
            }
            return writePortInfoList;
        }

       

        /// <summary>
        /// Shape of the JSON payload for command 4.
        /// </summary>
        class ColorGamutType
        {


            public ColorGamut ColorGamut { get; set; }
        }

        /// <summary>
        /// One output port: the comm port key it was found under, plus its sender and port indices.
        /// </summary>
        class AllPortListInfo
        {
            public string CommPort = "";
            public ScreenPortAddrInfo PortAddrInfo = null;
        }
        /// <summary>
        /// One port chosen by SetDemoNICCTypeCMD, with the one-byte gamut to write to it.
        /// </summary>
        class NICCScreenProtocol
        {
            public byte SenderIndex;

            public byte PortIndex;

            public string  ComStr;

            public byte[] TypeData;
        }

        /// <summary>
        /// Only BackupScreenInfo sets IsRead, and RecoverCMD checks it before restoring correction
        /// and brightness.
        /// </summary>
        class InitScreenInfo
        {
            public bool IsRead { get; set; }

            public byte CorrectionOn { get; set; }

            public byte[] BrightnessInfo { get; set; }

            public byte GlobalBrightness { get; set; }

            public byte[] Gamma { get; set; }
        }
        /// <summary>
        /// Reply body of command 3. This code does not fill the four Custom colour points.
        /// </summary>
        class HWtoNICCReply
        {

            public int isHavebt709 { get; set; }
            public int isHavebt2020 { get; set; }
            public int isHaveDCI { get; set; }
            public int isHavebtCustom { get; set; }

            public ColorPoint CustomRed { get; set; }
            public ColorPoint CustomGreen { get; set; }
            public ColorPoint CustomBlue { get; set; }
            public ColorPoint CustomWhite { get; set; }

        }

        /// <summary>
        /// Envelope of every reply. Res is "0", "1", or null when a read ended without a verdict,
        /// and ReplyData holds the command-specific body.
        /// </summary>
        class LCTReply
        {
            public string Res { get; set; }

            public object ReplyData { get; set; }
        }

        /// <summary>
        /// Payload of command 0; each channel is 0..255.
        /// </summary>
        class RGBColorByte
        {
            public byte R { get; set; }

            public byte G { get; set; }

            public byte B { get; set; }
        }

        class NICCPATHINFO
        {
            public string NICCPATH { get; set; }
        }
        /// <summary>
        /// Reply body of command 11, with one int per 16-bit gamma entry.
        /// </summary>
        class GammaArr
        {

            public int[] GammaData { get; set; }
        }

        /// <summary>
        /// Payload of command 9. State picks initialise or restore, and IsQC and ColorGamut pick
        /// the gamut that is written.
        /// </summary>
        class InitScreenType
        {
            /// <summary>
            /// 0表示初始化，1表示还原
            /// </summary>
            public int State { get; set; }

            /// <summary>
            /// 表示是否已经质控
            /// </summary>
            public int IsQC { get; set; }


            public ColorGamut ColorGamut { get; set; }
        }

        /// <summary>
        /// Payload of command 10.
        /// </summary>
        class InitScreenBrightness
        {
            /// <summary>
            ///亮度
            /// </summary>
            public byte Lum { get; set; }
        }
       
        /// <summary>
        /// Reply body of command 6: four brightness values read from the card, plus the three gains
        /// cached in this class.
        /// </summary>
        class ScreenInfo
        {
            public int Lum { get; set; }

            /// <summary>
            /// 红光强度
            /// </summary>
            public int RLum { get; set; }
   
            /// <summary>
            /// 绿光强度
            /// </summary>
            public int GLum { get; set; }
            /// <summary>
            /// 蓝光强度
            /// </summary>
            public int BLum { get; set; }
            /// <summary>
            /// 红光灰度
            /// </summary>
            public int RedGain { get; set; }
            /// <summary>
            /// 绿光灰度
            /// </summary>
            public int GreenGain { get; set; }
            /// <summary>
            /// 蓝光灰度
            /// </summary>
            public int BlueGain { get; set; }
        }

        /// <summary>
        /// Payload of command 12.
        /// </summary>
        class DemoNICCState
        {
            /// <summary>
            /// In JSON this arrives as "State" but is stored as ColorGamut.
            /// </summary>
            [JsonProperty("State")]
            public ColorGamut ColorGamut { get; set; }

            /// <summary>
            /// Port indices that get the requested gamut.
            /// </summary>
            public List<int> NetPort { get; set; }

            /// <summary>
            /// Port indices that are switched to CLOSE. Ports in neither list are not written.
            /// </summary>
            public List<int> OtherNetPort { get; set; }

        }
        #endregion 获取Model操作模块数据


        #region 发送消息
        /// <summary>
        ///发送消息（消息内容字符类型变量）
        /// </summary>
        /// <param name="message">消息内容字符类型变量</param>
        /// <param name="souDataStruct"></param>
        /// <param name="msgID"></param>
        private void SendMessageInfo(string message, COPYDATASTRUCT souDataStruct, int msgID)
        {
           
            if (_msgRecvFrm != null)
            {
                // The text is encoded with the system ANSI code page, and cbData adds 1 for a
                // terminating zero. lpData is marshalled from the string itself, so non-ASCII text
                // can differ in length from len.
                byte[] sarr = System.Text.Encoding.Default.GetBytes(message);
                int len = sarr.Length;
                // WIN32 API函数，函数作用，查找目标功能窗口
                IntPtr hResult = FindWindow(null, _msgRecvFrm.Text);
                // The caller puts its own window handle in dwData, and the reply goes back to that
                // handle. A zero handle means no reply is sent.
                if (souDataStruct.dwData != IntPtr.Zero)
                {
                    COPYDATASTRUCT cds;
                    // The reply carries this window's handle in dwData, so the peer can answer it.
                    cds.dwData = hResult;
                    cds.lpData = message;
                    cds.cbData = len + 1;
                    // Blocks until the peer has processed the reply, so a peer that does not
                    // answer stalls this command and with it the whole queue.
                    SendMessage(souDataStruct.dwData, 74, msgID, ref cds);
                }
            }
        }
        #endregion 发送消息

        #region Json序列化组件
        /// <summary>
        /// Turns a payload string into one of the nested request types.
        /// </summary>
        private static T GetDeJsonSerialization<T>(string cmdTxt)
        {
            // A null string makes Newtonsoft throw ArgumentNullException. That is not a
            // JsonException, so it reaches SendLoop and ends the command without a reply.
            try
            {
                // Only JsonException gives the default value. Any other exception from the
                // deserializer reaches the caller.
                return (T)JsonConvert.DeserializeObject(cmdTxt, typeof(T));
            }
            catch (JsonException e)
            {
                Debug.WriteLine("转换成Json出错：" + e);
                // For every payload class used here the default is null, which is what each
                // handler tests for.
                return default(T);
            }
        }
        #endregion Json序列化组件

        #region 私有函数

        /// <summary>
        /// A request succeeds only when the packet result, the communication result and the card's
        /// ACK code (0) all report success.
        /// </summary>
        private bool IsComplete(PackageBase request)
        {
            // Example: a packet with PackResult Success and CommResult Complete but AckCode 3
            // still counts as failed.
            if (request.PackResult == PackageResults.Success 
                && request.CommResult == CommResults.Complete 
                && request.AckCode == 0)
                return true;
            else
                return false;
        }


        /// <summary>
        /// Returns true with the first screen and its comm port key. It returns false, with null
        /// and "", when the display or its dictionary is missing or empty.
        /// </summary>
        private bool GetFirstScreenInfo(PhysicalDisplayInfo physicalDisplayInfo, out ILEDDisplayInfo screenInfo,
            out string commPort)
        {
            screenInfo = null;
            commPort = "";
            if (physicalDisplayInfo == null || physicalDisplayInfo.LedInfoDic == null || physicalDisplayInfo.LedInfoDic.Count == 0)
                return false;

            bool isGetScreenOk = false;

            // This iterates the field rather than the parameter. Both are the same object in every
            // call shown here.
            foreach (var comPortStr in _curPhysicalDisplayInfo.LedInfoDic.Keys)
            {
                List<ILEDDisplayInfo> retInforList = _curPhysicalDisplayInfo.LedInfoDic[comPortStr];
                // The first comm port with at least one screen wins. That screen may still have no
                // scan board.
                if (retInforList.Count > 0)
                {
                    isGetScreenOk = true;
                    screenInfo = retInforList[0];
                    commPort = comPortStr;
                    break;
                }

            }
            // Also false when every comm port has an empty screen list.
            return isGetScreenOk;
        }
        #endregion 私有函数
    }
}
