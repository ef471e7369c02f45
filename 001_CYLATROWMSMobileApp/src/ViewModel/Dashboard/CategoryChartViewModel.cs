/*
 * Fills a dashboard chart from a list service request whose results are category/value pairs. The
 * base class listens to the request, and on success calls AddViewModels, which rebuilds ChartItems
 * from ResultList with one item view model per entry. GetMax gives the base class's axis step
 * calculation the largest item value, rounded to an int. The request is stored here with its
 * concrete type so that ResultList can be read, while the base keeps the same object as
 * IServiceRequest for wiring its events.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    public class CategoryChartViewModel<TCategoryEnum, TEnumFormatter, TServiceListRequestType>
        : ChartViewModel
        where TEnumFormatter : IEnumFormatter<TCategoryEnum>
        where TServiceListRequestType : class, IServiceListRequest<CategoryData<TCategoryEnum>>
    {
        public CategoryChartViewModel(
            IBaseViewModelParams parameters,
            TServiceListRequestType serviceListRequest,
            CategoryWidget settingsWidget)
            : base(parameters, serviceListRequest, settingsWidget)
        {
            ServiceRequest = serviceListRequest ?? throw new ArgumentNullException(nameof(serviceListRequest));
            SettingsWidget = settingsWidget ?? throw new ArgumentNullException(nameof(settingsWidget));

            ChartItems = new ObservableCollection<CategoryDataViewModel<TCategoryEnum, TEnumFormatter>>();
        }

        public ObservableCollection<CategoryDataViewModel<TCategoryEnum, TEnumFormatter>> ChartItems { get; }

        public TServiceListRequestType ServiceRequest { get; }

        public CategoryWidget SettingsWidget { get; }

        public override int GetCount() => ChartItems.Count;

        protected override void AddViewModels()
        {
            // Cleared first so that each successful refresh replaces the items instead of adding
            // to them.
            ChartItems.Clear();
            foreach (var categoryData in ServiceRequest.ResultList)
            {
                ChartItems.Add(CreateViewModel<CategoryDataViewModel<TCategoryEnum, TEnumFormatter>>(categoryData));
            }
        }

        protected override int GetMax()
        {
            // Math.Round uses banker's rounding by default, so a largest value of 12.5 gives 12
            // and 13.5 gives 14.
            return (int) Math.Round(ChartItems.Max(i => i.Value));
        }
    }
}
