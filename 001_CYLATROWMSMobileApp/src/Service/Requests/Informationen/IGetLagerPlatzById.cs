/*
 * Object request for one WarenLagerPlatzAllInfo looked up by LagerPlatzId.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public interface IGetLagerPlatzById : IServiceObjectRequest<WarenLagerPlatzAllInfo>
    {
        int LagerPlatzId { get; set; }
    }
}
