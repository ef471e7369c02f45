/*
 * Code-behind for a ViewModelContentPage whose constructor only builds the controls declared in
 * its compiled XAML.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.FreierWareneingang
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectArtikelPage : ViewModelContentPage
    {
        #region Properties

        #endregion

        #region Constructors

        public SelectArtikelPage()
        {
            // Without this generated call, the XAML-declared controls are never created.
            InitializeComponent();
        }

        #endregion
    }
}
