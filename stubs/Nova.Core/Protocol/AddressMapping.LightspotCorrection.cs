// Stand-in for the maker's register map (Nova.Equipment.Protocol.TGProtocol.AddressMapping): the
// registers the lightspot correction tool uses besides those already mapped. A receiving card's
// brightness correction coefficients are 9 little-endian 16-bit values per pixel (the 3x3 colour
// matrix), row after row over the card's region, in region 0x0600.
namespace Nova.Equipment.Protocol.TGProtocol
{
    public static partial class AddressMapping
    {
        /// <summary>Bytes of the first package of the parameter image (Scanner_ParameterAddr).</summary>
        public const int OnePackageSBParametersOccupancy = 256;

        /// <summary>Writing stores the receiving card's coefficients in its SPI flash.</summary>
        public const uint Scanner_CoefficientStore2SpiFlashAddr = 0x0200C001;

        public const uint Scanner_BrightnessCoefAddr = 0x06000000;
        public const int CoefCountPerPixel = 9;

        public const uint Sender_HDEnableAddr = 0x0100C000;
        public const int Sender_HDEnableOccupancy = 1;
    }
}
