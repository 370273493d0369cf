/*
 * Internal contract for publishing a ScanBDPropMessage.
 */
namespace Monitor.BLL.Service.Brightness
{
    interface IScanBDPropNotifyer
    {
        void NotifyScanBDPropMessage(ScanBDPropMessage msg);
    }

}
