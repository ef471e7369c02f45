/*
 * Creates a picklist for rolling picking from a picklist template and a picking cart, through the
 * picklist service.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class CreatePicklisteServiceRequest : ServiceObjectRequest<PickDaten>, ICreatePicklisteServiceRequest
    {
        public CreatePicklisteServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int PicklistenVorlageId { get; set; }

        public int KommissionierwagenId { get; set; }

        /// <summary>
        /// Calls CreateRollendeKommissionierungPickliste, not CreatePickliste as the same-named
        /// class in Sammelkommissionierung does, and passes the cart id where that class passes an
        /// order id.
        /// </summary>
        protected override Task<PickDaten> FetchObject() => ServiceProvider.GetInstanceOrNull<IPicklisteService>()
            ?.CreateRollendeKommissionierungPickliste(CancellationTokenSource.Token, PicklistenVorlageId, KommissionierwagenId);
    }
}
