namespace MonitorICare
{
    using Monitor.BLL.Common;
    using Monitor.BLL.Service.Config;

    /// <summary>
    /// NovaICare配置提供接口
    /// </summary>
    public interface INovaICareConfigProvider : IConfigProvider<NovaICareConfig, NovaICareConfigChangeEventArgs>
    {
    }
}
