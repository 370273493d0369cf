/*
 * Defines the selectable color gamuts, with CLOSE as a fifth choice, and an internal set of
 * hardware command identifiers.
 */
namespace ColorMessageCommon {
    /// <summary>
    /// 色域范围
    /// </summary>
    public enum ColorGamut {
        BT709,
        BT2020,
        DCIP3,
        CUSTOM,
        CLOSE
    }

    /// <summary>
    /// 硬件触发命令
    /// </summary>
    internal enum HardwareCMD {
        /// <summary>
        /// Values are implicit, numbering from zero in declaration order, so inserting or
        /// reordering members shifts every later value.
        /// </summary>
        DisPlayColor,
        UploadNICCinfo,
        SaveNICCtoFlash,
        GetNICCInfo,
        SetLEDColorGamut,
        OpenCorrect,
        GetLEDInfo,
        GetNICCState,
        RecoverScreen,
        InitScreenState,
        SetBrightness,
        GetGammaArray,
        SetNICCState,
        GetNetPortListInUse,
    }
}
