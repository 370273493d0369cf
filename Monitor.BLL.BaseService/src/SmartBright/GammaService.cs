/*
 * Builds a single gamma curve for all colour channels together, mapping inputs 0–255 onto outputs
 * 0–65535.
 */
using Nova.Control.GammaAdjust;

namespace Monitor.BLL.BaseService.SmartBright
{
    public class GammaService : IGammaService
    {
        /// <summary>
        /// The gamma argument is scaled down tenfold, so 22 becomes a gamma of 2.2.
        /// </summary>
        public int[] GetGamma(double gamma)
        {
            return GetGammaValue(0, 255, 0, 65535, gamma);
        }

        private int[] GetGammaValue(int startX, int endX, int startY, int endY, double gamma)
        {
            GammaAdjustControl con = new GammaAdjustControl()
            {
                X1 = startX,
                X2 = endX,
                Y1 = startY,
                Y2 = endY,
                GammaAll = gamma / 10.0,
                GammaAllEnabled = true,
                GammaBlueEnabled = false,
                GammaGreenEnabled = false,
                GammaRedEnabled = false,
            };
            return con.Yall;
        }
    }
}
