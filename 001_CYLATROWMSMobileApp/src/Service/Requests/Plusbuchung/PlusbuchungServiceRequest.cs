/*
 * Sends a Plusbuchung for one storage place: FetchObject passes LagerPlatzKey and WarenBuchung to
 * IWarenBuchungService.Plusbuchung and yields its WarenBuchungSuccessfull.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Plusbuchung
{
    public class PlusbuchungServiceRequest : ServiceObjectRequest<WarenBuchungSuccessfull>, IPlusbuchungServiceRequest
    {
        public PlusbuchungServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public SingleWarenBuchung WarenBuchung { get; set; }

        public int LagerPlatzKey { get; set; }

        /// <summary>
        /// This has the same shape as the Minusbuchung request except for the service method. Both
        /// properties are read at fetch time, and a null service lookup gives a null task.
        /// </summary>
        protected override Task<WarenBuchungSuccessfull> FetchObject()
        {
            return ServiceProvider
                   .GetInstanceOrNull<IWarenBuchungService>()?
                   .Plusbuchung(CancellationTokenSource.Token, LagerPlatzKey, WarenBuchung);
        }
    }
}
