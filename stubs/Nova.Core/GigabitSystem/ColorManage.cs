// Stand-in for the maker's colour-management (NICC) pieces the colour-message library
// (ColorMessageCommon) uses: the file of target-gamut conversion matrices and screen values
// (ColorManageConfig, read by ColorManageConfigHelper), the gamut a frame is shown in
// (FrameColorType) and the matrix coefficients' byte form
// (ColorManageConvert.ConvertComplementCode).
using System;
using System.IO;
using System.Xml.Serialization;
using Nova.Correct.Calculation;

namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>The colour gamut the receiving cards convert each frame to; CLOSE (0) is no conversion.</summary>
    public enum FrameColorType : byte
    {
        CLOSE = 0,
        BT709 = 1,
        BT2020 = 2,
        DCIP3 = 3,
        CUSTOM = 4
    }

    /// <summary>What a parameter store to flash saves (mode 0 is the parameter image).</summary>
    public enum WriteParamType
    {
        WriteColorInfoData = 1
    }

    public static partial class ColorManageConvert
    {
        /// <summary>
        /// The matrix coefficients (1.0 is unity) as the card takes them: each a 16-bit two's
        /// complement number in units of 1/10000 (ColorGamutICC.CoefScale), low byte first.
        /// </summary>
        public static byte[] ConvertComplementCode(double[] coef)
        {
            byte[] data = new byte[coef.Length * 2];
            for (int i = 0; i < coef.Length; i++)
            {
                short value = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, Math.Round(coef[i] * ColorGamutICC.CoefScale)));
                data[2 * i] = (byte)value;
                data[2 * i + 1] = (byte)(value >> 8);
            }
            return data;
        }
    }
}

namespace Nova.LCT.GigabitSystem.SupperDisplayConstruct
{
    /// <summary>A colour-management file: the conversion to each target gamut and the screen's values.</summary>
    public class ColorManageConfig
    {
        public TargetLEDColorGamnut TargetLEDColorGamnut { get; set; }
        public ColorScreenInfo ColorScreenInfo { get; set; }
    }

    /// <summary>The conversions to the four target gamuts; a gamut left out is not offered.</summary>
    public class TargetLEDColorGamnut
    {
        public ColorGamutConfig BT709Config { get; set; }
        public ColorGamutConfig BT2020Config { get; set; }
        public ColorGamutConfig DPIP3Config { get; set; }
        public ColorGamutConfig UserDefinedConfig { get; set; }
    }

    public class ColorGamutConfig
    {
        /// <summary>The conversion matrix, row by row.</summary>
        public ColorGamutCoef Standard { get; set; }
        /// <summary>How much of the target gamut the LEDs cover (0..1).</summary>
        public double SourceGamutCover { get; set; }
    }

    public class ColorGamutCoef
    {
        public double[] Coef { get; set; }
    }

    /// <summary>The screen's measured brightness and gains the file was made for.</summary>
    public class ColorScreenInfo
    {
        public int Lum { get; set; }
        public int RLum { get; set; }
        public int GLum { get; set; }
        public int BLum { get; set; }
        public int RGain { get; set; }
        public int GGain { get; set; }
        public int BGain { get; set; }
    }

    /// <summary>A chromaticity point of a custom gamut; ColorMessageCommon only names it in a reply and leaves it unset.</summary>
    public class ColorPoint
    {
    }

    public static class ColorManageConfigHelper
    {
        /// <summary>Reads a colour-management file (XML); null when it cannot be read.</summary>
        public static ColorManageConfig GetColorManageConfig(string fileName)
        {
            try
            {
                using (FileStream stream = File.OpenRead(fileName))
                {
                    return (ColorManageConfig)new XmlSerializer(typeof(ColorManageConfig)).Deserialize(stream);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
