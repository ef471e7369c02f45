using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
	/// <summary>
	/// Represents the used ListViewModel for all DateTime-Based Lists.
	/// </summary>
	/// <typeparam name="TServiceRequestType"></typeparam>
	public class DateTimeChartServiceRequestListViewModel<TServiceRequestType>:
		ServiceListRequestListViewModel<DatetimeDataPreview, DatetimeDataPreviewModel, TServiceRequestType> where TServiceRequestType : class, IServiceListRequest<DatetimeDataPreview>
	{
		public IDateTimeToStringFormatter DateTimeToStringFormatter { get; set; }

		/// <summary>
		/// Creates a new instance of the <see cref="DateTimeChartServiceRequestListViewModel{TServiceRequestType}"/> class.
		/// </summary>
		public DateTimeChartServiceRequestListViewModel(IBaseViewModelParams parameters, TServiceRequestType serviceListRequest) : base(parameters, serviceListRequest)
		{

		}

		/// <summary>
		/// Adds the View Model for the given result item.
		/// </summary>
		/// <param name="model">The model to add the ViewModel for.</param>
		/// <param name="viewModels">The List of ViewModels to add the ViewModel to.</param>
		protected override void AddViewModelsForResultItem(DatetimeDataPreview model, List<DatetimeDataPreviewModel> viewModels)
		{
			// The shared formatter is pushed into each model before wrapping it, since the preview
			// title reads it from the model; if it is left null the date part of the title comes
			// out empty.
			model.DateTimeToStringFormatter = DateTimeToStringFormatter;
			var viewmodel = CreateViewModel<DatetimeDataPreviewModel>(model);
			viewModels.Add(viewmodel);
		}
	}

	/// <summary>
	/// Represents it own <see cref="ChartViewModel"/> for special methods and alternativ SerrviceRequests wich return a list of <see cref="DatetimeDataSince"/>
	/// </summary>
	public class DateTimeSinceChartServiceRequestViewModel<TServiceRequestType> : ChartViewModel where TServiceRequestType: class, IServiceDatetimeDataSinceListRequest
	{
		/// <summary>
		/// Kept separate from DateTimeChartViewModel because this chart's title takes the smallest
		/// bar count and today's total instead of the interval and step.
		/// </summary>
		private string titleRessource;

		/// <summary>
		/// Creates new instance of the <see cref="DateTimeSinceChartServiceRequestViewModel{TServiceRequestType}"/> class.
		/// </summary>
		public DateTimeSinceChartServiceRequestViewModel(IBaseViewModelParams parameters, TServiceRequestType serviceRequest, Widget settingsWidget) : base(parameters: parameters, serviceRequest, settingsWidget)
		{
			ServiceRequest = serviceRequest ?? throw new ArgumentNullException(nameof(serviceRequest));
			BarItems = new System.Collections.ObjectModel.ObservableCollection<DatetimeDataSinceViewModel>();
		}

		/// <summary>
		/// Gets the current Service request
		/// </summary>
		public TServiceRequestType ServiceRequest { get; }

		/// <summary>
		/// Gets the bar items, which are shown in the Chart.
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<DatetimeDataSinceViewModel> BarItems { get; }

		/// <summary>
		/// Gets the formatter which formats Dates to string.
		/// </summary>
		public IDateTimeToStringFormatter DateTimeToStringFormatter => new DateTimeToMonthFormatter();

		/// <summary>
		/// Gets or sets the title ressource string.
		/// </summary>
		public string TitleRessource
		{
			get => titleRessource;
			set
			{
				// A null resource is stored but no title is built, because Localize needs a key.
				if(titleRessource != value)
				{
					titleRessource = value;
					if (value != null)
						UpdateTitle();
				}
			}
		}

		/// <inheritdoc/>
		public override int GetCount()
		{
			return BarItems.Count;
		}

		/// <inheritdoc/>
		public override void Refresh()
		{
			// The start date is reset before every refresh, so the range always runs from the
			// start of the current year up to today.
			ServiceRequest.StartDate = new DateTime(DateTime.Today.Year, 1, 1);
			base.Refresh();
		}

		/// <inheritdoc/>
		protected override void AddViewModels()
		{
			BarItems.Clear();

			foreach (var item in ServiceRequest.Result.DatetimeData)
			{
				var viewModel = CreateViewModel<DatetimeDataSinceViewModel>(item);
				BarItems.Add(viewModel);
			}

			UpdateTitle();
		}

		/// <inheritdoc/>
		protected override int GetMax()
		{
			// Enumerable.Max throws on an empty sequence, so this must only be called after at
			// least one bar was added.
			return BarItems.Max(i => i.NumberOfItems);
		}

		/// <summary>
		/// Updates the current Title based on the given information.
		/// </summary>
		private void UpdateTitle()
		{
			// Before the first result arrives Result is null and the count falls back to 0.
			int numberTodays = ServiceRequest.Result?.NumberOfItems ?? 0;
			Title = LocalizationProvider.Localize(TitleRessource, 
			BarItems.Count == 0 ? numberTodays : BarItems.Min(item => item.NumberOfItems),
			numberTodays);
			OnPropertyChanged(nameof(Title));
		}
	}

	/// <summary>
	/// Represents a Mobile ViewModel based on a ServiceRequest with a datetimequery to provide 
	/// </summary>
	/// <typeparam name="TServiceRequestType"></typeparam>
	/// <typeparam name="TServiceRequestListType"></typeparam>
	public class DateTimeChartServiceRequestViewModel<TServiceRequestType, TServiceRequestListType> : DateTimeChartViewModel where TServiceRequestType : class, IServiceDatetimeDataListRequest where TServiceRequestListType : class, IDatetimeDataPreviewServiceListRequest
	{
		#region Fields

		private DateTimeChartServiceRequestListViewModel<TServiceRequestListType> listViewModel;

		#endregion

		/// <summary>
		/// Creates new instance of the <see cref="DateTimeChartServiceRequestViewModel{TServiceRequestType, TServiceRequestListType}"/> class.
		/// </summary>
		public DateTimeChartServiceRequestViewModel(IBaseViewModelParams parameters, TServiceRequestType serviceRequest, ITimeIntervalFormatter timeIntervalFormatter, DateTimeWidget settingsWidget) : base(parameters: parameters, serviceRequest, timeIntervalFormatter, settingsWidget)
		{
			ServiceRequest = serviceRequest ?? throw new ArgumentNullException(nameof(serviceRequest));
		}

		/// <summary>
		/// Gets the Associated <see cref="DateTimeChartServiceRequestListViewModel{TServiceRequestListType}"/>.
		/// </summary>
		public DateTimeChartServiceRequestListViewModel<TServiceRequestListType> ListViewModel
		{
			get => listViewModel;
			set
			{
				listViewModel = value;
				// Needs a non-null value; assigning null throws here. Refresh copies the formatter
				// again, so a later step change is picked up.
				listViewModel.DateTimeToStringFormatter = DateTimeToStringFormatter;
			}
		}

		/// <summary>
		/// Gets the current Service request
		/// </summary>
		public TServiceRequestType ServiceRequest { get; }

		#region Public Methods
		/// <inheritdoc/>
		public override void Refresh()
		{
			base.Refresh();
			// The list request gets the same interval and step as the chart so the dates listed
			// match the bars shown.
			if (SettingsWidget.ListVisibility)
			{
				if (ListViewModel?.ServiceListRequest is {} serviceListRequest)
				{
					serviceListRequest.Interval = SettingsWidget.Interval;
					serviceListRequest.Steps = SettingsWidget.Step;
					ListViewModel.DateTimeToStringFormatter = DateTimeToStringFormatter;
					ListViewModel?.Refresh();
				}
			}
		}

		#endregion

		#region Protected Methods

		protected override void AddViewModels()
		{
			// More rows than the interval means the server sent single records, not per-step
			// totals, so they are grouped on the client; otherwise each row is already one bar.
			if (ServiceRequest.Result.DatetimeData.Count > SettingsWidget.Interval)
			{
				OldAddViewModels();
				return;
			}
			BarItems.Clear();
			foreach (var item in ServiceRequest.Result.DatetimeData)
			{
				item.DateTimeToStringFormatter = DateTimeToStringFormatter;
				var viewModel = CreateViewModel<DatetimeDataViewModel>(item);
				BarItems.Add(viewModel);
			}
			UpdateTitle();
		}

		private void OldAddViewModels()
		{
			var viewModels = new List<DatetimeDataViewModel>();

			// Example: step Day, today is day-of-year 100, interval 7, so minDate is 93 and only
			// days 94 to 100 are kept.
			var minDate = GetDateAsInt(DateTime.Now) - SettingsWidget.Interval;

			foreach (var categoryData in ServiceRequest.Result.DatetimeData)
			{
				var numericalDate = GetDateAsInt(categoryData.Date);
				// Dates from earlier years map to -1 and are dropped here too.
				if (numericalDate < 0 || numericalDate <= minDate)
					continue;

				var viewModel = viewModels.FirstOrDefault(v => GetDateAsInt(v.CategoryData.Date) == numericalDate);
				if (viewModel != null)
				{
					// Each raw record counts as one item; the first record of a slot is reset to 1
					// so its server count is ignored.
					viewModel.NumberOfItems++;
				}
				else
				{
					categoryData.NumberOfItems = 1;
					categoryData.DateTimeToStringFormatter = DateTimeToStringFormatter;
					viewModel = CreateViewModel<DatetimeDataViewModel>(categoryData);
					viewModels.Add(viewModel);
				}
			}

			BarItems.Clear();
			foreach (var categoryData in viewModels)
			{
				BarItems.Add(categoryData);
			}

			UpdateTitle();
		}

		private int GetDateAsInt(DateTime date)
		{
			// Only the current year can be mapped; any earlier date returns -1 so the caller
			// discards it.
			if (date.Year < DateTime.Today.Year)
				return -1;

			switch (SettingsWidget.Step)
			{
				case TimeInterval.Day:
					return date.DayOfYear;
				case TimeInterval.Month:
					return date.Month;
				case TimeInterval.Hour:
					// Hour buckets only hold today's records; earlier days return -1, and hour
					// numbers 0 to 23 can sit at or below minDate.
					if(date.DayOfYear >= DateTime.Today.DayOfYear)
						return date.Hour;
					return -1;
				default:
					return date.DayOfYear;
			}
		}
		#endregion

	}

	/// <summary>
	/// Provides the basic implementation for the <see cref="DateTime">Datetime query</see> Charts.
	/// </summary>
	public abstract class DateTimeChartViewModel : ChartViewModel
	{
		#region Fields

		private readonly ITimeIntervalFormatter timeIntervalFormatter;

		private string titleRessource;

		#endregion

		/// <summary>
		/// Creates new instance of the <see cref="DateTimeChartViewModel"/> class.
		/// </summary>
		protected DateTimeChartViewModel(IBaseViewModelParams parameters, IServiceDatetimeDataListRequest serviceRequest, ITimeIntervalFormatter timeIntervalFormatter, DateTimeWidget settingsWidget) : base(parameters, serviceRequest, settingsWidget)
		{
			this.timeIntervalFormatter = timeIntervalFormatter ?? throw new ArgumentNullException(nameof(timeIntervalFormatter));
			ServiceRequest = serviceRequest ?? throw new ArgumentNullException(nameof(serviceRequest));
			SettingsWidget = settingsWidget ?? throw new ArgumentNullException(nameof(settingsWidget));
			BarItems = new System.Collections.ObjectModel.ObservableCollection<DatetimeDataViewModel>();
			NotFoundText = LocalizationProvider.Localize("Dashboard_DateTime_NotFound");
		}

		/// <summary>
		/// Gets the current service request.
		/// </summary>
		public IServiceDatetimeDataListRequest ServiceRequest { get; }

		/// <summary>
		/// Gets the formatter which formats Dates to string.
		/// </summary>
		public IDateTimeToStringFormatter DateTimeToStringFormatter
		{
			// A new formatter is made on every read, so it follows the widget's current step;
			// unknown steps are treated like Day.
			get
			{
				switch (SettingsWidget.Step)
				{
					case TimeInterval.Day:
						return new DateTimeToDateFormatter(LocalizationProvider);
					case TimeInterval.Month:
						return new DateTimeToMonthFormatter();
					case TimeInterval.Hour:
						return new DateTimeToHourFormatter(LocalizationProvider);
					default:
						return new DateTimeToDateFormatter(LocalizationProvider);

				}
			}
		}

		/// <summary>
		/// Gets or sets the title ressource string.
		/// </summary>
		public string TitleRessource
		{
			get => titleRessource;
			set
			{
				if (titleRessource != value)
				{
					titleRessource = value;
					if (value != null)
						UpdateTitle();
				}
			}
		}

		/// <summary>
		/// Gets the bar items, which are shown in the Chart.
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<DatetimeDataViewModel> BarItems { get; }
		public DateTimeWidget SettingsWidget { get; }

		/// <inheritdoc/>
		public override int GetCount()
		{
			// The title count is the server's total, not the number of bars.
			return ServiceRequest?.Result?.NumberOfItems ?? 0;
		}

		/// <inheritdoc/>
		public override void Refresh()
		{
			// Interval and step are copied into the request on every refresh so that changed
			// settings take effect before the query runs.
			ServiceRequest.Interval = SettingsWidget.Interval;
			ServiceRequest.Steps = SettingsWidget.Step;
			base.Refresh();
		}

		/// <summary>
		/// Updates the Title with the <see cref="LocalizationProvider"/> and the given params.
		/// </summary>
		protected void UpdateTitle()
		{
			Title = LocalizationProvider.Localize(TitleRessource, GetCount(),
				SettingsWidget.Interval, timeIntervalFormatter.FormatEnum(SettingsWidget.Step));
			OnPropertyChanged(nameof(Title));
		}

		/// <inheritdoc/>
		protected override int GetMax()
		{
			// Enumerable.Max throws if no bars are present.
			return BarItems.Max(i => i.NumberOfItems);
		}

	}
}
