/*
 * Parses numbers written with '.' as the decimal point under any culture by first swapping each
 * '.' for the current culture's separator. Under a comma culture, "2.75" becomes "2,75" and parses
 * as 2.75. Blank input gives zero.
 */
using System;
using System.Globalization;

namespace Monitor.Styles.Global
{
    public static class CustomConvert
    {
        public static double ToDouble(string value)
        {
            if (String.IsNullOrWhiteSpace(value))
            {
                return 0;
            }

            return Convert.ToDouble(value.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
        }

        public static decimal ToDecimal(string value)
        {
            if (String.IsNullOrWhiteSpace(value))
            {
                return Decimal.Zero;
            }
            return Convert.ToDecimal(value.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
        }
    }
}
