/*
 * Bridges screen, reader and sender events into two outputs: messages sent through the
 * ISystemScreenChangeNotify service, and the OnScreenMonitorConfigChanged event, which carries one
 * change record per address. The constructor resolves all four services from the Ioc container and
 * attaches its handlers. A sender going online or offline starts a full screen re-read, and so
 * does ConfigChange. Screen add, remove and change events become both messages and change records.
 * Redundancy changes map each changed COM port to the screens on it. GetConfigs returns one
 * SystemScreen holding every current screen address together with the getter.
 */
using Monitor.BLL.Service.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using Monitor.Ioc;
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;

namespace Monitor.BLL.Service
{
    /// <summary>
    /// 系统屏体变化点
    /// </summary>
    [ConfigProvider("SystemScreenChanged")]
    public class SystemScreenChangedProvider : ISystemScreenChangeProvider
    {
        IScreenInfoGet _screenGeter;
        IScreenInfoRead _screenReader;
        ISenderInfoGet _senderGeter;
        ISystemScreenChangeNotify _notify;
        public SystemScreenChangedProvider()
        {
            _notify = Monitor.Ioc.Ioc.Get<ISystemScreenChangeNotify>();
            //监控系统屏体信息的变化
            _screenGeter = Monitor.Ioc.Ioc.Get<IScreenInfoGet>();
            // Each -= removes only a handler bound to this same instance, so handlers attached by
            // other instances of this provider stay attached.
            _screenGeter.OnRudeChange -= _screenGeter_OnRudeChange;
            _screenGeter.OnRudeChange += _screenGeter_OnRudeChange;
            _screenGeter.OnScreenChange -= _screenGeter_OnScreenChange;
            _screenGeter.OnScreenChange += _screenGeter_OnScreenChange;
            //监控系统屏体读取状态变化
            _screenReader = Monitor.Ioc.Ioc.Get<IScreenInfoRead>();
            _screenReader.OnScreenReadComplate -= _screenReader_OnScreenReadComplate;
            // Start events go to _screenReader_OnStartReadComplate and completion events go to
            // _screenReader_OnScreenReadComplate.
            _screenReader.OnScreenReadStart -= _screenReader_OnStartReadComplate;
            _screenReader.OnScreenReadComplate += _screenReader_OnScreenReadComplate;
            _screenReader.OnScreenReadStart += _screenReader_OnStartReadComplate;
            //发送盒上线/下线监控
            _senderGeter = Monitor.Ioc.Ioc.Get<ISenderInfoGet>();
            _senderGeter.OnSenderOffLine -= _senderGeter_OnSenderOffLine;
            _senderGeter.OnSenderOnLine -= _senderGeter_OnSenderOnLine;
            _senderGeter.OnSenderOffLine += _senderGeter_OnSenderOffLine;
            _senderGeter.OnSenderOnLine += _senderGeter_OnSenderOnLine;
        }

        #region 屏体信息变化通告

        /// <summary>
        /// Online and offline are handled alike: each sends a message with the sender's address,
        /// then asks the reader to read all screens. Both handlers take SenderOnLineEventArgs.
        /// </summary>
        private void _senderGeter_OnSenderOnLine(object sender, SenderOnLineEventArgs e)
        {
            _notify.NotifySenderOnLineMessage(new SenderOnLineMessage() {  Addresss = e.Addresss});
            _screenReader.ReadALLScreen();
        }

