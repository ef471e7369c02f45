using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class GridOnDemandView<TView, TViewModel> : OnDemandView<TView, TViewModel>
        where TView : View, new()
        where TViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The grid is both handed to the base and kept here for adding and removing the view.
        /// </summary>
        public GridOnDemandView(Grid grid) : base(grid)
        {
            Grid = grid ?? throw new ArgumentNullException(nameof(grid));
        }

        public Grid Grid { get; }

        public int Row { get; set; }

        public int Column { get; set; }

        public int ColumnSpan { get; set; } = 1;

        /// <summary>
        /// The view is placed in the cell at Row and Column, spanning ColumnSpan columns.
        /// </summary>
        protected override void AddView()
        {
            Grid.SetColumnSpan(View, ColumnSpan);
            Grid.Children.Add(View, Column, Row);
        }

        protected override void RemoveView()
        {
            Grid.Children.Remove(View);
        }
    }
}
