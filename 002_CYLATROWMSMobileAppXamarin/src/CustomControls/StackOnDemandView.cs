/*
 * Overrides the add and remove steps of OnDemandView to put its View into the given StackLayout's
 * children and take it out again.
 */
using System;
using System.ComponentModel;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class StackOnDemandView<TView, TViewModel> : OnDemandView<TView, TViewModel>
        where TView : View, new()
        where TViewModel : INotifyPropertyChanged
    {
        public StackOnDemandView(StackLayout stack) : base(stack)
        {
            Stack = stack ?? throw new ArgumentNullException(nameof(stack));
        }

        public StackLayout Stack { get; }

        /// <summary>
        /// An index greater than the current child count makes Insert throw.
        /// </summary>
        public int? Position { get; set; }

        protected override void AddView()
        {
            // With Position 2, the view is inserted as the third child. With no Position, it is
            // appended after the existing children.
            int position = Position ?? 0;
            if (Position.HasValue)
            {
                Stack.Children.Insert(position, View);
            }
            else
            {
                Stack.Children.Add(View);
            }
        }

        protected override void RemoveView()
        {
            Stack.Children.Remove(View);
        }
    }
}
