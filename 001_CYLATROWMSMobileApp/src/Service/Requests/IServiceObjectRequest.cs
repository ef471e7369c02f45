/*
 * Request with a single typed Result, which is also settable.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface IServiceObjectRequest<T> : IServiceRequest
    {
        T Result { get; set; }
    }
}
