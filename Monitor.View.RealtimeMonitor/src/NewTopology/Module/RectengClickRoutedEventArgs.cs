/*
 * Carries the payload of the bubbling RectengClick event that UC_ModuleRetangle raises on a left
 * click. The payload holds the card's port, sender and connect indices, which kind of target was
 * hit, and size data for that target.
 */
using System.Windows;

namespace Monitor.View.RealtimeMonitor.NewTopology.Module
{
    public class RectengClickRoutedEventArgs : RoutedEventArgs
    {
        public RectengClickRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public RectengInfo RectengInfo {
            get;set; }
    }


    public class RectengInfo
    {
        public int PortIndex { get; set; }
        public int SenderIndex { get; set; }
        public int ConnectIndex { get; set; }

        /// <summary>
        /// Tells which payload applies. In the shown raiser ScanBDInfo is filled on every click,
        /// but ModelRectengInfo is filled only when ClickType is SmartModelClick; on other clicks
        /// it stays null.
        /// </summary>
        public RectengClickType ClickType { get; set; }
        /// <summary>
        /// 发送卡双击时的情况
        /// </summary>
        public ScanBDClickInfo ScanBDInfo { get; set; }

        /// <summary>
        /// 模组双击的情况
        /// </summary>
        public ModelRectengInfo ModelRectengInfo { get; set; }
    }

    public class ScanBDClickInfo
    {
        public int ScanBDWidth { get; set; }
        public int ScanBDHeight { get; set; }
    }

    public class ModelRectengInfo
    {
        public int ModelWidth { get; set; }

        public int ModelHeight { get; set; }
        /// <summary>
        /// 当前模组在总线上显示列表中的序号
        /// </summary>
        public int FlashSerialNumOnThisBus { get; internal set; }
        /// <summary>
        /// 本模组在本总线中的排列编号
        /// </summary>
        public int SerialNumOfThisBus { get; internal set; }
    }

}
