// Stand-in for the maker's receiving-card capability model (Nova.LCT.GigabitSystem.Common):
// the timing limits that follow from the driver chip and the sending card's frame rate.
using System;

namespace Nova.LCT.GigabitSystem.Common
{
    public partial interface IScanBoardCapability
    {
        /// <summary>The shortest OE (light) pulse the configuration allows, in ns.</summary>
        int MinimumOE { get; }
        /// <summary>Refreshes per video frame.</summary>
        double RefNumPerVs { get; }
        void UpdateParameters(ScanBoardProperty scanBoardProp, float fieldRate);
    }

    /// <summary>Shift-register chips: the light time limits the refresh.</summary>
    public partial class ScannerCapabilitySUM2030 : IScanBoardCapability
    {
        public int MinimumOE { get; protected set; }
        public double RefNumPerVs { get; protected set; }

        public virtual void UpdateParameters(ScanBoardProperty scanBoardProp, float fieldRate)
        {
            MinimumOE = Math.Max(10, scanBoardProp.DclkUnitCycle * 2);
            RefNumPerVs = Math.Max(1, (int)scanBoardProp.RefNumPerVs);
        }
    }

    /// <summary>PWM chips: the GCLK rate and sub-fields give the refreshes per frame.</summary>
    public partial class ScannerCapabilityICN2053 : ScannerCapabilitySUM2030
    {
        public override void UpdateParameters(ScanBoardProperty scanBoardProp, float fieldRate)
        {
            base.UpdateParameters(scanBoardProp, fieldRate);
            int gclk, rowNumPerScan, screenHeight;
            CommonCaculator.GetGclkInfoByPartNumPerRef(scanBoardProp.StandardLedModuleProp.DriverChipType, scanBoardProp.SubFields, out gclk, out rowNumPerScan, out screenHeight);
            double frameTime = 1000000.0 / Math.Max(1f, fieldRate);
            double refreshTime = Math.Max(1, (int)scanBoardProp.GCLKRate) * gclk * rowNumPerScan / 1000.0;
            RefNumPerVs = Math.Max(1, Math.Floor(frameTime / refreshTime));
        }
    }

    public static class ScanBoardCapabilityFactory
    {
        public static IScanBoardCapability GetScanBoardCapability(ref ScanBoardProperty scanBoardProp, SenderProperty senderProp)
        {
            IScanBoardCapability capability = CommonCaculator.GetHWDriverFunction(scanBoardProp.StandardLedModuleProp.DriverChipType) == 1
                ? new ScannerCapabilityICN2053() : new ScannerCapabilitySUM2030();
            capability.UpdateParameters(scanBoardProp, senderProp == null || senderProp.FieldRate <= 0 ? 60f : senderProp.FieldRate);
            return capability;
        }
    }
}
