/*
 * Maps an AlarmLevel to a DrawingBrush looked up by key in the application resources, for one-way
 * bindings. None and any level not listed share the AliceBlue key. ConvertBack is not supported.
 */
using static Monitor.BLL.Common.AlarmConfig;
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Monitor.Styles.Converter
{
    public class AlarmLevelToDrawingBrushStyleConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var level = (AlarmLevel)value;
            string resKey;

            switch (level)
            {
                case AlarmLevel.None:
                    resKey = "DottedBorderAliceBlue";
                    break;
                case AlarmLevel.Normal:
                    resKey = "DottedBorderGreen";
                    break;
                case AlarmLevel.Warning:
                    resKey = "DottedBorderYellow";
                    break;
                case AlarmLevel.Error:
                    resKey = "DottedBorderRed";
                    break;
                default:
                    resKey = "DottedBorderAliceBlue";
                    break;
            }

            // The lookup goes through Application.Current.Resources, so each key must be reachable
            // from the application's resource dictionary.
            var brush = (DrawingBrush)Application.Current.Resources[resKey];
            return brush;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
