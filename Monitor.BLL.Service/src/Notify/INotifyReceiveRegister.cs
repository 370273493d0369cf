using System;

namespace Monitor.BLL.Service.Notify
{
    /// <summary>
    /// 通知接收，注册管理类
    /// </summary>
    internal interface INotifyReceiveRegister
    {
        /// <summary>
        /// 对消息接收注册
        /// </summary>
        /// <typeparam name="TMessage"></typeparam>
        /// <param name="token"></param>
        /// <param name="receiveHandle"></param>
        void RegisterNotifyMessageReceive<TMessage>(string token, Action<TMessage> receiveHandle);

        /// <summary>
        /// 反注册
        /// </summary>
        /// <typeparam name="TMessage"></typeparam>
        /// <param name="token"></param>
        /// <param name="receiveHandle"></param>
        void UnRegisterNotifyMessageReceive<TMessage>(string token, Action<TMessage> receiveHandle);
      
    }
}
