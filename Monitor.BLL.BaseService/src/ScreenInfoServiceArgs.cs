/*
 * Event argument types for the screen service: address lists of added, removed and changed
 * screens, the master COM names whose redundancy config changed, and a read-state flag.
 */
using Monitor.BLL.Common;
using Nova.LCT.GigabitSystem.Common;
using System;

namespace Monitor.BLL.BaseService
{
    /// <summary>
    /// 显示屏变化事件参数
    /// </summary>
    public class ScreenChangeEventArgs : EventArgs
    {
        /// <summary>
        /// 增加的显示屏地址列表
        /// </summary>
        public System.Collections.Generic.List<ScreenAddress> AddAddress
        { get; set; }

        /// <summary>
        /// 移除的显示屏地址列表
        /// </summary>
        public System.Collections.Generic.List<ScreenAddress> RemoveAddress
        { get; set; }

        /// <summary>
        /// 变化的显示屏地址列表
        /// </summary>
        public System.Collections.Generic.List<ScreenAddress> ChangeAddress
        { get; set; }
    }

    /// <summary>
    /// 接收卡冗余变化事件参数
    /// </summary>
    public class RudeConfigChangeEventArgs : EventArgs
    {
        /// <summary>
        /// 变化的接收卡冗余列表
        /// </summary>
        public System.Collections.Generic.List<string> ChangeComs
        { get; set; }
    }

    /// <summary>
    ///显示屏状态通知参数 
    /// </summary>
    public class ScreenReadStateEventArgs : EventArgs
    {
        /// <summary>
        /// The screen service sets this to false for the read-start event and to true for every
        /// read-complete event.
        /// </summary>
        public bool IsReadSucess
        { get; set; }
    }
}
