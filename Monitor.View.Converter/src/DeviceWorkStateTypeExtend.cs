/*
 * Maps monitoring states and alarm levels to what the interface shows. Text comes from the
 * language dictionary through GetResource, which falls back to a built-in default. ToViewLevel
 * folds the full set of alarm levels into the four the view draws. GetViewLevel and Worse build on
 * it, so callers can pass any monitoring item, even null, and combine levels into the most severe
 * one.
 */
using Monitor.BLL.Common;
using Monitor.View.Core;
using System;
using static Monitor.BLL.Common.AlarmConfig;

namespace Monitor.View.Converter
{
    /// <summary>
    /// 监控状态到界面文本、界面报警等级的转换
    /// </summary>
    public static class DeviceWorkStateTypeExtend
    {
        /// <summary>
        /// 从多语言字典取文本；没有该键、或不在界面程序中（取不到程序资源）时用默认文本
        /// </summary>
        public static string GetResource(string key, string defaultValue)
        {
            // Any exception from the resource lookup, such as outside the interface process where
            // no program resources exist, is swallowed so the default text is returned instead.
            try
            {
                return ViewModelBase.GetResource(key) ?? defaultValue;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// 设备工作状态的显示文本
        /// </summary>
        public static string ToDisplayString(this DeviceWorkStateType state)
        {
            switch (state)
            {
                case DeviceWorkStateType.OK:
                    return GetResource("NormalStr", "正常");
                case DeviceWorkStateType.Alarm:
                    return GetResource("AlarmStr", "告警");
                case DeviceWorkStateType.Error:
                    return GetResource("FaultStr", "故障");
                default:
                    return GetResource("UnknownStr", "未知");
            }
        }

        /// <summary>
        /// 排线状态的显示文本，由排线的报警等级得出
        /// </summary>
        public static string ConvertModWindingTostring(AlarmLevel level)
        {
            // The level is normalised first, so Fatal lands in the abnormal branch with Warning
            // and Error, while Ignore becomes Default and falls through to the unknown text.
            switch (level.ToViewLevel())
            {
                case AlarmLevel.Normal:
                    return GetResource("NormalStr", "正常");
                case AlarmLevel.Warning:
                case AlarmLevel.Error:
                    return GetResource("AbnormalStr", "异常");
                default:
                    return GetResource("UnknownStr", "未知");
            }
        }

        /// <summary>
        /// 界面只画四种等级：无数据（含忽略）、正常、告警、故障（含致命）
        /// </summary>
        public static AlarmLevel ToViewLevel(this AlarmLevel level)
        {
            if (level == AlarmLevel.Ignore)
            {
                return AlarmLevel.Default;
            }
            if (level == AlarmLevel.Fatal)
            {
                return AlarmLevel.Error;
            }
            return level;
        }

        /// <summary>
        /// 监控项的界面报警等级，没有该项时为无数据
        /// </summary>
        public static AlarmLevel GetViewLevel(this MonitorItem item)
        {
            // A missing item, or one without an alarm state, counts as no data, so callers can
            // pass the result of a failed lookup straight in.
            if (item == null || item.AlarmState == null)
            {
                return AlarmLevel.Default;
            }
            return item.AlarmState.Level.ToViewLevel();
        }

        /// <summary>
        /// 两个等级中较严重的一个
        /// </summary>
        public static AlarmLevel Worse(this AlarmLevel level, AlarmLevel other)
        {
            // Severity is taken from the enum's numeric order: the higher value wins, and a tie
            // returns level.
            return other > level ? other : level;
        }
    }
}
