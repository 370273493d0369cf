using System;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using Nova.Windows.Forms;
using Nova.SiteManager;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Log;

namespace ImagequalityEngine
{
	public class TcpServer
	{
		public void startService()
		{
			this.serverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                // Element 1 is the port text; int.Parse throws on non-numeric text, which lands in
                // the catch below and leaves the server not listening.
                var strArray = this.ReadAddress();
                var port = int.Parse(strArray[1]);
                var flag = false;
                // Ports are tried upward one at a time: if 8899 fails to bind, 8900 is tried next,
                // and so on until one succeeds.
                while (!flag)
                {
                    flag = this.TryListen(port);
                    if (!flag)
                    {
                        port = port + 1;
                    }
                }
                this.listenThread = new Thread(this.WatchConnecting);
                this.listenThread.Start();
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("TcpServer >> startService >> TCP 启动服务失败 Faild!!!!!" + string.Format("except：{0},", (ex).Message));
                Console.WriteLine("异常：" + (ex).Message);
            }
        }

		/// <summary>
		/// Binds the shared serverSocket and listens with a backlog of 10. The port is written to
		/// the config file only after both succeed, so the file names the port in use. Any
		/// exception returns false, and the caller moves to the next port.
		/// </summary>
		private bool TryListen(int port)
		{
			bool flag;
			try
			{
				this.serverSocket.Bind(new IPEndPoint(IPAddress.Parse("127.0.0.1"), port));
				this.serverSocket.Listen(10);
				this.WriteAddress("127.0.0.1", port.ToString());
				flag = true;
			}
			catch (Exception ex)
			{
				SystemLogCtrl.Error("TcpServer >> TryListen >> TCP 监听失败 Faild!!!!!" + string.Format("except：{0},", (ex).Message));
				Console.WriteLine("画质引擎绑定端口异常：" + (ex).Message);
				flag = false;
			}
			return flag;
		}

