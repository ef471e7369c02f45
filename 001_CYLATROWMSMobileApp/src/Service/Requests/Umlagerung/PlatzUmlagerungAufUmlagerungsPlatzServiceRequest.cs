/*
 * Same as PlatzUmlagerungServiceRequest, adding only the interface for moves onto a transfer
 * place, so that variant has its own type.
 */
using CYLATRO.WMS.MobileApp.Core;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public class PlatzUmlagerungAufUmlagerungsPlatzServiceRequest : PlatzUmlagerungServiceRequest, IPlatzUmlagerungAufUmlagerungsPlatzServiceRequest
    {
        public PlatzUmlagerungAufUmlagerungsPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
