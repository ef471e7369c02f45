/*
 * Defines a reusable Xamarin.Forms content view whose layout comes from compiled XAML markup.
 */
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MengenModeImage : global::Xamarin.Forms.ContentView
    {
        public MengenModeImage()
        {
            // Builds the children declared in XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
