// Stand-in for the maker's UDP peer (Nova.Net.Udp): a broadcast-enabled UdpClient bound to one
// local address and port that raises ReceiveData for every datagram from a background thread.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Nova.Net.Udp
{
    public delegate void ReceiveDataEventHandler(object sender, ReceiveDataEventArgs e);

    public class ReceiveDataEventArgs : EventArgs
    {
        public byte[] Buffer { get; set; }
        public IPEndPoint RemoteIP { get; set; }
    }

    public class UdpPeer : IDisposable
    {
        private readonly UdpClient _client;
        private Thread _thread;

        public event ReceiveDataEventHandler ReceiveData;

        public UdpPeer(string localIP, int port)
        {
            _client = new UdpClient(new IPEndPoint(IPAddress.Parse(localIP), port)) { EnableBroadcast = true };
        }

        public void Start()
        {
            _thread = new Thread(ReceiveLoop) { IsBackground = true, Name = "UdpPeer" };
            _thread.Start();
        }

        public void Send(byte[] data, IPEndPoint remote)
        {
            _client.Send(data, data.Length, remote);
        }

        private void ReceiveLoop()
        {
            try
            {
                while (true)
                {
                    IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                    byte[] data = _client.Receive(ref remote);
                    ReceiveData?.Invoke(this, new ReceiveDataEventArgs { Buffer = data, RemoteIP = remote });
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void Dispose()
        {
            _client.Close();
        }
    }
}
