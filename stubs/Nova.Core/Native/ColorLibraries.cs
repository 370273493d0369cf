// Managed stand-ins for the maker's native colour libraries, which exist only as Windows DLLs:
// ColorTemper.dll (correlated colour temperature <-> CIE xy), ColorGamutICC.dll (the 3x3 matrix
// that makes an LED's primaries show a target gamut) and IcnGamma.dll (the gamma-1.0 table of
// ICN "IP core" driver chips). Same entry points, same conventions (return 0 on success).
using System;

namespace Nova.Correct.Calculation
{
    public static class ColorTemper
    {
        /// <summary>
        /// Correlated colour temperature of a chromaticity by McCamy's formula
        /// (n = (x - 0.3320) / (0.1858 - y), Tc = 449n^3 + 3525n^2 + 6823.3n + 5520.33); D65
        /// (0.3127, 0.3290) gives about 6505 K. Returns 0, or -1 (Tc 0) for a point the formula
        /// cannot take (y = 0.1858).
        /// </summary>
        public static double GetColorTemperatureFromXY(double x, double y, out double tc)
        {
            double d = 0.1858 - y;
            if (Math.Abs(d) < 1e-9)
            {
                tc = 0;
                return -1;
            }
            double n = (x - 0.3320) / d;
            tc = 449 * n * n * n + 3525 * n * n + 6823.3 * n + 5520.33;
            return 0;
        }

        /// <summary>
        /// Chromaticity of a colour temperature: the Planckian locus below 4000 K (Kim et al.
        /// cubic fit from 1667 K) and the CIE daylight locus from 4000 K to 25000 K, so 6504 K gives
        /// D65 (0.3127, 0.3291). Returns 0, or -1 outside 1667..25000 K (the nearest end is given).
        /// </summary>
        public static double GetXYFromTemperature(double tc, out double x, out double y)
        {
            double result = tc < 1667 || tc > 25000 ? -1 : 0;
            double t = Math.Max(1667, Math.Min(25000, tc));
            if (t < 4000)
            {
                x = -0.2661239e9 / (t * t * t) - 0.2343589e6 / (t * t) + 0.8776956e3 / t + 0.179910;
                y = t <= 2222
                    ? -1.1063814 * x * x * x - 1.34811020 * x * x + 2.18555832 * x - 0.20219683
                    : -0.9549476 * x * x * x - 1.37418593 * x * x + 2.09137015 * x - 0.16748867;
            }
            else
            {
                x = t <= 7000
                    ? -4.6070e9 / (t * t * t) + 2.9678e6 / (t * t) + 0.09911e3 / t + 0.244063
                    : -2.0064e9 / (t * t * t) + 1.9018e6 / (t * t) + 0.24748e3 / t + 0.237040;
                y = -3.000 * x * x + 2.870 * x - 0.275;
            }
            return result;
        }
    }

    public static class ColorGamutICC
    {
        /// <summary>Scale of the matrix coefficients: 10000 is 1.0.</summary>
        public const double CoefScale = 10000.0;

