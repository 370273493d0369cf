/*
 * Writes a debug log trace of the monitoring notifications the application receives: sender online
 * and offline, screen reading start and completion, screen add, change and remove, redundancy
 * reading, monitor read progress, and incoming screen, ScanBD and sender monitoring data. The
 * constructor takes a log service and two info getters from ViewContext.IocContext, and
 * RegisterMessage hands a set of lambdas to MessageNotifyService.Service. Each lambda turns the
 * message, or a fresh snapshot from the getters, into text that usually ends in a local timestamp,
 * and passes it to TestOut, which writes it at Debug level. Nothing is logged until
 * RegisterMessage has been called.
 */
using Log4NetLibrary;
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Service;
using Monitor.BLL.Service.Notify;
using Monitor.BLL.Service.ScreenMonitor;
using Monitor.HWAccesser.Common;
using Monitor.View.Core;
using System;
using System.Linq;
using System.Text;
using System.Threading;

namespace Monitor.Manager
{
    class ScreenReadMessageReceiveTest
    {
        /// <summary>
        /// Resolved once in the constructor and then shared by every handler; _log carries all
        /// output through TestOut.
        /// </summary>
        private ILogService _log;
        private ISenderInfoGet senderget;
        private IScreenInfoGet screenget;

        public ScreenReadMessageReceiveTest()
        {
            this._log = ViewContext.IocContext.GetService<ILogService>();
            this.senderget = ViewContext.IocContext.GetService<ISenderInfoGet>();
            this.screenget = ViewContext.IocContext.GetService<IScreenInfoGet>();
        }

