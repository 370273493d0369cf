/*
 * Picks one of two application resources from a bool: false gives ModListView and true gives
 * ModCardView.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Monitor.Styles.Converter
{
    public class ModuleContentTemplateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((bool)value == false)
            {
                return Application.Current.Resources["ModListView"];
            }

            return Application.Current.Resources["ModCardView"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (int)value;
        }
    }
}
