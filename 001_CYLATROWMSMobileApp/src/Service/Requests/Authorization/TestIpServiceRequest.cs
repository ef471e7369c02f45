using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    /// <summary>
    /// Checks the server address given by Url and returns the server found there.
    /// </summary>
    public class TestIpServiceRequest : ServiceObjectRequest<MobileServer>, ITestIpServiceRequest
    {
        public TestIpServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public string Url { get; set; }

        protected override Task<MobileServer> FetchObject()
        {
            return ServiceProvider
                   .GetInstanceOrNull<IMobileServerService>()?
                   .TestUrl(CancellationTokenSource.Token, Url);
        }
    }
}
