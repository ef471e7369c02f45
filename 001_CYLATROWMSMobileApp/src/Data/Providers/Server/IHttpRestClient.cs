/*
 * Asynchronous, cancellable server calls: testing an address, login, an authorization check and
 * logout, plus generic GET, POST and DELETE on a URL that return a string or a bool.
 */
using CYLATRO.WMS.MobileApp.Model;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public interface IHttpRestClient
    {
        Task<MobileServer> TestIp(CancellationToken cancellationToken, string ipAddress);
        Task<string> Login(CancellationToken cancellationToken, string loginName, string password);
        Task<string> Authorized(CancellationToken cancellationToken);
        Task<bool> Logout(CancellationToken cancellationToken);
        Task<string> Get(CancellationToken cancellationToken, string url);
        /// <summary>
        /// The body is an untyped object, and the response comes back as a raw string.
        /// </summary>
        Task<string> Post(CancellationToken cancellationToken, string url, object body);
        Task<bool> Delete(CancellationToken cancellationToken, string url);
    }
}
