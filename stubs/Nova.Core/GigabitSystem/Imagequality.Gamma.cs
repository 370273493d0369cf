// Stand-in for the maker's gamma and colour-management helpers (Nova.LCT.GigabitSystem.Files,
// Nova.LCT.GigabitSystem.Common): gamma curves and tables as the receiving cards take them, and
// the fixed-point numbers of the colour-management software space.
//
// A gamma table is 256 entries, each two bytes little-endian (512 bytes); 18-bit and deeper
// curves are split into a base table (bits 0-15) and an extended table (bits 16-31).
using System;
using System.IO;
using Nova.LCT.GigabitSystem.Common;

namespace Nova.LCT.GigabitSystem.Files
{
    public static partial class GammaFileCreator
    {
        public const int TableEntries = 256;
        /// <summary>Top value of an 18-bit curve (2^18 - 1).</summary>
        public const int Max18Bit = 262143;

        /// <summary>Writes the table's bytes to the file (replacing it unless overwrite is false and it exists).</summary>
        public static bool WriteGammaTable(string fileName, byte[] gammaTable, bool overwrite = true)
        {
            if (string.IsNullOrEmpty(fileName) || gammaTable == null)
                return false;
            if (!overwrite && File.Exists(fileName))
                return false;
            string dir = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllBytes(fileName, gammaTable);
            return true;
        }

        /// <summary>Computes the 16-bit table of a gamma value (1.0 is linear), writes it and returns it.</summary>
        public static bool WriteGammaTable(string fileName, double gamma, bool overwrite, out byte[] gammaTable)
        {
            int[] curve;
            CountGammaCurve(out curve, (float)gamma, 16, 1.0, false, false, LowGrayQueryMode.Local, GrayRealizeType.Normal, 65535, TableEntries);
            gammaTable = GammaTableInfo.GetGammaTableValue(curve);
            return WriteGammaTable(fileName, gammaTable, overwrite);
        }

        /// <summary>The standard 18-bit curve of a gamma value: 256 entries up to 262143.</summary>
        public static void CountGammaCurve(out int[] gammaTable, float gamma)
        {
            CountGammaCurve(out gammaTable, gamma, 18, 1.0, false, false, LowGrayQueryMode.Local, GrayRealizeType.Normal, Max18Bit, TableEntries);
        }

        public static void CountGammaCurve(out int[] gammaTable, double gamma)
        {
            CountGammaCurve(out gammaTable, (float)gamma);
        }

        /// <summary>
        /// entry(i) = maxValue x brightness x (i / (count - 1))^gamma, rounded, for count entries.
        /// grayDepth limits maxValue to 2^grayDepth - 1. isInverse mirrors the curve (for
        /// common-anode drivers); compensateLowGray keeps every lit level at least one step above
        /// the one before it, so the darkest levels do not merge. The values are whole PWM counts
        /// whatever the realisation.
        /// </summary>
        public static void CountGammaCurve(out int[] gammaTable, float gamma, int grayDepth, double brightness, bool isInverse,
            bool compensateLowGray, LowGrayQueryMode queryMode, GrayRealizeType realizeType, int maxValue, int count)
        {
            if (count < 2)
                count = TableEntries;
            if (gamma <= 0)
                gamma = 1f;
            if (grayDepth > 0 && grayDepth < 31)
                maxValue = Math.Min(maxValue, (1 << grayDepth) - 1);
            brightness = Math.Max(0, Math.Min(1, brightness));
            gammaTable = new int[count];
            for (int i = 0; i < count; i++)
            {
                double level = (double)i / (count - 1);
                int value = (int)Math.Round(maxValue * brightness * Math.Pow(level, gamma));
                gammaTable[i] = value;
            }
            if (compensateLowGray)
            {
                for (int i = 1; i < count; i++)
                {
                    if (gammaTable[i] <= gammaTable[i - 1] && gammaTable[i - 1] < maxValue)
                        gammaTable[i] = gammaTable[i - 1] + 1;
                }
            }
            if (isInverse)
                Array.Reverse(gammaTable);
        }

