/*
 * Maps a priority from 1 to 9 to an embedded PnG resource in the executing assembly. Any other
 * number or non-int input yields null.
 */
using System;
using System.Reflection;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class PicklistenPrioToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ImageSource source = null;

            if (value is int prio && prio > 0 && prio < 10)
            {
                // Priority 3, for example, gives the resource name ending in "Prio3.png".
                var path = $"CYLATRO.WMS.MobileApp.Xamarin.Resources.Prio{prio}.png";
                // Any exception while creating the source is swallowed, so the converter returns
                // null instead of throwing.
                try
                {
                    source = ImageSource.FromResource(path, Assembly.GetExecutingAssembly());
                }
                catch(Exception)
                {
                }
            }

            return source;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
