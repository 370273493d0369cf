using System;
namespace Monitor.BLL.Service.SpotCheak
{
    /// <summary>
    /// Registration of handlers for spot-check start, completion and configuration messages;
    /// unregister with the same delegate instance that was registered.
    /// </summary>
    public  interface ISpotCheakNoticeReceiver
    {
        /// <summary>
        /// 注册开始抽检通知
        /// </summary>
        /// <param name="action"></param>
        void RegisterSpotCheakStartMessage(Action<SpotCheckStartMessage> action);

        /// <summary>
        /// 注册抽检完成通知
        /// </summary>
        /// <param name="action"></param>
        void RegisterSpotCheakComplateMessage(Action<SpotCheakComplateMessage> action);

        /// <summary>
        /// 注册抽检 配置变化通知
        /// </summary>
        /// <param name="action"></param>
        void RegisterSpotCheakConfigMessage(Action<SpotCheakConfigMessage> action);

        /// <summary>
        /// 移除对开始抽检的注册
        /// </summary>
        /// <param name="action"></param>
        void UnRegisterSpotCheakStartMessage(Action<SpotCheckStartMessage> action);

        /// <summary>
        /// 移除对抽检完成通知的注册
        /// </summary>
        /// <param name="action"></param>
        void UnRegisterSpotCheakComplateMessage(Action<SpotCheakComplateMessage> action);

        /// <summary>
        /// 移除对抽检配置通知的注册
        /// </summary>
        /// <param name="action"></param>
        void UnRegisterSpotCheakConfigMessage(Action<SpotCheakConfigMessage> action); 

    }
}
