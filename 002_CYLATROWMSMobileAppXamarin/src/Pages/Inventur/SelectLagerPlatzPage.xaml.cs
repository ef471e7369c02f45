/*
 * XAML-compiled page whose constructor only builds its markup-defined view, inheriting everything
 * else from ViewModelContentPage.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Inventur
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLagerPlatzPage : ViewModelContentPage
    {
        public SelectLagerPlatzPage()
        {
            InitializeComponent();
        }
    }
}
