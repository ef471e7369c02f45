/*
 * Request carrying a Url string, typed over IServiceObjectRequest with MobileServer.
 */
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    public interface ITestIpServiceRequest : IServiceObjectRequest<MobileServer>
    {
        string Url { get; set; }
    }
}
