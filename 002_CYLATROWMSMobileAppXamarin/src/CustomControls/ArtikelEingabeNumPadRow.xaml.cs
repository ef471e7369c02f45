/*
 * Code-behind for a content view that switches NumberStack between vertical and horizontal
 * stacking according to the width it is allocated.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArtikelEingabeNumPadRow : ContentView
    {
        public ArtikelEingabeNumPadRow()
        {
            InitializeComponent();
        }


        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Width of 700 is the threshold: 600 gives a vertical stack, while 700 or 800 gives a
            // horizontal one.
            if (width < 700)
            {
                // Orientation is set only when it differs from the target.
                if (NumberStack.Orientation == StackOrientation.Horizontal)
                {
                    NumberStack.Orientation = StackOrientation.Vertical;
                }
            }
            else
            {
                if (NumberStack.Orientation == StackOrientation.Vertical)
                {
                    NumberStack.Orientation = StackOrientation.Horizontal;
                }
            }
        }
    }
}
