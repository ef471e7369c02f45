/*
 * Code-behind for a XAML content view that only loads its compiled markup in the constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MengenBestaetigung : ContentView
    {
        public MengenBestaetigung()
        {
            InitializeComponent();
        }
    }
}
