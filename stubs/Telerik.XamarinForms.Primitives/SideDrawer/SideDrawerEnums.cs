// Stand-in for the side drawer enums of Telerik.XamarinForms.Primitives.SideDrawer (Telerik UI
// for Xamarin): only the values the app sets.
namespace Telerik.XamarinForms.Primitives.SideDrawer
{
    public enum SideDrawerLocation
    {
        Left,
        Right
    }

    public enum SideDrawerTransitionType
    {
        Push
    }
}
