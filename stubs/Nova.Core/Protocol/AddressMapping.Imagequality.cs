// Stand-in for the maker's register map (Nova.Equipment.Protocol.TGProtocol.AddressMapping): the
// receiving-card registers the image-quality engine (015) reads and writes. Region 0x0200 is the
// 512-byte parameter image (see ScanBoardProperty for its offsets) followed, from 0x02000201, by
// command, state and test-picture registers; 0x0300 holds the gamma tables, 0x0400 driver-chip
// registers, 0x1200 the colour-management software space and 0x1300 the fine-gray coefficients.
namespace Nova.Equipment.Protocol.TGProtocol
{
    public static partial class AddressMapping
    {
        public const uint ScanBdParamAddr = Scanner_ParameterAddr;
        public const int ScanBdParamOccupancy = Scanner_ParameterOccupancy;

        public const uint ColorMatrixSwitchAddr = ScanBdParamAddr + 0x130;
        public const uint ColorMatrixLowCoefAddr = 0x02000220;
        public const uint ColorMatrixHighCoefAddr = 0x02000230;
        public const int ColorMatrixCoefOccupancy = 9;
        public const uint GammaTypeAddr = ScanBdParamAddr + 0x192;
        public const uint XBit1d8Addr = ScanBdParamAddr + 0x1D8;
        public const uint XBit1d9Addr = ScanBdParamAddr + 0x1D9;
        public const uint XBitSwitchAddr = ScanBdParamAddr + 0x1DA;
        public const uint GrayBitAddr = 0x02000240;
        public const uint GrayCoefficientENAddr = 0x02000241;
        public const uint SelfTestModeAddr = 0x02000250;
        /// <summary>Red, green, blue of the self-test colour.</summary>
        public const uint SelfTestRGBAddr = 0x02000251;
        public const uint ColorGamutTagAddr = ScanBdParamAddr + 0x1E7;
        /// <summary>Self-test gray level of red, green, blue: two bytes each, then the bits 16-23 of each.</summary>
        public const uint SelfTestGrayAddr = 0x02000258;
        public const uint SelfTest22BitGrayAddr = 0x0200025E;

        /// <summary>Writing here copies the card's working parameters (SDRAM) to its slave flash.</summary>
        public const uint SdramToFlashAddr = 0x02000201;
        /// <summary>The card's work state: 0 idle, anything else busy (recalculating, storing).</summary>
        public const uint ScannerWorkStateAddr = 0x02000202;
        /// <summary>Which block of the colour-management space the next read returns.</summary>
        public const uint ColorCoefReadSelectAddr = 0x02000203;
        /// <summary>The card's function list: one bit per ScannerFunctionListEnum member.</summary>
        public const uint ScannerFunctionListAddr = 0x02000210;
        public const int ScannerFunctionListOccupancy = 8;

        public const uint ExtendRedGammaTableAddr = 0x03000600;
        public const uint ExtendGreenGammaTableAddr = 0x03000800;
        public const uint ExtendBlueGammaTableAddr = 0x03000A00;

        public const uint Chip2200RegisterAddr = 0x04000000;
        public const int Chip2200RegisterOccupancy = 256;
        public const uint Chip5359RegisterAddr = 0x04100000;
        public const uint MultiChipRamBAddr = 0x04200000;
        public const uint LS99xxPmDataAddr = 0x04300000;
        public const int LS99xxPmDataOccupancy = 64;

        public const uint ColorManageCoefAddr = 0x12000000;
        public const int ColorManageCoefOccupancy = 256;
        public const uint GrayMagnitudesAddr = 0x12000200;
        public const int GrayMagnitudesOccupancy = 16;
        /// <summary>Fine-gray coefficients: 2048 bytes per colour (red, green, blue).</summary>
        public const uint GrayScaleCoefAddr = 0x13000000;
        public const int GrayScaleCoefOccupancy = 2048;
    }
}
