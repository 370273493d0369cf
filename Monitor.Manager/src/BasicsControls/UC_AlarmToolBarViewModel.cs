/*
 * Collects monitoring notifications about sending cards, screens and monitor reads, turns each
 * into a timestamped line of text, and shows one queued line at a time through the bindable
 * BtnContext property. The constructor gets the notify service, registers one handler per
 * notification kind, then starts an endless background loop. Handlers only append to a static list
 * under its lock. The loop takes the same lock every 100 ms and, when the list is not empty, calls
 * ShowData, which picks one entry, flattens it to a single line, publishes it and removes it.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Service;
using Monitor.BLL.Service.Notify;
using Monitor.BLL.Service.ScreenMonitor;
using Monitor.HWAccesser.Common;
using Monitor.View.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Monitor.Manager.BasicsControls
{
    /// <summary>
    /// Handlers fill the shared queue as notifications arrive, and a background loop empties it
    /// into BtnContext at no more than about ten messages a second.
    /// </summary>
    public class UC_AlarmToolBarViewModel : ViewModelBase
    {
        /// <summary>
        /// Static, so every instance shares one queue and every instance's loop drains it. Handlers
        /// add to it and the polling loop reverses and removes from it under a lock on the list.
        /// </summary>
        private static List<string> NotifyMessages = new List<string>();
        /// <summary>
        /// Overwritten by every ShowData call; GetData declares a local with the same name that
        /// hides this field.
        /// </summary>
        private int _index = 0;
        IMessageNotifyService messageNotifyService = null;
        /// <summary>
        /// Handlers are registered before the loop starts. Each new instance starts another endless
        /// loop, and all of them drain the same static list.
        /// </summary>
        public UC_AlarmToolBarViewModel()
        {
            messageNotifyService = GetService<IMessageNotifyService>();
            RegisterMessage();
            new Task(() =>
            {
                ScrollBtnContext();
            }).Start();
        }

        /// <summary>
        /// Never returns, so it occupies its task for the life of the process. The lock is held
        /// during ShowData, so any handler calling AddNotifyMessage waits until the current message
        /// has been shown and removed.
        /// </summary>
        private void ScrollBtnContext()
        {
            while (true)
            {
                lock (NotifyMessages)
                {
                    if (NotifyMessages.Count > 0)
                    {
                        ShowData();
                    }
                }

                // Sleeps outside the lock, which gives handlers a window to add messages between
                // polls.
                System.Threading.Thread.Sleep(100);
            }

        }

        /// <summary>
        /// Called from the notify handlers; takes the same lock as the polling loop so the list is
        /// never changed while ShowData reverses and removes.
        /// </summary>
        private static void AddNotifyMessage(string message)
        {
            lock (NotifyMessages)
            {
                NotifyMessages.Add(message);
            }
        }
        private string _btnContext;
     
        /// <summary>
        /// Set from the background loop, which is the only writer in this class.
        /// </summary>
        public string BtnContext { get => _btnContext; set => SetProperty(ref _btnContext, value); }

        /// <summary>
        /// Every registration passes an empty string as its first argument. Each handler builds one
        /// or more strings and queues them, mostly ending with four spaces and a "yyyy-MM-dd
        /// HH:mm:ss" local time stamp.
        /// </summary>
        private void RegisterMessage()
        {
            // Can queue two messages: first the changed addresses as "Com-SenderIndex " pairs when
            // any came with the event, then a snapshot of every known sender monitor, or the
            // empty-list text when there are none.
            messageNotifyService.RegisterSenderOnlineReceive("", (a) =>
            {
                if (a.Addresss != null && a.Addresss.Count() > 0)
                {
                    StringBuilder addressbuilder = new StringBuilder();
                    foreach (var address in a.Addresss)
                    {
                        addressbuilder.Append(string.Format("{0}-{1} ", address.Com, address.SenderIndex));
                    }
                    AddNotifyMessage(GetResource("SendingOnlineStr", "发送卡上线") + Environment.NewLine + addressbuilder.ToString() + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                List<SenderMonitor> list = GetService<ISenderInfoGet>().GetSenderMonitors();
                if (list != null && list.Count > 0)
                {
                    StringBuilder ss = new StringBuilder();
                    foreach (var sender in list)
                    {
                        // AppendLine puts each sender on its own line; ShowData later strips the
                        // "\r\n" breaks, so the whole snapshot shows as one line.
                        ss.AppendLine(string.Format("{0} {1}-{2}-{3}-{4}", GetResource("SendingCard", "发送卡"), sender.Address.Com, sender.Address.SenderIndex, sender.FirstSenderSN, sender.OnLineState));
                    }
                    AddNotifyMessage(ss + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                else
                {
                    AddNotifyMessage(GetResource("EmptySendingCardStr", "发送卡为空!") + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            });

            // Same shape as the online handler, with the offline text as the heading of the
            // address message.
            messageNotifyService.RegisterSenderOfflineReceive("", (a) =>
            {
                if (a.Addresss != null && a.Addresss.Count() > 0)
                {
                    StringBuilder addressbuilder = new StringBuilder();
                    foreach (var address in a.Addresss)
                    {
                        addressbuilder.Append(string.Format("{0}-{1} ", address.Com, address.SenderIndex));
                    }
                    AddNotifyMessage(GetResource("SendingOfflineStr", "发送卡下线") + Environment.NewLine + addressbuilder.ToString() + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                List<SenderMonitor> list = GetService<ISenderInfoGet>().GetSenderMonitors();

                if (list != null && list.Count > 0)
                {
                    StringBuilder ss = new StringBuilder();
                    foreach (var sender in list)
                    {
                        ss.AppendLine(string.Format("{0} {1}-{2}-{3}-{4}", GetResource("SendingCard", "发送卡"), sender.Address.Com, sender.Address.SenderIndex, sender.FirstSenderSN, sender.OnLineState));
                    }
                    AddNotifyMessage(ss + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                else
                {
                    AddNotifyMessage(GetResource("EmptySendingCardStr", "发送卡为空!") + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }

            });

            messageNotifyService.RegisterScreenComplateReceive("", (a) =>
            {
                // This message is queued without a time stamp, ahead of the screen snapshot below.
                AddNotifyMessage(GetResource("ReadScreenCompleteStr", "显示屏读取完成!"));
                IEnumerable<SystemScreenInfo> screenList = GetService<IScreenInfoGet>().GetSystemScreens();
                if (screenList != null && screenList.Count() > 0)
                {
                    StringBuilder ss = new StringBuilder();
                    foreach (var screen in screenList)
                    {
                        // The last field is the topology count, or the literal text "null" when
                        // the screen has no topology list.
                        ss.AppendLine(string.Format("{0} {1}-{2}-{3}-{4}", GetResource("ScreenStr", "显示屏"), screen.Address.Name, screen.Address.ScreenGuid, screen.Address.SN, screen.Topologys == null ? "null" : screen.Topologys.Count.ToString()));
                    }

                    AddNotifyMessage(ss.ToString() + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                else
                {
                    AddNotifyMessage(GetResource("EmptyScreenStr", "显示屏为空!") + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            });

            messageNotifyService.RegisterScreenStartReceive("", (a) =>
            {
                AddNotifyMessage(GetResource("StartReadScreenStr", "开始读取显示屏!") + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });

            // Lists every affected screen as "Com-SN" followed by two spaces.
            messageNotifyService.RegisterScreenAddReceive("", (a) =>
            {
                StringBuilder ff = new StringBuilder();
                foreach (var screen in a.Screens)
                {
                    ff.Append(FormatAddress(screen) + "  ");
                }
                AddNotifyMessage(GetResource("ScreenAddStr", "显示屏增加!  ") + ff + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            messageNotifyService.RegisterScreenChangeReceive("", (a) =>
            {
                StringBuilder ff = new StringBuilder();
                foreach (var screen in a.Screens)
                {
                    ff.Append(FormatAddress(screen) + "  ");
                }
                AddNotifyMessage(GetResource("ScreenChangeStr", "显示屏改变!  ") + ff + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            messageNotifyService.RegisterScreenRemoveReceive("", (a) =>
            {
                StringBuilder ff = new StringBuilder();
                foreach (var screen in a.Screens)
                {
                    ff.Append(FormatAddress(screen) + "  ");
                }
                AddNotifyMessage(GetResource("ScreenRemoveStr", "显示屏移除!  ") + ff + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });

            messageNotifyService.RegisterScreenReduReceive("", (a) =>
            {
                AddNotifyMessage(GetResource("RudeInfoReadCompleteStr", "冗余信息读取完成!") + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });

            messageNotifyService.RegisterNotifyMessageReceive("", (ReadComplateMessage a) =>
            {
                string ff = FormatAddress(a.Address);
                AddNotifyMessage(GetResource("ScreenMonitorDataReadCompleteStr", "显示屏监控数据读取完成:") + ff + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            messageNotifyService.RegisterNotifyMessageReceive("", (ReadItemComplateMessage a) =>
            {
                string ff = FormatAddress(a.Address);
                AddNotifyMessage(GetResource("ScreenItemReadCompleteStr", "显示屏监控项读取完成:") + ff + " " + string.Format("{0}-{1}-{2}-{3}", a.SenderIndex, a.PortIndex, a.ContentIndex, a.IsSucess) + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            messageNotifyService.RegisterNotifyMessageReceive("", (StartReadItemMessage a) =>
            {
                string ff = FormatAddress(a.Address);
                AddNotifyMessage(GetResource("ScreenItemStartReadStr", "显示屏监控项开始读取:") + ff + " " + string.Format("{0}-{1}-{2}", a.SenderIndex, a.PortIndex, a.ContentIndex) + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });

            messageNotifyService.RegisterNotifyMessageReceive("", (StartReadMessage a) =>
            {
                string ff = FormatAddress(a.Address);
                AddNotifyMessage(GetResource("ScreenMonitorStartReadStr", "显示屏监控开始读取:") + ff + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            messageNotifyService.RegisterNotifyMessageReceive("", (ReadComplateMessage a) =>
            {
                string ff = FormatAddress(a.Address);
                AddNotifyMessage(GetResource("ScreenMonitorReadCompleteStr", "显示屏监控读取完成:") + ff + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });

            // The overload of FormatAddress is chosen from the compile-time type of
            // a.Monitor.Screen.
            messageNotifyService.RegisterScreenMonitorMessageReceive("", (a) =>
            {
                string ff = FormatAddress(a.Monitor.Screen);
                AddNotifyMessage(GetResource("ScreenMonitorReciveMsgStr", "显示屏监控数据接收通知:") + ff + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });

            // Joins two addresses: the read address (four parts) and the monitor address,
            // separated by three spaces.
            messageNotifyService.RegisterScreenScanBDMessageReceive("", (a) =>
            {
                string ff = FormatAddress(a.Address) + "   " + FormatAddress(a.Monitor.Address);
                AddNotifyMessage(GetResource("RecBDCardReciveMsgStr", "接收卡监控数据接收通知:") + ff + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            messageNotifyService.RegisterScreenSenderMessageReceive("", (a) =>
            {
                string ff = FormatAddress(a.Address) + "   " + FormatAddress(a.Monitor.Address);
                AddNotifyMessage(GetResource("SendingCardReciveMsgStr", "发送卡监控数据接收通知:") + ff + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            });
        }



        /// <summary>
        /// Gives "Com-SN", for example "COM3-1234" for Com "COM3" and SN "1234".
        /// </summary>
        private string FormatAddress(ScreenAddress address)
        {
            return string.Format("{0}-{1}", address.Com, address.SN);
        }

        private string FormatAddress(SenderAddress address)
        {
            return string.Format("{0}-{1}", address.Com, address.SenderIndex);
        }

        /// <summary>
        /// Gives "COM-SenderIndex-PortIndex-ConnectIndex", taken from the source region info.
        /// </summary>
        private string FormatAddress(ScanBDReadAddressInfo address)
        {
            return string.Format("{0}-{1}-{2}-{3}", address.SrcRegionInfo.COM, address.SrcRegionInfo.SenderIndex, address.SrcRegionInfo.PortIndex, address.SrcRegionInfo.ConnectIndex);
        }

        /// <summary>
        /// Must run under the queue lock. The list is reversed in place before the last entry is
        /// taken, so the display order alternates: with [A,B,C] the first call reverses to [C,B,A]
        /// and shows A, leaving [C,B]; the next call reverses to [B,C] and shows C.
        /// </summary>
        private void ShowData()
        {
            NotifyMessages.Reverse();
            _index = NotifyMessages.Count - 1;
            var item = GetData(_index, 0);
            if (item != null)
            {

                // Trim and the "\r\n" removal turn multi-line snapshots into one line for the
                // button.
                BtnContext = item.Trim().Replace("\r\n", string.Empty);
                // Remove deletes the first equal string, so with duplicate messages one copy goes
                // per call.
                NotifyMessages.Remove(item);
            }
        }

        /// <summary>
        /// Returns the entry at index + n, wrapping around with a modulo when that runs past the
        /// end and the list holds more than one item; for example, with 3 items, index 2 and n 2, 4
        /// % 3 gives 1. With a single item and an offset past it, or a negative position, it
        /// returns null.
        /// </summary>
        private string GetData(int index, int n)
        {
            if (NotifyMessages != null && NotifyMessages.Count > 0)
            {
                int _index = index + n;
                if (_index > NotifyMessages.Count - 1 && NotifyMessages.Count > 1)
                {
                    _index = _index % NotifyMessages.Count;
                }

                if (NotifyMessages.Count > 0 && NotifyMessages.Count > _index && _index >= 0)
                {
                    return NotifyMessages[_index];
                }
            }

            return null;
        }
    }
}
