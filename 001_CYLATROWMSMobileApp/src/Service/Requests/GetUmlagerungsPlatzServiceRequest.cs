/*
 * Fetches one WarenLagerPlatzWithMenge for the trimmed Name from ILagerPlatzService's Umlagerung
 * lookup; ServiceObjectRequest.FetchData stores it as Result unless the run was cancelled
 * meanwhile.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Threading.Tasks;


namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class GetUmlagerungsPlatzServiceRequest : GetLagerPlatzWithMengeServiceRequest, IGetUmlagerungsPlatzServiceRequest
    {
        public GetUmlagerungsPlatzServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        protected override Task<WarenLagerPlatzWithMenge> FetchObject()
        {
            // The token comes from the current source, which Cancel replaces, so a later Refresh
            // or Reset cancels this call.
            return ServiceProvider.GetInstanceOrNull<ILagerPlatzService>()?.GetUmlagerungsPlatz(CancellationTokenSource.Token, Name);
        }
    }
}
