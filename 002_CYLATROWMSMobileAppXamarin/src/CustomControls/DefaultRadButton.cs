/*
 * Subclasses the Telerik RadButton and adds no behavior of its own.
 */
using Telerik.XamarinForms.Input;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class DefaultRadButton : RadButton
    {
        public DefaultRadButton()
        {
        }
    }
}
