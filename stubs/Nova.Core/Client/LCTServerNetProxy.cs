// Stand-in for the maker's network proxy to an asynchronous system's server (LCTServerNetProxy).
// That server commands other machines and is not rebuilt: registering by address and port joins
// the same simulated server as LCTServerMessageProxy, once the address is a valid IP address, and
// logs in to its asynchronous devices as LCTServerMessageProxyAsyncDevice does.
using System.Net;
using Nova.LCT.GigabitSystem.Common;

namespace Nova.LCT.Message.Client
{
    public partial class LCTServerNetProxy : LCTServerMessageProxyAsyncDevice
    {
        /// <summary>Version the server reported when registering; empty before.</summary>
        public string ServerVer { get; private set; } = string.Empty;

        public bool Register(string serverIP, int port)
        {
            IPAddress address;
            string version;
            if (!IPAddress.TryParse(serverIP, out address) || port <= 0 || !Register(address + ":" + port, out version))
            {
                return false;
            }
            ServerVer = version;
            return true;
        }
    }
}
