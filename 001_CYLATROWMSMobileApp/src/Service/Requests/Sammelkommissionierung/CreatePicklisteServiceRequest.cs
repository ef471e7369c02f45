/*
 * Creates a batch-picking picklist from a template and an order through the picklist service.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    public class CreatePicklisteServiceRequest : ServiceObjectRequest<PickDaten>, ICreatePicklisteServiceRequest
    {
        public CreatePicklisteServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int PicklistenVorlageId { get; set; }

        public int AuftragId { get; set; }

        /// <summary>
        /// The template id goes first and the order id second. Both stay 0 if not set, and a
        /// missing service instance gives a null task.
        /// </summary>
        protected override Task<PickDaten> FetchObject() => ServiceProvider.GetInstanceOrNull<IPicklisteService>()?.CreatePickliste(CancellationTokenSource.Token, PicklistenVorlageId, AuftragId);
    }
}
