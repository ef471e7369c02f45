/*
 * Identical to UmlagerungServiceRequest apart from the target-place interface, so it can be told
 * apart from the transfer-place variant.
 */
using CYLATRO.WMS.MobileApp.Core;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public class UmlagerungAufZielPlatzServiceRequest : UmlagerungServiceRequest, IUmlagerungAufZielPlatzServiceRequest
    {
        public UmlagerungAufZielPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
