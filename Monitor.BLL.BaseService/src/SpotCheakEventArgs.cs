/*
 * Event argument and result types for screen bad-spot checks. The start and completion arguments
 * carry a screen address or that screen's check data, and ScreenSpotCheakResult groups
 * ScanBDSpotCheakResult entries under one screen address.
 */
using System;

namespace Monitor.BLL.BaseService
{
    using System.Collections.Generic;

    using Monitor.BLL.Common;
    using Monitor.HWAccesser.Common;

    public class ScreenCheakStartEventArgs : EventArgs
    {
        public ScreenAddress Address { get; set; }
    }

    public class ScreenCheakComplateEventArgs : EventArgs
    {
        /// <summary>
        /// 坏点数据
        /// </summary>
        public ScreenSpotCheakData ScreenSpotCheak { get; set; }
    }

    /// <summary>
    /// Carries a single ScanBDSpotCheakResult tagged with its screen address.
    /// </summary>
    public class ScreenScanBDCheakComplateEventArgs : EventArgs
    {
        public ScreenAddress ScreenAddress { get; set; }


        /// <summary>
        /// 坏点检测结果
        /// </summary>
        public ScanBDSpotCheakResult CheakResult { get; set; }
    }

    public class ScreenSpotCheakResult
    {
        public ScreenAddress ScreenAddress{ get; set; }

        /// <summary>
        /// 坏点检测结果集合
        /// </summary>
        public List<ScanBDSpotCheakResult> CheakResults { get; set; }
    }

    /// <summary>
    /// Pairs a ScanBDReadAddressInfo with a completion flag and the error result found at that
    /// address.
    /// </summary>
    public class ScanBDSpotCheakResult
    {
        /// <summary>
        /// 坏点枚举
        /// </summary>
        public ScanBDReadAddressInfo Address { get; set; }

        /// <summary>
        /// 是否完成
        /// </summary>
        public bool IsComplate { get; set; }
        /// <summary>
        /// 坏点检测结果
        /// </summary>
        public ScanBDSpotCheakErrorResult CheakResult { get; set; }
    }
}
