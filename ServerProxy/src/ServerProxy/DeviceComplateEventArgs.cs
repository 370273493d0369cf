/*
 * Event data carrying a list of string keys and a timestamp.
 */
using System;
using System.Collections.Generic;

namespace ServerProxy
{
    public class DeviceComplateEventArgs : EventArgs
    {
        public List<string> COMS { get; set; }

        public DateTime Time { get; set; }

    }
}