		public void stopService()
		{
			try
			{
				// The flag is set before Close, so when Close interrupts Accept, WatchConnecting
				// sees it and returns instead of printing the error; any exception from closing or
				// aborting is swallowed.
				this.stopped = true;
				this.serverSocket.Close();
				if (this.listenThread != null)
				{
					this.listenThread.Abort();
				}
				if (this.threadReceive != null)
				{
					this.threadReceive.Abort();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Accepts clients in a loop and hands each socket to its own thread, so one client's reads
		/// never block another's. Errors while not stopped are printed and the loop keeps
		/// accepting.
		/// </summary>
		private void WatchConnecting()
		{
			while (true)
			{
				try
				{
					var socketWatch = serverSocket.Accept();
					Console.WriteLine(socketWatch.RemoteEndPoint + "新客户端连接成功！");
					// IsBackground keeps client threads from holding the process open.
					var thread = new Thread(this.RecMsg)
					{
						IsBackground = true
					};
					thread.Start(socketWatch);
				}
				catch (Exception message)
				{
					// stopService closed the socket: the thread ends without a trace.
					if (this.stopped)
					{
						return;
					}
					Console.WriteLine(message.ToString());
				}
			}
        }

        /// <summary>
        /// Each message is a 4-byte header with its length, then UTF-8 JSON; a receive holds one
        /// message.
        /// </summary>
        private void RecMsg(object sokConnectionparn)
        {
            if (this.NetConnectedEvent != null)
            {
                var e = new SiteStatusChangedEventArgs("0.0.0.0", 8899, true);
                this.NetConnectedEvent(null, e);
            }
            var socket = sokConnectionparn as Socket;
            while (true)
            {
                // A fresh 1024-byte buffer for each message; it doubles when a long message fills
                // it.
                var buffer = new byte[0x400];
                var count = -1;
                try
                {
                    // Receive returns 0 when the client closes its side; the loop then ends and
                    // the disconnect is printed.
                    count = socket.Receive(buffer);
                    if (count <= 0)
                    {
                        break;
                    }
                    // A message longer than one receive comes in several: the rest is received
                    // until the length in its header is in.
                    while (count >= 4 && count - 4 < BitConverter.ToInt32(buffer, 0))
                    {
                        // Example: a 3000-byte body needs 3004 bytes; a full 1024-byte buffer
                        // grows to 2048, then to 4096, as reads fill it.
                        if (count == buffer.Length)
                        {
                            Array.Resize(ref buffer, buffer.Length * 2);
                        }
                        // Reads into the space after the bytes already held, up to the buffer's
                        // end.
                        var more = socket.Receive(buffer, count, buffer.Length - count, SocketFlags.None);
                        if (more <= 0)
                        {
                            break;
                        }
                        count += more;
                    }
                    // Drops the 4-byte header; a receive of 1 to 3 bytes makes this size negative,
                    // and the exception ends this client's thread through the general catch.
                    var destinationArray = new byte[count - 4];
                    Array.Copy(buffer, 4, destinationArray, 0, destinationArray.Length);
                    // Trailing NULs are trimmed first, then trailing newlines, so a newline padded
                    // with NULs is removed too.
                    var str = Encoding.UTF8.GetString(destinationArray).TrimEnd(new[] { '\0' }).TrimEnd(new[] { '\n' });
                    if (this.ReceiveMsgEvent != null)
                    {
                        try
                        {
                            // The text must be a JSON object with a numeric cmd field; the byte
                            // cast wraps values above 255, so 256 becomes 0. Parse failures are
                            // only logged, and the connection stays open.
                            var obj2 = (JObject)JsonConvert.DeserializeObject(str);
                            var cmdValue = int.Parse(obj2["cmd"].ToString());
                            var package = new RequestPackage(0, (byte)cmdValue, 0, false, str, 0x2710L, null);
                            var args = new RecvRequestEventArgs(package, PackageIntegralityType.Integrate);
                            // The client socket is passed as sender, so a handler can tell which
                            // connection the request came from.
                            ReceiveMsgEvent(socket, args);
                        }
                        catch (Exception ex1)
                        {
                            SystemLogCtrl.Error(string.Format("#kwm >> TcpServer >> RecMsg >> 接收到非json的数据：{0}", str));
                            SystemLogCtrl.Error(string.Format("#kwm >> TcpServer >> RecMsg >> 接收到非json的数据：error{0}", (ex1).Message));
                        }
                    }
                }
                catch (SocketException exception)
                {
                    // A socket error or any other exception ends this client's thread without the
                    // disconnect line printed after the loop.
                    Console.WriteLine(socket.RemoteEndPoint + "断开,异常消息：" + exception.Message + "\r\n");
                    return;
                }
                catch (Exception exception2)
                {
                    Console.WriteLine("异常消息：" + (exception2).Message + "\r\n");
                    return;
                }
            }
            Console.WriteLine(socket.RemoteEndPoint + "断开连接\r\n");
        }

		private string[] ReadAddress()
		{
			var array = new string[2];
			var path = ConstValue.CONFIG_FOLDER + "\\ImageEqualityAddress.ini";
			try
			{
				if (File.Exists(path))
				{
					var text = File.ReadAllLines(path)[0];
					var bytes = Encoding.UTF8.GetBytes(text);
					text = Encoding.UTF8.GetString(bytes);
					// Only the first two parts are kept; "host:9000:x" yields host and 9000.
					var array2 = text.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
					if (array2.Length > 1)
					{
						array[0] = array2[0];
						array[1] = array2[1];
					}
					else
					{
						array[0] = "127.0.0.1";
						array[1] = "8899";
					}
				}
				else
				{
					array[0] = "127.0.0.1";
					array[1] = "8899";
				}
			}
			catch (Exception)
			{
				array[0] = "127.0.0.1";
				array[1] = "8899";
			}
			return array;
		}

		private void WriteAddress(string ip, string port)
		{
			var text = ip + ":" + port;
			var path = ConstValue.CONFIG_FOLDER + "\\ImageEqualityAddress.ini";
			try
			{
				// FileMode.Create truncates earlier content, so a successful write leaves only the
				// latest ip:port. Failures are logged, not thrown, so TryListen still reports
				// success.
				var fileStream = new FileStream(path, FileMode.Create);
				var streamWriter = new StreamWriter(fileStream);
				streamWriter.Write(text);
				streamWriter.Flush();
				streamWriter.Close();
				fileStream.Close();
			}
			catch (Exception ex)
			{
				SystemLogCtrl.Error(string.Format("#kwm >> ImagequalityEdit >> WriteAddress >>{0}", "保存ImageEqualityAddress.ini文件失败" + (ex).Message));
			}
		}

		/// <summary>
		/// Shared by TryListen, the accept loop and stopService.
		/// </summary>
		private Socket serverSocket;

		private Thread listenThread;

		/// <summary>
		/// Volatile, so the accept thread sees the value set by stopService on another thread.
		/// </summary>
		private volatile bool stopped;

		private Thread threadReceive;

		private Socket socket;

		public event NetConnectedEventHandler NetConnectedEvent;

		public event ReSiveMsgEventHandler ReceiveMsgEvent;
	}
}
