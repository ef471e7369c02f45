/*
 * Adds only the transfer-place interface to UmlagerungServiceRequest. Fetching and result checking
 * are inherited unchanged.
 */
using CYLATRO.WMS.MobileApp.Core;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public class UmlagerungAufUmlagerungsPlatzServiceRequest : UmlagerungServiceRequest, IUmlagerungAufUmlagerungsPlatzServiceRequest
    {
        public UmlagerungAufUmlagerungsPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
