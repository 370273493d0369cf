// Stand-in for the maker's common library (Nova.LCT.GigabitSystem.Common): the coefficient upload
// events and the constants and enumerations the lightspot correction tool names.
using System;
using Nova.Correct.CommonEnum;
using Nova.Equipment.Protocol.TGProtocol;

namespace Nova.LCT.GigabitSystem.Common
{
    public static class MaxValue
    {
        /// <summary>Bytes of a receiving card gamma table.</summary>
        public const int GAMMAVALUE_COUNT = AddressMapping.RedGammaTableOccupancy;
    }

    public static class MaxValueInfo
    {
        /// <summary>Bytes of a receiving card parameter image.</summary>
        public const int MAX_PARAMETER_TABLE_LEN = AddressMapping.Scanner_ParameterOccupancy;
    }

    /// <summary>The command byte (source address) of a request to the sending card MCU.</summary>
    public enum SenderMcuCmd : byte
    {
        CMD_READ_PARAMETER_TABLE = 0xFE
    }

    /// <summary>Whom a read addresses: the sending card itself, or the cards connected behind it.</summary>
    public enum SenderReadType : byte
    {
        SenderLocal = 0,
        SenderLocalAndConnected = 1
    }

    public delegate void CoefUploadCompletedEventHandler(object sender, CoefUploadCompletedEventArgs e);
    public delegate void CoefUploadProcessingEventHandler(object sender, CoefUploadProcessingEventArgs e);
    public delegate void CoefUploadPercentChangedEventHandler(object sender, CoefUploadPercentChangedEventArgs e);

    public partial class CoefUploadCompletedEventArgs : EventArgs
    {
        public CoefOperationResult Result { get; set; }
    }

    public partial class CoefUploadProcessingEventArgs : EventArgs
    {
        public CoefProcessingType CoefProcessingType { get; set; }
    }

    public partial class CoefUploadPercentChangedEventArgs : EventArgs
    {
        /// <summary>0-100</summary>
        public int Percent { get; set; }
    }
}

namespace Nova.Correct.CommonEnum
{
    public enum CoefOperationResult
    {
        SUCCESS,
        FAILED
    }

    public enum CoefProcessingType
    {
        Erase,
        Write,
        ReadBack
    }
}

