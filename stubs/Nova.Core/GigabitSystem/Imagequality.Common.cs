// Stand-in for the maker's common library (Nova.LCT.GigabitSystem.Common): the temporary files and
// static functions the image-quality engine (ImagequalityEngine) uses besides those in Files.cs.
namespace Nova.LCT.GigabitSystem.Common
{
    public static partial class ConstValue
    {
        /// <summary>Scratch folder (unpacked coefficient packages); ends with a separator.</summary>
        public static readonly string TEMP_FOLDER = CONFIG_FOLDER + "Temp\\";

        /// <summary>Gamma tables written before they are sent (TEMP_GAMMA_FILE holds the red one).</summary>
        public static readonly string TEMP_GREEN_GAMMA_FILE = CONFIG_FOLDER + "TempGreenGamma.gam";
        public static readonly string TEMP_BLUE_GAMMA_FILE = CONFIG_FOLDER + "TempBlueGamma.gam";
        public static readonly string TEMP_EXTEND_GAMMA_FILE = CONFIG_FOLDER + "TempExtendGamma.gam";
        public static readonly string TEMP_EXTEND_GREEN_GAMMA_FILE = CONFIG_FOLDER + "TempExtendGreenGamma.gam";
        public static readonly string TEMP_EXTEND_BLUE_GAMMA_FILE = CONFIG_FOLDER + "TempExtendBlueGamma.gam";
    }

    /// <summary>
    /// The maker's static helper functions, imported with "using static" by the engine; it calls
    /// none of them directly.
    /// </summary>
    public static partial class Common
    {
    }
}
