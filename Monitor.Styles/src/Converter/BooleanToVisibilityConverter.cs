/*
 * Converts a bool to a Visibility, inverted when the converter parameter is "-1". The hidden state
 * is always Collapsed, never Hidden.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Monitor.Styles.Converter
{
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool isTrue = System.Convert.ToBoolean(value);
            Visibility visibilityTrue;
            if (parameter != null && parameter.ToString() == "-1")
                visibilityTrue = isTrue ? Visibility.Collapsed : Visibility.Visible;
            else
                visibilityTrue = isTrue ? Visibility.Visible : Visibility.Collapsed;
            // Returns the enum name, such as "Collapsed", rather than the enum value, which leaves
            // the binding to convert the string for the target property.
            return visibilityTrue.ToString();
        }

        /// <summary>
        /// ConvertBack ignores the parameter: Visible gives true, and Hidden or Collapsed gives
        /// false.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int v;
            if ((Visibility)value == Visibility.Visible)
                v = 0;
            else
                v = 1;
            return v == 0 ? true : false;
        }
    }
}
