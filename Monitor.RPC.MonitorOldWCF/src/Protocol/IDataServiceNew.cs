/*
 * Defines a session-bound duplex contract. A client calls Register once to join the callback list,
 * then sends one-way commands. The monitor pushes commands and key/value data back through the
 * one-way callback operations.
 */
using System.ServiceModel;
using Nova.Monitoring.Common;

namespace Monitor.RPC.MonitorOldWCF.Protocol
{
    /// <summary>
    /// 监控数据服务：上位机(LCT)登记后发送命令，监控通过回调发回命令和数据
    /// </summary>
    [ServiceContract(Namespace = "http://Monitor.RPC.MonitorOldWCF", SessionMode = SessionMode.Required, CallbackContract = typeof(IDataServiceNewCallback))]
    public interface IDataServiceNew
    {
        /// <summary>
        /// 登记上位机，之后发给上位机的命令和数据都送到它的回调
        /// </summary>
        [OperationContract]
        bool Register();

        /// <summary>
        /// 上位机发来的命令
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SendCommand(Command command);
    }

    /// <summary>
    /// 上位机的回调
    /// </summary>
    public interface IDataServiceNewCallback
    {
        /// <summary>
        /// One-way callbacks return without waiting for the client to process the message.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ReceiveCommand(Command command);

        [OperationContract(IsOneWay = true)]
        void ReceiveData(string key, object data);
    }
}
