/*
 * Builds the dashboard's six chart widgets and keeps them current while the page is shown. The
 * constructor creates each chart as a sub-view-model bound to its settings widget, then sets its
 * title or title resource. Each time the page appears it redraws the view, warns when the server
 * is older than 1.4.26, and refreshes only the charts whose widgets are visible. It also
 * subscribes to widget selection on appear and unsubscribes on disappear, writing the chosen
 * widget into the shared dashboard domain model.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
	public class DashboardViewModel : PageViewModel
	{
		/// <summary>
		/// Receives the selected widget, so other code using the same domain model can read the
		/// current selection.
		/// </summary>
		private readonly IDashboardDomainModel dashboardDomain;

		/// <summary>
		/// Creates new instance of the <see cref="DashboardViewModel"/> class.
		/// </summary>
		/// <exception cref="ArgumentNullException"></exception>
		public DashboardViewModel(IPageViewModelParams parameters, IDashboardDomainModel dashboardDomain) : base(parameters)
		{
			this.dashboardDomain = dashboardDomain ?? throw new ArgumentNullException(nameof(dashboardDomain));
			Title = LocalizationProvider.Localize("Dashboard_title");
			Picklisten = CreateSubViewModel<CategoryChartViewModel<PicklistenStatus, IPicklistenStatusFormatter , IGetPicklistenAnzahlServiceRequest>>(SettingsData.Pickliste);
			Picklisten.Title = LocalizationProvider.Localize("Dashboard_Pickliste_Title");
			// The date-based charts get their title from a resource key instead of a fixed title.
			// Pakete and Auftrag also get a list view model.
			Pakete = CreateSubViewModel<DateTimeChartServiceRequestViewModel<IGetPaketeAnzahlServiceRequest, IGetPaketeListServiceRequest>>(SettingsData.Paket);
			// Assigning the list runs the ListViewModel setter, which copies the chart's current
			// date formatter into it.
			Pakete.ListViewModel = CreateSubViewModel<DateTimeChartServiceRequestListViewModel<IGetPaketeListServiceRequest>>();
			// Setting the key builds the title at once. Before any result arrives, GetCount yields
			// 0, so the count shown starts at 0.
			Pakete.TitleRessource = "Dashboard_PaketList_Title";
			Versandboxen = CreateSubViewModel<CategoryChartViewModel<BoxPlatzStatus, IBoxPlatzStatusFormatter , IGetVersandboxenAnzahlServiceRequest>>(SettingsData.Versandboxen);
			Versandboxen.Title = LocalizationProvider.Localize("Dashboard_Versandboxen_Title");
			Pickwagen = CreateSubViewModel<CategoryChartViewModel<KommissionierwagenStatus, IKommissionierwagenStatusFormatter, IGetPickwagenAnzahlServiceRequest>>(SettingsData.Pickwagen);
			Pickwagen.Title = LocalizationProvider.Localize("Dashboard_Pickwagen_Title");
			Auftrag = CreateSubViewModel<DateTimeChartServiceRequestViewModel<IGetAuftragAnzahlServiceRequest, IGetAuftragListServiceRequest>>(SettingsData.Auftrag);
			Auftrag.ListViewModel = CreateSubViewModel<DateTimeChartServiceRequestListViewModel<IGetAuftragListServiceRequest>>();
			Auftrag.TitleRessource = "Dashboard_AuftragList_Title";
			// Inventur uses the "since" chart type. Refresh fixes its start date to 1 January of
			// the current year, and it gets no list view model.
			Inventur = CreateSubViewModel<DateTimeSinceChartServiceRequestViewModel<IGetInventurAnzahlServiceRequest>>(SettingsData.Inventur);
			// This title is filled with the smallest bar count and the result's total count, not
			// with interval and step values.
			Inventur.TitleRessource = "Dashboard_InventurList_Title";
		}

		public DateTimeSinceChartServiceRequestViewModel<IGetInventurAnzahlServiceRequest> Inventur { get; }

		public DateTimeChartServiceRequestViewModel<IGetAuftragAnzahlServiceRequest, IGetAuftragListServiceRequest> Auftrag { get; }

		public CategoryChartViewModel<KommissionierwagenStatus, IKommissionierwagenStatusFormatter , IGetPickwagenAnzahlServiceRequest> Pickwagen { get; }

		public CategoryChartViewModel<BoxPlatzStatus, IBoxPlatzStatusFormatter , IGetVersandboxenAnzahlServiceRequest> Versandboxen { get; }

		public CategoryChartViewModel<PicklistenStatus, IPicklistenStatusFormatter , IGetPicklistenAnzahlServiceRequest> Picklisten { get; }

		public DateTimeChartServiceRequestViewModel<IGetPaketeAnzahlServiceRequest, IGetPaketeListServiceRequest> Pakete { get; }

		/// <summary>
		/// Gets or sets the collection of <see cref="Action{T}" />s, which are invoked, 
		/// when a widget gets selected.
		/// </summary>
		public Action<Widget> OnWidgetSelected { get; set; }

		/// <summary>
		/// Gets or sets the delegate method, invoked, when you need to refresh the associated dashboard view.
		/// </summary>
		public Action RefreshView { get; set; }

		/// <inheritdoc/>
		protected override void OnAppearing(bool isPushed)
		{
			// The view is redrawn first because the settings may have changed which widgets are
			// visible.
			base.OnAppearing(isPushed);
			// The settings may have switched widgets or chart types since the view was built.
			RefreshView?.Invoke();
			// Below 1.4.26 the charts still load, but an info message says the data may be wrong.
			if (!SettingsData.CurrentMobileServerVersionIsAtLeast(new Version(1,4,26)))
			{
				TextBroadcastService.Broadcast(TextBroadcastType.Info, "Sie verwenden eine veraltete Serverversion, dadurch können die dargestellten Daten fehlerhaft sein.");
			}
			// Hidden widgets are skipped, so they send no request.
			if (SettingsData.Pickliste.Visibility)
			{
				Picklisten.Refresh();
			}
			if (SettingsData.Paket.Visibility)
			{
				Pakete.Refresh();
			}
			if (SettingsData.Versandboxen.Visibility)
			{
				Versandboxen.Refresh();
			}
			if (SettingsData.Pickwagen.Visibility)
			{
				Pickwagen.Refresh();
			}
			if (SettingsData.Inventur.Visibility)
			{
				Inventur.Refresh();
			}
			if (SettingsData.Auftrag.Visibility)
			{
				Auftrag.Refresh();
			}
			// OnWidgetSelected is a multicast delegate, so each += adds another call. The matching
			// removal in OnDisappearing keeps it to one subscription per visible period.
			OnWidgetSelected += SelectWidget;

		}

		/// <inheritdoc />
		protected override void OnDisappearing(bool isPopped)
		{
			base.OnDisappearing(isPopped);
			// Without this removal, every later appearance would add SelectWidget again, and a
			// selection would run it several times.
			OnWidgetSelected -= SelectWidget;
		}

		#region Private Methods

		/// <summary>
		/// Selects the given <see cref="Widget"/>.
		/// </summary>
		private void SelectWidget(Widget widget)
		{
			dashboardDomain.SelectedDashboardWidget = widget;
		}

		#endregion
	}
}
