/*
 * Describes spot check results for a screen as a tree: the screen holds scan board entries, each
 * board holds a count and per-module error records, and each module maps error pixel positions to
 * the colors that failed there. The static helpers create a module record with a starting count,
 * add a color to a count, and merge colors at a pixel, treating the color type as combinable
 * flags.
 */
namespace Monitor.BLL.Common
{ 
    using System.Collections.Generic; 
    using Monitor.HWAccesser.Common;
    using System.Drawing;
    /// <summary>
    /// Root of the result tree for one screen; CheakResults holds the scan board entries.
    /// </summary>
    public class ScreenSpotCheakData
    {
        public SpotCheakDataType SpotCheakDataType
        {
            get;
            set;
        }
        public ScreenAddress ScreenAddress
        {
            get;
            set;
        }
        public List<ScanBDSpotCheakData> CheakResults
        {
            get;
            set;
        }
    }
    public class ScanBDSpotCheakData
    {
        public Monitor.HWAccesser.Common.ScanBDReadAddressInfo Address
        {
            get;
            set;
        }
        public ScanBDSpotCheakErrorData CheakData
        {
            get;
            set;
        }
    }
    public class ScanBDSpotCheakErrorData
    {
        public SpotCheakCount ScanSpotCheakCount        
        {
            get;
            set;
        }
        public List<ModelSpotCheakErrorData> ModelSpotCheakErrors
        {
            get;
            set;
        }
    }
    public class ModelSpotCheakErrorData
    {
        public int SerialNumOfThisBus
        {
            get;
            set;
        }
        public int FlashSerialNumOnThisBus
        {
            get;
            set;
        }
        public SpotCheakCount ScanSpotCheakCount
        {
            get;
            set;
        }
        /// <summary>
        /// Keys are positions inside the module; each value is the OR of every color reported at
        /// that point.
        /// </summary>
        public Dictionary<Point, SpotCheakColorType> ErrorPointLocationDIC
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Per-color tallies in which VRedErrorCount counts RedB; TotalErrorPointCount and PixelCount
    /// are not set by the helpers here.
    /// </summary>
    public class SpotCheakCount
    {
        public int RedErrorCount
        {
            get;set;
        }
        public int GreenErrorCount
        {
            get; set;
        }
        public int BlueErrorCount
        {
            get; set;
        }
        public int VRedErrorCount
        {
            get; set;
        }
        public int TotalErrorPointCount
        {
            get;
            set;
        }
        public int PixelCount
        {
            get;
            set;
        }
     
    }
    public static class SpotCheakCountFactofy
    {
        /// <summary>
        /// Returns a count with exactly one error for the given color and zero elsewhere; the total
        /// and pixel counts stay 0.
        /// </summary>
        public static SpotCheakCount GetSpotCheakCount(SpotCheakColorType spotCheakColorType)
        {
            switch (spotCheakColorType)
            {
                // RedA, RedA | RedB and any value without its own case all count as one red error,
                // so Green | Blue also yields RedErrorCount 1.
                case SpotCheakColorType.RedA:
                case SpotCheakColorType.RedA | SpotCheakColorType.RedB:
                default:
                    return new SpotCheakCount { RedErrorCount = 1, BlueErrorCount = 0, GreenErrorCount = 0, VRedErrorCount = 0 };
                case SpotCheakColorType.RedB:
                    return new SpotCheakCount { RedErrorCount = 0, BlueErrorCount = 0, GreenErrorCount = 0, VRedErrorCount = 1 };
                case SpotCheakColorType.Green:
                    return new SpotCheakCount { RedErrorCount = 0, BlueErrorCount = 0, GreenErrorCount = 1, VRedErrorCount = 0 };
                case SpotCheakColorType.Blue:
                    return new SpotCheakCount { RedErrorCount = 0, BlueErrorCount = 1, GreenErrorCount = 0, VRedErrorCount = 0 };
            }
        }
        /// <summary>
        /// A null record is ignored, but ErrorPointLocationDIC must already exist, as
        /// GetModelSpotCheakErrorData creates it.
        /// </summary>
        public static void AddErrorPoint(this ModelSpotCheakErrorData modelSpot, Point pointInModule, SpotCheakColorType colorType)
        {
            if (modelSpot == null)
                return;
            if (modelSpot.ErrorPointLocationDIC.ContainsKey(pointInModule))
            {
                // A repeated point keeps earlier colors: a point holding RedA that then reports
                // Green becomes RedA | Green, and reporting RedA again leaves it unchanged.
                modelSpot.ErrorPointLocationDIC[pointInModule] = modelSpot.ErrorPointLocationDIC[pointInModule] | colorType;
            }
            else
            {
                modelSpot.ErrorPointLocationDIC.Add(pointInModule, colorType);
            }
        }
        /// <summary>
        /// Null counts are ignored; combined flag values fall to the default case and change
        /// nothing, unlike GetSpotCheakCount, which counts them as red.
        /// </summary>
        public static void AddError(this SpotCheakCount spotCheakCount,SpotCheakColorType colorType)
        {
            if (spotCheakCount == null)
                return;
            switch (colorType)
            {
                case SpotCheakColorType.RedA:
                    {
                        spotCheakCount.RedErrorCount++;
                    }
                    break;
                case SpotCheakColorType.RedB:
                    {
                        spotCheakCount.VRedErrorCount++;
                    }
                    break;
                case SpotCheakColorType.Green:
                    {
                        spotCheakCount.GreenErrorCount++;
                    }
                    break;
                case SpotCheakColorType.Blue:
                {
                    spotCheakCount.BlueErrorCount++;
                }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The count already includes one error of colorType while the point dictionary starts
        /// empty, so pixel positions are tracked only through AddErrorPoint.
        /// </summary>
        public static ModelSpotCheakErrorData GetModelSpotCheakErrorData(SpotCheakColorType colorType,int flashSerialNumOnThisBus,int serialNumOfThisBus)
        {
            var spotCount = GetSpotCheakCount(colorType);
            var modelSpotErrorData = new ModelSpotCheakErrorData {
                 SerialNumOfThisBus=serialNumOfThisBus,
                 FlashSerialNumOnThisBus=flashSerialNumOnThisBus,
                 ScanSpotCheakCount=spotCount,
                 ErrorPointLocationDIC=new Dictionary<Point, SpotCheakColorType>()
            };
            return modelSpotErrorData;
        }

    }
}
