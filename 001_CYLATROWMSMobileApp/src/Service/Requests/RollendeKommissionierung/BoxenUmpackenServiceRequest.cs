/*
 * Asks the picklist service to repack one box of a picking cart into another and returns the
 * updated PickDaten.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class BoxenUmpackenServiceRequest : ServiceObjectRequest<PickDaten>, IBoxenUmpackenServiceRequest
    {
        public BoxenUmpackenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int KommissionierwagenId { get; set; }

        public int SourceBoxId { get; set; }

        public int TargetBoxId { get; set; }

        /// <summary>
        /// The source box comes before the target box in the call, so exchanging SourceBoxId and
        /// TargetBoxId reverses the move. A null service lookup makes this return null instead of a
        /// task.
        /// </summary>
        protected override Task<PickDaten> FetchObject() => ServiceProvider.GetInstanceOrNull<IPicklisteService>()
            ?.BoxenUmpacken(CancellationTokenSource.Token, KommissionierwagenId, SourceBoxId, TargetBoxId);
    }
}
