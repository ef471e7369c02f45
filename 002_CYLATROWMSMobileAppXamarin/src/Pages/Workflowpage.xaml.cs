/*
 * Declares a page deriving from ViewModelPopupPage whose constructor only loads its compiled XAML
 * layout.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkflowPage : ViewModelPopupPage
    {
        public WorkflowPage()
        {
            // Named XAML elements stay null until this generated call builds them.
            InitializeComponent();
        }
    }
}
