/*
 * Event args carrying the full spot-check config list that SpotCheakConfigProvider reads; the list
 * may be null.
 */
using System.Collections.Generic;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Common;
namespace Monitor.BLL.Service.SpotCheak
{
    public class SpotCheckConfigChangeEventArgs : ConfigChangeEventArgs
    {
        /// <summary>
        /// 变化的有效的抽检配置
        /// </summary>
        public List<SpotCheckConfig> SpotConfigs { get; set; }
    }
}
