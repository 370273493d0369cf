using Monitor.BLL.Service.Smart;
using System;

namespace Monitor.BLL.Service.Bright.SmartBright
{
    /// <summary>
    /// Lets callers subscribe to smart-brightness read, set and config results. Each Register call
    /// should be paired with the matching UnRegister call.
    /// </summary>
    public interface ISmartBrightNoticeReceiver
    {
        /// <summary>
        /// 注册读智能控制参数的结果消息
        /// </summary>
        /// <param name="action"></param>
        void RegisterReadBrightResultMessage(Action<ReadBrightResultMessage> action);
        /// <summary>
        /// 注销读智能控制参数的结果消息
        /// </summary>
        /// <param name="action"></param>
        void UnRegisterReadBrightResultMessage(Action<ReadBrightResultMessage> action);
        /// <summary>
        /// 注册智能控制参数设置的结果消息
        /// </summary>
        /// <param name="action"></param>
        void RegisterSetBrightResultMessage(Action<SetBrightResultMessage> action);
        /// <summary>
        /// 注销智能控制参数设置的结果消息
        /// </summary>
        /// <param name="action"></param>
        void UnRegisterSetBrightResultMessage(Action<SetBrightResultMessage> action);
        /// <summary>
        /// 注册智能调光功能配置结果消息
        /// </summary>
        /// <param name="action"></param>
        void RegisterSmartBrightConfigMessage(Action<SmartBrightConfigMessage> action);
        /// <summary>
        /// 注销智能调光功能配置结果消息
        /// </summary>
        /// <param name="action"></param>
        void UnRegisterSmartBrightConfigMessage(Action<SmartBrightConfigMessage> action);
    }
}
