/*
 * Declares one cancellable call that fetches a replenishment list (Nachschubliste) for the given
 * MobileNachschublisteType.
 */
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Nachschubliste;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    using System.Threading;
    using System.Threading.Tasks;

    public interface INachschubService
    {
        Task<Nachschubliste> GetNachschublisteMenge(CancellationToken cancellationToken, MobileNachschublisteType type);
    }
}
