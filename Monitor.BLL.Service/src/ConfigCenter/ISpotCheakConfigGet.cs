/*
 * Reads spot-check configs as a list or for one screen, and saves them one config at a time.
 */
using Monitor.BLL.Common;
using System.Collections.Generic;

namespace Monitor.BLL.Service.ConfigCenter
{
    /// <summary>
    /// 抽检配置接口
    /// </summary>
    public interface ISpotCheakConfigGet
    {
        /// <summary>
        /// 获取抽检配置容器
        /// </summary>
        List<SpotCheckConfig> GetSpotCheakConfigs();

        /// <summary>
        /// Single-screen lookup, keyed by ScreenAddress.
        /// </summary>
        SpotCheckConfig GetSpotCheakConfig(ScreenAddress address);

        /// <summary>
        /// Only a single-config save is declared here; there is no list save.
        /// </summary>
        bool SaveSportCheakConfig(SpotCheckConfig config);
    }
}
