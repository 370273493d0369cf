// Stand-in for the maker's common library (Nova.LCT.GigabitSystem.Common): what the image-quality
// engine (ImagequalityEngine) needs of the receiving-card record (Properties.cs) besides what it
// has, and the record of a card's state when correction starts.
//
// A receiving card's parameters travel as one 512-byte image (AddressMapping.ScanBdParamAddr).
// Bytes 0..32 are laid out as ScanBoardProperty.ToParameterBytes gives them; the engine adds:
//   0x60..0x62 GCLK P/M/N, 0x63..0x64 GCLK rate of the 2055 family (1/100 MHz), 0x65..0x66 GCLK
//   number, 0x67..0x68 DCLK number, 0x69..0x6E red/green/blue gain, 0x6F IC count, 0x70 row change
//   point, 0x71 DCLK unit cycle, 0x130 colour-matrix switch (4 or 20: on), 0x192 gamma type
//   (0x50 | mode), 0x1D8 xbit byte "1d8", 0x1D9 (473) gray depth for the card (bits 0-6) with the
//   high-valid flag (bit 7; GetGrayBit, also sent with the parameters), 0x1DA xbit switch, 0x1E7
//   (487) colour-gamut tag.
// Multi-byte values are little-endian.
using System;
using System.Xml.Serialization;

namespace Nova.LCT.GigabitSystem.Common
{
    public partial class ScanBoardProperty
    {
        public const int ParameterLength = 512;

        // Offsets of the image's head as ToParameterBytes lays it out.
        public const int OffsetBrightness = 1;
        public const int OffsetRedBrightness = 2;
        public const int OffsetGreenBrightness = 3;
        public const int OffsetBlueBrightness = 4;
        public const int OffsetGamma = 0;
        public const int OffsetChipType = 8;

        public const int OffsetGclkFreqP = 0x60;
        public const int OffsetGclkFreqM = 0x61;
        public const int OffsetGclkFreqN = 0x62;
        public const int OffsetGclkRate2055 = 0x63;
        public const int OffsetGclkNum = 0x65;
        public const int OffsetDclkNum = 0x67;
        public const int OffsetRedGain = 0x69;
        public const int OffsetGreenGain = 0x6B;
        public const int OffsetBlueGain = 0x6D;
        public const int OffsetICNumber = 0x6F;
        public const int OffsetRowChangePoint = 0x70;
        public const int OffsetDclkUnitCycle = 0x71;
        public const int OffsetColorMatrixSwitch = 0x130;
        public const int OffsetGammaType = 0x192;
        public const int OffsetXBit1d8 = 0x1D8;
        public const int OffsetCardGrayDepth = 0x1D9;
        public const int OffsetXBitSwitch = 0x1DA;
        public const int OffsetColorGamutTag = 0x1E7;

        private byte[] _parameterImage = new byte[ParameterLength];

        /// <summary>Bit 7 of the card's gray-depth byte (473): outputs are active high.</summary>
        public bool HighValid { get; set; }
        public int GclkFreqP { get; set; } = 1;
        public int GclkFreqM { get; set; } = 1;
        public int GclkFreqN { get; set; } = 1;
        /// <summary>GCLK frequency (MHz) worked out for the ICND2055 / ICN2065 families.</summary>
        public float GCLKRate2055 { get; set; }
        public int GclkNumFor2055 { get; set; }
        public int DclkNumFor2055 { get; set; }
        public ushort RedGain { get; set; }
        public ushort GreenGain { get; set; }
        public ushort BlueGain { get; set; }
        /// <summary>Driver ICs per data group.</summary>
        public int ICNumber { get; set; } = 1;

        public LS9926Data LS9926Data { get; set; }
        public LS9929Data LS9929Data { get; set; }
        public LS9930Data LS9930Data { get; set; }
        public LS9935Data LS9935Data { get; set; }

        /// <summary>The largest gray level the card outputs: 2^GrayDepth - 1 (65535 while the depth is unknown).</summary>
        public int MaxGammaValue
        {
            get
            {
                int depth = GrayDepth & 0x7F;
                if (depth <= 0 || depth > 30)
                    depth = 16;
                return (1 << depth) - 1;
            }
        }

