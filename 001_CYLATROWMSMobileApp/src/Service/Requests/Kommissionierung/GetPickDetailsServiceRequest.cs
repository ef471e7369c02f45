/*
 * Loads the pick details for one article at one place on one pick list. FetchObject passes
 * PicklistenId, ArtikelId and PlatzId, in that order, to IPicklisteService.GetPickDetails, so all
 * three must be set before the request runs.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
    public class GetPickDetailsServiceRequest : ServiceObjectRequest<PickDetails>, IGetPickDetailsServiceRequest
    {
        public GetPickDetailsServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int PicklistenId { get; set; }

        public int ArtikelId { get; set; }

        public int PlatzId { get; set; }

        protected override Task<PickDetails> FetchObject()
        {
            return ServiceProvider
                   .GetInstanceOrNull<IPicklisteService>()?
                   .GetPickDetails(CancellationTokenSource.Token, PicklistenId, ArtikelId, PlatzId);
        }
    }
}
