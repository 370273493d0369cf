using Monitor.BLL.Common;
using System.Collections.Generic;

namespace Monitor.BLL.BaseService
{
    /// <summary>
    /// 显示屏监控服务配置
    /// </summary>
    public class ScreenMonitorServiceConfig
    {
        /// <summary>
        /// 显示屏地址
        /// </summary>
        public ScreenAddress Address { get; set; }

        /// <summary>
        /// 获取监控数据类型
        /// </summary>
        public List<SystemMonitorType> ReadTypes { get; set; }

        /// <summary>
        /// 失败错误容忍次数
        /// </summary>
        public int FailCount { get; set; }

        /// <summary>
        /// 读取监控数据配置
        /// </summary>
        public MonitorReadTypeConfig ReadConfig { get; set; }
    }
}
