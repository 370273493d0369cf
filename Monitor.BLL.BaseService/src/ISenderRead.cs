/*
 * Contract for reading sender information: InitReader takes sender addresses and monitor types,
 * ReadSenderInfos performs the read, and events mark the start and completion of the whole read
 * and of each sender.
 */
using System;
using System.Collections.Generic;
using Monitor.BLL.Common;
using Monitor.HWAccesser.Common;

namespace Monitor.BLL.BaseService
{
    public interface ISenderRead
    {
        void InitReader(List<SenderAddress> senders,List<SystemMonitorType> mtypes);

        void ReadSenderInfos();

        event EventHandler OnReadALLStart;

        event EventHandler<ReadALLComplateEventArgs> OnReadALLComplate;

        event EventHandler<ReadSenderStartEventArgs> OnOneReadStart;

        event EventHandler<ReadSenderComplateEventArgs> OnOneReadComplate;
    }
}
