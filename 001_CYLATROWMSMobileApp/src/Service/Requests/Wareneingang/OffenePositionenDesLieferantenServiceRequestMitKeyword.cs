/*
 * Same behavior as OffenePositionenDesLieferantenServiceRequest. It only adds the keyword
 * interface, so keyword searches get their own request type.
 */
using CYLATRO.WMS.MobileApp.Core;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public class OffenePositionenDesLieferantenServiceRequestMitKeyword : OffenePositionenDesLieferantenServiceRequest, IOffenePositionenDesLieferantenServiceRequestMitKeyword
    {
        public OffenePositionenDesLieferantenServiceRequestMitKeyword(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
