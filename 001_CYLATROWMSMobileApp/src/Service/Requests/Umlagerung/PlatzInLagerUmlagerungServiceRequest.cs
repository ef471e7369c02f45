/*
 * Books goods from a source storage place into a target warehouse and returns the successful
 * booking from the goods booking service.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public class PlatzInLagerUmlagerungServiceRequest : ServiceObjectRequest<LagerWarenBuchungSuccessfull>, IPlatzInLagerUmlagerungServiceRequest
    {
        public PlatzInLagerUmlagerungServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public LagerWarenBuchung LagerWarenBuchung { get; set; }

        public int QuellplatzKey { get; set; }

        public int ZielLagerKey { get; set; }

        /// <summary>
        /// The LagerWarenBuchung argument selects the matching PlatzUmlagerung overload by type.
        /// ZielLagerKey names a warehouse, where PlatzUmlagerungServiceRequest passes a target
        /// place key.
        /// </summary>
        protected override Task<LagerWarenBuchungSuccessfull> FetchObject() =>
            ServiceProvider.GetInstanceOrNull<IWarenBuchungService>()?.PlatzUmlagerung(CancellationTokenSource.Token, QuellplatzKey, ZielLagerKey, LagerWarenBuchung);
    }
}
