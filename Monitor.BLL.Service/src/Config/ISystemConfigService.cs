/*
 * Gathers every per-area config get and save interface into one service, and adds access to the
 * provider service.
 */
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.ConfigCenter;


namespace Monitor.BLL.Service.Config
{
    /// <summary>
    /// 本接口向系统内部提供配置，也提供更改配置项的方法
    /// </summary>
    public interface ISystemConfigService : IScreenMonitorConfigGet, IAlarmConfigGet, IMonitorReadTypeConfigGet,
        INovaICareConfigGet, ISendEmailConfig, IStrategyConfigGet, ISmartBrightConfigGet,
        ISystenUIConfigGet , ISpotCheakConfigGet
    {
        /// <summary>
        /// 获取配置提供者的服务
        /// </summary>
        IConfigProviderService GetProviderService();


        /// <summary>
        /// Returns the non-generic provider for a string token, so a caller must cast it to a
        /// generic IConfigProvider to reach GetConfigs.
        /// </summary>
        IConfigProvider GetProvider(string token);


    }
}
