/*
 * Spot check configuration for one screen that holds its cycle settings; setting Screen derives
 * the config Key from the screen's SN.
 */
namespace Monitor.BLL.Common
{ 
    using System.Collections.Generic;

    /// <summary>
    /// 拨点检测配置
    /// </summary>
    public class SpotCheckConfig : ConfigBase
    {
        public const string SpotConfgTag = "SpotCheckConfig";

        ScreenAddress _address;
        /// <summary>
        /// 屏幕地址
        /// </summary>
        public ScreenAddress Screen
        {
            get
            {
                return this._address;
            }
            set
            {
                this._address = value;
                // Screen must be non-null, because SN is read to build Key.
                this.Key = SystemConfigToken.GetSpotCheckConfigToken(_address.SN);
            }
        }
        /// <summary>
        /// 循环配置
        /// </summary>
        public List<CycleConfig> CycleConfigs { get; set; }

        /// <summary>
        /// Leaves Screen, Key and CycleConfigs unset.
        /// </summary>
        public SpotCheckConfig() { }
      
        /// <summary>
        /// 拨点检测配置
        /// </summary>
        /// <param name="screen"></param>
        /// <param name="cycleConfigs"></param>
        public SpotCheckConfig(ScreenAddress screen, List<CycleConfig> cycleConfigs)
        {
            // Assigns through the property so Key is set as well.
            this.Screen = screen;
            this.CycleConfigs = cycleConfigs;
        }
        /// <summary>
        /// Builds a key from the tag, SN and ScreenIndex, separate from Key; SN A1 with index 2
        /// gives SpotCheckConfig-A1-2.
        /// </summary>
        public static string GetConfigKey(ScreenAddress address)
        {
            return string.Format("{0}-{1}-{2}", SpotConfgTag, address.SN, address.ScreenIndex);
        }
    }
}
