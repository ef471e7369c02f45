/*
 * Binding converter that returns true only when the value is an IList with at least one item. Null
 * and non-list values return false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class ListToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is IList items)
            {
                return items.Count > 0;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throwing null raises a NullReferenceException, so any conversion back from the
            // target fails.
            throw null;
        }
    }
}