        /// <summary>
        /// The handlers run whenever the notify service delivers a matching message, on whatever
        /// thread delivers it; they only read and log, and change no state of this class.
        /// </summary>
        public void RegisterMessage()
        {
            MessageNotifyService.Service.RegisterSenderOnlineReceive("", (message) =>
            {
                // A null or empty address list skips the header line, but the current sender list
                // below is still logged.
                if (message.Addresss != null && message.Addresss.Count() > 0)
                {
                    StringBuilder sbAdddress = new StringBuilder();
                    foreach (SenderAddress address in message.Addresss)
                    {
                        // Each address becomes Com-SenderIndex plus a space, e.g. Com COM3 and
                        // index 0 give "COM3-0 ".
                        sbAdddress.Append($"{address.Com}-{address.SenderIndex} ");
                    }
                    TestOut("发送卡上线" + Environment.NewLine + sbAdddress.ToString() + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                // The list comes from senderget at the moment of the notification, not from the
                // message, so it shows every known sender and its OnLineState, not only the ones
                // named above.
                var sendermonitors = this.senderget.GetSenderMonitors();
                if (sendermonitors != null && sendermonitors.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (SenderMonitor monitor in sendermonitors)
                    {
                        // One line per sender: Com-SenderIndex-FirstSenderSN-OnLineState.
                        sb.AppendLine($"发送卡 {monitor.Address.Com}-{monitor.Address.SenderIndex}-{monitor.FirstSenderSN}-{monitor.OnLineState}");
                    }
                    TestOut(sb?.ToString() + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                else
                {
                    TestOut("发送卡为空!" + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            });
            // Same output as the online handler, with the offline header text instead.
            MessageNotifyService.Service.RegisterSenderOfflineReceive("", (message) =>
            {
                if (message.Addresss != null && message.Addresss.Count() > 0)
                {
                    StringBuilder sbAdddress = new StringBuilder();
                    foreach (SenderAddress address in message.Addresss)
                    {
                        sbAdddress.Append($"{address.Com}-{address.SenderIndex} ");
                    }
                    TestOut("发送卡下线" + Environment.NewLine + sbAdddress.ToString() + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                var sendermonitors = this.senderget.GetSenderMonitors();
                if (sendermonitors != null && sendermonitors.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (SenderMonitor monitor in sendermonitors)
                    {
                        sb.AppendLine($"发送卡 {monitor.Address.Com}-{monitor.Address.SenderIndex}-{monitor.FirstSenderSN}-{monitor.OnLineState}");
                    }
                    TestOut(sb?.ToString() + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                else
                {
                    TestOut("发送卡为空!" + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            });
            MessageNotifyService.Service.RegisterScreenComplateReceive("", (message) =>
            {
                // This header line carries no timestamp; the screen list that follows does.
                TestOut("显示屏读取完成!");
                // Screens are read from screenget when the read completes, not from the message.
                var screens = this.screenget.GetSystemScreens();
                if (screens != null && screens.Count() > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (SystemScreenInfo info in screens)
                    {
                        // The topology count prints as the word null when Topologys is null, so a
                        // missing list is told apart from an empty one, which prints 0.
                        sb.AppendLine($"显示屏 {info.Address.Name}-{info.Address.ScreenGuid}-{info.Address.SN}-{(info.Topologys != null ? info.Topologys.Count.ToString() : "null")}");
                    }
                    TestOut(sb?.ToString() + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                else
                {
                    TestOut("显示屏为空!" + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            });
            MessageNotifyService.Service.RegisterScreenStartReceive("", (message) =>
            {
                TestOut("开始读取显示屏!" + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            MessageNotifyService.Service.RegisterScreenAddReceive("", (message) =>
            {
                StringBuilder sb = new StringBuilder();
                // Every address in the message is written as Com-SN followed by two spaces.
                foreach (ScreenAddress address in message.Screens)
                {
                    sb.Append(this.FormatAddress(address) + "  ");
                }
                TestOut("显示屏增加!" + "  " + sb?.ToString() + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            MessageNotifyService.Service.RegisterScreenChangeReceive("", (message) =>
            {
                StringBuilder sb = new StringBuilder();
                foreach (ScreenAddress address in message.Screens)
                {
                    sb.Append(this.FormatAddress(address) + "  ");
                }
                TestOut("显示屏改变!" + "  " + sb?.ToString() + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            MessageNotifyService.Service.RegisterScreenRemoveReceive("", (message) =>
            {
                StringBuilder sb = new StringBuilder();
                foreach (ScreenAddress address in message.Screens)
                {
                    sb.Append(this.FormatAddress(address) + "  ");
                }
                TestOut("显示屏移除!" + "  " + sb?.ToString() + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            MessageNotifyService.Service.RegisterScreenReduReceive("", (message) =>
            {
                // Nothing from the message itself is logged, only the header and the time.
                TestOut("冗余信息读取完成!" + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            MessageNotifyService.Service.RegisterNotifyMessageReceive<ReadComplateMessage>("", (message) =>
            {
                string address = this.FormatAddress(message.Address);
                TestOut("显示屏监控数据读取完成:" + address + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            MessageNotifyService.Service.RegisterNotifyMessageReceive<ReadItemComplateMessage>("", (message) =>
            {
                string address = this.FormatAddress(message.Address);
                // The item is written as SenderIndex-PortIndex-ContentIndex-IsSucess, e.g.
                // 0-1-2-True for a successful read of content 2 on port 1 of sender 0.
                TestOut("显示屏监控项读取完成:" + address + " " + $"{message.SenderIndex}-{message.PortIndex}-{message.ContentIndex}-{message.IsSucess}" + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            MessageNotifyService.Service.RegisterNotifyMessageReceive<StartReadItemMessage>("", (message) =>
            {
                string address = this.FormatAddress(message.Address);
                TestOut("显示屏监控项开始读取:" + address + " " + $"{message.SenderIndex}-{message.PortIndex}-{message.ContentIndex}" + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            MessageNotifyService.Service.RegisterNotifyMessageReceive<StartReadMessage>("", (message) =>
            {
                string address = this.FormatAddress(message.Address);
                TestOut("显示屏监控开始读取:" + address + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            // Registered in addition to the ReadComplateMessage handler above, with its own header
            // text.
            MessageNotifyService.Service.RegisterNotifyMessageReceive<ReadComplateMessage>("", (message) =>
            {
                string address = this.FormatAddress(message.Address);
                TestOut("显示屏监控读取完成:" + address + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            MessageNotifyService.Service.RegisterScreenMonitorMessageReceive("", (message) =>
            {
                // Only the screen address of the monitor data is logged, not the data itself.
                string address = this.FormatAddress(message.Monitor.Screen);
                TestOut("显示屏监控数据接收通知:" + address + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            MessageNotifyService.Service.RegisterScreenScanBDMessageReceive("", (message) =>
            {
                StringBuilder sb = new StringBuilder();
                // The managed thread id shows which thread delivered the notification; the same
                // first line holds both the message address and the monitor's address.
                sb.AppendLine($"ThreadID  {Thread.CurrentThread.ManagedThreadId.ToString()}" + "    " + this.FormatAddress(message.Address) + "   " + this.FormatAddress(message.Monitor.Address));
                foreach (var m in message.Monitor.ScanBDMonitorTables)
                {
                    // One line per table entry: key, alarm level and read result state.
                    sb.AppendLine($"{m.Key}-{m.Value.AlarmState.Level}-{m.Value.ReadResultState}");
                }
                TestOut("接收卡监控数据接收通知:" + sb.ToString() + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            MessageNotifyService.Service.RegisterScreenSenderMessageReceive("", (message) =>
            {
                string address = this.FormatAddress(message.Address) + "   " + this.FormatAddress(message.Monitor.Address);
                TestOut("发送卡监控数据接收通知:" + address + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
        }

        /// <summary>
        /// The overload is picked by the compile-time type of the argument; this one gives Com-SN,
        /// e.g. COM3-A01 for Com COM3 and SN A01.
        /// </summary>
        private string FormatAddress(ScreenAddress address)
        {
            return $"{address.Com}-{address.SN}";
        }

        private string FormatAddress(SenderAddress address)
        {
            return $"{address.Com}-{address.SenderIndex}";
        }
        /// <summary>
        /// Uses four fields of the source region, e.g. COM3-0-1-4 for sender 0, port 1 and connect
        /// index 4.
        /// </summary>
        private string FormatAddress(ScanBDReadAddressInfo address)
        {
            return $"{address.SrcRegionInfo.COM}-{address.SrcRegionInfo.SenderIndex}-{address.SrcRegionInfo.PortIndex}-{address.SrcRegionInfo.ConnectIndex}";
        }

        /// <summary>
        /// Every handler ends here; the fixed " ScreenMessageTest " prefix makes these lines easy
        /// to find in the log.
        /// </summary>
        private void TestOut(string str)
        {
            this._log.Debug(" ScreenMessageTest " + str);
        }
    }
}
