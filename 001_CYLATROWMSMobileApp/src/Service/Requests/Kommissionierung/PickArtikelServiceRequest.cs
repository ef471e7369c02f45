/*
 * Sends one pick: FetchObject passes PicklistenId and ArtikelInfo to IPicklisteService.PickArtikel
 * and yields the PickDaten it returns.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
    public class PickArtikelServiceRequest : ServiceObjectRequest<PickDaten>, IPickArtikelServiceRequest
    {
        public PickArtikelServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public PickArtikelInfo ArtikelInfo { get; set; }

        public int PicklistenId { get; set; }

        /// <summary>
        /// Both properties are read at fetch time. A null service lookup makes the ?. return a null
        /// task.
        /// </summary>
        protected override Task<PickDaten> FetchObject()
        {
            return ServiceProvider
                   .GetInstanceOrNull<IPicklisteService>()?
                   .PickArtikel(CancellationTokenSource.Token, PicklistenId, ArtikelInfo);
        }
    }
}
