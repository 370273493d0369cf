/*
 * Contract for reading scan board monitor data: initialise from a monitoring configuration, supply
 * port links, start or stop reading, and receive start and completion events for each board and
 * for all boards.
 */
using Nova.LCT.GigabitSystem.Monitor;
using System;
using System.Collections.Generic;
using Monitor.BLL.Common;
using Monitor.HWAccesser.Common;
using Monitor.HWAccesser;
using System.Threading;

namespace Monitor.BLL.BaseService
{
    public interface IScanBDRead : IDisposable
    {
        bool InitService(HWStatusMonitorConfiguration config);
        bool SetSenderPortLinks(Dictionary<string, Dictionary<byte, Dictionary<byte, byte>>> portLinks);
        bool ReadMonitor();
        bool StopRead();
 
        event EventHandler<ALLScanBDStartEventArgs> OnALLScanBDStartRead;
        event EventHandler<OneScanBDStartEventArgs> OnOneScanBDStartRead;
        event EventHandler<OneScanBDComplateEventArgs> OnOneScanBdMonitorComplate;
        event EventHandler<ALLScanBDComplateEventArgs> OnALLScanBDMonitorComplate;
    }
}
