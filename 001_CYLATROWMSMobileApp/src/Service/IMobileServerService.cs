/*
 * Tests a server URL asynchronously and returns a MobileServer; the token allows cancelling the
 * test.
 */
using CYLATRO.WMS.MobileApp.Model;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service
{
    public interface IMobileServerService
    {
        Task<MobileServer> TestUrl(CancellationToken cancellationToken, string url);
    }
}
