/*
 * Result of one brightness read for a screen, copied from a read-complete event and sent to the
 * message hub by SmartBrightNotify.
 */
using Monitor.BLL.Service.Notify;
using Monitor.BLL.Service.Smart;
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;


namespace Monitor.BLL.Service.Smart
{
    public class ReadBrightResultMessage
    {        
        public ScreenAddress Address { get; set; }
        public bool IsSuccessed { get; set; }
        public byte BrightValue { get; set; }
    }
}
