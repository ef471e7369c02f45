/*
 * Object request for one BoxPlatzAllInfo looked up by BoxId.
 */
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public interface IFindBoxById : IServiceObjectRequest<BoxPlatzAllInfo>
    {
        int BoxId { get; set; }
    }
}
