/*
 * Reuses the Kommissionierung pick request unchanged and also implements
 * IPickArtikelServiceRequest; only the constructor is declared here.
 */
using CYLATRO.WMS.MobileApp.Core;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class PickArtikelServiceRequest : Kommissionierung.PickArtikelServiceRequest,
                                             IPickArtikelServiceRequest
    {
        public PickArtikelServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
