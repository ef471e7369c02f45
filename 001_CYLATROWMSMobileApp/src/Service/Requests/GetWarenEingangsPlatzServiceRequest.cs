/*
 * Resolves the Wareneingang place for the trimmed Name through ILagerPlatzService and hands it to
 * ServiceObjectRequest.FetchData, which sets Result only if this run was not cancelled meanwhile.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Threading.Tasks;


namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class GetWarenEingangsPlatzServiceRequest : GetLagerPlatzWithMengeServiceRequest, IGetWarenEingangsPlatzServiceRequest
    {
        public GetWarenEingangsPlatzServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        protected override Task<WarenLagerPlatzWithMenge> FetchObject()
        {
            // Name must be set before Refresh, because it is read when the call starts.
            return ServiceProvider.GetInstanceOrNull<ILagerPlatzService>()?.GetWarenEingangsPlatz(CancellationTokenSource.Token, Name);
        }
    }
}
