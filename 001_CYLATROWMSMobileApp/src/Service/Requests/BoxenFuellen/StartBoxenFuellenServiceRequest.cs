/*
 * Starts box filling on the pick list service from one scanned value, which may be a pick list
 * number or an order number. No branching happens here, so the service interprets the string, and
 * its BoxenFuellenDaten is the result.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen
{
    /// <summary>
    /// Starts box filling from a scanned pick list number or order number.
    /// </summary>
    public class StartBoxenFuellenServiceRequest : ServiceObjectRequest<BoxenFuellenDaten>, IStartBoxenFuellenServiceRequest
    {
        private string picklisteOrBestellNr;

        public StartBoxenFuellenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public string PicklisteOrBestellNr
        {
            get => picklisteOrBestellNr;
            // Removes surrounding whitespace, e.g. " 12345 " becomes "12345". Trim is called
            // directly, so null must not be assigned.
            set => picklisteOrBestellNr = value.Trim();
        }

        protected override Task<BoxenFuellenDaten> FetchObject() => ServiceProvider.GetInstanceOrNull<IPicklisteService>()
                ?.StartBoxenFuellen(CancellationTokenSource.Token, PicklisteOrBestellNr);
    }
}
