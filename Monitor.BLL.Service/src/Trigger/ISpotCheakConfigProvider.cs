using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.SpotCheak;

namespace Monitor.BLL.Service.Trigger
{
    /// <summary>
    /// 点检配置提供接口
    /// </summary>
    public interface ISpotCheakConfigProvider : IConfigProvider<SpotCheckConfig, SpotCheckConfigChangeEventArgs>
    {
    }
}
