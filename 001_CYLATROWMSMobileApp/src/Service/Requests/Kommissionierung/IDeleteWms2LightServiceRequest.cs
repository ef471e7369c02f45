/*
 * Plain IServiceRequest with no typed result, keyed by PicklisteId.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
    public interface IDeleteWms2LightServiceRequest : IServiceRequest
    {
        int PicklisteId { get; set; }
    }
}
