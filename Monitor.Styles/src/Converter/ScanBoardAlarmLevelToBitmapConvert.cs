/*
 * Picks a bitmap from the application resources by building the key
 * "ScanBoard.{parameter}.{level}", so the converter parameter is required. None uses the Default
 * level's name, so with parameter P both None and Default give "ScanBoard.P.Default". A missing
 * key, a resource that isn't a BitmapImage, or an exception during lookup all give null.
 */
using static Monitor.BLL.Common.AlarmConfig;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Monitor.Styles.Converter
{
    public class ScanBoardAlarmLevelToBitmapConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var para = parameter.ToString();
            var level = (AlarmLevel)value;

            if (level == AlarmLevel.None)
            {
                level = AlarmLevel.Default;
            }

            var key = string.Format("ScanBoard.{0}.{1}", para, level.ToString());
            BitmapImage bitmap;
            try
            {
                bitmap = Application.Current.Resources[key] as BitmapImage;
            }
            catch
            {
                bitmap = null;
            }
            return bitmap;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
