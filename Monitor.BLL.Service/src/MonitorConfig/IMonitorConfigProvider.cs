using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;

namespace Monitor.BLL.Service.MonitorConfig
{
    /// <summary>
    /// 监控读取类型配置提供接口
    /// </summary>
    public interface IMonitorConfigProvider : IConfigProvider<MonitorReadTypeConfig, MonitorReadTypeConfigEventArgs>
    {
    }
}
