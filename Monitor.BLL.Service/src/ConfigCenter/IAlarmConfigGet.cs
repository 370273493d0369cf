using System.Collections.Generic;
using Monitor.BLL.Common;

namespace Monitor.BLL.Service.ConfigCenter
{
    /// <summary>
    /// 报警项配置，获取接口
    /// </summary>
    public interface IAlarmConfigGet
    {
        /// <summary>
        /// 获取一组所有屏幕 报警项配置信息
        /// </summary>
        List<AlarmConfig> GetAlarmConfigs();

        /// <summary>
        ///  获取单个屏幕的 报警项配置
        /// </summary>
        /// <param name="address"></param>
        AlarmConfig GetAlarmConfig(ScreenAddress address);

        /// <summary>
        /// 保存单个屏幕的报警项配置
        /// </summary>
        /// <param name="config"></param>
        bool SaveAlarmConfig(AlarmConfig config);

        /// <summary>
        /// 保存一组所有屏幕 报警项配置信息
        /// </summary>
        /// <param name="configs"></param>
        /// <returns>true 保存成功 false 保存失败</returns>
        bool SaveAlarmConfigs(List<AlarmConfig> configs);
        
    }
}
