/*
 * Fetches dashboard figures asynchronously: category counts for pick lists, shipping boxes and
 * pick carts keyed by their status enums, time series for packages, orders and inventories, and
 * paged preview lists for packages and orders.
 */
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    public interface IDashboardService
    {
        Task<List<CategoryData<PicklistenStatus>>> GetPicklistenAnzahl(CancellationToken cancellationToken);
        /// <summary>
        /// Packages and orders use the same interval and steps pair for their series and, with
        /// start and length added, for their preview lists.
        /// </summary>
        Task<DatetimeDataList> GetPaketeAnzahl(CancellationToken cancellationToken, int interval, TimeInterval steps);
        Task<List<DatetimeDataPreview>> GetPaketeList(CancellationToken cancellationToken, int interval, TimeInterval steps, int start, int length);
        Task<List<CategoryData<BoxPlatzStatus>>> GetVersandboxenAnzahl(CancellationToken cancellationToken);
        Task<List<CategoryData<KommissionierwagenStatus>>> GetPickwagenAnzahl(CancellationToken cancellationToken);
        /// <summary>
        /// Unlike the other series, inventories are counted from a start DateTime rather than from
        /// an interval, and the result is a DatetimeDataSinceList.
        /// </summary>
        Task<DatetimeDataSinceList> GetInventurAnzahl(CancellationToken cancellationToken, DateTime startDate);
        Task<DatetimeDataList> GetAuftragAnzahl(CancellationToken cancellationToken, int interval, TimeInterval steps);
        Task<List<DatetimeDataPreview>> GetAuftragList(CancellationToken cancellationToken, int interval, TimeInterval steps, int start, int length);
    }
}
