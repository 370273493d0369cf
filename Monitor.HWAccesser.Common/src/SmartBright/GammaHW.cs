/*
 * Groups the gamma value block with one or three gamma tables (R, G, B) so they can be read,
 * written and parsed as one unit. The GammaPart chosen at construction decides which table fields
 * exist and how many entries each list holds: two for a single color, four for RGB. GetReadData,
 * GetWriteData and FromArray share one order, value block first and then the tables as R, G, B, so
 * position i in the read list pairs with data[i] in FromArray.
 */
using System.Collections.Generic;

namespace Monitor.HWAccesser.Common.SmartBright
{
    public class GammaHW : ICombinedHWInteract
    {
        public GammaMode GammaMode;

        public GammaPart GammaPart;

        public GammaValueHW GammaValueHW;

        /// <summary>
        /// Table fields not chosen by the GammaPart stay null; each switch below touches only the
        /// tables its case created in the constructor.
        /// </summary>
        public GammaTableHW R_GammaTableHW;

        public GammaTableHW G_GammaTableHW;

        public GammaTableHW B_GammaTableHW;

        public GammaHW(GammaMode gammaMode, GammaPart gammaPart)
        {
            this.GammaPart = gammaPart;

            this.GammaMode = gammaMode;

            this.GammaValueHW = new GammaValueHW(gammaMode);

            switch (gammaPart)
            {
                case GammaPart.G:
                    this.G_GammaTableHW = new GammaTableHW(gammaMode, gammaPart);
                    break;

                case GammaPart.B:
                    this.B_GammaTableHW = new GammaTableHW(gammaMode, gammaPart);
                    break;

                // Any part without its own case, R included, builds only the red table but passes
                // the original part on; GammaTableHW still picks the red addresses, because its
                // lookup falls back to red for any part that is not B or G.
                case GammaPart.R:
                default:
                    this.R_GammaTableHW = new GammaTableHW(gammaMode, gammaPart);
                    break;

                // RGB creates all three tables, each with its own part, so each uses its own
                // address.
                case GammaPart.RGB:
                    this.G_GammaTableHW = new GammaTableHW(gammaMode, GammaPart.G);
                    this.B_GammaTableHW = new GammaTableHW(gammaMode, GammaPart.B);
                    this.R_GammaTableHW = new GammaTableHW(gammaMode, GammaPart.R);
                    break;
            }
        }

        public List<HWReadDate> GetReadData()
        {
            List<HWReadDate> hWReadDates = new List<HWReadDate>();

            GammaPart gamma = this.GammaPart;

            // The value block is always first, so FromArray can take it from data[0].
            hWReadDates.Add(this.GammaValueHW.GetReadData());

            switch (gamma)
            {
                case GammaPart.G:
                    hWReadDates.Add(this.G_GammaTableHW.GetReadData());
                    break;

                case GammaPart.B:
                    hWReadDates.Add(this.B_GammaTableHW.GetReadData());
                    break;

                // RGB adds three table reads after the value block, giving the four entries
                // FromArray checks for.
                case GammaPart.RGB:
                    hWReadDates.Add(this.R_GammaTableHW.GetReadData());
                    hWReadDates.Add(this.G_GammaTableHW.GetReadData());
                    hWReadDates.Add(this.B_GammaTableHW.GetReadData());
                    break;

                case GammaPart.R:
                default:
                    hWReadDates.Add(this.R_GammaTableHW.GetReadData());
                    break;
            }

            return hWReadDates;
        }

        public List<HWWriteDate> GetWriteData()
        {
            List<HWWriteDate> hWwriteData = new List<HWWriteDate>();

            GammaPart gamma = this.GammaPart;

            // Each table's GetWriteData packs its GammeTable, which the constructor here leaves
            // null, so the tables must be filled by FromArray or set directly before writing.
            hWwriteData.Add(this.GammaValueHW.GetWriteData());

            switch (gamma)
            {
                case GammaPart.G:
                    hWwriteData.Add(this.G_GammaTableHW.GetWriteData());
                    break;

                case GammaPart.B:
                    hWwriteData.Add(this.B_GammaTableHW.GetWriteData());
                    break;

                case GammaPart.RGB:
                    hWwriteData.Add(this.R_GammaTableHW.GetWriteData());
                    hWwriteData.Add(this.G_GammaTableHW.GetWriteData());
                    hWwriteData.Add(this.B_GammaTableHW.GetWriteData());
                    break;

                case GammaPart.R:
                default:
                    hWwriteData.Add(this.R_GammaTableHW.GetWriteData());
                    break;
            }
            return hWwriteData;
        }

        public bool FromArray(List<byte[]> data)
        {
            if (data == null || data.Count==0)
            {
                return false;
            }

            GammaPart gammaPart = this.GammaPart;

            // Example: with GammaPart.RGB a three-element list is rejected; with GammaPart.G the
            // list must hold exactly two arrays.
            if (gammaPart == GammaPart.RGB)
            {
                if (data.Count != 4)
                {
                    return false;
                }
            }
            else if (data.Count != 2)
            {
                return false;
            }

            this.GammaValueHW.FromArray(data[0]);

            switch (gammaPart)
            {
                case GammaPart.G:
                    if (!this.G_GammaTableHW.FromArray(data[1]))
                    {
                        return false;
                    }
                    break;

                case GammaPart.B:
                    if (!this.B_GammaTableHW.FromArray(data[1]))
                    {
                        return false;
                    }
                    break;

                case GammaPart.RGB:
                    // The || chain stops at the first table that rejects its array, so earlier
                    // tables may already hold new data when false is returned.
                    if (!this.R_GammaTableHW.FromArray(data[1]) || !this.G_GammaTableHW.FromArray(data[2]) || !this.B_GammaTableHW.FromArray(data[3]))
                    {
                        return false;
                    }
                    break;

                case GammaPart.R:
                default:
                    if (!this.R_GammaTableHW.FromArray(data[1]))
                    {
                        return false;
                    }
                    break;
            }
            return true;
        }
    }
}
