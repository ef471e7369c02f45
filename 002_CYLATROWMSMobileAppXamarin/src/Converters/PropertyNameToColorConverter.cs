/*
 * Resolves a binding value used as a key into the application's resource dictionary and returns
 * the Color stored there. A missing key, a non-Color resource, or a non-string value gives
 * Transparent.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class PropertyNameToColorConverter : IValueConverter
    {
        /// <summary>
        /// Non-blank input is parsed with Color.FromHex; null, empty or whitespace gives
        /// Transparent.
        /// </summary>
        public static Color ConvertStringToColor(string s)
        {
            if (!string.IsNullOrWhiteSpace(s)) return Color.FromHex(s);
            return Color.Transparent;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var resourcesKey = value as string;
            // Two checks are needed: the key must exist and the stored resource must be a Color.
            if (resourcesKey != null && Application.Current.Resources.ContainsKey(resourcesKey))
                if (Application.Current.Resources[resourcesKey] is Color color)
                    return color;

            return Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }
    }
}
