/*
 * Connects screen monitor getters to the data notifier. The constructor subscribes to the three
 * completion events of each IScreenMonitorGet: one sender card done, one scan board done, and
 * whole screen done. Each handler can pass its result through the alarm data filter before
 * forwarding it to IScreenMonitorDataNotify. Both the filter and the notifier are optional. A null
 * filter lets data through unchanged, and a null notifier means the result is dropped.
 * UnInitScreen detaches every handler and should be called before the getters outlive this sender.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Alarm;
using Monitor.BLL.Service.Notify;
using Monitor.Ioc;
using System.Collections.Generic;
using Log4NetLibrary;
namespace Monitor.BLL.Service.ScreenMonitor
{
    /// <summary>
    /// 屏幕监控数据发送者
    /// </summary>
    class ScreenMonitorDataSender
    {
        #region 成员
        /// <summary>
        /// 用于生成屏幕监控数据的监控句柄对象
        /// </summary>
        List<IScreenMonitorGet> _screenGets;
        /// <summary>
        /// 数据通知接口
        /// </summary>
        IScreenMonitorDataNotify _dataNotify;
        /// <summary>
        /// 监控数据过滤对象
        /// </summary>
        IAlarmScreenMonitorDataFilter _dataFilter;

        /// <summary>
        /// Logger named MonitorDBService. Only the whole-screen path writes debug traces with it.
        /// </summary>
        ILogService _log;
        #endregion
        #region 构造
        /// <param name="screengets"></param>
        /// <param name="notify"></param>
        /// <param name="dataFilter"></param>
        public ScreenMonitorDataSender(List<IScreenMonitorGet> screengets, IScreenMonitorDataNotify notify, IAlarmScreenMonitorDataFilter dataFilter)
        {
            _dataFilter = dataFilter;
            _dataNotify = notify;
            _log = Ioc.Ioc.Get<Log4NetLibrary.LogFactory>().CreateLog("MonitorDBService");
            // A null or empty list leaves _screenGets null, so no events are wired and
            // UnInitScreen does nothing.
            if (screengets != null && screengets.Count > 0)
            {
                _screenGets = screengets;
                foreach (var item in _screenGets)
                {
                    InitScreenGet(item);
                }
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="screenget"></param>
        void InitScreenGet(IScreenMonitorGet screenget)
        {
            // Handlers are removed before they are added, so a getter listed twice still gets one
            // handler per event. Example: the same getter at positions 0 and 1 is added, then
            // removed and added again, leaving one subscription.
            screenget.OnOneSenderMonitorComplate-=_screenGet_OnSenderMonitorComplate;
            screenget.OnOneScanBDMonitorComplate-=_screenGet_OnScanBDMonitorComplate;
            screenget.OnScreenMonitorComplate-=_screenGet_OnScreenMonitorComplate;
            screenget.OnOneSenderMonitorComplate += _screenGet_OnSenderMonitorComplate;
            screenget.OnOneScanBDMonitorComplate += _screenGet_OnScanBDMonitorComplate;
            screenget.OnScreenMonitorComplate += _screenGet_OnScreenMonitorComplate;
        }

        /// <summary>
        /// 卸载屏幕
        /// </summary>
        public void UnInitScreen()
        {
            // Detaches the same three handlers that InitScreenGet attached. Without this, the
            // getters keep the sender alive and keep sending notifications.
            if (_screenGets!=null&& _screenGets.Count>0)
            {
                foreach (var screenget in _screenGets)
                {
                    screenget.OnOneSenderMonitorComplate -= _screenGet_OnSenderMonitorComplate;
                    screenget.OnOneScanBDMonitorComplate -= _screenGet_OnScanBDMonitorComplate;
                    screenget.OnScreenMonitorComplate -= _screenGet_OnScreenMonitorComplate;
                }
            }
        }
        #endregion

        #region 采集响应事件
        /// <summary>
        /// 处理完整屏幕监控数据通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _screenGet_OnScreenMonitorComplate(object sender, ScreenMonitorEventArgs e)
        {
            
            // Starts from the raw data, so the path without a filter forwards it unchanged.
            var sc = e.Monitor;

            // Three debug lines around the filter and notify steps show which stage a screen
            // reached. Address?. only keeps a null address from throwing during string building.
            _log.Debug("ScreenMonitorDataSender"+"  BeforeFilter"+ e.Address?.ToString());
            if (_dataFilter != null)
            {
                // Whatever the filter returns, including null, replaces the data sent on. The
                // filter gets no address here, unlike the board and sender paths.
                sc = _dataFilter.FilteScreenMonitorData(e.Monitor);
            }
            _log.Debug("ScreenMonitorDataSender" + "  AfterFilter" + e.Address?.ToString());
            NotifyScreenMonitor(sc);
            _log.Debug("ScreenMonitorDataSender" + "  NotifyFilter" + e.Address?.ToString());
        }
        /// <summary>
        /// 处理BD扫描板监控数据完成事件通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _screenGet_OnScanBDMonitorComplate(object sender, OneScreenScanBDMonitorEventArgs e)
        {
            var senderm = e.Monitor;
            if (_dataFilter != null)
            {
                // Scan-board and sender filters receive the address, so they can judge the data
                // per screen.
                senderm = _dataFilter.FilterScanBDMonitorData(e.Address, e.Monitor);
            }
            NotifyScanBDMonitor(e.Address, senderm);
        }

        /// <summary>
        /// 处理发送卡监控数据完成事件通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _screenGet_OnSenderMonitorComplate(object sender, OneScreenSenderMonitorEventArgs e)
        {
            var senderm = e.Monitor;
            if (_dataFilter != null)
            {
                 // The filtered result is forwarded even if it differs from e.Monitor; the address
                 // is always passed on unchanged.
                 senderm = _dataFilter.FilterSenderMonitorData(e.Address,e.Monitor);
            }
            NotifySenderMonitor(e.Address, senderm);
        }

        #endregion

        #region 数据发送接口调用




        /// <summary>
        /// 通知发送卡监控
        /// </summary>
        /// <param name="address"></param>
        /// <param name="senderMonitor"></param>
        void NotifySenderMonitor(ScreenAddress address, ScreenSenderMonitor senderMonitor)
        {
            // The null check lets the sender run without a notifier; results are then discarded.
            if (_dataNotify != null)
            {
                _dataNotify.NotifySenderMonitor(address, senderMonitor);
            }
        }

        /// <summary>
        /// 通知BD扫描信息
        /// </summary>
        /// <param name="address"></param>
        /// <param name="scanBDMonitor"></param>
        void NotifyScanBDMonitor(ScreenAddress address, ScreenScanBDMonitor scanBDMonitor)
        {
            if (_dataNotify != null)
            {
                _dataNotify.NotifyScanBDMonitor(address, scanBDMonitor);
            }
        }


        /// <summary>
        /// 通知屏幕监控数据
        /// </summary>
        /// <param name="screenMonitor"></param>
        void NotifyScreenMonitor(ScreenMonitorData screenMonitor)
        {
            // Same null guard for whole-screen data, so filtering still runs even when nothing is
            // sent.
            if (_dataNotify != null)
            {
                _dataNotify.NotifyScreenMonitor(screenMonitor);
            }
        }
        #endregion
    }
}
