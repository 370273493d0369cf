using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;

namespace Monitor.BLL.Service
{
    /// <summary>
    /// 单个显示屏变化信息
    /// </summary>
    public class SystemScreenChangeInfo
    {
        /// <summary>
        /// 显示屏地址
        /// </summary>
        public ScreenAddress Address { get; set; }

        /// <summary>
        /// 变化类型
        /// </summary>
        public ItemChangeType ChangeType { get; set; }
    }
}
