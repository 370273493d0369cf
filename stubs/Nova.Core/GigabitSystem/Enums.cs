// Stand-in for the maker's common library (Nova.LCT.GigabitSystem.Common): the enumerations the
// project uses, with every member name the code spells; spellings of one meaning share a value.
namespace Nova.LCT.GigabitSystem.Common
{
    public enum NSCardType
    {
        A10DNS_Exp,
        C8,
        COEX,
        DH600_VIF,
        DH700,
        E8000,
        E8000_P28S,
        E8000_ROE,
        EngineeringCM2B,
        GTX_320A2_BA1,
        H20,
        H30,
        H323_OLED,
        H324_OLED,
        Horizon2U_V2,
        Horizon4U_V2,
        J6,
        K4S_N,
        K4_Prime,
        K4s,
        KT8Card,
        MCTRL300,
        MCTRL4K_E8000,
        MCTRL500,
        MCTRL600_660,
        MCTRL600_START,
        MCTRL660_PRO,
        MCTRL660_ROE,
        MCTRL700,
        MIX600,
        MIX700,
        MJ,
        MRV320,
        MRV330,
        MRV500,
        MSD300,
        MSD500,
        NCP_C7,
        NCP_E8000,
        NC_4K,
        NS300E,
        NS600E,
        NSC_CTR,
        NSC_CTR_II,
        NSC_CTR_II_5200,
        NSC_FCS,
        NSC_TVC,
        NS_H_CORRECT,
        NS_INSIDE_4K_1_2,
        NovaCardTypeSenderCard600,
        NovaPro_UHD,
        NovaPro_UHD_Jr,
        NovaStar_CVT,
        R,
        RELAY_SWITCH,
        R_ROE,
        V3U,
        VX4S_N,
        VX4s,
        ZX40s,
        eCardHS,
        eNSCardTypeUnknown,
        eNSCard_SenderCard,
        eNSTVCard,
        MCTRL660Pro = MCTRL660_PRO,
        MCTRL660Roe = MCTRL660_ROE
    }

    /// <summary>
    /// The system the controller program works with. The program's parts name the same system
    /// differently: the synchronous system on the local LCT server, the demo on the Demonstrate
    /// files, and the asynchronous system reached over the network.
    /// </summary>
    public enum SystemType
    {
        Single,
        Synchronous,
        Controler = Synchronous,
        Gigabit = Synchronous,
        GigabitSystem = Synchronous,
        LCT = Synchronous,
        Demo,
        VirtualSystem = Demo,
        TestSystem = Demo,
        Asynchronous,
        AsyncDev = Asynchronous,
        SmartLCT = Asynchronous,
        LCT_Net = Asynchronous,
        AsynSystem,
        Classic,
        Display,
        GigabitSetter,
        ServerControl,
        ServerMedia
    }

    public enum ChipType
    {
        AM2053,
        AM2055,
        CHIP_2053,
        CHIP_2153,
        ChipType_1829SA,
        ChipType_1829SD,
        ChipType_1829SF,
        ChipType_HUB12E,
        ChipType_HUB12E1,
        ChipType_HUB12E2,
        ChipType_HUB12EE,
        ChipType_NULL,
        ChipW5359,
        FP9830,
        GS2053,
        GS32508,
        GS8508,
        GS9922,
        GW6808,
        ICN2065,
        ICN2137,
        ICND2055,
        ICND2153,
        LS9926,
        LS9929,
        LS9930,
        LS9935,
        MBI5024,
        MBI5124,
        ND2151,
        ND2153,
        SM16235,
        SM16236,
        SM16238,
        SM16825,
        SM2135EN,
        SM2135SN,
        UCS7241,
        _2053
    }

    public enum ScreenConfigType
    {
        AdvancedScreenConfig,
        QuickScreenConfig
    }

    public enum VirtualModeType
    {
        ADAPTIVE,
        MUTIL_LINE,
        NO_VIRTUAL,
        NULL_VALUE,
        None,
        VIRTUAL_3COMPONENTS,
        VIRTUAL_4COMPONENTS_1,
        VIRTUAL_4COMPONENTS_2,
        VIRTUAL_HORIZONTAL,
        VIRTUAL_NORMAL,
        VIRTUAL_UNKNOWN,
        VirtualLargeDoubleReal,
        VirtualLargeSingleReal
    }

    public enum WriteConfigRes
    {
        NoError = 0,
        Success = 0,
        Failed = 1
    }

