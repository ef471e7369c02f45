/*
 * Inherits the order-items request unchanged and adds only its keyword interface, giving keyword
 * searches a separate type with the same fetching.
 */
using CYLATRO.WMS.MobileApp.Core;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public class OffenePositionenDerBestellungServiceRequestMitKeyword : OffenePositionenDerBestellungServiceRequest, IOffenePositionenDerBestellungServiceRequestMitKeyword
    {
        public OffenePositionenDerBestellungServiceRequestMitKeyword(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
