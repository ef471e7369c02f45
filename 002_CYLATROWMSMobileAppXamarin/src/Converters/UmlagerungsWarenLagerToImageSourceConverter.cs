/*
 * Maps an UmlagerungsWarenLager binding value to an embedded PNG image source. Any other value, or
 * an entry with IsWmsLagerWareneingang set, yields null, so no image is shown.
 */
using System;
using System.Globalization;
using System.Reflection;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class UmlagerungsWarenLagerToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is UmlagerungsWarenLager))
                return null;

            var warenLager = (UmlagerungsWarenLager) value;

            // This flag is checked before IsWmsLager, so it wins when both are set.
            if (warenLager.IsWmsLagerWareneingang)
                return null;

            var imageName = warenLager.IsWmsLager ? "wmslager" : "standardlager";
            // For example, IsWmsLager true gives
            // CYLATRO.WMS.MobileApp.Xamarin.Resources.wmslager.png, which must match a resource
            // embedded in this assembly.
            var sourceName = $"CYLATRO.WMS.MobileApp.Xamarin.Resources.{imageName}.png";

            // Any exception from loading the resource is swallowed, and null is returned.
            try
            {
                return ImageSource.FromResource(sourceName, Assembly.GetExecutingAssembly());
            }
            catch (Exception)
            {
                // ignored
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
