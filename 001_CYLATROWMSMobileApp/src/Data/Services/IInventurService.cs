/*
 * Works through an inventory: list or fetch inventories, start one, select a place by name, save
 * counted articles for a place, and mark the inventory as counted. Starting, selecting a place and
 * saving all return InventurDaten.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    public interface IInventurService
    {
        Task<List<Inventur>> GetInventuren(CancellationToken cancellationToken);
        Task<Inventur> GetInventurById(CancellationToken cancellationToken, int inventurId);
        Task<InventurDaten> StartInventur(CancellationToken cancellationToken, int inventurId);
        Task<InventurDaten> SelectLagerPlatz(CancellationToken cancellationToken, int inventurId, string name);
        /// <summary>
        /// The done flag travels with the article list, so a single call both saves the counts and
        /// carries that flag for the place.
        /// </summary>
        Task<InventurDaten> SaveArtikelForInventurAndLagerPlatz(CancellationToken cancellationToken, int inventurId, int platzId, bool done, List<ArtikelInventur> artikel);
        Task<Inventur> SetInventurGezaehlt(CancellationToken cancellationToken, int inventurId);
    }
}