        private void _senderGeter_OnSenderOffLine(object sender, SenderOnLineEventArgs e)
        {
            _notify.NotifySenderOffLineMessage(new SenderOffLineMessage() { Addresss = e.Addresss });
            _screenReader.ReadALLScreen();
        }
        private void _screenGeter_OnScreenChange(object sender, ScreenChangeEventArgs e)
        {
            // The list c collects records for all three kinds in this order: added, removed,
            // changed. It is raised once at the end. Each kind also sends its own message, but
            // only when that kind has entries. For example, two added and one removed address give
            // an add message, a remove message and three records. With no entries at all, the
            // event still fires with an empty list.
            List<SystemScreenChangeInfo> c = new List<SystemScreenChangeInfo>();
            if (e.AddAddress != null && e.AddAddress.Count > 0)
            {
                List<ScreenAddress> adds = new List<ScreenAddress>();
                foreach (ScreenAddress item in e.AddAddress)
                {
                    adds.Add(item);
                    c.Add(new SystemScreenChangeInfo(){
                        Address=item,
                        ChangeType=ItemChangeType.Add});
                }
                _notify.NotifyAddScreenMessage(new ScreenAddMessage() {  Screens=adds});
            }
            //通知系统屏体删除变化
            if (e.RemoveAddress != null && e.RemoveAddress.Count > 0)
            {
                List<ScreenAddress> adds = new List<ScreenAddress>();
                foreach (ScreenAddress item in e.RemoveAddress)
                {
                    c.Add(new SystemScreenChangeInfo()
                    {
                        Address = item,
                        ChangeType = ItemChangeType.Romove
                    });
                    adds.Add(item);
                }
                _notify.NotifyRemoveScreenMessage(new ScreenRemoveMessage() { Screens=adds});
            }
            if (e.ChangeAddress != null && e.ChangeAddress.Count > 0)
            {
                List<ScreenAddress> adds = new List<ScreenAddress>();
                foreach (ScreenAddress item in e.ChangeAddress)
                {
                    c.Add(new SystemScreenChangeInfo()
                    {
                        Address = item,
                        ChangeType = ItemChangeType.Change
                    });
                    adds.Add(item);
                }
                _notify.NotifyChangeScreenMessage(new ScreenChangeMessage() { Screens=adds});
            }
            NotifySystemScreenChange(c);
        }
        //根据串口获取地址
        List<ScreenAddress> GetScreenAddressFromCom(List<string> coms)
        {
            // Screens are concatenated port by port in the given order, so a port listed twice
            // yields its addresses twice.
            List<ScreenAddress> addresses = new List<ScreenAddress>();
            foreach (var com in coms)
            {
                var address = _screenGeter.GetSystemScreens(com).Select(c => c.Address).ToList();
                addresses.AddRange(address);
            }
            return addresses;
        }
        private void _screenGeter_OnRudeChange(object sender, RudeConfigChangeEventArgs e)
        {
            // With no changed ports the list stays empty, and both the event and the
            // ScreenReduChangeMessage are still sent, each with nothing in it.
            List<ScreenAddress> changeAddress = new List<ScreenAddress>();
            if (e.ChangeComs != null && e.ChangeComs.Count > 0)
            {
                //有串口信息变化，进行处理
                changeAddress=GetScreenAddressFromCom(e.ChangeComs);
            }
            // Every screen on a changed port is reported as a Change, whatever changed on that
            // port.
            var c = changeAddress?.Select(x=>new SystemScreenChangeInfo() { 
               Address=x,
               ChangeType=ItemChangeType.Change
            })?.ToList();
            NotifySystemScreenChange(c);
            _notify.NotifyScreenReduChangeMessage(new ScreenReduChangeMessage() {  Changes=changeAddress});
        }

        /// <summary>
        /// The start and completion messages carry nothing from the event args.
        /// </summary>
        private void _screenReader_OnStartReadComplate(object sender, ScreenReadStateEventArgs e)
        {
            _notify.NotifyReadScreenStartMessage(new ScreenReadStartMessage());
        }

        private void _screenReader_OnScreenReadComplate(object sender, ScreenReadStateEventArgs e)
        {
            _notify.NotifyReadScreenComplateMessage(new ScreenReadComplateMessage());
        }
        #endregion

        #region 发送系统屏体信息变化

        public event EventHandler<SystemScreenChangeEventArgs> OnScreenMonitorConfigChanged;

        /// <summary>
        /// 发送系统屏体信息变化
        /// </summary>
        void NotifySystemScreenChange(List<SystemScreenChangeInfo> changeinfo)
        {
            // Handlers run synchronously on the thread that raised the source event.
            if (OnScreenMonitorConfigChanged != null)
            {
                OnScreenMonitorConfigChanged(this, new SystemScreenChangeEventArgs() { Changes = changeinfo });
            }
        }

        #endregion

        /// <summary>
        /// 获取系统屏体列表
        /// </summary>
        /// <returns></returns>
        public List<SystemScreen> GetConfigs()
        {
            // A null or empty screen list still gives a SystemScreen with an empty, non-null
            // Screens list, and the result always has exactly one element.
            List<ScreenAddress> screens = new List<ScreenAddress>();
            var systemscreen = _screenGeter.GetSystemScreens();
            if(systemscreen!=null && systemscreen.Count() > 0) {
                var address = systemscreen.Select(x => x.Address).ToList();
                screens.AddRange(address);
            }
            return new List<SystemScreen>() {
            new SystemScreen() {  Screens=screens,ScreenGeter= _screenGeter}
            };
        }

        /// <summary>
        /// Returns the same getter whose events this provider handles.
        /// </summary>
        public IScreenInfoGet GetScreenInfoGeter()
        {
            return _screenGeter;
        }

        /// <summary>
        /// 配置改变：重新读取系统屏体，变化经屏体事件通知
        /// </summary>
        public void ConfigChange(object tocken)
        {
            _screenReader.ReadALLScreen();
        }
    }
}
