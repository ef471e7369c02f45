/*
 * Builds a page whose slide view gets a template selector made from four XAML resource templates,
 * and exposes the selected slide index as a property that raises change notifications for
 * bindings.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArtikelPage : ViewModelContentPage
    {
        int selectedArtikelInfoView;

        public ArtikelPage()
        {
            InitializeComponent();
            // InitializeComponent must run first, because the Resources lookups and PageSlideView
            // only exist after it.
            PageSlideView.ItemTemplateSelector = new CustomControls.SlideDataTemplateSelector(new DataTemplate[] { (DataTemplate)Resources["ArtikelInfo"], (DataTemplate)Resources["ArtikelLagerplatz"], (DataTemplate)Resources["ArtikelBox"], (DataTemplate)Resources["ArtikelVorgabe"] });
            // Going through the property setter raises PropertyChanged with 0 at startup.
            SelectedItemsPage = 0;
        }

        public int SelectedItemsPage { get => selectedArtikelInfoView; set
            {
                selectedArtikelInfoView = value;
                // This string must match the property name exactly, or bindings on
                // SelectedItemsPage won't update.
                OnPropertyChanged("SelectedItemsPage");
            }
        }
    }
}
