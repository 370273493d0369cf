/*
 * Result of one brightness set for a screen, including its set type, copied from a set-complete
 * event and sent to the message hub by SmartBrightNotify.
 */
using Monitor.BLL.Service.Notify;
using Monitor.BLL.Service.Smart;
using Monitor.BLL.BaseService;
using System;
using Monitor.BLL.Common;

namespace Monitor.BLL.Service.Smart
{   
    public class SetBrightResultMessage
    {        
        public bool IsSuccessed { get; set; }
        public ScreenAddress Address { get; set; }
        public SetBrightType SType { get; set; }
        public Byte BrightValue { get; set; }
    }
}
