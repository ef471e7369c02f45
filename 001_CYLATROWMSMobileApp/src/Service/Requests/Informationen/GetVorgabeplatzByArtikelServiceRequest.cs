/*
 * Reads the Vorgabe stored for the article in ArtikelId from
 * IVorgabeplatzService.FindVorgabeplatzByArtikel.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public class GetVorgabeplatzByArtikelServiceRequest : ServiceObjectRequest<Vorgabe>,
                                                          IGetVorgabeplatzByArtikelServiceRequest
    {
        public GetVorgabeplatzByArtikelServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int ArtikelId { get; set; }

        /// <summary>
        /// If GetInstanceOrNull yields null, the ?. makes this return a null task, and no lookup is
        /// made.
        /// </summary>
        protected override Task<Vorgabe> FetchObject()
        {
            return ServiceProvider
                   .GetInstanceOrNull<IVorgabeplatzService>()?
                   .FindVorgabeplatzByArtikel(CancellationTokenSource.Token, ArtikelId);
        }
    }
}
