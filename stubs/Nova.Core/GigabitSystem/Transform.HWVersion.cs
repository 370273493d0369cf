// Stand-in for the maker's common library (Nova.LCT.GigabitSystem.Common.CustomTransform): the
// output port count by model ID, as the hardware version page asks for it.
namespace Nova.LCT.GigabitSystem.Common
{
    public static partial class CustomTransform
    {
        /// <summary>Output ports of the sending card model with this ModuleID.</summary>
        public static int GetPortNumber(int moduleID)
        {
            return GetPortNumber(ModelIdToNSCarType(moduleID));
        }
    }
}
