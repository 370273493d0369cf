/*
 * Converts smart-brightness settings between three shapes: the hardware-side config type imported
 * at the top, the feature-grouped SmartBrightConfig, and the matching types under
 * Nova.LCT.GigabitSystem. The two GetDisplaySmartBrightEasyConfigBase overloads convert between
 * the GigabitSystem and hardware-side configs. GetSmartBrightConfig and GetSmartBrightConfigHW
 * convert between the hardware-side config and SmartBrightConfig. GetSmartLightConfigInfo wraps a
 * GigabitSystem config with the screen's identity and an adjust mode. Every method is static and
 * shares no state, and enum values that cross namespaces are converted by numeric cast.
 */
using Monitor.BLL.Common;
using Monitor.Common;
using Monitor.HWAccesser.Common.SmartBright;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.BLL.BaseService.SmartBright
{
    /// <summary>
    /// 智能亮度配置辅助类
    /// </summary>
    public static class SmartBrightConfigHelper
    {
        /// <summary>
        /// 获取SmartBrightConfig对象
        /// </summary>
        /// <param name="config"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        public static SmartBrightConfig GetSmartBrightConfig(DisplaySmartBrightEasyConfigBase config, ScreenAddress address)
        {
            // A null config returns null before address is read, but address is dereferenced at
            // the end for Key, so a non-null address is required whenever config is non-null.
            if (config == null)
            {
                return null;
            }
            SmartBrightConfig smartConfigs = new SmartBrightConfig();
            smartConfigs.Address = address;
            smartConfigs.BrightHWExecType = config.BrightHWExecType;

            // AutoBrightFeatures is always created, even when AutoBrightSetting is null; its lists
            // then stay unset. The mapping, sensor and optical values are assigned directly, so
            // the result shares those objects with config, and CalcType and SetBrightData are not
            // carried over.
            smartConfigs.AutoBrightFeatures = new AutoBrightFeatures();
            if (config.AutoBrightSetting != null)
            {
                smartConfigs.AutoBrightFeatures.AutoBrightMappingList = config.AutoBrightSetting.AutoBrightMappingList;
                smartConfigs.AutoBrightFeatures.UseLightSensorList = config.AutoBrightSetting.UseLightSensorList;
                smartConfigs.AutoBrightFeatures.OpticalFailureInfo = config.AutoBrightSetting.OpticalFailureInfo;
            }

            // Night mode is built from the top-level fields whether or not AutoBrightSetting
            // exists. NightModuList is shared by reference, and NightModeCount is not carried;
            // GetSmartBrightConfigHW recomputes it from the list length.
            smartConfigs.AutoBrightFeatures.SmartBrightNightMode = new SmartBrightNightMode();
            smartConfigs.AutoBrightFeatures.SmartBrightNightMode.IsEnableNightMode = config.IsEnableNightMode;
            smartConfigs.AutoBrightFeatures.SmartBrightNightMode.NightModuList = config.NightModuList;

            // Starting with an empty list keeps OneSmartBrightConfigs non-null when the source has
            // no schedule entries.
            smartConfigs.OneSmartBrightConfigs = new List<OneSmartBrightConfig>();
            if (config.OneDayConfigList != null)
            {
                // Select is lazy: Count() below runs the projection once and ToList() runs it
                // again, building a second set of new objects, of which only the ToList() set is
                // kept. CustomDayCollection and IsHasAdjusted are not carried;
                // GetSmartBrightConfigHW fills every day of the week on the way back.
                IEnumerable<OneSmartBrightConfig> resultList = config.OneDayConfigList.Select(w => new OneSmartBrightConfig
                {
                    StartTime = w.StartTime,
                    ScheduleType = w.ScheduleType,
                    IsConfigEnable = w.IsConfigEnable,
                    IsGammaEnable = w.IsEnableGamma,
                    IsColorTempEnable = w.IsColorTemp,
                    ColorTempValue = w.ColorTempValue,
                    BrightPercent = w.BrightPercent,
                    GammaValue = w.GammaValue,
                });
                // Select never yields null, so this only tests for a non-empty source; an empty
                // one leaves the empty list set above.
                if (resultList != null && resultList.Count() != 0)
                {
                    smartConfigs.OneSmartBrightConfigs = resultList.ToList();
                }
            }

            // SmartBrightFeatures carries AutoAdjustPeriod, AutoBrightReadLuxCnt,
            // IsSmartEnable and IsBrightGradualEnable from config.
            smartConfigs.SmartBrightFeatures = new SmartBrightFeatures();
            smartConfigs.SmartBrightFeatures.AutoAdjustPeriod = config.AutoAdjustPeriod;
            smartConfigs.SmartBrightFeatures.AutoBrightReadLuxCnt = config.AutoBrightReadLuxCnt;
            smartConfigs.SmartBrightFeatures.IsSmartEnable = config.IsSmartEnable;
            smartConfigs.SmartBrightFeatures.IsBrightGradualEnable = config.IsBrightGradualEnable;

            // Key is the screen serial number, and Time is the local clock at conversion.
            smartConfigs.Key = address.SN;
            smartConfigs.Time = DateTime.Now;
            return smartConfigs;
        }

        /// <summary>
        /// 获取DisplaySmartBrightEasyConfigBase对象
        /// </summary>
        /// <param name="displayHardcareConfig"></param>
        /// <returns></returns>
        public static DisplaySmartBrightEasyConfigBase GetDisplaySmartBrightEasyConfigBase(Nova.LCT.GigabitSystem.Common.DisplaySmartBrightEasyConfigBase displayHardcareConfig)
        {
            if (displayHardcareConfig == null)
            {
                return null;
            }
            DisplaySmartBrightEasyConfigBase config = new DisplaySmartBrightEasyConfigBase();
            // The execution type is fixed to 156 whatever IsSmartEnable holds, whereas
            // GetSmartLightConfigInfo chooses 156 or 157 from IsSmartEnable.
            config.BrightHWExecType = (BrightnessHWExecType)156;
            config.AutoAdjustPeriod = displayHardcareConfig.AutoAdjustPeriod;
            config.AutoBrightReadLuxCnt = displayHardcareConfig.AutoBrightReadLuxCnt;
            config.IsSmartEnable = displayHardcareConfig.IsSmartEnable;
            config.IsBrightGradualEnable = displayHardcareConfig.IsBrightGradualEnable;
            config.IsEnableNightMode = displayHardcareConfig.IsEnableNightMode;
            // NightModeCount is copied as given and is not checked against the number of night
            // entries.
            config.NightModeCount = displayHardcareConfig.NightModeCount;
            // The three members are preset so they are non-null in the result even when the
            // source's are null or empty; AutoBrightSetting therefore exists even without a source
            // setting, with its members at the new object's defaults.
            config.NightModuList = new List<NightMode>();
            config.AutoBrightSetting = new AutoBrightExtendData();
            config.OneDayConfigList = new List<OneSmartBrightEasyConfig>();
            if (displayHardcareConfig.NightModuList != null && displayHardcareConfig.NightModuList.Count != 0)
            {
                // Each night entry becomes a new object of this namespace's NightMode, so the
                // result shares no night entries with the source.
                IEnumerable<NightMode> nightModes = displayHardcareConfig.NightModuList.Select(w => new NightMode
                {
                    NightModeEndTime = w.NightModeEndTime,
                    NightModeMaxBrightPercent = w.NightModeMaxBrightPercent,
                    NightModeStartTime = w.NightModeStartTime
                });
                if (nightModes != null)
                    config.NightModuList = nightModes.ToList();
            }
            if (displayHardcareConfig.AutoBrightSetting != null)
            {
                // Through the ?. chain a null source list gives a null target list rather than an
                // empty one, unlike NightModuList and OneDayConfigList, which fall back to empty
                // lists.
                config.AutoBrightSetting.AutoBrightMappingList = displayHardcareConfig.AutoBrightSetting.AutoBrightMappingList?.Select(w => new
                DisplayAutoBrightMapping
                {
                    DisplayBright = w.DisplayBright,
                    EnvironmentBright = w.EnvironmentBright
                })?.ToList();
                // The enum crosses namespaces by its numeric value; the cast does not check that
                // the target enum defines that value.
                config.AutoBrightSetting.CalcType = (AutoBrightCalcType)displayHardcareConfig.AutoBrightSetting.CalcType;

                // Each sensor location is copied field by field into a new object, and SensorType
                // is cast by number like CalcType.
                config.AutoBrightSetting.UseLightSensorList = displayHardcareConfig.AutoBrightSetting.UseLightSensorList?.Select(w => new PeripheralsLocation
                {
                    IsEable = w.IsEable,
                    CommPort = w.CommPort,
                    FirstSenderSN = w.FirstSenderSN,
                    SensorType = (PeripheralsType)w.SensorType,
                    SenderIndex = w.SenderIndex,
                    PortIndex = w.PortIndex,
                    FuncCardIndex = w.FuncCardIndex,
                    SensorIndex = w.SensorIndex,
                })?.ToList();

                // A fresh OpticalFailureInfo is created whenever the source setting exists; if the
                // source has none, BrightnessValue and IsEnable keep the new object's defaults.
                config.AutoBrightSetting.OpticalFailureInfo = new OpticalProbeFailureInfo();
                if (displayHardcareConfig.AutoBrightSetting.OpticalFailureInfo != null)
                {
                    config.AutoBrightSetting.OpticalFailureInfo.BrightnessValue = displayHardcareConfig.AutoBrightSetting.OpticalFailureInfo.BrightnessValue;
                    config.AutoBrightSetting.OpticalFailureInfo.IsEnable = displayHardcareConfig.AutoBrightSetting.OpticalFailureInfo.IsEnable;
                }

                // SetBrightData is replaced by a new empty object; the source's value is not
                // copied.
                config.AutoBrightSetting.SetBrightData = new SetBrightData();
            }
            if (displayHardcareConfig.OneDayConfigList != null && displayHardcareConfig.OneDayConfigList.Count != 0)
            {
                // Entries are new objects with ScheduleType cast by number, but
                // CustomDayCollection is assigned as is, so each entry's day collection stays
                // shared with the source.
                config.OneDayConfigList = displayHardcareConfig.OneDayConfigList.Select(w => new
                OneSmartBrightEasyConfig
                {
                    IsConfigEnable = w.IsConfigEnable,
                    StartTime = w.StartTime,
                    ScheduleType = (SmartBrightAdjustType)w.ScheduleType,
                    IsColorTemp = w.IsColorTemp,
                    ColorTempValue = w.ColorTempValue,
                    BrightPercent = w.BrightPercent,
                    IsEnableGamma = w.IsEnableGamma,
                    GammaValue = w.GammaValue,
                    CustomDayCollection = w.CustomDayCollection,
                    IsHasAdjusted = w.IsHasAdjusted
                })?.ToList();
            }
            return config;
        }

        /// <summary>
        /// 获取SmartLightConfigInfo对象
        /// </summary>
        /// <param name="configBase"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        public static Nova.LCT.GigabitSystem.HWConfigAccessor.SmartLightConfigInfo GetSmartLightConfigInfo(Nova.LCT.GigabitSystem.Common.DisplaySmartBrightEasyConfigBase configBase, ScreenAddress address)
        {

            // Neither parameter is null-checked; configBase and address must both be non-null.
            Nova.LCT.GigabitSystem.HWConfigAccessor.SmartLightConfigInfo smartLightConfigInfo = new Nova.LCT.GigabitSystem.HWConfigAccessor.SmartLightConfigInfo();
            smartLightConfigInfo.ScreenSN = address.SN;
            // The same object is stored as the hardware config, and the software config below,
            // though a new wrapper, references the same lists and AutoBrightSetting, so a change
            // to an item through one is visible through the other.
            smartLightConfigInfo.DisplayHardcareConfig = configBase;

            smartLightConfigInfo.DispaySoftWareConfig = new Nova.LCT.GigabitSystem.Common.DisplaySmartBrightEasyConfig
            {
                DisplayUDID = address.ScreenGuid,
                AutoAdjustPeriod = configBase.AutoAdjustPeriod,
                AutoBrightReadLuxCnt = configBase.AutoBrightReadLuxCnt,
                IsSmartEnable = configBase.IsSmartEnable,
                IsBrightGradualEnable = configBase.IsBrightGradualEnable,
                IsEnableNightMode = configBase.IsEnableNightMode,
                NightModeCount = configBase.NightModeCount,
                NightModuList = configBase.NightModuList,
                AutoBrightSetting = configBase.AutoBrightSetting,
                OneDayConfigList = configBase.OneDayConfigList,
            };

            // IsSmartEnable alone selects the pair: true gives execution value 156 with
            // AUTO_BRIGHT, false gives 157 with MANUAL_BRIGHT.
            if (configBase.IsSmartEnable)
            {
                smartLightConfigInfo.HwExecTypeValue = (Nova.LCT.GigabitSystem.HWConfigAccessor.BrightnessHWExecType)156;
                smartLightConfigInfo.AdjustType = Nova.LCT.GigabitSystem.HWConfigAccessor.BrightAdjustType.AUTO_BRIGHT;
            }
            else
            {
                smartLightConfigInfo.HwExecTypeValue = (Nova.LCT.GigabitSystem.HWConfigAccessor.BrightnessHWExecType)157;
                smartLightConfigInfo.AdjustType = Nova.LCT.GigabitSystem.HWConfigAccessor.BrightAdjustType.MANUAL_BRIGHT;
            }
            return smartLightConfigInfo;
        }

        /// <summary>
        /// 获取DisplaySmartBrightEasyConfigBase对象
        /// </summary>
        /// <param name="displayHardcareConfig"></param>
        /// <returns></returns>
        public static Nova.LCT.GigabitSystem.Common.DisplaySmartBrightEasyConfigBase GetDisplaySmartBrightEasyConfigBase(Monitor.HWAccesser.Common.SmartBright.DisplaySmartBrightEasyConfigBase displayHardcareConfig)
        {
            // Converts in the opposite direction to the overload above; the compiler picks the
            // overload by the argument's static type, and a null config returns null.
            if (displayHardcareConfig == null)
            {
                return null;
            }
            // Unlike the opposite overload, no execution type is set on the result.
            Nova.LCT.GigabitSystem.Common.DisplaySmartBrightEasyConfigBase config = new Nova.LCT.GigabitSystem.Common.DisplaySmartBrightEasyConfigBase();
            config.AutoAdjustPeriod = displayHardcareConfig.AutoAdjustPeriod;
            config.AutoBrightReadLuxCnt = displayHardcareConfig.AutoBrightReadLuxCnt;
            config.IsSmartEnable = displayHardcareConfig.IsSmartEnable;
            config.IsBrightGradualEnable = displayHardcareConfig.IsBrightGradualEnable;
            config.IsEnableNightMode = displayHardcareConfig.IsEnableNightMode;
            config.NightModeCount = displayHardcareConfig.NightModeCount;
            // As in the opposite overload, the collections and AutoBrightSetting start non-null so
            // a missing or empty source still yields usable empty members.
            config.NightModuList = new List<Nova.LCT.GigabitSystem.Common.NightMode>();
            config.AutoBrightSetting = new Nova.LCT.GigabitSystem.Common.AutoBrightExtendData();
            config.OneDayConfigList = new List<Nova.LCT.GigabitSystem.Common.OneSmartBrightEasyConfig>();
            if (displayHardcareConfig.NightModuList != null && displayHardcareConfig.NightModuList.Count != 0)
            {
                // Night entries are rebuilt as new GigabitSystem objects rather than shared.
                IEnumerable<Nova.LCT.GigabitSystem.Common.NightMode> nightModes = displayHardcareConfig.NightModuList.Select(w => new
                Nova.LCT.GigabitSystem.Common.NightMode
                {
                    NightModeEndTime = w.NightModeEndTime,
                    NightModeMaxBrightPercent = w.NightModeMaxBrightPercent,
                    NightModeStartTime = w.NightModeStartTime
                });
                if (nightModes != null)
                    config.NightModuList = nightModes.ToList();
            }
            if (displayHardcareConfig.AutoBrightSetting != null)
            {
                // A null mapping or sensor list in the source stays null in the result.
                config.AutoBrightSetting.AutoBrightMappingList = displayHardcareConfig.AutoBrightSetting.AutoBrightMappingList?.Select(w => new
                Nova.LCT.GigabitSystem.Common.DisplayAutoBrightMapping
                {
                    DisplayBright = w.DisplayBright,
                    EnvironmentBright = w.EnvironmentBright
                })?.ToList();
                // CalcType and, below, SensorType are cast by underlying number without checking
                // that the value exists in the target enum.
                config.AutoBrightSetting.CalcType = (Nova.LCT.GigabitSystem.Common.AutoBrightCalcType)displayHardcareConfig.AutoBrightSetting.CalcType;
                config.AutoBrightSetting.UseLightSensorList = displayHardcareConfig.AutoBrightSetting.UseLightSensorList?.Select(w => new
                Nova.LCT.GigabitSystem.Common.PeripheralsLocation
                {
                    IsEable = w.IsEable,
                    CommPort = w.CommPort,
                    FirstSenderSN = w.FirstSenderSN,
                    SensorType = (Nova.LCT.GigabitSystem.Common.PeripheralsType)w.SensorType,
                    SenderIndex = w.SenderIndex,
                    PortIndex = w.PortIndex,
                    FuncCardIndex = w.FuncCardIndex,
                    SensorIndex = w.SensorIndex,
                })?.ToList();
                // OpticalFailureInfo is always new here, keeping defaults when the source has
                // none.
                config.AutoBrightSetting.OpticalFailureInfo = new Nova.LCT.GigabitSystem.Common.OpticalProbeFailureInfo();
                if (displayHardcareConfig.AutoBrightSetting.OpticalFailureInfo != null)
                {
                    config.AutoBrightSetting.OpticalFailureInfo.BrightnessValue = displayHardcareConfig.AutoBrightSetting.OpticalFailureInfo.BrightnessValue;
                    config.AutoBrightSetting.OpticalFailureInfo.IsEnable = displayHardcareConfig.AutoBrightSetting.OpticalFailureInfo.IsEnable;
                }

                // SetBrightData is reset to a new empty object, not copied from the source.
                config.AutoBrightSetting.SetBrightData = new Nova.LCT.GigabitSystem.Common.SetBrightData();
            }
            if (displayHardcareConfig.OneDayConfigList != null && displayHardcareConfig.OneDayConfigList.Count != 0)
            {
                // ScheduleType is cast by number and IsHasAdjusted is carried, while
                // CustomDayCollection stays the same object as the source entry's.
                config.OneDayConfigList = displayHardcareConfig.OneDayConfigList.Select(w => new
                Nova.LCT.GigabitSystem.Common.OneSmartBrightEasyConfig
                {
                    IsConfigEnable = w.IsConfigEnable,
                    StartTime = w.StartTime,
                    ScheduleType = (Nova.LCT.GigabitSystem.Common.SmartBrightAdjustType)w.ScheduleType,
                    IsColorTemp = w.IsColorTemp,
                    ColorTempValue = w.ColorTempValue,
                    BrightPercent = w.BrightPercent,
                    IsEnableGamma = w.IsEnableGamma,
                    GammaValue = w.GammaValue,
                    CustomDayCollection = w.CustomDayCollection,
                    IsHasAdjusted = w.IsHasAdjusted,
                })?.ToList();
            }
            return config;
        }

        /// <summary>
        /// 获取DisplaySmartBrightEasyConfigBase对象
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public static Monitor.HWAccesser.Common.SmartBright.DisplaySmartBrightEasyConfigBase GetSmartBrightConfigHW(SmartBrightConfig config)
        {
            // Reverses GetSmartBrightConfig; a null config returns null.
            if (config == null) return null;
            Monitor.HWAccesser.Common.SmartBright.DisplaySmartBrightEasyConfigBase dispalyConfig = new Monitor.HWAccesser.Common.SmartBright.DisplaySmartBrightEasyConfigBase();

            dispalyConfig.BrightHWExecType = config.BrightHWExecType;
            // AutoBrightSetting is always non-null in the result; the lists are assigned by
            // reference, and CalcType and SetBrightData are never set here, so they keep the new
            // object's defaults.
            dispalyConfig.AutoBrightSetting = new AutoBrightExtendData();
            if (config.AutoBrightFeatures != null)
            {
                dispalyConfig.AutoBrightSetting.AutoBrightMappingList = config.AutoBrightFeatures.AutoBrightMappingList;
                dispalyConfig.AutoBrightSetting.UseLightSensorList = config.AutoBrightFeatures.UseLightSensorList;
                dispalyConfig.AutoBrightSetting.OpticalFailureInfo = config.AutoBrightFeatures.OpticalFailureInfo;

                // SmartBrightNightMode is read without a null check, so whenever
                // AutoBrightFeatures is non-null it must carry one; GetSmartBrightConfig always
                // sets it.
                dispalyConfig.IsEnableNightMode = config.AutoBrightFeatures.SmartBrightNightMode.IsEnableNightMode;

                // With a null or empty night list, NightModuList and NightModeCount stay as the
                // new object leaves them.
                if (config.AutoBrightFeatures.SmartBrightNightMode.NightModuList != null && config.AutoBrightFeatures.SmartBrightNightMode.NightModuList.Count != 0)
                {
                    dispalyConfig.NightModuList = config.AutoBrightFeatures.SmartBrightNightMode.NightModuList;
                    // The count is recomputed from the list; in the default unchecked context the
                    // byte cast keeps only the low 8 bits, so 300 entries give a count of 44.
                    dispalyConfig.NightModeCount = (byte)dispalyConfig.NightModuList.Count();
                }
            }
            // Every schedule entry built below receives this one list instance, so changing one
            // entry's CustomDayCollection changes it for all of them.
            List<DayOfWeek> defaultDayOfWeek = new List<DayOfWeek> { DayOfWeek.Sunday, DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday };
            // The empty default keeps OneDayConfigList non-null when there are no schedule
            // entries.
            dispalyConfig.OneDayConfigList = new List<Monitor.HWAccesser.Common.SmartBright.OneSmartBrightEasyConfig>();
            if (config.OneSmartBrightConfigs != null && config.OneSmartBrightConfigs.Count != 0)
            {
                // The projection is lazy: the Count() check runs it once and ToList() again, and
                // only the second set of objects is kept. IsHasAdjusted is not set, since
                // SmartBrightConfig entries do not hold it.
                IEnumerable<Monitor.HWAccesser.Common.SmartBright.OneSmartBrightEasyConfig> resultList = config.OneSmartBrightConfigs.Select(w => new Monitor.HWAccesser.Common.SmartBright.OneSmartBrightEasyConfig
                {
                    StartTime = w.StartTime,
                    ScheduleType = w.ScheduleType,
                    IsConfigEnable = w.IsConfigEnable,
                    IsEnableGamma = w.IsGammaEnable,
                    IsColorTemp = w.IsColorTempEnable,
                    ColorTempValue = w.ColorTempValue,
                    BrightPercent = w.BrightPercent,
                    GammaValue = w.GammaValue,
                    CustomDayCollection = defaultDayOfWeek
                });
                // Select never yields null, so this reduces to a non-empty check.
                if (resultList != null && resultList.Count() != 0)
                    dispalyConfig.OneDayConfigList = resultList.ToList();
            }
            // With no SmartBrightFeatures, the period, lux count and both flags keep the new
            // object's defaults.
            if (config.SmartBrightFeatures != null)
            {
                // GetSmartBrightConfig fills SmartBrightFeatures from its source, so a config
                // built there and sent back through here keeps the source period and flags.
                dispalyConfig.AutoAdjustPeriod = config.SmartBrightFeatures.AutoAdjustPeriod;
                dispalyConfig.AutoBrightReadLuxCnt = config.SmartBrightFeatures.AutoBrightReadLuxCnt;
                dispalyConfig.IsBrightGradualEnable = config.SmartBrightFeatures.IsBrightGradualEnable;
                dispalyConfig.IsSmartEnable = config.SmartBrightFeatures.IsSmartEnable;
            }

            return dispalyConfig;
        }
    }
}
