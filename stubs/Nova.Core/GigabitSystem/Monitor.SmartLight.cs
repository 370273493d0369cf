// Stand-in for the maker's smart-brightness settings of a screen (Nova.LCT.GigabitSystem.HWConfigAccessor),
// as the monitoring program's smart-brightness command carries them.
namespace Nova.LCT.GigabitSystem.HWConfigAccessor
{
    public partial class SmartLightConfigInfo
    {
    }

    public enum BrightAdjustType
    {
        AUTO_BRIGHT,
        AIBrightness = AUTO_BRIGHT,
        MANUAL_BRIGHT
    }
}
