using System.Collections.Generic;
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;

namespace Monitor.BLL.Service
{
    /// <summary>
    /// 系统显示屏配置
    /// </summary>
    public class SystemScreen : ConfigBase
    {
        /// <summary>
        /// 显示屏地址列表
        /// </summary>
        public List<ScreenAddress> Screens { get; set; }

        /// <summary>
        /// 显示屏信息获取器
        /// </summary>
        public IScreenInfoGet ScreenGeter { get; set; }
    }
}
