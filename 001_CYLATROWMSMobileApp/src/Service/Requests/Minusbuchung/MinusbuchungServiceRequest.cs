/*
 * Sends a Minusbuchung for one storage place: FetchObject passes LagerPlatzKey and the
 * SingleWarenBuchung in WarenBuchung to IWarenBuchungService.Minusbuchung and yields its
 * WarenBuchungSuccessfull.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Minusbuchung
{
    public class MinusbuchungServiceRequest : ServiceObjectRequest<WarenBuchungSuccessfull>, IMinusbuchungServiceRequest
    {
        public MinusbuchungServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public SingleWarenBuchung WarenBuchung { get; set; }

        public int LagerPlatzKey { get; set; }

        /// <summary>
        /// The place key comes before the booking in the call. A null service lookup gives a null
        /// task via ?.
        /// </summary>
        protected override Task<WarenBuchungSuccessfull> FetchObject()
        {
            return ServiceProvider
                   .GetInstanceOrNull<IWarenBuchungService>()?
                   .Minusbuchung(CancellationTokenSource.Token, LagerPlatzKey, WarenBuchung);
        }
    }
}
