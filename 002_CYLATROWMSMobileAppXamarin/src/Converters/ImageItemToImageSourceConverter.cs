/*
 * Turns a bound Model.Image.Image into an ImageSource built from its Bild byte array. It returns
 * null when the item or its bytes are null. Converting back throws.
 */
using System;
using CYLATRO.WMS.MobileApp.Model.Image;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class ImageItemToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ImageSource source = null;

            if (value != null)
            {
                // Any other non-null type bound here makes this cast throw an
                // InvalidCastException.
                var item = (Model.Image.Image)value;

                if (item.Bild != null)
                {
                    // Each time the factory is invoked, it creates a new MemoryStream over the
                    // same array.
                    source = ImageSource.FromStream(() => new System.IO.MemoryStream(item.Bild));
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
