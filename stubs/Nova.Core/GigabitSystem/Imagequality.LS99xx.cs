// Stand-in for the maker's LS99xx driver-chip libraries (the PM data records in
// Nova.LCT.GigabitSystem.Common, the calculators in Nova.LCT.GigabitSystem.LS99xxCaculater).
//
// The chips keep their settings in a 64-byte PM block: 0..1 gamma start value, 2 gamma shift
// (low bits the chip ignores), 3..4 gamma top value, 5 maximum brightness in percent,
// 6 current gain, 7 zero-level voltage step; multi-byte values are little-endian. A zero block
// (never written) stands for the defaults: start 0, shift 0, top 65535, 100 %, gain 32, step 8.
using System;
using Nova.LCT.GigabitSystem.Common;

namespace Nova.LCT.GigabitSystem.Common
{
    [Serializable]
    public abstract class LS99xxDataBase : ICloneable
    {
        public const int PmDataLength = 64;

        public byte[] PmData { get; set; } = new byte[PmDataLength];
        public int GammaStartValue { get; set; }
        public int GammaShift { get; set; }
        public int GammaMaxValue { get; set; } = 65535;
        /// <summary>Maximum brightness in percent.</summary>
        public float MaxBrightness { get; set; } = 100f;
        public int CurrentGain { get; set; } = 32;
        public int ZeroLevelVoltageStep { get; set; } = 8;
        /// <summary>Voltage coefficient of every gray level, from Initailize / UpdateParamaters.</summary>
        public double[] LevelCoefficients { get; set; } = new double[256];
        /// <summary>The computed gamma table: 256 little-endian 16-bit entries (512 bytes).</summary>
        public byte[] GameTable { get; set; } = new byte[512];

        public object Clone()
        {
            var copy = (LS99xxDataBase)MemberwiseClone();
            copy.PmData = (byte[])PmData.Clone();
            copy.LevelCoefficients = (double[])LevelCoefficients.Clone();
            copy.GameTable = (byte[])GameTable.Clone();
            return copy;
        }

        public void CopyTo(LS99xxDataBase target)
        {
            if (target == null || ReferenceEquals(target, this))
                return;
            target.PmData = (byte[])PmData.Clone();
            target.GammaStartValue = GammaStartValue;
            target.GammaShift = GammaShift;
            target.GammaMaxValue = GammaMaxValue;
            target.MaxBrightness = MaxBrightness;
            target.CurrentGain = CurrentGain;
            target.ZeroLevelVoltageStep = ZeroLevelVoltageStep;
            target.LevelCoefficients = (double[])LevelCoefficients.Clone();
            target.GameTable = (byte[])GameTable.Clone();
        }
    }

    [Serializable]
    public class LS9926Data : LS99xxDataBase { }
    [Serializable]
    public class LS9929Data : LS99xxDataBase { }
    [Serializable]
    public class LS9930Data : LS99xxDataBase { }
    [Serializable]
    public class LS9935Data : LS99xxDataBase { }

    /// <summary>The calculation shared by the LS99xx calculators.</summary>
    public static class LS99xxCalculation
    {
        /// <summary>Reads the PM block into the record (defaults for a blank block).</summary>
        public static void ReadParameters(LS99xxDataBase data, DecodeType decodeType)
        {
            byte[] pm = data.PmData ?? new byte[LS99xxDataBase.PmDataLength];
            bool blank = true;
            for (int i = 0; i < Math.Min(8, pm.Length); i++)
                blank &= pm[i] == 0;
            if (blank || pm.Length < 8)
            {
                data.GammaStartValue = 0;
                data.GammaShift = 0;
                data.GammaMaxValue = 65535;
                data.MaxBrightness = 100f;
                data.CurrentGain = 32;
                data.ZeroLevelVoltageStep = 8;
            }
            else
            {
                data.GammaStartValue = pm[0] | (pm[1] << 8);
                data.GammaShift = Math.Min(8, (int)pm[2]);
                data.GammaMaxValue = pm[3] | (pm[4] << 8);
                data.MaxBrightness = Math.Min(100, (int)pm[5]);
                data.CurrentGain = pm[6];
                data.ZeroLevelVoltageStep = pm[7];
            }
            // Rows decoded by a 138 decoder need one extra voltage step to settle the row lines.
            if (decodeType == DecodeType.TYPE_138)
                data.ZeroLevelVoltageStep += 1;
        }

        /// <summary>The zero-level coefficient: the voltage step over the gain (0 when the gain is 0).</summary>
        public static void Initialize(LS99xxDataBase data)
        {
            data.LevelCoefficients[0] = data.CurrentGain == 0 ? 0 : (double)data.ZeroLevelVoltageStep / data.CurrentGain;
        }

