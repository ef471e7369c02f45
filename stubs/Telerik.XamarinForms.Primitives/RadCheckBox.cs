// Stand-in for Telerik.XamarinForms.Primitives.RadCheckBox (Telerik UI for Xamarin): the
// Xamarin.Forms CheckBox with its IsChecked. No rendering.
using Xamarin.Forms;

namespace Telerik.XamarinForms.Primitives
{
    public class RadCheckBox : CheckBox
    {
    }
}
