// Stand-in for the maker's configuration paths (Nova.LCT.GigabitSystem.Common): the file the
// controller program keeps its multi-function card settings in, which the Monitor reads.
namespace Nova.LCT.GigabitSystem.Common
{
    public static partial class ConstValue
    {
        public static string MUL_FUNC_CARD_CONFIG_EXTERNFFILE { get { return CONFIG_FOLDER + "MulFuncCardConfig.xml"; } }
    }
}
