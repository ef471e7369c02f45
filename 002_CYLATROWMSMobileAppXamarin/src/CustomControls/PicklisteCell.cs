/*
 * A list cell whose layout is defined in its paired, precompiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PicklisteCell : ViewCell
    {
        public PicklisteCell()
        {
            // Builds the cell's view from that markup.
            InitializeComponent();
        }
    }
}
