/*
 * Loads the page's compiled XAML, then gives the slide view a template selector built from two
 * data templates held in the page's resources.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class SelectArtikelPage : ViewModelContentPage
    {
        public SelectArtikelPage()
        {
            InitializeComponent ();

            // This must follow InitializeComponent, which creates SlideView and fills Resources. A
            // missing key or a resource that isn't a DataTemplate throws here.
            SlideView.ItemTemplateSelector = new SlideDataTemplateSelector (new DataTemplate[]
            {
                (DataTemplate) Resources["EingelagerteArtikel"],
                (DataTemplate) Resources["OffenePositionen"]
            });
        }
    }
}
