/*
 * Adds nothing to GetAllArtikelInBoxServiceRequest except the first-box interface, so the first
 * box has its own request type.
 */
using CYLATRO.WMS.MobileApp.Core;
namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class GetAllArtikelInFirstBoxServiceRequest : GetAllArtikelInBoxServiceRequest, IGetAllArtikelInFirstBoxServiceRequest
    {
        public GetAllArtikelInFirstBoxServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