    public enum UserLoginType
    {
        Administrator,
        AsynTestUser,
        AsyncDebuger,
        Debuger,
        LightCorrect,
        LogonConnecDevice,
        Normal,
        Operator,
        SysEngineer,
        none,
        Debugger = Debuger,
        AdvanceUser = Administrator,
        advanceUser = Administrator
    }

    public enum TestMode
    {
        BlackTest,
        DisplayRGBBlack,
        GrayCoef,
        Normal,
        TestMode_FullRed,
        TestMode_NoTest
    }

    public enum SetGammaType
    {
        GetGamma,
        SetGamma
    }

    public enum CorrectType
    {
        CmosChromaCorrect,
        ManualCoef
    }

    public enum HDEnableMode
    {
        GammaCheckOut,
        MODE_62_BIT,
        On
    }

    public enum ScannerFunctionListEnum
    {
        COLORMANAGE,
        COLORMANAGE_V2026_1004_1,
        CROSSILLUM_INSTED_OF_COLORENHANCED,
        ComprehensiveStandard,
        D75Excitation,
        FINE_GRAYLEVEL,
        Func_Support_LS9935T,
        GammaParam,
        ImageNewQuality,
        ImageQuality,
        IsSupportQualityAdjust2,
        MultiSectionGray,
        SCANNER_1022,
        Scan_Feature_18bit
    }

    public enum DataDirectionType
    {
        Buffer
    }

    public enum ScanType
    {
        Dynamic,
        NULL_VALUE,
        SCAN_1_10,
        SCAN_1_11,
        SCAN_1_12,
        SCAN_1_13,
        SCAN_1_14,
        SCAN_1_15,
        SCAN_1_16,
        SCAN_1_2,
        SCAN_1_3,
        SCAN_1_4,
        SCAN_1_5,
        SCAN_1_6,
        SCAN_1_7,
        SCAN_1_8,
        SCAN_1_9,
        STATIC,
        Scan_1,
        Scan_10,
        Scan_11,
        Scan_12,
        Scan_13,
        Scan_14,
        Scan_15,
        Scan_16,
        Scan_2,
        Scan_3,
        Scan_4,
        Scan_5,
        Scan_6,
        Scan_7,
        Scan_8,
        Scan_9,
        Scanning,
        Static,
        StaticScan
    }

    public enum OEPolarityType
    {
        Low_Effective
    }

    public enum DecodeType
    {
        CATHODE_DOUBLE_IC,
        CATHODE_NORMAL,
        COMMON_CATHODE,
        DIRECT_8D,
        Decode,
        NULL_VALUE,
        TYPE_138,
        TYPE_9_Bit
    }

    public enum ModuleCascadeDiretion
    {
        BOTTOM_TO_TOP,
        Bottom,
        LEFT_TO_RIGHT,
        NULL_VALUE,
        RIGHT_TO_LEFT,
        TOP_TO_BOTTOM
    }

    public enum GrayModeType
    {
        BrightLineCorrection
    }

    public enum GrayRealizeType
    {
        InternalGray,
        Normal,
        PWM
    }

    public enum GhostRemoveModeType
    {
        DblankClock
    }

    public enum CoefficientSourceType
    {
        OneScanBoard
    }

    public enum ShowTypeWhenPortDisconnected
    {
        ShowBlackType
    }

    public enum SmartSetMode
    {
        Normal
    }

    public enum LowGrayQueryMode
    {
        Local,
        NoQuery
    }

    public enum DetectPointType
    {
        BLightRGLight,
        FacePoint,
        OnRBlackB,
        PointByPoints
    }

    public enum HWDetectPointType
    {
        BLightRGLight,
        OnRBlackB,
        OneTime,
        PointByPoint
    }

    public enum ErrPointSendMailType
    {
        AbsoluteValue,
        Persent
    }

    public enum NotifyState
    {
        Sended
    }

    public enum TimePointDetectModel
    {
        Month,
        OneDay,
        Week
    }

    public enum FunctionName
    {
        AutoAdjustBrightness,
        Calibration,
        CombineManager,
        FunctionCard,
        HardwareInfo,
        ImportConfig,
        LightPlankFlash,
        NovaICare,
        QuicklyAdjustLines,
        SenderMessage,
        VideoControl
    }

    public enum CommonInfoCompeleteResult
    {
        OK = 0,
        NoError = 0,
        Success = 0,
        Successful = 0,
        Failed = 1
    }

    public enum ReadConfigRes
    {
        OK = 0,
        kSuccess = 0,
        Failed = 1
    }

    public enum ResultCode
    {
        NOERROR = 0,
        ERROR = 1
    }
}
