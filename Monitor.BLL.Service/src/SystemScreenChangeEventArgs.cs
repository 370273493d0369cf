using System.Collections.Generic;
using Monitor.BLL.Service.Config;

namespace Monitor.BLL.Service
{
    /// <summary>
    /// 系统显示屏配置变化参数
    /// </summary>
    public class SystemScreenChangeEventArgs : ConfigChangeEventArgs
    {
        /// <summary>
        /// 变化列表
        /// </summary>
        public List<SystemScreenChangeInfo> Changes { get; set; }
    }
}
