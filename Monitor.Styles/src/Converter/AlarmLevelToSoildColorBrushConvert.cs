/*
 * Maps an AlarmLevel to a SolidColorBrush from the application resources, with one key per listed
 * level. None uses DefaultBackground, while levels outside the four listed fall back to
 * BrightContainerBackground.
 */
using static Monitor.BLL.Common.AlarmConfig;
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Monitor.Styles.Converter
{
    public class AlarmLevelToSoildColorBrushConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var level = (AlarmLevel)value;
            string resKey;

            switch (level)
            {
                case AlarmLevel.None:
                    resKey = "DefaultBackground";
                    break;
                case AlarmLevel.Normal:
                    resKey = "NormalBackground";
                    break;
                case AlarmLevel.Warning:
                    resKey = "WarningBackground";
                    break;
                case AlarmLevel.Error:
                    resKey = "ErrorBackground";
                    break;
                default:
                    resKey = "BrightContainerBackground";
                    break;
            }

            var brush = (SolidColorBrush)Application.Current.Resources[resKey];
            return brush;
        }
        /// <summary>
        /// ConvertBack compares the incoming brush by reference with four stock Brushes values, not
        /// with the resource brushes that Convert returns. A resource brush therefore maps back to
        /// a level only if it is that same object. Any other brush, or a value that isn't a
        /// SolidColorBrush, gives None.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var brush = value as SolidColorBrush;
            var toLevel = AlarmLevel.None;
            if (brush == Brushes.Gray)
            {
                toLevel = AlarmLevel.None;
            }
            else if (brush == Brushes.Green)
            {
                toLevel = AlarmLevel.Normal;
            }
            else if (brush == Brushes.YellowGreen)
            {
                toLevel = AlarmLevel.Warning;
            }
            else if (brush == Brushes.Red)
            {
                toLevel = AlarmLevel.Error;
            }
            return toLevel;
        }
    }
}
