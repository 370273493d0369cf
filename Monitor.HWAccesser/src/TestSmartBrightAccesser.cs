/*
 * Implements ISmartBrightAccesser without touching hardware or the proxy: the three read methods
 * return null and every setter returns true, whatever the arguments.
 */
using Monitor.HWAccesser.Common;
using Monitor.HWAccesser.Common.SmartBright;

namespace Monitor.HWAccesser
{
    public class TestSmartBrightAccesser : ISmartBrightAccesser
    {
        /// <summary>
        /// A caller that treats null as a failed read will always see failure from this class.
        /// </summary>
        public BrightSyncAdjustEnableHW ReadBrightSyncAdjustEnableHW(SenderAddress senderAddress)
        {
            return null;
        }

        public GlobalBrightHW ReadBrightValue(ScanBDReadRegionAddress scanBDReadRegionAddress)
        {
            return null;
        }

        public SmartBrightConfigHW ReadSmartConfig(SenderAddress senderAddress)
        {
            return null;
        }

        /// <summary>
        /// Setters ignore their arguments, including null ones, and report success, so callers
        /// cannot tell that nothing was sent.
        /// </summary>
        public bool SetBrightByScreen(SenderAddress senderAddress, GlobalBrightByScreenHW globalBrightByScreenHW)
        {
            return true;
        }

        public bool SetBrightValue(ScanBDReadRegionAddress scanBDReadRegionAddress, GlobalBrightHW globalBrightHW)
        {
            return true;
        }

        /// <summary>
        /// Both SetGamme overloads, for a gamma table or plain gamma data, behave alike and return
        /// true.
        /// </summary>
        public bool SetGamme(ScanBDReadRegionAddress scanBDReadRegionAddress, GammaHW gammaHW)
        {
            return true;
        }

        public bool SetGamme(ScanBDReadRegionAddress scanBDReadRegionAddress, GammaTableHW gammaTableHW)
        {
            return true;
        }

        public bool SetGrbGain()
        {
            return true;
        }

        public bool SetHWHeartbeat(SenderAddress senderAddress)
        {
            return true;
        }

        public bool SetRGBBrightValue(ScanBDReadRegionAddress scanBDReadRegionAddress, RGBVBrightHW rgbVBrightHW)
        {
            return true;
        }

        public bool SetSmartConfig(SenderAddress senderAddress, SmartBrightConfigHW smartBrightConfigHW)
        {
            return true;
        }
    }
}
