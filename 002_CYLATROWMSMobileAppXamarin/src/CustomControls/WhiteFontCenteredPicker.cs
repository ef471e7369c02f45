/*
 * Empty Picker subclass that adds no members or behaviour of its own.
 */
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class WhiteFontCenteredPicker : Picker
    {
    }
}
