/*
 * Fills the Context grid with one chart view for each of six chart view models whose settings
 * widget is visible. Binding a DashboardViewModel, or its RefreshView event, rebuilds the grid
 * from scratch. The chart's view type follows the kind of settings widget, and its grid cells come
 * from that widget's Row, Column and spans. Tapping any chart passes its settings widget to the
 * view model's OnWidgetSelected callback.
 */
using System;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Dashboard
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DashboardPage : ViewModelContentPage
	{
		public DashboardPage()
		{
			InitializeComponent();

			// All charts share this one recognizer, and OnWidgetTapped tells them apart by the
			// sender.
			OnWidgetTap = new TapGestureRecognizer();
			OnWidgetTap.Tapped += OnWidgetTapped;
		}

		public TapGestureRecognizer OnWidgetTap { get; }

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			if (BindingContext is DashboardViewModel viewModel)
			{
				// Removing before adding keeps a single subscription when the same view model is
				// bound again, so one refresh does not rebuild the grid twice.
				viewModel.RefreshView -= RefreshView;
				viewModel.RefreshView += RefreshView;

				AddWidgets();
			}
		}

		private void RefreshView()
		{
			AddWidgets();
		}

		private void AddWidgets()
		{
			// Clearing first makes each rebuild replace the earlier charts instead of appending to
			// them.
			Context.Children.Clear();

			if (BindingContext is DashboardViewModel viewModel)
			{
				AddWidget(viewModel.Picklisten);
				AddWidget(viewModel.Pakete);
				AddWidget(viewModel.Auftrag);
				AddWidget(viewModel.Inventur);
				AddWidget(viewModel.Pickwagen);
				AddWidget(viewModel.Versandboxen);
			}
		}

		private void AddWidget(ChartViewModel widgetListViewModel)
		{
			var settingsWidget = widgetListViewModel.SettingsWidget;
			if (settingsWidget.Visibility)
			{
				View defaultChart = null;

				switch (settingsWidget)
				{
					case CategoryWidget categoryWidget:
						// A WidgetType other than Pie or Bar leaves defaultChart null, so no view
						// is added.
						switch (categoryWidget.WidgetType)
						{
							case WidgetType.Pie:
								defaultChart = new DefaultPie
									{ViewModel = widgetListViewModel};
								break;
							case WidgetType.Bar:
								defaultChart = new DefaultChart
									{ViewModel = widgetListViewModel};
								break;
						}

						break;
					case DateTimeWidget _:
						defaultChart = new DefaultChartTime
							{ViewModel = widgetListViewModel};
						break;
					default:
						defaultChart = new DefaultChartTimeSince
							{ViewModel = widgetListViewModel};
						break;
				}

				if (defaultChart != null)
				{
					defaultChart.GestureRecognizers.Add(OnWidgetTap);
					// Right and bottom are exclusive edges, so Column 1 with ColumnSpan 2 passes 1
					// and 3 and covers columns 1 and 2.
					Context.Children.Add(defaultChart, settingsWidget.Column,
						settingsWidget.Column + settingsWidget.ColumnSpan, settingsWidget.Row,
						settingsWidget.Row + settingsWidget.RowSpan);
				}
			}
		}

		private void OnWidgetTapped(object sender, EventArgs e)
		{
			if (BindingContext is DashboardViewModel viewModel)
			{
				ChartViewModel chartViewModel = null;
				switch (sender)
				{
					case DefaultChartTime defaultChartTime:
						chartViewModel = defaultChartTime.ViewModel as ChartViewModel;
						break;
					case DefaultChart defaultChart:
						chartViewModel = defaultChart.ViewModel as ChartViewModel;
						break;
					case DefaultPie defaultPie:
						chartViewModel = defaultPie.ViewModel as ChartViewModel;
						break;
					case DefaultChartTimeSince defaultChartTimeSince:
						chartViewModel = defaultChartTimeSince.ViewModel as ChartViewModel;
						break;
				}

				// A sender of any other type leaves chartViewModel null, and the tap is ignored.
				if (chartViewModel != null)
				{
					viewModel.OnWidgetSelected?.Invoke(chartViewModel.SettingsWidget);
				}
			}
		}
	}
}
