/*
 * Contract for per-screen smart brightness settings: Get and Delete take a ScreenAddress, Insert
 * and Update take a whole SmartBrightConfig, and each write returns a bool.
 */
using Monitor.BLL.Common;

namespace Monitor.Persistance.Shared
{
    /// <summary>
    /// 智能亮度设置持久接口
    /// </summary>
    public interface ISmartBrightConfigRepository : IRepository
    {
        /// <summary>
        /// 获取智能亮度设置
        /// </summary>
        SmartBrightConfig GetSmartBrightConfig(ScreenAddress address);

        bool InsertSmartBrightConfig(SmartBrightConfig dto);

        bool UpdateSmartBrightConfig(SmartBrightConfig dto);

        bool DeleteSmartBrightConfig(ScreenAddress address);
    }
}