        /// <summary>
        /// The matrix that turns target-gamut RGB into LED drive RGB. Each gamut's RGB-to-XYZ
        /// matrix is built from its primaries (x, y) and its white point (white Y = 1), the LED one
        /// is inverted and multiplied with the target one, and the result scaled down so no LED
        /// channel is driven past full; whiteLumRatio is that scale (the share of the LED white's
        /// luminance the target white keeps). coef receives the nine coefficients row by row (red,
        /// green, blue output) in units of 1/10000. Returns 0, or -1 for degenerate gamuts.
        /// </summary>
        public static double ICCMatrixCoef(short[] coef, out double whiteLumRatio,
            double[] targetPrimaries, double[] ledPrimaries, double targetWhiteX, double targetWhiteY, double ledWhiteX, double ledWhiteY)
        {
            whiteLumRatio = 0;
            double[,] target = RgbToXyz(targetPrimaries, targetWhiteX, targetWhiteY);
            double[,] led = RgbToXyz(ledPrimaries, ledWhiteX, ledWhiteY);
            double[,] ledInverse = target == null || led == null ? null : Invert(led);
            if (ledInverse == null || coef == null || coef.Length < 9)
                return -1;
            double[,] m = Multiply(ledInverse, target);
            double maxRow = 0;
            for (int r = 0; r < 3; r++)
                maxRow = Math.Max(maxRow, m[r, 0] + m[r, 1] + m[r, 2]);
            if (maxRow <= 0)
                return -1;
            double scale = Math.Min(1.0, 1.0 / maxRow);
            whiteLumRatio = scale;
            for (int r = 0; r < 3; r++)
            {
                for (int c = 0; c < 3; c++)
                {
                    double v = Math.Round(m[r, c] * scale * CoefScale);
                    coef[r * 3 + c] = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, v));
                }
            }
            return 0;
        }

        /// <summary>Columns are the primaries' XYZ, scaled so R + G + B gives the white (Y = 1).</summary>
        private static double[,] RgbToXyz(double[] p, double wx, double wy)
        {
            if (p == null || p.Length < 6 || wy <= 0)
                return null;
            var m = new double[3, 3];
            for (int c = 0; c < 3; c++)
            {
                double x = p[2 * c], y = p[2 * c + 1];
                if (y <= 0)
                    return null;
                m[0, c] = x / y;
                m[1, c] = 1;
                m[2, c] = (1 - x - y) / y;
            }
            double[,] inverse = Invert(m);
            if (inverse == null)
                return null;
            double[] white = { wx / wy, 1, (1 - wx - wy) / wy };
            for (int c = 0; c < 3; c++)
            {
                double s = inverse[c, 0] * white[0] + inverse[c, 1] * white[1] + inverse[c, 2] * white[2];
                for (int r = 0; r < 3; r++)
                    m[r, c] *= s;
            }
            return m;
        }

        private static double[,] Multiply(double[,] a, double[,] b)
        {
            var m = new double[3, 3];
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                    m[r, c] = a[r, 0] * b[0, c] + a[r, 1] * b[1, c] + a[r, 2] * b[2, c];
            return m;
        }

        private static double[,] Invert(double[,] m)
        {
            double det = m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1])
                       - m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0])
                       + m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);
            if (Math.Abs(det) < 1e-12)
                return null;
            var inv = new double[3, 3];
            inv[0, 0] = (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1]) / det;
            inv[0, 1] = (m[0, 2] * m[2, 1] - m[0, 1] * m[2, 2]) / det;
            inv[0, 2] = (m[0, 1] * m[1, 2] - m[0, 2] * m[1, 1]) / det;
            inv[1, 0] = (m[1, 2] * m[2, 0] - m[1, 0] * m[2, 2]) / det;
            inv[1, 1] = (m[0, 0] * m[2, 2] - m[0, 2] * m[2, 0]) / det;
            inv[1, 2] = (m[0, 2] * m[1, 0] - m[0, 0] * m[1, 2]) / det;
            inv[2, 0] = (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]) / det;
            inv[2, 1] = (m[0, 1] * m[2, 0] - m[0, 0] * m[2, 1]) / det;
            inv[2, 2] = (m[0, 0] * m[1, 1] - m[0, 1] * m[1, 0]) / det;
            return inv;
        }
    }

    public static class IcnGamma
    {
        public const int TableEntries = 256;
        /// <summary>Gray clocks the chip's PWM engine has per refresh.</summary>
        public const int ClocksPerRefresh = 16;

        /// <summary>
        /// The linear (gamma 1.0) table of an ICN "IP core" chip: 256 entries rising evenly from 0
        /// to the largest count the chip shows at this refresh number (16 clocks per refresh, at
        /// most 65535). Returns 0, or -1 (output untouched) for a refresh number below 1 or too few
        /// output entries.
        /// </summary>
        public static int CalibrationGamma(int[] output, int refreshNumber)
        {
            if (output == null || output.Length < TableEntries || refreshNumber < 1)
                return -1;
            long top = Math.Min(65535L, (long)refreshNumber * ClocksPerRefresh);
            for (int i = 0; i < TableEntries; i++)
                output[i] = (int)Math.Round(top * i / (double)(TableEntries - 1));
            return 0;
        }
    }
}
