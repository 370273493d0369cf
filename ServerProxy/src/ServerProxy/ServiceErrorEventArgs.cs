/*
 * Event data carrying a single text reason for a service notification.
 */
using System;

namespace ServerProxy
{
    public class ServiceErrorEventArgs : EventArgs
    {
        public string Reason { get; set; }
    }
}
