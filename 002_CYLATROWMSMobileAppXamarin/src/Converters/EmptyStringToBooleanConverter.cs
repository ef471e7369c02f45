/*
 * Binding converter that returns false for null or an empty string, and true for any other string
 * or any non-null non-string value. Converting back always returns null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class EmptyStringToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string str)
            {
                return !String.IsNullOrEmpty(str);
            }
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
