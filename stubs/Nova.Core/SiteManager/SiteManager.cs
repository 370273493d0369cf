// Stand-in for the maker's site-manager messaging library (Nova.SiteManager): the request package
// a client sends over the quality tool's TCP command channel and the events raised for it.
using System;

namespace Nova.SiteManager
{
    /// <summary>Whether a received message arrived whole or is one part of a split message.</summary>
    public enum PackageIntegralityType
    {
        Integrate = 0,
        Partial = 1
    }

    /// <summary>
    /// One command of the channel: group 0 holds the basic commands, group 1 the extensions; Cmd
    /// is the command number and Data the whole JSON text of the message.
    /// </summary>
    public class RequestPackage
    {
        public int Group { get; private set; }
        public byte Cmd { get; private set; }
        /// <summary>Sequence number the sender gave the message.</summary>
        public int SerialNo { get; private set; }
        /// <summary>True when the package is the answer to a request, false for a request.</summary>
        public bool IsReply { get; private set; }
        public string Data { get; private set; }
        /// <summary>How long (ms) the sender waits for the answer.</summary>
        public long Timeout { get; private set; }
        public object UserToken { get; private set; }
        public DateTime ReceivedTime { get; private set; }

        public RequestPackage(int group, byte cmd, int serialNo, bool isReply, string data, long timeout, object userToken)
        {
            Group = group;
            Cmd = cmd;
            SerialNo = serialNo;
            IsReply = isReply;
            Data = data;
            Timeout = timeout;
            UserToken = userToken;
            ReceivedTime = DateTime.Now;
        }

        public override string ToString()
        {
            return string.Format("group {0}, cmd {1}, serial {2}: {3}", Group, Cmd, SerialNo, Data);
        }
    }

    /// <summary>A request came in on the channel.</summary>
    public class RecvRequestEventArgs : EventArgs
    {
        public RequestPackage Request { get; private set; }
        public PackageIntegralityType RecvPackIntegrality { get; private set; }

        public RecvRequestEventArgs(RequestPackage request, PackageIntegralityType integrality)
        {
            Request = request;
            RecvPackIntegrality = integrality;
        }
    }

    /// <summary>A peer of the channel connected (bConnect true) or went away (false).</summary>
    public class SiteStatusChangedEventArgs : EventArgs
    {
        public string IP;
        public int Port;
        public bool bConnect;

        public SiteStatusChangedEventArgs(string ip, int port, bool connect)
        {
            IP = ip;
            Port = port;
            bConnect = connect;
        }
    }
}
