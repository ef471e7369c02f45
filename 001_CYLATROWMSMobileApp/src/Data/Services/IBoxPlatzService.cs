/*
 * Looks up boxes asynchronously: all boxes for a storage place, one box by id or by name, and box
 * entries for an article id.
 */
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    public interface IBoxPlatzService
    {
        Task<List<BoxPlatzAllInfo>> GetBoxenInfoForLagerPlatz(CancellationToken cancellationToken, int platzId);
        /// <summary>
        /// Lookup by id returns the full BoxPlatzAllInfo, while lookup by name returns only a
        /// BoxPlatz.
        /// </summary>
        Task<BoxPlatzAllInfo> FindBoxById(CancellationToken cancellationToken, int boxId);
        Task<BoxPlatz> FindBoxByName(CancellationToken cancellationToken, string name);
        Task<List<BoxPlatzArtikel>> FindBoxByArtikel(CancellationToken cancellationToken, int artikelId);
    }
}
