using Monitor.BLL.Common;
using Monitor.BLL.Service.Notify;
namespace Monitor.BLL.Service.SpotCheak
{
    /// <summary>
    /// Sends spot-check messages for start, completion and configuration changes.
    /// </summary>
    public interface ISpotCheakNotify :  IMessageNotify
    {
        /// <summary>
        /// 通知抽检开始
        /// </summary>
        /// <param name="address">抽检屏幕配置</param>
        void NotifySpotCheakStartMessage(ScreenAddress address);
        /// <summary>
        /// 通知抽检完成
        /// </summary>
        /// <param name="screenSpotCheak">屏幕抽检数据</param>
        void NotifySpotCheakComplateMessage(ScreenSpotCheakData screenSpotCheak);

        /// <summary>
        /// 通知抽检配置发生变化
        /// </summary>
        /// <param name="config"></param>
        void NotifySpotCheakConfigMessage(SpotCheckConfig config);
    }
}
