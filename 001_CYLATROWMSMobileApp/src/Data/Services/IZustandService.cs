/*
 * Declares one cancellable call that lists the Zustand entries for an article identified by its
 * integer id.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    using System.Threading;
    using System.Threading.Tasks;

    public interface IZustandService
    {
        Task<List<Zustand>> FindZustandByArtikel(CancellationToken cancellationToken, int artikelId);
    }
}
