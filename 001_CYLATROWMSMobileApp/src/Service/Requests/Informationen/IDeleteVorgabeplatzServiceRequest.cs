/*
 * Plain IServiceRequest with no typed result, keyed only by ArtikelId.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public interface IDeleteVorgabeplatzServiceRequest : IServiceRequest
    {
        int ArtikelId { get; set; }
    }
}
