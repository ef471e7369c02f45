/*
 * Hands PicklistenId and ArtikelInfo, in that order, to the pick list service's FuelleBox with the
 * request's cancellation token, and returns the BoxenFuellenDaten it yields.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen
{
    /// <summary>
    /// Books one article into a box of the list given by PicklistenId.
    /// </summary>
    public class FuelleBoxServiceRequest : ServiceObjectRequest<BoxenFuellenDaten>, IFuelleBoxServiceRequest
    {
        public FuelleBoxServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// ArtikelInfo and PicklistenId are read only when FetchObject runs, so set both before
        /// starting the request. A later change takes effect only on the next run.
        /// </summary>
        public BoxenFuellenArtikelInfo ArtikelInfo { get; set; }

        public int PicklistenId { get; set; }

        protected override Task<BoxenFuellenDaten> FetchObject()
        {
            return ServiceProvider
                   .GetInstanceOrNull<IPicklisteService>()?
                   .FuelleBox(CancellationTokenSource.Token, PicklistenId, ArtikelInfo);
        }
    }
}
