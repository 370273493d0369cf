// Stand-in for the maker's common library (Nova.LCT.GigabitSystem.Common): constants, address
// records and helpers the project calls.
using System;

namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>Waits (ms) the code gives the server for each kind of request.</summary>
    public static class CommandTimeOut
    {
        public const int SENDER_SIMPLYCOMMAND_TIMEOUT = 1000;
        public const int SENDER_COMMONCOMMAND_TIMEOUT = 3000;
        public const int SENDER_SIMPLYFILE_TIMEOUT = 5000;
        public const int SENDER_SAVEPARAMS_TIMEOUT = 10000;
    }

    /// <summary>The sending card's own register blocks (high address half of a sending-card read).</summary>
    public enum UdpProtocolItemIndex : ushort
    {
        SENDER_PARAMETERS_INDEX = 0x0110,
        SENDER_LOADEDCARDNUM_INFO_INDEX = 0x0111,
        SENDER_SCANNERPOSITION_INDEX = 0x0120
    }

    /// <summary>The card a package goes to, as the packet's device type byte.</summary>
    public enum ProtocolCode : byte
    {
        UDP_CODE = 1
    }

    public enum ScreenPacketAddressType : byte
    {
        ADDRESSTYPE_SCAN = 0xFE
    }

    public enum UpgradeType : byte
    {
        UPGRADE_DONT = 0
    }

    public enum OperationResults : ushort
    {
        SUCCESS = 0
    }

    public enum DeviceTypes : byte
    {
        None = 0,
        ScanBd = 1
    }

    /// <summary>One receiving card (or, with 0xFFFF, every card) behind a sending card port.</summary>
    public partial class ScannerAddr
    {
        public string PortName { get; set; }
        public byte SenderIndex { get; set; }
        public byte PortIndex { get; set; }
        public ushort ScanIndex { get; set; }

        public ScannerAddr(string portName, byte senderIndex, byte portIndex, ushort scanIndex)
        {
            PortName = portName;
            SenderIndex = senderIndex;
            PortIndex = portIndex;
            ScanIndex = scanIndex;
        }
    }

    public static partial class CustomTransform
    {
        /// <summary>Packs 0-99 as BCD: 45 gives 0x45.</summary>
        public static byte INT2BCD(int value)
        {
            return (byte)(((value / 10) << 4) | (value % 10));
        }

        public static int BCD2INT(byte value)
        {
            return (value >> 4) * 10 + (value & 0x0F);
        }

        /// <summary>CRC-16 (polynomial 0x1021) over length bytes from offset, starting from init.</summary>
        public static ushort CaculateCRC(byte[] data, int offset, int length, ushort init)
        {
            ushort crc = init;
            for (int i = offset; i < offset + length; i++)
            {
                crc ^= (ushort)(data[i] << 8);
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }
    }

    /// <summary>One combo-box entry: the text shown and the value it stands for.</summary>
    public class ComboBoxDataSet
    {
        public string Text { get; set; }
        public object Value { get; set; }

        public ComboBoxDataSet(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
