/*
 * Code-behind for a content view whose layout is declared in XAML and compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArtikelEingabeVerticalNumPad : ContentView
    {
        public ArtikelEingabeVerticalNumPad()
        {
            // Builds the views declared in the XAML; named elements stay null until this call
            // runs.
            InitializeComponent();
        }
    }
}
