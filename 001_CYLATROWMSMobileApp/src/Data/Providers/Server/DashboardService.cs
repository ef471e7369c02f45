/*
 * Fetches dashboard figures over REST; each method builds a path under dashboard/ and hands it to
 * the inherited GetList or GetObject helper. Status counts come as lists of CategoryData typed by
 * a model status enum, paired with MobileCategoryDataDto over a matching Mobile status type.
 * Pakete and auftrag series come as single DatetimeDataList objects for an interval and step unit.
 * Their preview lists add start and length paging to the same interval and steps. The inventur
 * figures are instead anchored on a start date.
 */
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Bestellung;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.BoxPlatz;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Dashboard;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class DashboardService : RestClientService, IDashboardService
    {
        public DashboardService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public Task<List<CategoryData<Model.Picklisten.PicklistenStatus>>?> GetPicklistenAnzahl(CancellationToken cancellationToken)
        {
            string path = $"dashboard/pickliste";
            return GetList<CategoryData<Model.Picklisten.PicklistenStatus>, MobileCategoryDataDto<MobilePicklistenStatus>>(cancellationToken, path);
        }

        public Task<DatetimeDataList?> GetPaketeAnzahl(CancellationToken cancellationToken, int interval, TimeInterval steps)
        {
            // steps is sent as its numeric enum value next to the plain interval count, so
            // interval 7 with a steps value of 1 gives dashboard/paket?interval=7&steps=1.
            string path = $"dashboard/paket?interval={interval}&steps={(int)steps}";
            return GetObject<DatetimeDataList, MobileDatetimeDataListDto>(cancellationToken, path);
        }

        public Task<List<DatetimeDataPreview>?> GetPaketeList(CancellationToken cancellationToken, int interval, TimeInterval steps, int start, int length)
        {
            // Takes the same interval and steps as GetPaketeAnzahl plus start and length, so a
            // preview page can match the values used for the count.
            string path = $"dashboard/paketlist?interval={interval}&steps={(int)steps}&start={start}&length={length}";
            return GetList<DatetimeDataPreview, MobileDatetimeDataPreviewDto>(cancellationToken, path);
        }

        public Task<List<CategoryData<Model.BoxPlatz.BoxPlatzStatus>>?> GetVersandboxenAnzahl(CancellationToken cancellationToken)
        {
            string path = $"dashboard/boxplatz";
            // The status type argument is the nested BoxPlatzStatus of MobileBoxPlatzAllInfoDto,
            // the same DTO BoxPlatzService uses for box info.
            return GetList<CategoryData<Model.BoxPlatz.BoxPlatzStatus>, MobileCategoryDataDto<MobileBoxPlatzAllInfoDto.BoxPlatzStatus>>(cancellationToken, path);
        }

        public Task<List<CategoryData<Model.WarenLagerPlatz.KommissionierwagenStatus>>?> GetPickwagenAnzahl(CancellationToken cancellationToken)
        {
            string path = $"dashboard/kommissionierwagen";
            return GetList<CategoryData<Model.WarenLagerPlatz.KommissionierwagenStatus>, MobileCategoryDataDto<MobileKommissionierwagenStatus>>(cancellationToken, path);
        }

        public Task<DatetimeDataSinceList?> GetInventurAnzahl(CancellationToken cancellationToken, System.DateTime startDate)
        {
            // Only the calendar day of startDate is sent, in yyyy-MM-dd form, so any time of day
            // is dropped from the request.
            string path = $"dashboard/inventur?startDate={startDate:yyyy-MM-dd}";
            return GetObject<DatetimeDataSinceList, MobileDatetimeDataSinceListDto>(cancellationToken, path);
        }

        public Task<DatetimeDataList?> GetAuftragAnzahl(CancellationToken cancellationToken, int interval, TimeInterval steps)
        {
            // Same query shape as GetPaketeAnzahl, under the auftrag path.
            string path = $"dashboard/auftrag?interval={interval}&steps={(int)steps}";
            return GetObject<DatetimeDataList, MobileDatetimeDataListDto>(cancellationToken, path);
        }

        public Task<List<DatetimeDataPreview>?> GetAuftragList(CancellationToken cancellationToken, int interval, TimeInterval steps, int start, int length)
        {
            // Same paging and interval query as GetPaketeList, under the auftraglist path.
            string path = $"dashboard/auftraglist?interval={interval}&steps={(int)steps}&start={start}&length={length}";
            return GetList<DatetimeDataPreview, MobileDatetimeDataPreviewDto>(cancellationToken, path);
        }
    }
}
