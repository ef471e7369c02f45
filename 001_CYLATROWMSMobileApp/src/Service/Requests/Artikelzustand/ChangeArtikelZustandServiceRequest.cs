/*
 * Sends one condition booking. The caller fills WarenBuchung, ArtikelZustand and WarenLagerPlatz,
 * and FetchObject passes place, condition and booking, in that order, to the booking service's
 * Artikelzustand call together with the request's cancellation token.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand
{
    /// <summary>
    /// Books the article on the place given by WarenLagerPlatz into the condition given by
    /// ArtikelZustand.
    /// </summary>
    public class ChangeArtikelZustandServiceRequest : ServiceObjectRequest<WarenBuchungSuccessfull>, IChangeArtikelZustandServiceRequest
    {
        public ChangeArtikelZustandServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public WarenBuchungArtikelZustand WarenBuchung { get; set; }

        public int ArtikelZustand { get; set; }

        public int WarenLagerPlatz { get; set; }

        protected override Task<WarenBuchungSuccessfull> FetchObject()
        {
            // If no booking service is resolved, ?. makes this return null rather than a task.
            return ServiceProvider
                   .GetInstanceOrNull<IWarenBuchungService>()?
                   .Artikelzustand(CancellationTokenSource.Token, WarenLagerPlatz, ArtikelZustand, WarenBuchung);
        }
    }
}
