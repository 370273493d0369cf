using System;


namespace Monitor.BLL.Service.Message
{
    /// <summary>
    ///  消息枢纽
    /// </summary>
    public interface IMessageHub
    {

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <typeparam name="TMessage">消息类型</typeparam>
        /// <param name="msg">消息类实例</param>
        bool SendMessage<TMessage>(TMessage msg);

        /// <summary>
        /// 消息注册
        /// </summary>
        /// <typeparam name="TMessage">消息类型</typeparam>
        /// <param name="action">消息类型为TMessage的消息处理委托传参为之消息类对象</param>
        bool RegisterMessage<TMessage>(Action<TMessage> action);

        /// <summary>
        /// 消息注销
        /// </summary>
        /// <typeparam name="TMessage">消息类型</typeparam>
        /// <param name="action">消息类型为TMessage的消息处理委托传参为之消息类对象</param>

        bool UnRegisterMessage<TMessage>(Action<TMessage> action);

    }
}
