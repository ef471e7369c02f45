/*
 * Declares one cancellable call that lists the Seriennummer entries for an article, identified by
 * its integer id.
 */
using CYLATRO.WMS.MobileApp.Model.Seriennummer;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    public interface ISeriennummerService
    {
        Task<List<Seriennummer>> GetAllSeriennummerByArtikel(CancellationToken cancellationToken, int artikelId);
    }
}
