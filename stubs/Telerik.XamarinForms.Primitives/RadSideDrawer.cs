// Stand-in for Telerik.XamarinForms.Primitives.RadSideDrawer (Telerik UI for Xamarin): holds the
// main content and, while IsOpen, the drawer content as its children, so both are part of the
// page's element tree. Location, length and transition are kept only; no rendering or gestures.
using Telerik.XamarinForms.Primitives.SideDrawer;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Primitives
{
    public class RadSideDrawer : Grid
    {
        public static readonly BindableProperty MainContentProperty =
            BindableProperty.Create(nameof(MainContent), typeof(View), typeof(RadSideDrawer), propertyChanged: OnMainContentChanged);

        public static readonly BindableProperty DrawerContentProperty =
            BindableProperty.Create(nameof(DrawerContent), typeof(View), typeof(RadSideDrawer), propertyChanged: OnDrawerContentChanged);

        /// <summary>
        /// TwoWay, so a drawer closed by the control writes false back to the bound value.
        /// </summary>
        public static readonly BindableProperty IsOpenProperty =
            BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(RadSideDrawer), false, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((RadSideDrawer)bindable).UpdateDrawer());

        public View MainContent
        {
            get => (View)GetValue(MainContentProperty);
            set => SetValue(MainContentProperty, value);
        }

        public View DrawerContent
        {
            get => (View)GetValue(DrawerContentProperty);
            set => SetValue(DrawerContentProperty, value);
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public double DrawerLength { get; set; }

        public bool AreGesturesEnabled { get; set; }

        public SideDrawerLocation DrawerLocation { get; set; }

        public SideDrawerTransitionType DrawerTransitionType { get; set; }

        public double DrawerTransitionDuration { get; set; }

        private static void OnMainContentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var drawer = (RadSideDrawer)bindable;
            if (oldValue is View oldView)
            {
                drawer.Children.Remove(oldView);
            }
            if (newValue is View newView)
            {
                drawer.Children.Insert(0, newView);
            }
        }

        private static void OnDrawerContentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var drawer = (RadSideDrawer)bindable;
            if (oldValue is View oldView)
            {
                drawer.Children.Remove(oldView);
            }
            drawer.UpdateDrawer();
        }

        /// <summary>
        /// The drawer content is a child only while the drawer is open.
        /// </summary>
        private void UpdateDrawer()
        {
            var drawerContent = DrawerContent;
            if (drawerContent == null)
            {
                return;
            }
            if (IsOpen && drawerContent.Parent != this)
            {
                Children.Add(drawerContent);
            }
            else if (!IsOpen && drawerContent.Parent == this)
            {
                Children.Remove(drawerContent);
            }
        }
    }
}
