/*
 * Event data for sender connection changes: each SenderConnectInfo pairs a string key with a
 * sender index, and the list travels with a connect type and a timestamp.
 */
using System;
using System.Collections.Generic;

namespace ServerProxy
{
    public class DeviceConnectEventArgs : EventArgs
    {
        public List<SenderConnectInfo> ConnectSenders { get; set; }

        /// <summary>
        /// Connect Type
        /// </summary>
        public ConnectType Connect { get;  set; }

        public DateTime Time { get;  set; }

    }

    public class SenderConnectInfo
    {
        public string Com { get; set; }

        public int SenderIndex { get; set; }
    }
}
