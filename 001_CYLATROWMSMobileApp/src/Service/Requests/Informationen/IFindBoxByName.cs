/*
 * Object request for one BoxPlatz looked up by the BoxName string.
 */
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public interface IFindBoxByName : IServiceObjectRequest<BoxPlatz>
    {
        string BoxName { get; set; }
    }
}
