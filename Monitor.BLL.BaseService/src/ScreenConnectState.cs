using Monitor.BLL.Common;
using Monitor.HWAccesser.Common;
using System.Collections.Generic;

namespace Monitor.BLL.BaseService
{
    /// <summary>
    /// 记录屏幕连接状态缓存类， 存储屏幕内发送卡和扫描板连接状态
    /// </summary>
    internal class ScreenConnectState
    {
        /// <summary>
        /// 屏幕地址
        /// </summary>
        public ScreenAddress Address { get; set; }
        /// <summary>
        /// 相应屏幕下发送卡连接状态字典
        /// </summary>
        public Dictionary<SenderAddress, SenderConnectState> SenderConnects { get; set; }
        /// <summary>
        /// 相应屏幕下扫描板连接状态字典
        /// </summary>
        public Dictionary<ScanBDReadAddressInfo, ScanBDConnectState> ScanBDConnects { get; set; }


    }

    /// <summary>
    /// Connection flag of one scan board, stored as a value in ScanBDConnects.
    /// </summary>
    internal class ScanBDConnectState
    {
        /// <summary>
        /// 扫描板地址
        /// </summary>
        public ScanBDReadAddressInfo ScanBDAddress { get; set; }
        /// <summary>
        /// 连接状态
        /// </summary>
        public bool IsConnected { get; set; }
    }

    /// <summary>
    /// Connection flag of one sending card, stored as a value in SenderConnects.
    /// </summary>
    internal class SenderConnectState
    {
        /// <summary>
        /// 发送卡地址
        /// </summary>
        public SenderAddress SenderAddress { get; set; }
        /// <summary>
        /// 发送卡连接状态
        /// </summary>
        public bool IsConnected { get; set; }
    }
}
