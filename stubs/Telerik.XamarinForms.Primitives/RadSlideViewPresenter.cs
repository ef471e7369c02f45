// Stand-in for Telerik.XamarinForms.Primitives.RadSlideViewPresenter (Telerik UI for Xamarin): the
// container a slide view hands to its template selector; it holds the slide view's items and
// shows the current slide as its content. No rendering.
using System.Collections;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Primitives
{
    public class RadSlideViewPresenter : ContentView
    {
        public IEnumerable ItemsSource { get; internal set; }
    }
}
