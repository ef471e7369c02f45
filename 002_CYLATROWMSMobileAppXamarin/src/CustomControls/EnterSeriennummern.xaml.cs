/*
 * Code-behind for a compiled XAML content view; its layout and controls come only from the paired
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnterSeriennummern : ContentView
    {
        public EnterSeriennummern()
        {
            // Builds the controls declared in the XAML; any named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
