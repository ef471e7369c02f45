/*
 * Moves goods from one storage place to another place through the goods booking service and
 * returns the successful booking.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public class PlatzUmlagerungServiceRequest : ServiceObjectRequest<PlatzWarenBuchungSuccessfull>, IPlatzUmlagerungServiceRequest
    {
        public PlatzUmlagerungServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public PlatzWarenBuchung PlatzWarenBuchung { get; set; }

        public int QuellplatzKey { get; set; }

        public int ZielplatzKey { get; set; }

        /// <summary>
        /// The PlatzWarenBuchung argument selects the place-to-place overload of PlatzUmlagerung.
        /// The source key comes before the target key, and unset keys are 0.
        /// </summary>
        protected override Task<PlatzWarenBuchungSuccessfull> FetchObject() => 
            ServiceProvider.GetInstanceOrNull<IWarenBuchungService>()?.PlatzUmlagerung(CancellationTokenSource.Token, QuellplatzKey, ZielplatzKey, PlatzWarenBuchung);
    }
}