        /// <summary>
        /// Coefficients of levels 1..255 rise linearly from the zero-level one to 1; without
        /// withZeroLevel the zero-level coefficient is taken as 0. The PM block is rewritten from
        /// the record so the two agree.
        /// </summary>
        public static void UpdateParameters(LS99xxDataBase data, bool withZeroLevel)
        {
            double zero = withZeroLevel ? data.LevelCoefficients[0] : 0;
            data.LevelCoefficients[0] = zero;
            for (int i = 1; i < data.LevelCoefficients.Length; i++)
                data.LevelCoefficients[i] = zero + (1 - zero) * i / (data.LevelCoefficients.Length - 1);
            byte[] pm = data.PmData ?? new byte[LS99xxDataBase.PmDataLength];
            pm[0] = (byte)data.GammaStartValue;
            pm[1] = (byte)(data.GammaStartValue >> 8);
            pm[2] = (byte)data.GammaShift;
            pm[3] = (byte)data.GammaMaxValue;
            pm[4] = (byte)(data.GammaMaxValue >> 8);
            pm[5] = (byte)data.MaxBrightness;
            pm[6] = (byte)data.CurrentGain;
            pm[7] = (byte)(data.ZeroLevelVoltageStep);
            data.PmData = pm;
        }

        /// <summary>
        /// entry(i) = start + (top - start) x (i / 255)^gamma, with the lowest shift bits cleared
        /// (the chip ignores them), limited to 16 bits; stored as 512 bytes in GameTable.
        /// </summary>
        public static void GetGammaTable(LS99xxDataBase data, float gamma, int startValue, int shift, int maxValue)
        {
            if (gamma <= 0)
                gamma = 1f;
            maxValue = Math.Max(startValue, Math.Min(65535, maxValue));
            var table = new byte[512];
            for (int i = 0; i < 256; i++)
            {
                int value = (int)Math.Round(startValue + (maxValue - startValue) * Math.Pow(i / 255.0, gamma));
                if (shift > 0)
                    value = (value >> shift) << shift;
                value = Math.Max(0, Math.Min(65535, value));
                table[2 * i] = (byte)value;
                table[2 * i + 1] = (byte)(value >> 8);
            }
            data.GameTable = table;
        }
    }
}

namespace Nova.LCT.GigabitSystem.LS9926Caculater
{
    public class LS9926SpecialParamterCaculate
    {
        public LS9926Data ls9926Data = new LS9926Data();

        public void ReadParamaters(bool fromHardware, DecodeType decodeType) { LS99xxCalculation.ReadParameters(ls9926Data, decodeType); }
        public void Initailize(bool fromHardware) { LS99xxCalculation.Initialize(ls9926Data); }
        public void UpdateParamaters(bool withZeroLevel) { LS99xxCalculation.UpdateParameters(ls9926Data, withZeroLevel); }
        public void GetGamaTable(float gamma, int startValue, int shift, int maxValue) { LS99xxCalculation.GetGammaTable(ls9926Data, gamma, startValue, shift, maxValue); }
    }
}

namespace Nova.LCT.GigabitSystem.LS9929Caculater
{
    public class LS9929SpecialParamterCaculate
    {
        public LS9929Data ls9929Data = new LS9929Data();

        public void ReadParamaters(bool fromHardware, DecodeType decodeType) { LS99xxCalculation.ReadParameters(ls9929Data, decodeType); }
        public void Initailize(bool fromHardware) { LS99xxCalculation.Initialize(ls9929Data); }
        public void UpdateParamaters(bool withZeroLevel) { LS99xxCalculation.UpdateParameters(ls9929Data, withZeroLevel); }
        public void GetGamaTable(float gamma, int startValue, int shift, int maxValue) { LS99xxCalculation.GetGammaTable(ls9929Data, gamma, startValue, shift, maxValue); }
    }
}

namespace Nova.LCT.GigabitSystem.LS9930Caculater
{
    public class LS9930SpecialParamterCaculate
    {
        public LS9930Data ls9930Data = new LS9930Data();

        public void ReadParamaters(bool fromHardware, DecodeType decodeType) { LS99xxCalculation.ReadParameters(ls9930Data, decodeType); }
        public void UpdateParamaters(bool withZeroLevel) { LS99xxCalculation.UpdateParameters(ls9930Data, withZeroLevel); }
        public void GetGamaTable(float gamma, int startValue, int shift, int maxValue) { LS99xxCalculation.GetGammaTable(ls9930Data, gamma, startValue, shift, maxValue); }
    }
}

namespace Nova.LCT.GigabitSystem.LS9935Caculater
{
    public class LS9935SpecialParamterCaculate
    {
        public LS9935Data ls9935Data = new LS9935Data();

        public void ReadParamaters(bool fromHardware, DecodeType decodeType) { LS99xxCalculation.ReadParameters(ls9935Data, decodeType); }
        public void UpdateParamaters(bool withZeroLevel) { LS99xxCalculation.UpdateParameters(ls9935Data, withZeroLevel); }
        public void GetGamaTable(float gamma, int startValue, int shift, int maxValue) { LS99xxCalculation.GetGammaTable(ls9935Data, gamma, startValue, shift, maxValue); }
    }
}