        /// <summary>
        /// The card's gray-depth byte ("1d9") for a chip and a wanted depth: the depth limited to
        /// what the card's parameter holds (9 to 16 bits; 0 and deeper xbit depths give 16), with
        /// the high-valid flag in bit 7.
        /// </summary>
        public int GetGrayBit(ChipType chipType, byte grayDepth)
        {
            int depth = grayDepth & 0x7F;
            if (depth == 0 || depth > 16)
                depth = 16;
            if (depth < 9)
                depth = 9;
            return depth | (HighValid ? 0x80 : 0);
        }

        /// <summary>Reads the properties from a parameter image (at least 488 bytes; false and unchanged for a shorter one).</summary>
        public bool FromArray(byte[] data)
        {
            if (data == null || data.Length <= OffsetColorGamutTag)
                return false;
            _parameterImage = new byte[Math.Max(ParameterLength, data.Length)];
            Array.Copy(data, _parameterImage, data.Length);
            FromParameterBytes(data);
            GclkFreqP = data[OffsetGclkFreqP];
            GclkFreqM = data[OffsetGclkFreqM];
            GclkFreqN = data[OffsetGclkFreqN];
            GCLKRate2055 = U16(data, OffsetGclkRate2055) / 100f;
            GclkNumFor2055 = U16(data, OffsetGclkNum);
            DclkNumFor2055 = U16(data, OffsetDclkNum);
            RedGain = (ushort)U16(data, OffsetRedGain);
            GreenGain = (ushort)U16(data, OffsetGreenGain);
            BlueGain = (ushort)U16(data, OffsetBlueGain);
            ICNumber = data[OffsetICNumber];
            RowChangePoint = data[OffsetRowChangePoint];
            DclkUnitCycle = data[OffsetDclkUnitCycle];
            HighValid = (data[OffsetCardGrayDepth] & 0x80) != 0;
            return true;
        }

        /// <summary>
        /// The parameter image: the bytes last read with FromArray (so what this record does not
        /// model is kept), overwritten with the current property values.
        /// </summary>
        public byte[] ToArray()
        {
            byte[] data = (byte[])(_parameterImage ?? new byte[ParameterLength]).Clone();
            byte[] head = ToParameterBytes();
            Array.Copy(head, data, Math.Min(head.Length, data.Length));
            data[OffsetGclkFreqP] = (byte)GclkFreqP;
            data[OffsetGclkFreqM] = (byte)GclkFreqM;
            data[OffsetGclkFreqN] = (byte)GclkFreqN;
            Put16(data, OffsetGclkRate2055, (int)Math.Round(GCLKRate2055 * 100));
            Put16(data, OffsetGclkNum, GclkNumFor2055);
            Put16(data, OffsetDclkNum, DclkNumFor2055);
            Put16(data, OffsetRedGain, RedGain);
            Put16(data, OffsetGreenGain, GreenGain);
            Put16(data, OffsetBlueGain, BlueGain);
            data[OffsetICNumber] = (byte)ICNumber;
            data[OffsetRowChangePoint] = RowChangePoint;
            data[OffsetDclkUnitCycle] = DclkUnitCycle;
            data[OffsetCardGrayDepth] = (byte)((data[OffsetCardGrayDepth] & 0x7F) | (HighValid ? 0x80 : 0));
            return data;
        }

        private static int U16(byte[] data, int offset)
        {
            return data[offset] | (data[offset + 1] << 8);
        }

        private static void Put16(byte[] data, int offset, int value)
        {
            data[offset] = (byte)value;
            data[offset + 1] = (byte)(value >> 8);
        }
    }

    /// <summary>What the server reads of a card when correction starts: its parameters and gamma tables.</summary>
    public partial class CorrectionEnterParam
    {
        /// <summary>The 512-byte parameter image (see ScanBoardProperty).</summary>
        public byte[] RecvCardParam { get; set; }
        /// <summary>Gamma tables, 256 little-endian 16-bit entries each; the extended ones hold bits 16-31.</summary>
        public byte[] Red8BitGamma { get; set; }
        public byte[] Green8BitGamma { get; set; }
        public byte[] Blue8BitGamma { get; set; }
        public byte[] ExtendRed8BitGamma { get; set; }
        public byte[] ExtendGreen8BitGamma { get; set; }
        public byte[] ExtendBlue8BitGamma { get; set; }
        /// <summary>PM register data of LS99xx driver chips (empty for other chips).</summary>
        public byte[] LS99XXChipPmData { get; set; }
        public HDEnableMode HDEnableMode { get; set; }
        public byte GlobalBrightness { get; set; }
    }
}
