/*
 * Inherits all of PlatzUmlagerungServiceRequest and only adds the target-place interface, giving
 * that variant a distinct type.
 */
using CYLATRO.WMS.MobileApp.Core;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public class PlatzUmlagerungAufZielPlatzServiceRequest : PlatzUmlagerungServiceRequest, IPlatzUmlagerungAufZielPlatzServiceRequest
    {
        public PlatzUmlagerungAufZielPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
