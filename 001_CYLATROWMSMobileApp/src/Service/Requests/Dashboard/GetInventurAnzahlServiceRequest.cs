/*
 * Sends StartDate, unchanged, to the dashboard service's GetInventurAnzahl with the request's
 * cancellation token and returns the DatetimeDataSinceList it yields.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using System;
using System.Threading.Tasks;
using IServiceProvider = CYLATRO.WMS.MobileApp.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    /// <summary>
    /// Loads the stocktake figures from StartDate onwards.
    /// </summary>
    public class GetInventurAnzahlServiceRequest : ServiceObjectRequest<DatetimeDataSinceList>, IGetInventurAnzahlServiceRequest
    {
        /// <summary>
        /// The alias at the top makes IServiceProvider the app's own type here. With using System
        /// present, the bare name would otherwise clash with System.IServiceProvider.
        /// </summary>
        public GetInventurAnzahlServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// An unset StartDate is sent as DateTime.MinValue, its default.
        /// </summary>
        public DateTime StartDate { get; set; }

        protected override Task<DatetimeDataSinceList> FetchObject() =>
            ServiceProvider.GetInstanceOrNull<IDashboardService>()?.GetInventurAnzahl(CancellationTokenSource.Token, StartDate);
    }
}
