/*
 * Declares a page whose layout is defined in XAML and compiled at build time.
 */
namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImagePage : ViewModelContentPage
    {
        public ImagePage()
        {
            // Builds the controls declared in XAML; named elements stay null until this call runs.
            this.InitializeComponent();
        }
    }
}
