/*
 * Defines a MengenEntry subclass whose layout comes from its partner XAML markup, compiled at
 * build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MengenEntryHorizontal : MengenEntry
    {
        public MengenEntryHorizontal()
        {
            // Builds the controls declared in the XAML; they don't exist until this call runs.
            InitializeComponent();
        }
    }

}
