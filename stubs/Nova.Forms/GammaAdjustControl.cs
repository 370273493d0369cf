// Stand-in for the maker's gamma adjust control (Nova.Control.GammaAdjust): the curve it draws
// from (X1, Y1) to (X2, Y2) for a gamma value, one output per input step. Only the overall curve
// (GammaAll) is kept; the per-colour curves are not rebuilt.
using System;

namespace Nova.Control.GammaAdjust
{
    public partial class GammaAdjustControl
    {
        public int X1 { get; set; }
        public int X2 { get; set; }
        public int Y1 { get; set; }
        public int Y2 { get; set; }
        public double GammaAll { get; set; }
        public bool GammaAllEnabled { get; set; }
        public bool GammaRedEnabled { get; set; }
        public bool GammaGreenEnabled { get; set; }
        public bool GammaBlueEnabled { get; set; }

        /// <summary>
        /// y(x) = Y1 + (Y2 - Y1) x ((x - X1) / (X2 - X1))^GammaAll, rounded, for x from X1 to X2;
        /// a straight line while GammaAll is off.
        /// </summary>
        public int[] Yall
        {
            get
            {
                int count = Math.Abs(X2 - X1) + 1;
                double gamma = GammaAllEnabled ? GammaAll : 1.0;
                var curve = new int[count];
                for (int i = 0; i < count; i++)
                {
                    double x = count == 1 ? 1.0 : (double)i / (count - 1);
                    curve[i] = (int)Math.Round(Y1 + (Y2 - Y1) * Math.Pow(x, gamma));
                }
                return curve;
            }
        }
    }
}
