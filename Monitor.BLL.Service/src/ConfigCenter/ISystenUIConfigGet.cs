using Monitor.BLL.Common;

namespace Monitor.BLL.Service.ConfigCenter
{
    /// <summary>
    /// Real-time UI settings per screen; a screen's entry can be saved, read and removed by
    /// address.
    /// </summary>
    public interface ISystenUIConfigGet
    {
        /// <summary>
        /// 获取屏幕的系统UI实时配置
        /// </summary>
        SystemUIRealTimeConfig GetSystemUIRealTimeConfig(ScreenAddress address);

        /// <summary>
        /// 设置屏幕的系统UI配置实时配置
        /// </summary>
        bool SaveSystemUIRealTimeConfig(SystemUIRealTimeConfig config);

        /// <summary>
        /// 移除屏幕的系统UI配置实时配置
        /// </summary>
        /// <param name="address"></param>
        bool RemoveSystemUIRealTimeConfig(ScreenAddress address);
    }
}
