using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    public class SelectDashboardWidgetPositionViewModel : PageViewModel
    {
        private readonly IDashboardDomainModel dashboardDomain;

        private bool hideWidget;

        private int startColumn = -1;

        private int startRow = -1;

        /// <summary>
        /// Creates a new instance of the <see cref="SelectDashboardWidgetPositionViewModel" /> class.
        /// </summary>
        /// <param name="parameters"><see cref="IPageViewModelParams" />.</param>
        /// <param name="dashboardDomain">Domain for handling the dashboard.</param>
        /// <exception cref="ArgumentNullException"><paramref name="dashboardDomain" /> is <see langword="null" />.</exception>
        public SelectDashboardWidgetPositionViewModel(
            IPageViewModelParams parameters,
            IDashboardDomainModel dashboardDomain
        )
            : base(parameters)
        {
            this.dashboardDomain = dashboardDomain ?? throw new ArgumentNullException(nameof(dashboardDomain));

            // Without a selected widget the key ends with an empty suffix and the default name is
            // used.
            var key = $"SelectDashboardWidgetPosition_Widget_{dashboardDomain.SelectedDashboardWidget?.StorageKey}";
            var widgetName = LocalizationProvider.LocalizeWithDefault(key, nameof(Widget));
            Title = LocalizationProvider.Localize("SelectDashboardWidgetPosition_Title", widgetName);
            SubmitPositionButtonText = LocalizationProvider.Localize("SelectDashboardWidgetPosition_SubmitButton_Title");
            HideWidgetText = LocalizationProvider.Localize("SelectDashboardWidgetPosition_HideWidgetLabel_Text");

            // Only visible widgets belong to the grid; hidden ones are skipped by AddWidget.
            AllWidgets = new List<Widget>();
            AddWidget(SettingsData.Pickliste);
            AddWidget(SettingsData.Paket);
            AddWidget(SettingsData.Auftrag);
            AddWidget(SettingsData.Inventur);
            AddWidget(SettingsData.Pickwagen);
            AddWidget(SettingsData.Versandboxen);

            SubmitPosition = CreateCommand(SelectPlaceholders, CanSubmitPosition, nameof(SubmitPosition));
        }

        /// <summary>
        /// All widgets.
        /// </summary>
        public List<Widget> AllWidgets
        {
            get;
        }

        /// <summary>
        /// The largest column end of all widgets.
        /// </summary>
        public int MaxColumn => AllWidgets.Select(w => w.Column + w.ColumnSpan).DefaultIfEmpty(1).Max();

        /// <summary>
        /// The largest row end of all widgets.
        /// </summary>
        public int MaxRow => AllWidgets.Select(w => w.Row + w.RowSpan).DefaultIfEmpty(1).Max();

        /// <summary>
        /// The selected dashboard widget.
        /// </summary>
        public Widget SelectedDashboardWidget => dashboardDomain.SelectedDashboardWidget;

        /// <summary>
        /// Column where the widget should be displayed.
        /// </summary>
        public int StartColumn
        {
            get => startColumn;
            set
            {
                startColumn = value;
                // The submit state depends on this value, so the command must be told to
                // re-evaluate it.
                SubmitPosition.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Row where the widget should be displayed.
        /// </summary>
        public int StartRow
        {
            get => startRow;
            set
            {
                startRow = value;
                SubmitPosition.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Command to submit position.
        /// </summary>
        public RelayCommand SubmitPosition { get; }

        /// <summary>
        /// The text of the submit-button.
        /// </summary>
        public string SubmitPositionButtonText
        {
            get;
        }

        /// <summary>
        /// The end column where the widget should be displayed.
        /// </summary>
        public int EndColumn 
        { 
            get; 
            set; 
        } = -1;

        /// <summary>
        /// The end row where the widget should be displayed.
        /// </summary>
        public int EndRow
        {
            get; 
            set;
        } = -1;

        /// <summary>
        /// The text of the hide widget label.
        /// </summary>
        public string HideWidgetText
        {
            get;
        }

        /// <summary>
        /// Indicates if the widget should be hidden.
        /// </summary>
        public bool HideWidget
        {
            get => hideWidget;
            set
            {
                hideWidget = value;
                SubmitPosition.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets widget if there is a widget.
        /// </summary>
        /// <param name="column">The column where the widget should be displayed.</param>
        /// <param name="row">The row where the widget should be displayed.</param>
        public Widget GetWidgetOnPosition(int column, int row)
            => AllWidgets.FirstOrDefault(w => w.Column <= column && w.Column + w.ColumnSpan > column && w.Row <= row && w.Row + w.RowSpan > row);

        /// <summary>
        /// Adds widget to the collection if the widget is visible.
        /// </summary>
        /// <param name="widget"><see cref="Widget"/>.</param>
        private void AddWidget(Widget widget)
        {
            // A null widget is also skipped.
            if (widget?.Visibility == true)
            {
                AllWidgets.Add(widget);
            }
        }

        /// <summary>
        /// Selects the placeholder/position of the selected widget.
        /// </summary>
        /// <param name="column">The column where the widget should be displayed.</param>
        /// <param name="row">The row where the widget should be displayed.</param>
        private void SelectOnePlaceholder(int column, int row)
        {
            int columnSpan = 1;
            int rowSpan = 1;
            var replacedWidget = GetWidgetOnPosition(column, row);
            // The selected widget may already sit in the cell it is being moved to; it is then not
            // treated as an obstacle.
            if (replacedWidget is not null && !Equals(replacedWidget, SelectedDashboardWidget))
            {
                // Clicking the top-left cell of another widget swaps the two: the selected widget
                // takes over the full span of the other one, and the other one gets the old
                // position and size of the selected widget.
                if (replacedWidget.Column == column && replacedWidget.Row == row)
                {
                    columnSpan = replacedWidget.ColumnSpan;
                    rowSpan = replacedWidget.RowSpan;
                    // ChangePositions reads the selected widget's old position, so it must run
                    // before that position is overwritten below.
                    ChangePositions(replacedWidget);
                }
                else if (!MinimizeWidget(replacedWidget, (replacedWidget.Column + replacedWidget.ColumnSpan - 1) == column, (replacedWidget.Row + replacedWidget.RowSpan - 1) == row))
                {
                    AddNextDashboardWidget(replacedWidget);
                }
            }

            SelectedDashboardWidget.Column = column;
            SelectedDashboardWidget.Row = row;
            SelectedDashboardWidget.ColumnSpan = columnSpan;
            SelectedDashboardWidget.RowSpan = rowSpan;
            dashboardDomain.PlaceholderSelected();
        }

        /// <summary>
        /// Selects the placeholder/position of the selected widget.
        /// </summary>
        private void SelectPlaceholders()
        {
            var widget = SelectedDashboardWidget;
            if (widget is null)
            {
                return;
            }
            else if (!widget.Visibility && !HideWidget)
            {
                widget.Visibility = true;
                AllWidgets.Add(widget);
            }
            else if (HideWidget)
            {
                widget.Visibility = false;
                AllWidgets.Remove(widget);
                dashboardDomain.PlaceholderSelected();
                return;
            }

            // Both end values stay at -1 when only a single cell was picked, so a range is only
            // handled when an end was set.
            if (EndColumn < 0 && EndRow < 0)
            {
                SelectOnePlaceholder(StartColumn, StartRow);
                return;
            }

            var minColumn = Math.Min(StartColumn, EndColumn);
            var minRow = Math.Min(StartRow, EndRow);
            var maxColumn = Math.Max(StartColumn, EndColumn);
            var maxRow = Math.Max(StartRow, EndRow);
            // Spans are inclusive of both ends, e.g. start column 3 and end column 1 give a span
            // of 3 starting at column 1.
            var columnSpan = Math.Abs(StartColumn - EndColumn) + 1;
            var rowSpan = Math.Abs(StartRow - EndRow) + 1;

            var replacedWidget = GetWidgetsOnSelectedPositions(minColumn, minRow, maxColumn, maxRow);
            // The widget being placed may overlap its own new area and must not be swapped with or
            // hidden from itself.
            replacedWidget.Remove(widget);

            if (replacedWidget.Count == 1)
            {
                var replaced = replacedWidget.First();
                // A single widget that exactly fills the chosen area is swapped; this must run
                // before the new position is assigned so the swap uses the old one.
                if (replaced.Column == minColumn && replaced.Row == minRow && replaced.ColumnSpan == columnSpan && replaced.RowSpan == rowSpan)
                {
                    ChangePositions(replaced);
                }
                else
                {
                    var endColumn = replaced.Column + replaced.ColumnSpan - 1;
                    var endRow = replaced.Row + replaced.RowSpan - 1;
                    // Shrinking is only allowed along an edge the range lies on completely, i.e.
                    // the range is one column wide on the obstacle's last column, or one row tall
                    // on its last row.
                    bool isEndColumn = endColumn == minColumn && endColumn == maxColumn;
                    bool isEndRow = endRow == minRow && endRow == maxRow;
                    if (!MinimizeWidget(replaced, isEndColumn, isEndRow))
                    {
                        AddNextDashboardWidget(replaced);
                    }
                }
            }
            else if (replacedWidget.Count > 1)
            {
                // Several widgets in the way are all set aside, since no single swap or shrink can
                // clear the area.
                replacedWidget.ForEach(AddNextDashboardWidget);
            }

            widget.Column = minColumn;
            widget.Row = minRow;
            widget.ColumnSpan = columnSpan;
            widget.RowSpan = rowSpan;
            dashboardDomain.PlaceholderSelected();
        }

        /// <summary>
        /// Finds widgets that overlap the range in at least one cell.
        /// </summary>
        private List<Widget> GetWidgetsOnSelectedPositions(int minColumn, int minRow, int endColumn, int endRow)
            => AllWidgets.Where(w => w.Column <= endColumn && w.Column + w.ColumnSpan - 1 >= minColumn &&
            w.Row <= endRow && (w.Row + w.RowSpan - 1) >= minRow).ToList();

        /// <summary>
        /// Changes positions of the widgets
        /// </summary>
        /// <param name="replacedWidget"><see cref="Widget"/>.</param>
        private void ChangePositions(Widget replacedWidget)
        {
            replacedWidget.Column = SelectedDashboardWidget.Column;
            replacedWidget.Row = SelectedDashboardWidget.Row;
            replacedWidget.ColumnSpan = SelectedDashboardWidget.ColumnSpan;
            replacedWidget.RowSpan = SelectedDashboardWidget.RowSpan;
        }

        /// <summary>
        /// Minimalizes the widget that is on the selected position.
        /// </summary>
        /// <param name="replacedWidget"><see cref="Widget"/>.</param>
        /// <param name="isEndColumn">Indicates if the replaced widget has the same end column as the end column from the new widget.</param>
        /// <param name="isEndRow">Indicates if the replaced widget has the same end row as the end row from the new widget.</param>
        /// <returns><see cref="bool"/></returns>
        private bool MinimizeWidget(Widget replacedWidget, bool isEndColumn, bool isEndRow)
        {
            // Returns false when neither span could be reduced, so the caller hides the widget
            // instead.
            var handled = true;
            // On the bottom-right cell the row span is reduced first, the column span only for a
            // single-row widget.
            if (isEndColumn && isEndRow)
            {
                if (replacedWidget.RowSpan > 1)
                {
                    replacedWidget.RowSpan--;
                }
                else if (replacedWidget.ColumnSpan > 1)
                {
                    replacedWidget.ColumnSpan--;
                }
            }
            else if (isEndColumn && replacedWidget.ColumnSpan > 1)
            {
                replacedWidget.ColumnSpan--;
            }
            else if (isEndRow && replacedWidget.RowSpan > 1)
            {
                replacedWidget.RowSpan--;
            }
            else
            {
                handled = false;
            }

            return handled;
        }

        /// <summary>
        /// Hides the widget and adds it to the next dashboard widgets.
        /// </summary>
        /// <param name="nextWidget"><see cref="Widget"/>.</param>
        private void AddNextDashboardWidget(Widget nextWidget)
        {
            // The widget is taken off the grid and queued so it can be placed again later.
            nextWidget.Visibility = false;
            AllWidgets.Remove(nextWidget);
            dashboardDomain.NextDashboardWidgets.Add(nextWidget);
        }

        /// <summary>
        /// Indicates if widget can be submitted
        /// </summary>
        private bool CanSubmitPosition()
            => StartColumn >= 0 && StartRow >= 0 || HideWidget;
    }
}
