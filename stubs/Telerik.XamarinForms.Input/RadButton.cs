// Stand-in for Telerik.XamarinForms.Input.RadButton (Telerik UI for Xamarin): a Xamarin.Forms
// Button with the border thickness the app sets. No rendering.
using Xamarin.Forms;

namespace Telerik.XamarinForms.Input
{
    public class RadButton : Button
    {
        public static readonly BindableProperty BorderThicknessProperty =
            BindableProperty.Create(nameof(BorderThickness), typeof(Thickness), typeof(RadButton), default(Thickness));

        public Thickness BorderThickness
        {
            get => (Thickness)GetValue(BorderThicknessProperty);
            set => SetValue(BorderThicknessProperty, value);
        }
    }
}
