/*
 * Event argument and result types for sender card work: online state changes, the start and
 * completion of a read for one monitor type, the end of a full check, and collections of sender or
 * scan board addresses. ScanBDReadAddressCollection is what ScreenFixInfoService receives from
 * IScreenInfoGet.GetSystemScanBDInfo.
 */
using Monitor.BLL.Common;
using Monitor.HWAccesser.Common;
using Nova.LCT.GigabitSystem.Common;
using System;
using System.Collections.Generic;

namespace Monitor.BLL.BaseService
{
    /// <summary>
    /// 发送卡在线状态改变事件
    /// </summary>
    public class SenderOnLineEventArgs:EventArgs
    {

        /// <summary>
        /// 发送卡地址
        /// </summary>
        public List<SenderAddress> Addresss { get; set; }

        /// <summary>
        /// 发送卡在线状态
        /// </summary>
        public List<OnLineState> OnLineState { get; set; }
    }

    /// <summary>
    /// 发送卡事件参数
    /// </summary>
    public class SenderEventArgs : EventArgs
    {
        /// <summary>
        /// The sender card the event refers to. It is inherited by the start and complete
        /// arguments.
        /// </summary>
        public SenderAddress Address { get; set; }
    }

    /// <summary>
    /// 全部检查完成事件参数
    /// </summary>
    public class ReadALLComplateEventArgs : EventArgs
    {
        /// <summary>
        /// Sender cards covered by the finished check.
        /// </summary>
        public List<SenderAddress> Addresss { get; set; }
    }

    /// <summary>
    /// 开始读取发送卡数据
    /// </summary>
    public class ReadSenderStartEventArgs : SenderEventArgs
    {
        /// <summary>
        /// The kind of monitor data about to be read.
        /// </summary>
        public SystemMonitorType MonitorType { get; set; }
    }

    /// <summary>
    /// 读取发送卡数据完成
    /// </summary>
    public class ReadSenderComplateEventArgs : SenderEventArgs
    {
        public SystemMonitorType MonitorType { get; set; }
        /// <summary>
        /// Whether reading MonitorType from Address succeeded.
        /// </summary>
        public bool IsSucess { get; set; }
    }

    /// <summary>
    /// 发送卡地址集合结果集
    /// </summary>
    public class SenderAddressCollection
    {
        public List<SenderAddress> SenderAddresses { get; set; }
    }

    /// <summary>
    /// 扫描板地址集合结果集
    /// </summary>
    public class ScanBDReadAddressCollection
    {
        /// <summary>
        /// ScreenFixInfoService uses this list directly as its candidate boards. A null list there
        /// means no read is attempted.
        /// </summary>
        public List<ScanBDReadAddressInfo> ScanBDReadAddress { get; set; }
    }
}
