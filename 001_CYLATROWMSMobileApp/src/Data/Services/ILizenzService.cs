/*
 * Declares one cancellable call that fetches the client's licences as ClientLizenzen.
 */
using CYLATRO.WMS.MobileApp.Model.Lizenz;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    using System.Threading;
    using System.Threading.Tasks;

    public interface ILizenzService
    {
        Task<ClientLizenzen> GetLizenzen(CancellationToken cancellationToken);
    }
}
