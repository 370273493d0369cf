// Stand-in for the maker's register map (Nova.Equipment.Protocol.TGProtocol.AddressMapping): the
// 32-bit addresses (upper half: region, lower half: offset) and byte lengths of the registers the
// project reads and writes. Receiving-card parameters live in region 0x0200, sending-card ones in
// region 0x0100, gamma tables in regions 0x0300 (receiving card) and 0x0500 (sending card).
namespace Nova.Equipment.Protocol.TGProtocol
{
    public static partial class AddressMapping
    {
        /// <summary>The receiving card's 512-byte parameter block (see ScanBoardProperty.ToParameterBytes).</summary>
        public const uint Scanner_ParameterAddr = 0x02000000;
        public const int Scanner_ParameterOccupancy = 512;
        /// <summary>Writing 1 stores the receiving card's parameters to its flash.</summary>
        public const uint Scanner_SaveToFlashAddr = 0x01000012;
        public const uint GlobalBrightnessAddr = 0x02000001;
        public const int GlobalBrightnessOccupancy = 1;
        public const uint RGBBrightnessAddr = 0x02000002;
        public const int RGBBrightnessOccupancy = 4;
        public const uint GammaAddr = 0x02000000;

        public const uint RedGammaTableAddr = 0x03000000;
        public const uint GreenGammaTableAddr = 0x03000200;
        public const uint BlueGammaTableAddr = 0x03000400;
        public const int RedGammaTableOccupancy = 512;
        public const int GreenGammaTableOccupancy = 512;
        public const int BlueGammaTableOccupancy = 512;

        /// <summary>Sending card: model id (2 bytes) and company id (2 bytes), little-endian.</summary>
        public const uint Sender_InherentInfoAddr = 0x01000000;
        public const int Sender_InherentInfoOccupancy = 4;
        /// <summary>Sending card: audio control, DVI input, HD mode.</summary>
        public const uint Sender_HDMISettingAddr = 0x01000010;
        public const int Sender_HDMISettingOccupancy = 3;
        public const uint Sender_10bitGammaValueAddr = 0x01000020;
        public const uint Sender_12bitGammaValueAddr = 0x01000021;
        public const uint Sender_EnableProgramBrightAddr = 0x01000030;
        /// <summary>Sending card: width and height of the video source (2 bytes each).</summary>
        public const uint Sender_VideoSourceSizeAddr = 0x01000040;
        /// <summary>Sending card: the hardware backup pairs (count, then 4 bytes a pair).</summary>
        public const uint Sender_ReduConfigAddr = 0x01000100;
        /// <summary>Sending-card software space blocks (4-byte length, then the bytes).</summary>
        public const uint Sender_ScreenConfigSpaceAddr = 0x07000000;
        public const uint Sender_ReduInfoSpaceAddr = 0x07010000;
        public const uint Sender_ModulationSpaceAddr = 0x07020000;
        public const uint Sender_UserSoftSpaceAddr = 0x07030000;
        public const uint Sender_RedGammaTableAddr = 0x05000000;
        public const uint Sender_GreenGammaTableAddr = 0x05002000;
        public const uint Sender_BlueGammaTableAddr = 0x05004000;
        public const uint Sender_Red10GammaTableAddr = 0x05006000;
        public const uint Sender_Green10GammaTableAddr = 0x05008000;
        public const uint Sender_Blue10GammaTableAddr = 0x0500A000;
        public const int Sender_RedGammaTableOccupancy = 8192;
        public const int Sender_GreenGammaTableOccupancy = 8192;
        public const int Sender_BlueGammaTableOccupancy = 8192;
    }
}
