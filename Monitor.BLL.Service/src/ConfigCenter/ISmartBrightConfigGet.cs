using Monitor.BLL.Common;
using System.Collections.Generic;

namespace Monitor.BLL.Service.ConfigCenter
{
    /// <summary>
    /// Smart brightness settings, kept per screen and looked up by ScreenAddress.
    /// </summary>
    public interface ISmartBrightConfigGet
    {
        /// <summary>
        /// 保存智能亮度配置
        /// </summary>
        /// <param name="config"></param>
        bool SaveSmartBrightConfig(SmartBrightConfig config);

        /// <summary>
        /// 保存一组所有屏幕 智能亮度配置信息
        /// </summary>
        /// <param name="configs"></param>
        /// <returns>true 保存成功 false 保存失败</returns>
        bool SaveSmartBrightConfigs(List<SmartBrightConfig> configs);
        /// <summary>
        ///  获取亮度调节配置信息
        /// </summary>
        List<SmartBrightConfig> GetSmartBrightConfigs();

        /// <summary>
        ///  获取单个屏幕的 智能亮度配置
        /// </summary>
        /// <param name="address"></param>
        SmartBrightConfig GetSmartBrightConfig(ScreenAddress address);

    }
}
