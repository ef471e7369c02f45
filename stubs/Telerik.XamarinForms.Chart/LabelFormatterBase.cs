// Stand-in for Telerik.XamarinForms.Chart.LabelFormatterBase<T> (Telerik UI for Xamarin): the
// base of the app's axis label formatters.
namespace Telerik.XamarinForms.Chart
{
    public abstract class LabelFormatterBase<T>
    {
        public abstract string FormatTypedValue(T value);
    }
}
