// Stand-in for the maker's register map (Nova.Equipment.Protocol.TGProtocol.AddressMapping): the
// program version registers the hardware version reader reads. A version record is 4 version
// bytes (major, minor, build, revision) followed by a 32-byte remark (UTF-8, NUL padded). A
// receiving card also holds the versions of the module (lamp board) MCUs behind it: a count
// register (buses, modules per bus) and the records, bus after bus.
namespace Nova.Equipment.Protocol.TGProtocol
{
    public static partial class AddressMapping
    {
        public const int VersionInfoOccupancy = 36;
        public const int VersionInfoRemarkOccupancy = 32;

        public const uint Sender_MCUVersionInfoAddr = 0x0100A000;
        public const uint Sender_FPGAVersionInfoAddr = 0x0100A040;

        public const uint Scanner_MCUVersionInfoAddr = 0x0200A000;
        public const uint Scanner_FPGAVersionInfoAddr = 0x0200A040;
        public const uint Scanner_ModuleMCUCountAddr = 0x0200A080;
        public const int Scanner_ModuleMCUCountOccupancy = 2;
        public const uint Scanner_ModuleMCUVersionInfoAddr = 0x0200B000;
    }
}
