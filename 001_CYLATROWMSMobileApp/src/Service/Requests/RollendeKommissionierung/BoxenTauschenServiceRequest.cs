/*
 * Asks the picklist service to swap two boxes of a picklist and returns the resulting PickDaten.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class BoxenTauschenServiceRequest : ServiceObjectRequest<PickDaten>, IBoxenTauschenServiceRequest
    {
        public BoxenTauschenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int PicklistenId { get; set; }

        public int FirstBoxId { get; set; }

        public int SecondBoxId { get; set; }

        /// <summary>
        /// The arguments go in the order picklist, first box, second box. Unset ids stay 0. If
        /// GetInstanceOrNull yields null, the null-conditional makes this return a null task.
        /// </summary>
        protected override Task<PickDaten> FetchObject() => ServiceProvider.GetInstanceOrNull<IPicklisteService>()
            ?.BoxenTauschen(CancellationTokenSource.Token, PicklistenId, FirstBoxId, SecondBoxId);
    }
}
