// Stand-in for the maker's common library (Nova.LCT.GigabitSystem.Common): the enumerations the
// image-quality engine (ImagequalityEngine) uses besides those in Enums.cs.
namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>
    /// Command numbers of the quality tool's TCP channel ("cmd" of each JSON message). The numbers
    /// are those of the engine's own ImagequalityEngineCMD list (READYTOGRAYCOEFFICIENT = 1 ...).
    /// </summary>
    public enum ScannerProtocolCommand : byte
    {
        CMD_ReadyToGrayCoefFicient = 1,
        CMD_ExitToGrayCoefFicient = 2,
        CMD_ReadyToColorManage = 3,
        CMD_ExitToColorManage = 4,
        CMD_ReadyToQCManage = 5,
        CMD_ExitToQCManage = 6,
        CMD_GrayScaleCreateImage = 7,
        CMD_ColorGamutCreateImage = 8,
        CMD_ConfigScannerGetGSparFile = 9,
        CMD_ConfigScannerUploadGSparFile = 10,
        CMD_GraySwitchReadStates = 11,
        CMD_SetFineGrayScalSwitch = 12,
        CMD_ColorManageChangeIndex = 13,
        CMD_SetColorManageSwitch = 14,
        CMD_SetScannerRGBBitSwitch = 15,
        CMD_SeverToScannerCoefficient = 16,
        CMD_ReadHighLowGrayScaleStatue = 17,
        CMD_ReadScannerGrayScaleConfig = 18,
        CMD_ReadGrayScaleValue = 19,
        CMD_DeviceOnline = 20,
        CMD_DeviceOffline = 21,
        CMD_GetMaxGrayScaleLevel = 22,
        CMD_SetColorGamuts = 23,
        CMD_GetColorGamuts = 24,
        CMD_SetColorGamutsPropertys = 25,
        CMD_GetDefauleColorGamutsPropertys = 26,
        CMD_GetPwmCoefficient = 27,
        CMD_GetFineGrayCoefficient = 28,
        CMD_ManageCoefUpload = 29,
        CMD_ConfigScannerGetColorManageFile = 30,
        CMD_GetCurrentColorGamutMode = 31,
        CMD_GetRGBBitSwitchStatue = 32,
        CMD_Set1022BitRGBBitSwitch = 33,
        CMD_DeleteScannerColorScaleCoef = 34,
        CMD_GetDeviceVerifyMode = 35,
        CMD_GetScannerFuncList = 36,
        CMD_GetRGBBitSwitchStatueNew = 37,
        CMD_SetIs18BitSwitchStatue = 38
    }

    /// <summary>Values of the receiving card's xbit (extended gray depth) switch byte and gamma-type byte.</summary>
    public enum XBitGrayScaleEN : byte
    {
        /// <summary>Gamma type byte (parameter 402): gray priority.</summary>
        XbitGamma1 = 0x51,
        /// <summary>Gamma type byte (parameter 402): low-gray optimisation.</summary>
        XbitGamma2 = 0x52,
        XbitCloseFlag = 0x64,
        XbitEnableFlag = 0x65
    }

    /// <summary>How the xbit switch byte treats the gray bits (written like XBitGrayScaleEN).</summary>
    public enum BitControlSwitchControlEnum : byte
    {
        Close = 0x64,
        /// <summary>The bit depth given by the gray-depth byte is used (the "open" state, 101).</summary>
        SpecifyBitValid = 0x65,
        /// <summary>Red, green and blue share one bit budget while a gamma mode is written.</summary>
        UnionBitValid = 0x66
    }

    /// <summary>Markers of the colour-management software space: 5 in byte 0 (gamut) or 1 (gray) means present.</summary>
    public enum APM_id : byte
    {
        None = 0,
        Gamut = 5
    }

    /// <summary>The receiving card's acknowledge codes as the image-quality code compares them.</summary>
    public enum AddrOutputOrAckCode
    {
        ACKCODE_SUCCESS = 0,
        ACKCODE_NAK = 1,
        ACKCODE_TIMEOUT = 0xFFFF
    }

    /// <summary>The source-address byte of a package: 0xFE for a normal request from the PC.</summary>
    public enum ComTransmitType : byte
    {
        Normal = 0xFE,
        Broadcast = 0xFF
    }

    /// <summary>The device-type byte of a package: which card it is meant for.</summary>
    public enum UartFlag : byte
    {
        SenderOnly = 0,
        SenderToScanner = 1,
        SenderToFunctionCard = 2
    }





    /// <summary>Which brightness a retrieval concerns.</summary>
    public enum BrightnessType
    {
        All = 0,
        Global = 1,
        Red = 2,
        Green = 3,
        Blue = 4
    }

    /// <summary>Outcome of polling a screen's receiving cards.</summary>
    public enum CheckResult
    {
        Success = 0,
        SUCCESSED = Success,
        Finshed = Success,
        Failed = 1,
        TimeOut = 2,
        NoCard = 3
    }
}

namespace Nova.Equipment.Protocol.TGProtocol
{
    /// <summary>The receiving card's acknowledge byte: 0 executed.</summary>
    public enum TGAckCode : byte
    {
        ACK = 0,
        NAK = 1
    }
}
