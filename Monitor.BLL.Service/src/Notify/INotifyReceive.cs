namespace Monitor.BLL.Service.Notify
{
    /// <summary>
    /// 消息接受接口，实现类应该具备同时处理多个消息的接受
    /// </summary>
    /// <typeparam name="TMessage"></typeparam>
    internal interface INotifyReceive<TMessage>
    {
        /// <summary>
        /// 接受消息
        /// </summary>
        /// <param name="msg"></param>
        void Receive(TMessage msg);
    }
}
