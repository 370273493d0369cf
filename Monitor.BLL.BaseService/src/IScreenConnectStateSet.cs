using Monitor.BLL.Common;
using Monitor.HWAccesser;
using Monitor.HWAccesser.Common;
using Nova.LCT.GigabitSystem.Common;
using System.Collections.Generic;

namespace Monitor.BLL.BaseService
{
    /// <summary>
    /// 外部设置屏当前系统状态
    /// </summary>
    internal interface IScreenConnectStateSet
    {
        /// <summary>
        /// 设置屏体的连接状态
        /// </summary>
        /// <param name="screenState"></param>
        void SetScreenConnectState(ScreenConnectState screenState);
        /// <summary>
        /// 设置发送卡的连接状态
        /// </summary>
        /// <param name="sendercon"></param>
        void SetSenderConnectState(ScreenAddress address, Dictionary<SenderAddress, SenderConnectState> sendercon);
        /// <summary>
        /// 设置扫描板的连接状态
        /// </summary>
        /// <param name="scanbdcon"></param>
        void SetScanBDConnectState(ScreenAddress address, Dictionary<ScanBDReadAddressInfo, ScanBDConnectState> scanbdcon);
    }
}
