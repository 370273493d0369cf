using Monitor.BLL.Common;
using System.Collections.Generic;
using Monitor.HWAccesser.Common;

namespace Monitor.BLL.Service.ConfigCenter
{
    /// <summary>
    /// 策略配置获取接口
    /// </summary>
    public interface IStrategyConfigGet
    {

        /// <summary>
        /// 获取一个屏幕所有接收卡的状态监控策略配置对象
        /// </summary>
        /// <param name="address">屏幕地址</param>
        StrategyConfig GetStrategyConfig(ScreenAddress address);

        /// <summary>
        /// 保存单个屏幕的所有接收卡的策略配置
        /// </summary>
        /// <param name="config"></param>
        bool SaveStrategyConfig(StrategyConfig config);

        /// <summary>
        /// 获取所有配置对象
        /// </summary>
        List<StrategyConfig> GetStrategyConfigs();


        /// <summary>
        /// 保存所有配置对象
        /// </summary>
        /// <param name="configs"></param>
        bool SaveStrategyConfigs(List<StrategyConfig> configs);


        /// <summary>
        /// 删除策略配置
        /// </summary>
        bool DeleteStrategyConfig(ScreenAddress address);

    }
}
