/*
 * Looks up a WarenLagerPlatz by the inherited trimmed Name using the service's lookup for places
 * with stock, in place of the plain lookup of LagerPlatzServiceRequest.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Threading.Tasks;


namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class LagerPlatzMitBestandServiceRequest : LagerPlatzServiceRequest, ILagerPlatzMitBestandServiceRequest
    {
        public LagerPlatzMitBestandServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        protected override Task<WarenLagerPlatz> FetchObject()
        {
            // Only Name and the current token are sent to the service.
            return ServiceProvider.GetInstanceOrNull<ILagerPlatzService>()?.FindLagerPlatzMitBestand(CancellationTokenSource.Token, Name);
        }
    }
}
