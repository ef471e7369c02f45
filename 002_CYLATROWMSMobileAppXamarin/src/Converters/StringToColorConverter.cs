/*
 * Turns a bound hex color string into a Color; null, non-string, empty or whitespace values become
 * Transparent.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class StringToColorConverter : IValueConverter
    {
        /// <summary>
        /// Public and static, so it is usable without a converter instance.
        /// </summary>
        public static Color ConvertStringToColor(string s)
        {
            if (!string.IsNullOrWhiteSpace(s)) return Color.FromHex(s);
            return Color.Transparent;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string stringvalue)
                return ConvertStringToColor(stringvalue);

            return Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back always yields an empty string, whatever the color.
            return string.Empty;
        }
    }
}
