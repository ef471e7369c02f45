/*
 * A one-way binding converter that returns a bool, true only for the Artikel search type.
 */
using System;
using System.Globalization;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class SelectedSearchTypeToVisibleConverter : BindableObject, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, other values or other picker types all give false.
            if (value is EnumPickerType<SearchTypeId> st)
                return st.Id == SearchTypeId.Artikel;

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported; converting back throws.
            throw new NotImplementedException();
        }
    }
}
