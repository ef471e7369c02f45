/*
 * Code-behind for a content view whose layout comes from XAML, compiled at build time.
 */
using System.Runtime.CompilerServices;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArtikelEingabeEditControls : ContentView
    {
        public ArtikelEingabeEditControls ()
        {
            // Builds the controls declared in the XAML, so any named elements stay unset until
            // this call.
            this.InitializeComponent ();
        }
    }
}
