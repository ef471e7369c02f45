/*
 * Returns the element of a bound IList at the index given by the converter parameter. It returns
 * null when the value isn't a list, the parameter isn't an int, or the index is at or past Count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class ListToItemConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is IList items)
            {
                // The parameter must be a boxed int. A XAML string parameter such as "0" fails
                // this match and yields null.
                if (parameter is int index)
                {
                    if (index < items.Count)
                        return items[index];
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
