using Monitor.BLL.Service.Brightness;
using System;

namespace Monitor.BLL.Service.Bright.Brightness
{
    /// <summary>
    /// Lets callers subscribe to scan-card parameter read results.
    /// </summary>
    public interface IScanBDPropReceiver
    {
        /// <summary>
        /// 注册扫描板参数读取结果消息
        /// </summary>
        /// <param name="action"></param>
        void RegisterScanBDPropResultMessage(Action<ScanBDPropMessage> action);

        /// <summary>
        /// 注销扫描板参数读取结果消息
        /// </summary>
        /// <param name="action"></param>
        void UnRegisterScanBDPropResultMessage(Action<ScanBDPropMessage> action);
    }

}
