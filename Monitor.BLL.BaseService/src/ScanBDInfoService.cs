/*
 * Adapts an HWScanBDReadAccesser engine to the IScanBDRead interface. InitService builds the
 * engine from a configuration and hooks its four progress events. Each handler re-raises the
 * matching event of this service, with this service as sender and fresh arguments copied from the
 * engine's. ReadMonitor and StopRead call the engine directly, so InitService must run before
 * them; Dispose and SetSenderPortLinks skip the engine when it has not been created. Every
 * bool-returning method here reports true once it returns.
 */
namespace Monitor.BLL.BaseService
{
    using Monitor.HWAccesser;
    using Nova.LCT.GigabitSystem.Monitor;
    using System;
    using System.Collections.Generic;
    using HW = Nova.LCT.GigabitSystem.Monitor;
    using Monitor.HWAccesser.Common;

    /// <summary>
    /// 扫描板读取模块
    /// </summary>
    public class ScanBDInfoService : ServiceBase, IScanBDRead, IDisposable
    {   
        /// <summary>
        /// 监控引擎
        /// </summary>
        private HWScanBDReadAccesser _engion;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ScanBDInfoService()
        {
        }

        #region IScanBDRead 成员

        /// <summary>
        /// 初始化扫描板读取监视器
        /// </summary>
        /// <param name="config">监视的配置</param>
        /// <returns>成功返回true</returns>
        public bool InitService(HWStatusMonitorConfiguration config)
        {
            // A new engine is built on each call and the handlers below are attached to it, so no
            // events flow until this method has run.
            _engion = new HWScanBDReadAccesser(config);
            _engion.OnALLScanBDMonitorComplate += _engion_OnALLScanBDMonitorComplate;
            _engion.OnALLScanBDStartRead += _engion_OnALLScanBDStartRead;
            _engion.OnOneScanBdMonitorComplate += _engion_OnOneScanBdMonitorComplate;
            _engion.OnOneScanBDStartRead += _engion_OnOneScanBDStartRead;
            return true;
        }

        /// <summary>
        /// 单个扫描板读取开始
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        void _engion_OnOneScanBDStartRead(object sender, Nova.LCT.GigabitSystem.Monitor.OneScanBDStartEventArgs e)
        {
            // Re-raised with a new OneScanBDStartEventArgs that carries the same address; the
            // engine's args object itself is not passed on.
            this.NotifyOneScanBDStartRead(e.Address);
        }

        /// <summary>
        /// 单个的扫描板读取的时候
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        void _engion_OnOneScanBdMonitorComplate(object sender, Nova.LCT.GigabitSystem.Monitor.OneScanBDComplateEventArgs e)
        {
            // Forwards both the scan-board address and its monitoring result.
            this.NotifyOneScanBDReadComplate(e.Address, e.ScanBDMonitor);
        }

        /// <summary>
        /// 所有的扫描板开始读取
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        void _engion_OnALLScanBDStartRead(object sender, Nova.LCT.GigabitSystem.Monitor.ALLScanBDStartEventArgs e)
        {
            // The start-of-all event carries no data, so fresh empty args are raised.
            this.NotifyALLScanBDStartRead();
        }

        /// <summary>
        /// 所有的扫描板读取完成
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        void _engion_OnALLScanBDMonitorComplate(object sender, Nova.LCT.GigabitSystem.Monitor.ALLScanBDComplateEventArgs e)
        {
            // The engine's result list is handed on as the same instance, not a copy, inside the
            // new args.
            this.NotifyALLScanBDReadComplate(e.ScanBDMonitors);
        }

        /// <summary>
        /// 当所有的扫描板开始读取
        /// </summary>
        public event EventHandler<ALLScanBDStartEventArgs> OnALLScanBDStartRead;

        /// <summary>
        /// 当一个扫描板开始读取
        /// </summary>
        public event EventHandler<OneScanBDStartEventArgs> OnOneScanBDStartRead;

