/*
 * Builds a grid of tappable placeholder cells sized by the view model's MaxColumn and MaxRow, and
 * lets the user mark a rectangle of cells. Cells are rebuilt whenever the binding context changes
 * and are colored by whether a widget occupies them and whether it is the selected one. While
 * SubmitPosition cannot execute, a tap records the start cell. Otherwise it records the end cell
 * and moves the highlight from the old rectangle to the new one. Every cell shares one gesture
 * recognizer, so the handler reads the tapped cell's position from the Grid attached properties.
 */
namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Dashboard;

using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;
using System;
using global::Xamarin.Forms;
using global::Xamarin.Forms.Xaml;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SelectDashboardWidgetPosition : ViewModelPopupPage
{
    public SelectDashboardWidgetPosition()
    {
        this.InitializeComponent();

        // A single recognizer is shared by every placeholder, and it is created before any binding
        // context can trigger AddPositions.
        this.PlaceholderTap = new TapGestureRecognizer();
        this.PlaceholderTap.Tapped += this.OnPlaceholderTapped;
    }

    public TapGestureRecognizer PlaceholderTap { get; }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        this.AddPositions();
    }

    private void AddPositions()
    {
        if (this.BindingContext is SelectDashboardWidgetPositionViewModel dashboard)
        {
            // Clearing stops a second binding context change from stacking duplicate cells.
            this.Positions.Children.Clear();
            for (int column = 0; column <= dashboard.MaxColumn; column++)
            {
                for (int row = 0; row <= dashboard.MaxRow; row++)
                {
                    // Because the loops run column by column, this is the final iteration, so only
                    // the bottom-right cell is left out. For example, MaxColumn 2 and MaxRow 1
                    // give five of six cells.
                    if (column == dashboard.MaxColumn && row == dashboard.MaxRow)
                    {
                        return;
                    }

                    Color backgroundColor = Color.FromHex("#E2E2E2");
                    Widget widgetOnPosition = dashboard.GetWidgetOnPosition(column, row);

                    if (widgetOnPosition != null)
                    {
                        backgroundColor = Color.FromHex(widgetOnPosition.Equals(dashboard.SelectedDashboardWidget) ? "#A1CDA8" : "#C2C2C2");
                    }

                    BoxView placeholder = new() { BackgroundColor = backgroundColor };
                    placeholder.GestureRecognizers.Add(this.PlaceholderTap);
                    this.Positions.Children.Add(placeholder, column, row);
                }
            }
        }
    }

    private void OnPlaceholderTapped(object sender, EventArgs e)
    {
        if (sender is BoxView boxView)
        {
            if (this.BindingContext is SelectDashboardWidgetPositionViewModel dashboard)
            {
                // Sets the start cell and changes its saturation to 0.5.
                if (!dashboard.SubmitPosition.CanExecute(null))
                {
                    dashboard.StartColumn = Grid.GetColumn(boxView);
                    dashboard.StartRow = Grid.GetRow(boxView);

                    boxView.BackgroundColor = boxView.BackgroundColor.WithSaturation(0.5);
                }
                else
                {
                    // Applies -0.5 over the previous rectangle before the end cell changes, then
                    // applies 0.5 over the new one.
                    this.SetColor(dashboard, -0.5);

                    dashboard.EndColumn = Grid.GetColumn(boxView);
                    dashboard.EndRow = Grid.GetRow(boxView);

                    this.SetColor(dashboard, 0.5);
                }
            }
        }
    }

    private void SetColor(SelectDashboardWidgetPositionViewModel dashboard, double saturation)
    {
        // Normalizes the corners, so a start of (3,1) and an end of (1,2) cover columns 1–3 and
        // rows 1–2.
        int startColumn = Math.Min(dashboard.StartColumn, dashboard.EndColumn);
        int endColumn = Math.Max(dashboard.StartColumn, dashboard.EndColumn);
        int startRow = Math.Min(dashboard.StartRow, dashboard.EndRow);
        int endRow = Math.Max(dashboard.StartRow, dashboard.EndRow);

        foreach (View child in this.Positions.Children)
        {
            int column = Grid.GetColumn(child);
            int row = Grid.GetRow(child);

            if (column >= startColumn && column <= endColumn && row >= startRow && row <= endRow)
            {
                // Skips the start cell so the saturation set by the first tap stays.
                if (column != dashboard.StartColumn || row != dashboard.StartRow)
                {
                    child.BackgroundColor = child.BackgroundColor.WithSaturation(saturation);
                }
            }
        }
    }
}