        /// <summary>
        /// The curve of the AM2053 / GS2053 ("IP core") family at the card's gamma value: an 18-bit
        /// curve when is18Bit, otherwise one at the card's gray depth. GammaCheckOut gives the
        /// linear curve used while measuring. False when no card properties are given.
        /// </summary>
        public static bool Generate2053GammaTable(ScanBoardProperty scanBoard, out int[] gammaTable, bool is18Bit,
            HDEnableMode mode = HDEnableMode.On)
        {
            gammaTable = null;
            if (scanBoard == null)
                return false;
            float gamma = mode == HDEnableMode.GammaCheckOut ? 1f : Math.Max(1, (int)scanBoard.GammaValue) / 10f;
            int depth = is18Bit ? 18 : Math.Max(9, Math.Min(16, (int)scanBoard.GrayDepth));
            // The 62-bit transfer mode of these chips drops the lowest bit of each entry.
            CountGammaCurve(out gammaTable, gamma, depth, 1.0, false, true, LowGrayQueryMode.Local, GrayRealizeType.PWM, (1 << depth) - 1, TableEntries);
            if (mode == HDEnableMode.MODE_62_BIT)
            {
                for (int i = 0; i < gammaTable.Length; i++)
                    gammaTable[i] &= ~1;
            }
            return true;
        }

        /// <summary>
        /// The curve of the AM2055 / SM1623x family: like the 2053 one, but the chip's gray depth
        /// is one bit finer in 18-bit mode only when the card has its 18-bit model switched on.
        /// </summary>
        public static bool Generate2055GammaTable(ScanBoardProperty scanBoard, out int[] gammaTable, bool is18Bit,
            HDEnableMode mode = HDEnableMode.On)
        {
            gammaTable = null;
            if (scanBoard == null)
                return false;
            float gamma = mode == HDEnableMode.GammaCheckOut ? 1f : Math.Max(1, (int)scanBoard.GammaValue) / 10f;
            int depth = is18Bit ? (scanBoard.Enable18BitModel ? 18 : 17) : Math.Max(9, Math.Min(16, (int)scanBoard.GrayDepth));
            CountGammaCurve(out gammaTable, gamma, depth, 1.0, false, true, LowGrayQueryMode.Local, GrayRealizeType.PWM, (1 << depth) - 1, TableEntries);
            return true;
        }
    }

    /// <summary>Packs a curve as the cards' table bytes.</summary>
    public static partial class GammaTableInfo
    {
        /// <summary>The low 16 bits of each entry, low byte first: 256 entries give 512 bytes.</summary>
        public static byte[] GetGammaTableValue(int[] gammaTable)
        {
            if (gammaTable == null)
                return new byte[0];
            var data = new byte[gammaTable.Length * 2];
            for (int i = 0; i < gammaTable.Length; i++)
            {
                data[2 * i] = (byte)gammaTable[i];
                data[2 * i + 1] = (byte)(gammaTable[i] >> 8);
            }
            return data;
        }

        /// <summary>Bits 16-31 of each entry, low byte first (the extended table).</summary>
        public static byte[] GetExtendGammaTableValue(int[] gammaTable)
        {
            if (gammaTable == null)
                return new byte[0];
            var data = new byte[gammaTable.Length * 2];
            for (int i = 0; i < gammaTable.Length; i++)
            {
                data[2 * i] = (byte)(gammaTable[i] >> 16);
                data[2 * i + 1] = (byte)(gammaTable[i] >> 24);
            }
            return data;
        }
    }
}

namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>
    /// Fractions in the colour-management software space: two bytes, low first, in 1/65536
    /// units, so 0.3127 is stored as 20493 (0x0D 0x50).
    /// </summary>
    public static partial class ColorManageConvert
    {
        public static double CovertToDouble(byte high, byte low)
        {
            return ((high << 8) | low) / 65536.0;
        }

        public static byte[] CovertDoubleToBtye(double value)
        {
            int units = (int)Math.Round(value * 65536.0);
            units = Math.Max(0, Math.Min(0xFFFF, units));
            return new[] { (byte)units, (byte)(units >> 8) };
        }
    }
}
