/*
 * Behaves exactly like GetAllArtikelInBoxServiceRequest and only adds the second-box interface,
 * giving the second box a type separate from the first.
 */
using CYLATRO.WMS.MobileApp.Core;
namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class GetAllArtikelInSecondBoxServiceRequest : GetAllArtikelInBoxServiceRequest, IGetAllArtikelInSecondBoxServiceRequest
    {
        public GetAllArtikelInSecondBoxServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
