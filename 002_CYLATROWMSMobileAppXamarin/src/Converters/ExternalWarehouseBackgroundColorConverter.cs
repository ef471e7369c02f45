using System;
using System.Globalization;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class ExternalWarehouseBackgroundColorConverter : IValueConverter
    {
        /// <summary>
        /// An order for an external warehouse gets the application's
        /// "ExternalWarehouseBackgroundColor"; any other order keeps a transparent background.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool isExternalWarehouse && isExternalWarehouse
                && Application.Current.Resources.TryGetValue("ExternalWarehouseBackgroundColor", out var color)
                && color is Color)
            {
                return color;
            }

            return Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
