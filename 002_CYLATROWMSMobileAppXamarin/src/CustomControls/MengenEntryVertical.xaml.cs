/*
 * A MengenEntry subclass whose constructor loads its XAML markup, which is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml.Internals;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MengenEntryVertical : MengenEntry
    {
        public MengenEntryVertical()
        {
            // Creates the elements declared in the paired XAML file; they do not exist before this
            // call.
            InitializeComponent();
        }
    }
}
