/*
 * List request for the WarenLagerPlatzInventur entries of one InventurId.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public interface IGetWarenLagerPlaetzeServiceRequest : IServiceListRequest<WarenLagerPlatzInventur>
    {
        int InventurId { get; set; }
    }
}
