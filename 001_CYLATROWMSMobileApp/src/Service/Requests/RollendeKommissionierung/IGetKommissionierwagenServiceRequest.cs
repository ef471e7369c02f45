/*
 * Object request for a Kommissionierwagen whose KommissionierwagenId is a string, while the other
 * requests in this namespace take that id as an int.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public interface IGetKommissionierwagenServiceRequest : IServiceObjectRequest<Kommissionierwagen>
    {
        string KommissionierwagenId { get; set; }
    }
}
