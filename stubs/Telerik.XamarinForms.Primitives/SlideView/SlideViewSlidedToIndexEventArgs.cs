// Stand-in for Telerik.XamarinForms.Primitives.SlideView.SlideViewSlidedToIndexEventArgs (Telerik
// UI for Xamarin): the index a slide view moved to.
using System;

namespace Telerik.XamarinForms.Primitives.SlideView
{
    public class SlideViewSlidedToIndexEventArgs : EventArgs
    {
        public SlideViewSlidedToIndexEventArgs(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }
}
