/*
 * Result item for the backup power state read; it keeps the raw reply bytes without interpreting
 * them.
 */
using Nova.LCT.GigabitSystem.Common;
using ServerProxy;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 后备电源状态
    /// </summary>
    public class PowerWarkState : ScanBDMonitorItemBase
    {
        public PowerWarkState():base(ScanBDReadTypes.ScannerBackPowerWork)
        {}

        /// <summary>
        /// Stores ReadData as is and always returns true.
        /// </summary>
        public override bool FromPackage(SdkReadRequestData pack)
        {
            PowerState = pack.ReadData;
            return true;
        }

        public byte[] PowerState { get; set; }
    }
}
