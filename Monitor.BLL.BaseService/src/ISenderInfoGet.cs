/*
 * Contract for querying sender card monitors, base info and count by address, with events for
 * senders going online or offline and for a completed read.
 */
using System;
using System.Collections.Generic;
using Monitor.BLL.Common;
using Monitor.HWAccesser.Common;
namespace Monitor.BLL.BaseService
{
    public interface ISenderInfoGet
    {
        /// <summary>
        /// 获取发送卡实体
        /// </summary>
        List<SenderMonitor> GetSenderMonitors();

        SenderMonitor GetSenderMonitor(SenderAddress address);

        SenderBaseInfo GetSenderBaseInfo(SenderAddress address);

        int GetSenderCount();

        /// <summary>
        /// Takes a callback that maps a string to SystemRudeInfo.
        /// </summary>
        void SetSystemRudeGet(Func<string, SystemRudeInfo> GetRudes);

        event EventHandler<SenderOnLineEventArgs> OnSenderOnLine;

        event EventHandler<SenderOnLineEventArgs> OnSenderOffLine;

        event EventHandler OnSenderReadComplate;

    }
}
