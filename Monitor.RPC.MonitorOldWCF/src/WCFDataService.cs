/*
 * Each client session gets its own service instance that forwards to the shared DataEngine:
 * Register stores the caller's callback channel, and SendCommand passes commands on. Calls can run
 * in parallel without a synchronization context, so DataEngine guards its client list itself.
 */
using System.ServiceModel;
using Monitor.RPC.MonitorOldWCF.Protocol;
using Nova.Monitoring.Common;

namespace Monitor.RPC.MonitorOldWCF
{
    /// <summary>
    /// 数据服务，每个上位机连接一个实例
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class WCFDataService : IDataServiceNew
    {
        public bool Register()
        {
            DataEngine.Current.AddClient(OperationContext.Current.GetCallbackChannel<IDataServiceNewCallback>());
            return true;
        }

        public void SendCommand(Command command)
        {
            DataEngine.Current.ReceiveCommand(command);
        }
    }
}
