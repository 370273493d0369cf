/*
 * Relays commands between the monitor and connected clients. The WCF service passes each incoming
 * command to this singleton, which raises OnReceiveLCTCommand. Outgoing commands and key/value
 * data are pushed to every registered callback. The client list is shared by all sessions and
 * guarded by locking on the list itself, and a client whose callback throws is removed from it.
 */
using System;
using System.Collections.Generic;
using Monitor.RPC.MonitorOldWCF.Protocol;
using Nova.Monitoring.Common;

namespace Monitor.RPC.MonitorOldWCF
{
    public delegate void ReceiveLCTCommandDelegate(Command command);

    public delegate void ReceiveLCTDataDelegate(string key, object data);

    public delegate void ReceiveLCTCompositeDataDelegate(DataPoint dp);

    /// <summary>
    /// 数据引擎：收到上位机的命令时通知，把命令和数据发给登记的上位机
    /// </summary>
    public class DataEngine
    {
        /// <summary>
        /// Created eagerly; the private constructor leaves this as the only instance, so every
        /// session and sender share one client list.
        /// </summary>
        private static DataEngine _current = new DataEngine();

        public static DataEngine Current
        {
            get { return _current; }
        }

        /// <summary>
        /// 登记的上位机回调
        /// </summary>
        private List<IDataServiceNewCallback> _clients = new List<IDataServiceNewCallback>();

        private DataEngine()
        {
        }

        public event ReceiveLCTCommandDelegate OnReceiveLCTCommand;

        public event ReceiveLCTDataDelegate OnReceiveLCTData;

        public event ReceiveLCTCompositeDataDelegate OnReceiveLCTCompositeData;

        internal void AddClient(IDataServiceNewCallback client)
        {
            lock (_clients)
            {
                // A client that registers twice is kept once, so it receives each message only
                // once.
                if (!_clients.Contains(client))
                {
                    _clients.Add(client);
                }
            }
        }

        internal void ReceiveCommand(Command command)
        {
            // With no subscriber the command is dropped without error.
            if (OnReceiveLCTCommand != null)
            {
                OnReceiveLCTCommand(command);
            }
        }

        public void SendCommandToLCT(Command command)
        {
            Send(c => c.ReceiveCommand(command));
        }

        public void SendDataToLCT(string key, object data)
        {
            Send(c => c.ReceiveData(key, data));
        }

        /// <summary>
        /// 发给每个上位机，发送失败的(已经断开)不再登记
        /// </summary>
        private void Send(Action<IDataServiceNewCallback> send)
        {
            List<IDataServiceNewCallback> clients;
            lock (_clients)
            {
                // The copy lets the callbacks run outside the lock, so a slow or blocking client
                // does not hold up AddClient or the removal of failed clients while the loop runs.
                clients = new List<IDataServiceNewCallback>(_clients);
            }
            foreach (var client in clients)
            {
                try
                {
                    send(client);
                }
                catch (Exception)
                {
                    // The failed client is removed from the live list, not the snapshot, so later
                    // sends skip it until it registers again.
                    lock (_clients)
                    {
                        _clients.Remove(client);
                    }
                }
            }
        }
    }
}
