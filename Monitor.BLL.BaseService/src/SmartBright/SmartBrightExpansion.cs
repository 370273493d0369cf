/*
 * Static extension methods that check a SmartBrightConfig and answer three yes/no questions about
 * brightness adjustment. Each returns false on a null config instead of throwing. IsEnable needs
 * hardware execution switched on, an enabled entry and both feature objects. IsAutoBrightAdjust
 * needs filled auto-brightness data and an enabled Auto entry. IsCanAutoBrightAdjust checks the
 * sensor list alone. The methods share no state and need no call order.
 */
using Monitor.BLL.Common;
using Monitor.HWAccesser.Common.SmartBright;

namespace Monitor.BLL.BaseService.SmartBright
{
    /// <summary>
    /// 智能亮度扩展类
    /// </summary>
    public static class SmartBrightExpansion
    {
        /// <summary>
        /// 智能亮度是否有效
        /// </summary>
        /// <param name="smartBrightConfigInfo"></param>
        /// <returns></returns>
        public static bool IsEnable(this SmartBrightConfig smartBrightConfigInfo)
        {
            // Extension methods can be called on a null reference, so this guard lets callers skip
            // their own null check.
            if (smartBrightConfigInfo == null)
            {
                return false;
            }
            if (smartBrightConfigInfo.BrightHWExecType == BrightnessHWExecType.On)
            {
                // The null check guards Exists, which would throw on a null list; an empty list
                // gives false either way.
                if (smartBrightConfigInfo.OneSmartBrightConfigs != null && smartBrightConfigInfo.OneSmartBrightConfigs.Count != 0)
                {
                    if (smartBrightConfigInfo.OneSmartBrightConfigs.Exists(w1 => w1.IsConfigEnable))
                    {
                        // Only the presence of the feature objects is checked here, not their
                        // contents.
                        if (smartBrightConfigInfo.AutoBrightFeatures != null && smartBrightConfigInfo.SmartBrightFeatures != null)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 自动亮度调节
        /// </summary>
        /// <param name="smartBrightConfigInfo"></param>
        /// <returns></returns>
        public static bool IsAutoBrightAdjust(this SmartBrightConfig smartBrightConfigInfo)
        {
            // The && chain short-circuits left to right, so each null check protects the member
            // access after it.
            if (smartBrightConfigInfo != null && smartBrightConfigInfo.AutoBrightFeatures != null
                && smartBrightConfigInfo.AutoBrightFeatures.AutoBrightMappingList != null && smartBrightConfigInfo.AutoBrightFeatures.AutoBrightMappingList.Count != 0
                && smartBrightConfigInfo.AutoBrightFeatures.OpticalFailureInfo != null
                && smartBrightConfigInfo.AutoBrightFeatures.UseLightSensorList != null && smartBrightConfigInfo.AutoBrightFeatures.UseLightSensorList.Count != 0
                && smartBrightConfigInfo.OneSmartBrightConfigs != null && smartBrightConfigInfo.OneSmartBrightConfigs.Count != 0)
            {
                // One enabled Auto entry is enough; enabled entries of other schedule types alone
                // give false.
                if (smartBrightConfigInfo.OneSmartBrightConfigs.Exists(w1 => w1.IsConfigEnable && w1.ScheduleType == SmartBrightAdjustType.Auto))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks only that light sensors are configured, not whether an Auto entry exists.
        /// </summary>
        public static bool IsCanAutoBrightAdjust(this SmartBrightConfig smartBrightConfigInfo)
        {
            // A config with sensors but no Auto entry returns true here yet false from
            // IsAutoBrightAdjust.
            if (smartBrightConfigInfo != null && smartBrightConfigInfo.AutoBrightFeatures != null && smartBrightConfigInfo.AutoBrightFeatures.UseLightSensorList != null && smartBrightConfigInfo.AutoBrightFeatures.UseLightSensorList.Count != 0)
            {
                return true;
            }
            return false;
        }
    }
}
