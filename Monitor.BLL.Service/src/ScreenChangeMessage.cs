using System.Collections.Generic;
using Monitor.BLL.Common;

namespace Monitor.BLL.Service
{
    /// <summary>
    /// 显示屏信息变化消息
    /// </summary>
    public class ScreenChangeMessage
    {
        /// <summary>
        /// 显示屏地址列表
        /// </summary>
        public List<ScreenAddress> Screens { get; set; }
    }
}