        /// <summary>
        /// 当一个扫描板开始被读取完成
        /// </summary>
        public event EventHandler<OneScanBDComplateEventArgs> OnOneScanBdMonitorComplate;

        /// <summary>
        /// 当所有的扫描板被读完的时候
        /// </summary>
        public event EventHandler<ALLScanBDComplateEventArgs> OnALLScanBDMonitorComplate;

        /// <summary>
        /// 提示一个扫描板开始被读取
        /// </summary>
        /// <param name="address">扫描板地址</param>
        private void NotifyOneScanBDStartRead(ScanBDReadAddressInfo address)
        {
            // Raised only when there is a subscriber; with no subscribers the notification is
            // dropped.
            if (OnOneScanBDStartRead != null)
            {
                // Subscribers receive this service, not the engine, as the sender.
                this.OnOneScanBDStartRead(this,new OneScanBDStartEventArgs() { Address = address });
            }
        }

        /// <summary>
        /// 当一个扫描板读取完成的时候
        /// </summary>
        /// <param name="address">扫描板地址</param>
        /// <param name="monitor">扫描板的结果</param>
        private void NotifyOneScanBDReadComplate(ScanBDReadAddressInfo address, ScanBDMonitorInfo monitor)
        {
            // Same subscriber check as the other Notify methods.
            if (OnOneScanBdMonitorComplate != null)
            {
                this.OnOneScanBdMonitorComplate(this,new OneScanBDComplateEventArgs() {Address=address,ScanBDMonitor=monitor });
            }
        }

        /// <summary>
        /// 当所有的扫描板开始读取的时候
        /// </summary>
        private void NotifyALLScanBDStartRead()
        {
            if (OnALLScanBDStartRead != null)
            {
                this.OnALLScanBDStartRead(this,new ALLScanBDStartEventArgs());
            }
        }

        /// <summary>
        /// 当所有的扫描板都被读取完成的时候
        /// </summary>
        /// <param name="scanBDList">扫描板的信息</param>
        private void NotifyALLScanBDReadComplate(List<ScanBDMonitorInfo> scanBDList)
        {
            if (OnALLScanBDMonitorComplate != null)
            {
                this.OnALLScanBDMonitorComplate(this,new ALLScanBDComplateEventArgs(){ ScanBDMonitors=scanBDList});
            }
        }
        
        /// <summary>
        /// 读取验证
        /// </summary>
        /// <returns>成功返回 true</returns>
        public bool ReadMonitor()
        {
            // Starting the read is delegated to the engine; progress and results come back only
            // through the four events wired in InitService.
            _engion.ReadMonitor();
            // true here does not mean the read succeeded; the outcome arrives through the
            // completion events.
            return true;
        }
        /// <summary>
        /// Stops reading through the engine; like ReadMonitor, it needs InitService to have run and
        /// always returns true.
        /// </summary>
        public bool StopRead()
        {
            _engion.StopRead();
            return true;
        }
        /// <summary>
        /// 资源释放
        /// </summary>
        public void Dispose()
        {
            // This guard lets Dispose be called even when InitService never ran.
            if (_engion != null)
            {
                _engion.Dispose();
            }

            
        }
        /// <summary>
        /// 设置发送卡端口连接关系
        /// </summary>
        /// <param name="portLinks">端口连接关系</param>
        /// <returns>成功返回true</returns>
        public bool SetSenderPortLinks(Dictionary<string, Dictionary<byte, Dictionary<byte, byte>>> portLinks)
        {
            // When InitService has not run, the port links are not stored anywhere, and the method
            // still returns true.
            if (_engion != null)
            {
                // portLinks is a three-level map, keyed first by string, then by byte, then
                // mapping byte to byte; the engine decides what the levels mean.
                _engion.SetPortLinks(portLinks);
            }
            
            return true;
        }
        #endregion
    }
}
